/*
 * Acts as the login view. It creates the LoginPresenter, forwards button clicks to it, and
 * implements the ILoginView callbacks that switch between the login buttons and the enter view.
 * Start wires the completion panel's confirm event to CompletionInfo before JudgeToken decides
 * which view to show. For mobile login, IsHandset must accept the number before a code is
 * requested, and both fields must be filled to log in. A successful code request starts a
 * 60-second countdown keyed "UILoginPanel", which OnDestroy stops.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UILoginPanel : MonoBehaviour, ILoginView
{
    LoginPresenter loginPresenter;

    public UICompletionPanel completionPanel;

    public GameObject gameLogin;
    public GameObject gameEnter;

    public Text nickNameText;

    public GameObject startGameGray;

    public GameObject wechatLogin;

    public Text version;

    #region 手机登录相关的代码
    public InputField mobileField;
    public InputField verificationFiele;
    public GameObject sendTimeTitle;
    public Text timeText;
    private int countDownTime = 60;
    #endregion

    private bool choiceProtocol = true;

    void Start()
    {
        version.text = GameApplication.Instance.version;
        loginPresenter = new LoginPresenter(this);
        // OnStart must run before JudgeToken.
        loginPresenter.OnStart();
        // This is subscribed before any server reply can ask for the completion popup.
        completionPanel.YES_CLICK_EVENT += CompletionNickNameDone;
        // JudgeToken calls back LoginOK and ShowWechat, so gameLogin, gameEnter and wechatLogin
        // must be assigned before Start runs.
        loginPresenter.JudgeToken();
        SetAudioKey();
        mobileField.keyboardType = TouchScreenKeyboardType.NumberPad;
        verificationFiele.keyboardType = TouchScreenKeyboardType.NumberPad;
    }

    private void OnDestroy()
    {
        loginPresenter.OnDestroy();
        // Stops the countdown that StartCountDown started under the same key, so its callback
        // stops touching this panel.
        GameTimer.StopTimerByKey("UILoginPanel");
    }

    public void EnterNickName()
    {
        completionPanel.NickNameRepetition();
    }

    public void DoWechat()
    {
        loginPresenter.WeChatLogin();
    }

    public void DoQQ()
    {
        loginPresenter.QQLogin();
    }

    public void StartLogin()
    {
        // This goes straight to token login. The presenter's StartLogin would instead send a saved
        // WeChat type to WeChat login.
        loginPresenter.TokenLogin();
    }

    public void Logout()
    {
        loginPresenter.Logout();
    }

    public void CompletionNickNameDone(short sex, string nickname)
    {
        loginPresenter.CompletionInfo(sex, nickname);
    }

    public void ShowLoading()
    {
        UIAssistCanvasControl.ShowLoading(LoadingStyle.LOADING);
    }

    public void HideLoading()
    {
        UIAssistCanvasControl.HideLoading();
    }

    public void SwitchMainScene()
    {
        SceneManager.LoadScene("Home");
    }

    public void LoginOK(bool isLogin)
    {
        // When not logged in, or when no name is saved, nickNameText keeps its previous text.
        if (isLogin && PlayerPrefs.HasKey(GameConstant.PrefsKey.LOGIN_NAME_KEY))
        {
            string userName = PlayerPrefs.GetString(GameConstant.PrefsKey.LOGIN_NAME_KEY);
            nickNameText.text = userName;
        }
        gameLogin.SetActive(!isLogin);
        gameEnter.SetActive(isLogin);
    }

    public void ChoiceProtocol()
    {
        // choiceProtocol starts true, so the first call shows the grey start overlay and clears
        // the flag; the second call hides the overlay again.
        startGameGray.SetActive(choiceProtocol);
        choiceProtocol = !choiceProtocol;
    }

    public void ShowCompletionInfoPopup()
    {
        UIManager.Show(completionPanel);
    }

    public void HideCompletionInfoPopup()
    {
        UIManager.Hide(completionPanel);
    }

    public void CompletionInfoSuccess()
    {
        SwitchMainScene();
    }

    public void CompletionInfoFail(string error)
    {
        ShowToast(error, ToastStyle.ERROR);
    }

    public void ShowToast(string content, ToastStyle style)
    {
        UIAssistCanvasControl.ShowToast(content, style);
    }

    public void SendVerificationClick()
    {
        string mobile = mobileField.text;
        if (loginPresenter.IsHandset(mobile))
        {
            loginPresenter.SendVerification(mobile);
        }
        else
        {
            UIAssistCanvasControl.ShowToast("请输入正确的手机号", ToastStyle.DEFAULT);
        }
    }

    private void SetAudioKey()
    {
        // Only missing keys are set to 1, so settings already saved are kept.
        bool isAudio = !PlayerPrefs.HasKey(GameConstant.PrefsKey.LOGIN_AUDIO_KEY);
        bool isBGM = !PlayerPrefs.HasKey(GameConstant.PrefsKey.LOGIN_BGM_KEY);
        if (isAudio)
        {
            PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_AUDIO_KEY, 1);
        }
        if (isBGM)
        {
            PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_BGM_KEY, 1);
        }
    }
    public void EnterBtnClick()
    {
        string mobile = mobileField.text;
        // The phone number is only checked for being non-empty here; it does not go through
        // IsHandset.
        if (string.IsNullOrEmpty(mobile))
        {
            UIAssistCanvasControl.ShowToast("请输入手机号", ToastStyle.DEFAULT);
            return;
        }
        string code = verificationFiele.text;
        if (string.IsNullOrEmpty(code))
        {
            UIAssistCanvasControl.ShowToast("请输入验证码！", ToastStyle.DEFAULT);
            return;
        }
        else
        {
            loginPresenter.MobileLogin(mobile, code);
        }
    }
    public void StartCountDown(string key)
    {
        // The label starts at countDownTime, 60, before the first tick arrives.
        timeText.text = string.Format("重新发送({0})", countDownTime);
        UIManager.Show(sendTimeTitle);
        GameTimer.Execute(key, countDownTime, (time) =>
        {
            // The timer callback's UI work is wrapped in Loom.QueueOnMainThread.
            Loom.QueueOnMainThread(() =>
            {
                // Skips the update once the label has been destroyed or deactivated.
                if (timeText != null && timeText.isActiveAndEnabled)
                {
                    timeText.text = string.Format("重新发送({0})", time.ToString());
                    // At 0 the label is cleared and the resend title is hidden.
                    if (time <= 0)
                    {
                        timeText.text = string.Empty;
                        UIManager.Hide(sendTimeTitle);
                    }
                }
            });
        });
    }
    public void ShowWechat(bool show)
    {
        wechatLogin.SetActive(show);
    }
}
