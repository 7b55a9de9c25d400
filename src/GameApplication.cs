/*
 * Sets up one persistent application object on first load. It forwards Unity log messages to the
 * on-screen log, initializes the shared UI and data singletons, attaches the server and native SDK
 * components, and wires up ShareSDK and DataEye. Login, authorization and sharing calls go through
 * the ShareSDK component fetched in Awake. User-info results are posted on the event bus under
 * CMD.ACTION_LOGIN_CALLBACK. Payments check the network, build a URL through PayCore, fetch it in
 * a coroutine and give the caller's callback a PayResponse whether the request succeeds or fails.
 */
using UnityEngine;
using System;
using System.Collections;
using MELVANIA.Event;
using cn.sharesdk.unity3d;

public class GameApplication : MonoBehaviour {

    public Channel channel;

    /// <summary>
    /// Static, so any later copy of this object, for example one in a reloaded scene, sees it set
    /// and destroys itself in Awake.
    /// </summary>
    static bool initialize = false;

    static GameApplication instance;

    private ShareSDK share;

    public string version;

    private bool isPaused = false;

    public static GameApplication Instance
    {
        get { return instance; }
    }
    
    void Awake()
    {
        // Only the first instance survives; a duplicate is destroyed before it can register a
        // second log handler or add the components again.
        if (initialize)
        {
            Destroy(gameObject);
            return;
        }

        initialize = true;
        instance = this;

        Loom.Initialize();
        // Every Unity log message goes to the on-screen log; OnDestroy removes this handler again.
        Application.logMessageReceived += OnLog;

        UIAssistCanvasControl.Initialize();
        GameDataManager.GetInstance().Initialize();

        // The object is kept across scene loads, so the components added below live as long as the
        // application.
        DontDestroyOnLoad(gameObject);
        gameObject.AddComponent<ServerCore>();
        gameObject.AddComponent<SDK>();

        // initShare expects a ShareSDK component to be attached to this game object already.
        initShare();
        initDataEye();

        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void initShare()
    {
        share = GetComponent<ShareSDK>();

        share.authHandler = new ShareSDK.EventHandler(OnAuthResultHandler);
        share.showUserHandler = new ShareSDK.EventHandler(OnGetUserInfoResultHandler);
    }

    private void initDataEye()
    {
        // The public channel field is passed as its description text and used as the DataEye
        // channel id.
        DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DATAEYE_APP_ID", EnumUtils.GetDescription(channel, true));
        DCAgent.uploadNow();
        DCAgent.getUID();
    }

    #region authorize

    /// <summary>
    /// 请求授权回调
    /// </summary>
    /// <param name="reqID">请求ID </param>
    /// <param name="state">请求状态</param>
    /// <param name="type">请求授权的平台</param>
    /// <param name="result">返回结果：用户信息MAP </param>
    private void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
    }

    /// <summary>
    /// 请求用户资料回调
    /// </summary>
    /// <param name="reqID">请求ID</param>
    /// <param name="state">请求状态</param>
    /// <param name="type">用户所在的平台</param>
    /// <param name="result">用户信息Map </param>
    private void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // On success the raw result map is logged and posted on the event bus, so listeners of
        // CMD.ACTION_LOGIN_CALLBACK receive the Hashtable as it is.
        if (state == ResponseState.Success)
        {
            print("get user info result :");
            print(MiniJSON.jsonEncode(result));
            print("Get userInfo success !Platform :" + type);

            EventBus.GetDefault().Post(CMD.ACTION_LOGIN_CALLBACK, result);
            
        }
        else if (state == ResponseState.Fail)
        {
            // Failure and cancel both wipe all stored preferences, including the login token and
            // login type saved by the login code, before showing a toast.
            PlayerPrefs.DeleteAll();
            UIAssistCanvasControl.ShowToast("登录失败", ToastStyle.DEFAULT);
            // On failure the result map is read for its stack and msg entries, which are printed
            // for debugging.
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if(state == ResponseState.Cancel)
        {
            PlayerPrefs.DeleteAll();
            UIAssistCanvasControl.ShowToast("用户取消", ToastStyle.DEFAULT);
        }
    }

    /// <summary>
    /// 登录指定的平台， 并且获取用户资料
    /// </summary>
    /// <param name="type"></param>
   public void Login(PlatformType type)
    {
        // Unknown is what LoginCore.Convert returns for login types other than WeChat and QQ; this
        // wrapper and the other platform wrappers ignore it.
        if (type == PlatformType.Unknown)
        {
            return;
        }

        // Login goes through GetUserInfo, so its result arrives in OnGetUserInfoResultHandler and
        // not in the auth handler.
        share.GetUserInfo(type);
    }

