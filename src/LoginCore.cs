/*
 * Starts logins against the server. Token, phone-code and native SDK logins all end in Send, which
 * sends a LoginRequest carrying the device id and the current scene value and sets the analytics
 * account type. SDKIn saves the login type in preferences so that Out can later cancel the
 * matching ShareSDK authorization before wiping all preferences.
 */
using UnityEngine;

public class LoginCore:MonoBehaviour
{
    const int LOGIN = 1;
    /// <summary>
    /// Static and shared by all calls; In can set another scene value, which later Send calls keep
    /// until SDKIn or MobileIn set it back to LOGIN.
    /// </summary>
    private static int scene = LOGIN;

    public static bool IsAuthValid(LoginType type)
    {
        return GameApplication.Instance.IsAuthorize(Convert(type));
    }

    public static void TokenIn(string token)
    {
        Send((int)LoginType.TOKEN, token, null);
    }

    public static void SDKIn(LoginType type)
    {
        PlayerPrefs.SetInt(GameConstant.PrefsKey.LOGIN_TYPE_KEY, (int)type);
        PlayerPrefs.Save();
        scene = LOGIN;
        SDK.Login((int)type);
    }

    public static void MobileIn(LoginType type, string tel, string code)
    {
        scene = LOGIN;
        Send((int)type, tel, code);
    }

    public static void In(int scene = LOGIN)
    {
        LoginCore.scene = scene;
        // This is the token MessageHandler saves after an online login, or an empty string if none
        // has been stored.
        string token = PlayerPrefs.GetString(GameConstant.PrefsKey.LOGIN_TOKEN_KEY);
        TokenIn(token);
    }

    public static void Out()
    {
        LoginType type = (LoginType)PlayerPrefs.GetInt(GameConstant.PrefsKey.LOGIN_TYPE_KEY);
        GameApplication.Instance.Logout(Convert(type));
        PlayerPrefs.DeleteAll();
    }

    public static void Send(int loginType, string userId, string code = null)
    {
        string devId = SystemInfo.deviceUniqueIdentifier;
        LoginRequest request = new LoginRequest(loginType, userId, code, devId, scene);
        ServerCore.Send(CMD.LOGIN, request, true);

        // WeChat and QQ logins map to their own account types; token, phone and all other logins
        // are recorded as Registered.
        DCAccountType dcType = DCAccountType.Registered;
        switch (loginType)
        {
            case (int)LoginType.WEIXIN:
                dcType = DCAccountType.WeiXin;
                break;
            case (int)LoginType.QQ:
                dcType = DCAccountType.QQ;
                break;
            default:
                break;
        }
        DCAccount.setAccountType(dcType);
    }

    public static cn.sharesdk.unity3d.PlatformType Convert(LoginType type)
    {
        if (type == LoginType.WEIXIN)
        {
            return cn.sharesdk.unity3d.PlatformType.WeChat;
        }

        if (type == LoginType.QQ)
        {
            return cn.sharesdk.unity3d.PlatformType.QQ;
        }

        return cn.sharesdk.unity3d.PlatformType.Unknown;
    }
}
