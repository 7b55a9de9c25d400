using UnityEngine;
using System.Collections;

public class SDK : MonoBehaviour
{
    private static bool isInit = false;

    private static System.Action<string> bc;

    public class Voice
    {
        public const string APP_ID = "YOUR_VOICE_APP_ID";
        public const string APP_KEY = "YOUR_VOICE_APP_KEY";
    }

    public class QQLogin
    {
        public const string APP_ID = "";
        public const string APP_KEY = "";
    }

    public class WxLogin
    {
        public const string APP_ID = "";
        public const string APP_KEY = "";
    }

    public class Bugly
    {
        public const string APP_ID = "YOUR_BUGLY_APP_ID";
        public const string APP_KEY = "YOUR_BUGLY_APP_KEY";
    }

    public class Mob
    {
        public const string APP_ID = "YOUR_MOB_APP_ID";
        public const string APP_KEY = "YOUR_MOB_APP_KEY";
    }

    public class Ali
    {

    }

    public void InitBugly()
    {
        BuglyAgent.ConfigDebugMode(false); 
        BuglyAgent.InitWithAppId(SDK.Bugly.APP_ID);
        BuglyAgent.EnableExceptionHandler();
        BuglyAgent.RegisterLogCallback(OnLogHandler);
    }

    /// <summary>
    /// 显示Unity引擎的错误、异常与断言信息
    /// </summary>
    /// <param name="condition">Condition.</param>
    /// <param name="stackTrace">Stack trace.</param>
    /// <param name="type">Type.</param>
    public void OnLogHandler(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
        {
            UIAssistCanvasControl.ShowBugTip(condition + "\n" + stackTrace);
        }
    }

    public static void InitVoice(string openId)
    {
        RealTimeVoiceManager.GetInstance().Init(SDK.Voice.APP_ID, SDK.Voice.APP_KEY, openId);
        RealTimeVoiceManager.GetInstance().LogEvent = log =>
        {
            Debug.Log(log);
        };
    }

    void Awake()
    {
        if (!isInit)
        {
            InitBugly();
            isInit = true;
        }
    }

    void Update()
    {
        RealTimeVoiceManager.GetInstance().Poll();
    }

    void OnDestroy()
    {
        BuglyAgent.UnregisterLogCallback(OnLogHandler);
        RealTimeVoiceManager.GetInstance().QuitRoom(15 * 1000);
    }

    public static bool IsLoginAuthValid(int type)
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return obj_Activity.Call<bool>("isAuthValid", type);
            }
        }
#else
        return false;
#endif
    }

    public static void Login(int type)
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("login", type);
            }

        }
        #endif
    }

    public static void Logout(int type)
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("logout", type);
            }

        }
        #endif
    }

    public static void Pay(int type, string orderInfo)
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("pay", type, orderInfo);
            }

        }
        #endif
    }

    public static void Share(string title, string text, string imageUrl, string imagePath)
    {
        #if UNITY_ANDROID && !UNITY_EDITOR
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("share", title, text, imageUrl, imagePath);
            }

        }
        #endif
    }
}