    public void Authorize(PlatformType type)
    {
        if (type == PlatformType.Unknown)
        {
            return;
        }

        share.Authorize(type);
    }

    public void ShowShareMenu(string text, string path = "")
    {
        ShareContent content = new ShareContent();
        content.SetText(text);
        // Without a local image path, a fixed remote advertising image is shared instead.
        if (string.IsNullOrEmpty(path))
        {
            content.SetImageUrl("http://static.game.example/img/share/advertise.png");
        }
        else
        {
            content.SetImagePath(path);
        }

        content.SetTitle("网杀");
        share.ShowPlatformList(null, content, 100, 100);
    }

    public void ShareInviteCode(PlatformType platform, string title, string text)
    {
        ShareContent content = new ShareContent();
        content.SetText(text);
        content.SetImageUrl("http://static.game.example/img/share/advertise.png");
        content.SetTitle(title);
        content.SetUrl("http://www.game.example");
        // Sent as a web page, so the fixed url becomes the link target of the invite.
        content.SetShareType((int)ContentType.Webpage);
        share.ShareContent(platform, content);
    }

    public void ShareGameScreen(PlatformType platform, string title, string text, string path)
    {
        ShareContent content = new ShareContent();
        content.SetTitle(title);
        content.SetText(text);
        content.SetImagePath(path);
        content.SetUrl("http://www.game.example");
        share.ShareContent(platform, content);
    }

    public bool IsAuthorize(PlatformType type)
    {
        if (type == PlatformType.Unknown)
        {
            return false;
        }

        return share.IsAuthorized(type);
    }

    public bool IsClientValid(PlatformType type)
    {
        if (type == PlatformType.Unknown)
        {
            return false;
        }

        return share.IsClientValid(type);
    }

    public void Logout(PlatformType type)
    {
        if (type == PlatformType.Unknown)
        {
            return;
        }

        share.CancelAuthorize(type);
    }
    #endregion

    /// <summary>
    /// Only the message text is forwarded; the stack trace and log type are dropped.
    /// </summary>
    void OnLog(string message, string stacktrace, LogType type)
    {
        UIAssistCanvasControl.AddLog(message);
    }

	void Start () {
	}
	
	void Update () {

        // Unity reports the Android back button as Escape, so back navigation is checked here once
        // per frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameBackControl.BackClick();
        }
    }

    void OnDestroy()
    {
        // Only the live instance cleans up; a duplicate destroyed in Awake never added the log
        // handler and must not stop the shared timers.
        if (instance != this)
        {
            return;
        }
        // Preferences are written to disk and every GameTimer is stopped before the application
        // object goes away.
        PlayerPrefs.Save();

        GameTimer.Stop();
        Application.logMessageReceived -= OnLog;
        Destroy(gameObject);
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Losing focus and pausing both set isPaused; whichever callback arrives last decides its
        // value.
        isPaused = !hasFocus;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        isPaused = pauseStatus;
    }

    public void Pay(PayType type, string id, double money, Action<PayType, PayResponse> callback)
    {
        // With no network, the callback gets a failure response at once and no coroutine is
        // started.
        if (!ServerCore.CheckNet())
        {
            if (callback != null)
            {
                callback.Invoke(type, new PayResponse(0, string.Empty, "网络异常"));
            }
            return;
        }

        StartCoroutine(PayRequest(type, id, money, callback));
    }

    private System.Collections.IEnumerator PayRequest(PayType type, string id, double money, Action<PayType, PayResponse> callback)
    {
        string url = PayCore.BuildPayUrl(type, id, money);
        // An empty URL reports the pay type as unsupported; waiting one frame first keeps the
        // callback from running inside the Pay call itself.
        if (string.IsNullOrEmpty(url))
        {
            yield return 0;
            if (callback != null)
            {
                callback.Invoke(type, new PayResponse(0, string.Empty, "不支持充值"));
            }
            yield break;
        }

        WWW www = new WWW(url);
        // Yielding the WWW suspends the coroutine until the request completes.
        yield return www;

        // Only a finished request with no error is parsed; its body is read as PayResponse JSON,
        // so the field names must match code, content and message.
        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            if (callback != null)
            {
                callback.Invoke(type, JsonUtility.FromJson<PayResponse>(www.text));
            }
        }
        else
        {
            if (callback != null)
            {
                // A transport error gives the caller a PayResponse with code 0 and an error
                // message; no exception is raised.
                callback.Invoke(type, new PayResponse(0, string.Empty, "请求失败"));
            }
        }
    }
}
