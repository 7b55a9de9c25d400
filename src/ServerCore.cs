/*
 * Owns the game-server connection while this object lives. Awake registers with the EventBus, sets
 * this object as the socket dispatcher, connects and starts a background heartbeat thread.
 * DispatchMessage parses incoming Protocols with BaseResponse.Factory on the calling thread, then
 * queues the UI work and MessageHandler.Handler onto the main thread through Loom. DispatchState
 * tracks the static isConnect flag that the heartbeat thread reads. The static Send overloads
 * check reachability and usually show a loading indicator, which the next dispatched response
 * hides.
 */
using System;
using System.Collections;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using MELVANIA.Event;
using MELVANIA.Net;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ServerCore : MonoBehaviour, IDispatcher
{
    /// <summary>
    /// 心跳线程标记
    /// </summary>
    private static bool HeartBeatFlag = true;

    /// <summary>
    /// Invoked with no arguments after each PAY_MESSAGE is handled, if it is set.
    /// </summary>
    public static System.Action OnResult = null;

    /// <summary>
    /// Written on the main thread inside DispatchState and read by the heartbeat thread. Every
    /// state other than CONNECTED sets it false, so heartbeats pause while connecting, after errors
    /// and during retries.
    /// </summary>
    public static bool isConnect = false;

    /// <summary>
    /// 心跳线程
    /// </summary>
    private Thread heartBeatThread;

    void Awake()
    {
        InitServer();
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        // Clearing the static flag ends the heartbeat loop after at most one more sleep.
        HeartBeatFlag = false;
        SocketManager.GetInstance().AllDisconnect();
        EventBus.GetDefault().UnRegister(this);
    }

    /// <summary>
    /// 派发日志
    /// </summary>
    /// <param name="log">Log.</param>
    public void DispatchLog(string log)
    {
        Loom.QueueOnMainThread(() =>
        {
            Debug.Log(log);
        });
    }

    /// <summary>
    /// 派发消息
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="p">P.</param>
    public void DispatchMessage(string key, Protocol p)
    {
        try
        {
            // Heartbeat replies are dropped before logging or parsing, so they never hide the
            // loading indicator or reach handlers.
            if (p.CommandId == CMD.HEART_BEAT)
            {
                return;
            }
            DispatchLog("接收:" + p.CommandId);

            // Parsing, including each subclass's Convert, runs here on the calling thread. An
            // unknown command makes Battle.Factory throw, and the catch below turns that into two
            // log lines.
            BaseResponse response = BaseResponse.Factory(p);

            if (response == null)
            {
                DispatchLog("不处理的命令 : " + p.CommandId);
                return;
            }
            Loom.QueueOnMainThread(()=> {
                DoDispatchMessageOnMainThread(p.CommandId, response);
            });
        }
        catch (Exception e)
        {
            // On a parse failure the message is dropped and the loading indicator stays visible.
            DispatchLog(e.Message);
            DispatchLog(e.StackTrace);
        }
    }

    void DoDispatchMessageOnMainThread(int cmdId, BaseResponse response) {
        // Every parsed response hides the loading indicator, whatever its command.
        UIAssistCanvasControl.HideLoading();
        // ERROR and INIT both toast Message; an INIT from an empty body shows the placeholder
        // text. MessageHandler.Handler still runs for every code.
        if (response.Code == CodeType.ERROR)
        {
            UIAssistCanvasControl.ShowToast(response.Message, ToastStyle.DEFAULT);
        }
        else if (response.Code == CodeType.INIT)
        {
            UIAssistCanvasControl.ShowToast(response.Message, ToastStyle.DEFAULT);
        }
        MessageHandler.Handler(cmdId, response);
    }

    /// <summary>
    /// 派发Socket状态通知
    /// </summary>
    /// <param name="state">连接状态</param>
    /// <param name="code">代码</param>
    /// <param name="message">信息描述</param>
    public void DispatchState(SocketState state, int code, string message, object param)
    {

        string log = state + "===" + code + "===" + message;
        DispatchLog(log);
        Loom.QueueOnMainThread(() =>
        {
            // Reset on every state change and set true only in the CONNECTED case.
            isConnect = false;
            switch (state)
            {
                case SocketState.CONNECTING:
                    break;
                case SocketState.CONNECTED:
                    isConnect = true;
                    EventBus.GetDefault().Post(CMD.ACTION_LOGIN_SUC,"socket连接成功");
                    // Runs after every successful connect, including reconnects, and decides from
                    // the current scene whether to log in again.
                    ReLogin();
                    break;
                case SocketState.ERROR:
                    string messageTip = string.Empty;
                    // Only error code 10051 gets a message text; other codes toast an empty string
                    // when outside build scene 0.
                    if (code == 10051)
                    {
                        messageTip = "网络异常,请检查网络环境再重试！";
                    }
                    if (SceneManager.GetActiveScene().buildIndex != 0)
                    {
                        UIAssistCanvasControl.ShowToast(messageTip, ToastStyle.DEFAULT);
                    }
                    break;
                case SocketState.DISCONNECTED:
                    break;
                case SocketState.RETRY_CONNECT:
                    // param carries the retry attempt number as a boxed int, and the cast throws
                    // for any other type. The loading indicator is shown only on attempt 1, while
                    // the toast repeats on every attempt; both are skipped in build scene 0.
                    int time = (int)param;
                    if (time == 1)
                    {
                        if (SceneManager.GetActiveScene().buildIndex != 0)
                        {
                            UIAssistCanvasControl.ShowLoading(0);
                        }
                    }
                    if (SceneManager.GetActiveScene().buildIndex != 0)
                    {
                        UIAssistCanvasControl.ShowToast("重连中...", ToastStyle.DEFAULT);
                    }
                    break;
            }
        });
    }

    public void TestUnity(string text)
    {
        Debug.Log("onCall : " + text);
        UIAssistCanvasControl.ShowToast(text, ToastStyle.DEFAULT);
    }

    /// <summary>
    /// 接收来自SDK传递过来的登陆相关参数
    /// </summary>
    /// <param name="loginParams">Login parameters.</param>
    [Subscribe(CMD.ACTION_LOGIN_CALLBACK)]
    public void ReceiveSDKLoginParams(Hashtable loginParams)
    {
        DispatchLog("on login");
        // The login type comes from PlayerPrefs, which returns 0 if it was never stored or was
        // cleared by DeleteAll.
        User user = new User(loginParams);
        int loginType = PlayerPrefs.GetInt(SDKConstant.LOGIN_TYPE_KEY);
        LoginCore.Send(loginType, user.Id);
    }
    /// <summary>
    /// 重新登陆游戏
    /// </summary>
    private void ReLogin()
    {
        // Build indexes 0 and 1 only hide the loading indicator. Any later index is passed to
        // LoginCore.In; for example, index 3 logs in again for scene 3.
        int index = SceneManager.GetActiveScene().buildIndex;
        if (index > 1)
        {
            DispatchLog("重连成功 : 重新登录");
            LoginCore.In(index);
        }
        else
        {
            UIAssistCanvasControl.HideLoading();
        }
    }

    [Subscribe(CMD.LOGIN)]
    public void ReceiveLoginResponse(LoginResponse response)
    {
        UIAssistCanvasControl.HideLoading();
        // Only SUCCESS inspects LoginStatus. Status 1 loads player.Scene, unless it is -1, and
        // reports the account to the DC analytics calls; 2 posts the completion event; 3 posts
        // expiry, wipes PlayerPrefs and toasts; any other value toasts a duplicate-login message.
        // Every non-SUCCESS code toasts Message.
        switch (response.Code)
        {
            case CodeType.SUCCESS:
                Player player = response.Player;
                if (player.LoginStatus == 1)
                {
                    if (player.Scene != -1)
                    {
                        SceneManager.LoadScene(player.Scene);
                        string playerId = player.Id;
                        DCAccount.login(playerId);
                        DCGender gender = player.Sex == SexType.MALE ? DCGender.male : DCGender.female;
                        //玩家归属当前渠道的账户id，游戏的性别，游戏级别初始化
                        DCAccount.setGender(gender);
                        DCAccount.setLevel(player.Level);
                        //当前游戏的货币发行系统留存量初始化
                        DCCoin.setCoinNum(player.DiamondCount, "网杀币");
                    }
                }
                else if (player.LoginStatus == 2)
                {
                    EventBus.GetDefault().Post(CMD.ACTION_COMPLETION, "补全信息");
                }
                else if (player.LoginStatus == 3)
                {
                    EventBus.GetDefault().Post(CMD.ACTION_LOGIN_EXPIRE, "登陆过期");
                    PlayerPrefs.DeleteAll();
                    UIAssistCanvasControl.ShowToast("登录过期,请重新登录!", ToastStyle.DEFAULT);

                }
                else
                {
                    UIAssistCanvasControl.ShowToast("重复登录!", ToastStyle.DEFAULT);
                }
                break;
            default:
                UIAssistCanvasControl.ShowToast(response.Message, ToastStyle.DEFAULT);
                break;
        }
    }

    /// <summary>
    /// 支付相关接收的消息
    /// </summary>
    /// <param name="receive">Receive.</param>
    [Subscribe(CMD.PAY_MESSAGE)]
    public void ReceivePayMessage(PayReceive receive)
    {
        Debug.Log("接收到服务端的消息 : 支付成功" + receive.Count);
        //支付相关回调
        int current = GameDataManager.GetInstance().CurrentPlayer.DiamondCount;
        DCCoin.gain("玩家付费充值", "网杀币", receive.Count, current);
        // The transaction id passed here is the order id prefixed with "ck_ipa".
        DCVirtualCurrency.paymentSuccess(receive.OrderId, "ck_ipa" + receive.OrderId, receive.Amount, receive.MontyType, receive.PayType);
        
        UIAssistCanvasControl.ShowPaySuccess(receive.Count);

        if (OnResult != null)
        {
            OnResult();
        }
    }

    /// <summary>
    /// 初始化服务器相关
    /// </summary>
    void InitServer()
    {
        // The dispatcher is set before Connect, so callbacks from the first connection attempt
        // already reach this object.
        EventBus.GetDefault().Register(this);
        SocketManager.GetInstance().Register(SocketConstant.GAME_SERVER);
        SocketManager.GetInstance().Init(SocketConstant.GAME_SERVER, GameConstant.Server.IP, GameConstant.Server.PORT);
        SocketManager.GetInstance().SetDispatcher(SocketConstant.GAME_SERVER, this);
        SocketManager.GetInstance().Connect(SocketConstant.GAME_SERVER);
        heartBeatThread = new Thread(SendHeartBeat);
        // A background thread does not keep the process alive when the application exits.
        heartBeatThread.IsBackground = true;
        heartBeatThread.Start();
        
        
        // Stays visible until the first dispatched response or ReLogin hides it.
        UIAssistCanvasControl.ShowLoading(HandleConstant.SHOW_LOADING);
    }

    public void SendHeartBeat()
    {
        while (HeartBeatFlag)
        {
            // The loop sleeps on every pass, connected or not, so after a reconnect the first
            // heartbeat goes out within one interval.
            if (isConnect) {
                SocketManager.GetInstance()
                         .Send(SocketConstant.GAME_SERVER, CMD.HEART_BEAT);
            }
            Thread.Sleep(GameConstant.Server.HEART_BEAT_REPEAT_TIME);
        }
    }

    /// <summary>
    /// 离线
    /// </summary>
    /// <param name="response">Response.</param>
    [Subscribe(CMD.RECEIVE_OFF_LINE)]
    public void ReceiveOfflineResponse(OfflineReceive response)
    {
        //清除所有数据
        PlayerPrefs.DeleteAll();
        // Deleting all preferences also removes the stored login type, so the next SDK login reads
        // 0.
        PlayerPrefs.Save();
        if (SceneManager.GetActiveScene().buildIndex != SceneConstant.LOGIN_PAGE)
        {
            SceneManager.LoadScene(SceneConstant.LOGIN_PAGE);
        }
        // ReasonType indexes TextConstant.LOGIN_ERROR directly, with no range check here.
        UIAssistCanvasControl.ShowToast(TextConstant.LOGIN_ERROR[response.ReasonType], ToastStyle.DEFAULT);
    }

    /// <summary>
    /// 发送无数据协议
    /// </summary>
    /// <param name="commandId"></param>
    public static void Send(int commandId, bool isShowLoading = true)
    {
        // When the network is unreachable, only a toast is shown and nothing is sent. Otherwise
        // the loading indicator is shown unless isShowLoading is false, and the next dispatched
        // response hides it.
        if (CheckNet())
        {
            if (isShowLoading)
            {
                UIAssistCanvasControl.ShowLoading(HandleConstant.SHOW_LOADING);
            }
            SocketManager
                .GetInstance()
                .Send(SocketConstant.GAME_SERVER, commandId);
        }
        else
        {
            UIAssistCanvasControl.ShowToast("网络异常", ToastStyle.DEFAULT);
        }
    }
    /// <summary>
    /// 发送数据协议
    /// </summary>
    /// <param name="commandId"></param>
    /// <param name="sendData"></param>
    public static void Send(int commandId, IBuffer sendData, bool isShowLoading = true)
    {
        // Same checks as the overload above. The IBuffer is sent as a PLAYER_REQUEST, so a
        // BaseRequest subclass can be passed directly.
        if (CheckNet())
        {
            if (isShowLoading)
            {
                UIAssistCanvasControl.ShowLoading(HandleConstant.SHOW_LOADING);
            }
            SocketManager.GetInstance()
                         .Send(SocketConstant.GAME_SERVER, ProtocolType.PLAYER_REQUEST, commandId, sendData);
        }
        else
        {
            UIAssistCanvasControl.ShowToast("网络异常", ToastStyle.DEFAULT);
        }
    }

    /// <summary>
    /// 发送数据协议
    /// </summary>
    /// <param name="commandId"></param>
    /// <param name="buffer"></param>
    public static void Send(int commandId, ByteBuffer buffer, bool isShowLoading = true)
    {
        // Same as the IBuffer overload, but takes a raw ByteBuffer.
        if (CheckNet())
        {
            if (isShowLoading)
            {
                UIAssistCanvasControl.ShowLoading(HandleConstant.SHOW_LOADING);
            }
            SocketManager.GetInstance()
                         .Send(SocketConstant.GAME_SERVER, ProtocolType.PLAYER_REQUEST, commandId, buffer);
        }
        else
        {
            UIAssistCanvasControl.ShowToast("网络异常", ToastStyle.DEFAULT);
        }
    }

    
    /// <summary>
    /// 检查网络是否可用
    /// </summary>
    /// <returns></returns>
    public static bool CheckNet()
    {
        // Reflects only whether any network is reachable, not whether the game-server socket is
        // connected; isConnect tracks that.
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
