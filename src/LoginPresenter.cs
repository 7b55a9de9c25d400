/*
 * Connects the login UI to the platform and server login calls, and drives ILoginView from server
 * replies. Each login path first saves its LoginType in PlayerPrefs, and StartLogin, JudgeToken
 * and Logout read it back to choose a route. The Subscribe methods handle replies: a verification
 * reply starts the resend countdown, a completion reply switches scenes or reports a taken
 * nickname, and login expiry returns the view to the login buttons. UILoginPanel creates the
 * presenter and calls OnStart before JudgeToken.
 */
using UnityEngine;
using MELVANIA.Event;
using MELVANIA.Net;
using cn.sharesdk.unity3d;

public class LoginPresenter : BasePresenter
{
    private ILoginView view;

    public LoginPresenter(ILoginView view)
    {
        this.view = view;
    }

    public void WeChatLogin()
    {
        // Saving before the login call lets StartLogin and JudgeToken reuse this choice on the
        // next launch.
        PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_TYPE_KEY, (int)LoginType.WEIXIN);
        PlayerPrefs.Save();
        GameApplication.Instance.Login(PlatformType.WeChat);
    }

    public void QQLogin()
    {
        PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_TYPE_KEY, (int)LoginType.QQ);
        PlayerPrefs.Save();
        GameApplication.Instance.Login(PlatformType.QQ);
    }

    public void MobileLogin(string tel, string cole)
    {
        // The loading overlay appears before the request, and this class does not hide it.
        view.ShowLoading();
        PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_TYPE_KEY, (int)LoginType.MOBILE);
        PlayerPrefs.Save();
        LoginCore.MobileIn(LoginType.MOBILE, tel, cole);
    }

    public void StartLogin()
    {
        LoginType type = (LoginType)PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_TYPE_KEY);
        // Every saved type except WEIXIN, including QQ and MOBILE, goes through token login.
        if (type == LoginType.WEIXIN)
        {
            // 走微信登录流程
            WeChatLogin();
        }
        else
        {
            // 判断 token 是否登录
            TokenLogin();
        }
    }
    public void TokenLogin()
    {
        view.ShowLoading();
        // 如果有token 则尝试登录
        string token = PlayerPrefs.GetString(GameConstant.PrefsKey.LOGIN_TOKEN_KEY);
        // The token stored under LOGIN_TOKEN_KEY is passed on unchanged; nothing here checks that
        // it exists.
        LoginCore.TokenIn(token);
    }

    public void SendVerification(string tel)
    {
        ServerCore.Send(CMD.VERIFICATION, ByteBuffer.AllocateObjects(tel));
    }

    public void CompletionInfo(short sex, string nickname)
    {
        CompletionRequest request = new CompletionRequest(sex, nickname);
        ServerCore.Send(CMD.COMPLETION, request);
    }

    [Subscribe(CMD.ACTION_COMPLETION)]
    public void ReceiveClientCompletion(string str)
    {
        view.ShowCompletionInfoPopup();
    }
    [Subscribe(CMD.COMPLETION)]
    public void CompletionReceive(LoginResponse response)
    {
        Debug.Log(response.Code);
        Player player = response.Player;
        // Any code other than SUCCESS or ALERT is only logged.
        if (response.Code == CodeType.SUCCESS)
        {
            // 完善个人信息成功
            string accounId = player.Id;
            DCAccount.login(accounId);
            // Any sex other than MALE is reported as female.
            DCGender dc = player.Sex == SexType.MALE ? DCGender.Male : DCGender.Female;
            DCAccount.setGender(dc);
            DCAccount.setLevel(player.Level);
            view.SwitchMainScene();
        }
        else if (response.Code == CodeType.ALERT)
        {
            // UILoginPanel turns this call into the nickname-taken warning on the completion
            // panel.
            view.EnterNickName();
        }
    }


    [Subscribe(CMD.VERIFICATION)]
    public void SendVerificationRecive(CommonResponse response)
    {
        if (response.Code == CodeType.SUCCESS)
        {
            // UILoginPanel.OnDestroy stops this same "UILoginPanel" key, so the countdown ends
            // with the panel.
            view.StartCountDown("UILoginPanel");
        }
        else
        {
            UIAssistCanvasControl.ShowToast(response.Message, ToastStyle.DEFAULT);
        }
    }
    [Subscribe(CMD.ACTION_LOGIN_EXPIRE)]
    public void ReceiveLoginExpire(string msg)
    {
        view.LoginOK(false);
    }

    // 判断token
    public void JudgeToken()
    {
        if (PlayerPrefs.HasKey(GameConstant.PrefsKey.LOGIN_TYPE_KEY))
        {
            LoginType type = (LoginType)PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_TYPE_KEY);
            // A saved WeChat type shows the enter view directly. Other saved types show it only
            // when a token key exists, and with no saved type the login buttons show.
            if (type == LoginType.WEIXIN)
            {
                bool isValid = LoginCore.IsAuthValid(type);
                view.LoginOK(true);
            }
            else
            {
                bool hasToken = HasToken();
                view.LoginOK(hasToken);
            }
        }
        else
        {
            view.LoginOK(false);
        }
        // This runs on every path, after the login state has been set.
        view.ShowWechat(IsShowWechat());
    }

    public bool IsShowWechat()
    {
        // Only on iPhone does the WeChat button depend on the client check; every other platform
        // shows it.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (GameApplication.Instance.IsClientValid(PlatformType.WeChat))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    public void Logout()
    {
        LoginType type = (LoginType)PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_TYPE_KEY);
        if (type == LoginType.WEIXIN || type == LoginType.QQ)
        {
            // On iPhone the WeChat button follows the client check for the saved platform, so a
            // saved QQ type decides it through QQ's client.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!GameApplication.Instance.IsClientValid(LoginCore.Convert(type)))
                {
                    view.ShowWechat(false);
                }
                else
                {
                    view.ShowWechat(true);
                }
            }
        }
        LoginCore.Out();
        view.LoginOK(false);
    }

    public bool IsHandset(string str_handset)
    {
        // Matches exactly 11 characters: a 1, one character from the bracket class, then nine
        // digits. For example, "13912345678" matches and "12912345678" does not.
        return System.Text.RegularExpressions.Regex.IsMatch(str_handset, @"^1[3|4|5|7|8][0-9]\d{8}$");
    }

    public bool HasToken()
    {
        // Only the key's presence counts, not its value.
        return PlayerPrefs.HasKey(GameConstant.PrefsKey.LOGIN_TOKEN_KEY);
    }
}
