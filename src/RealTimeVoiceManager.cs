using System;
using gcloud_voice;
using UnityEngine;

/// <summary>
/// 实时语音：GCloud 语音引擎的单例封装。先 Init（SDK.InitVoice），再进出小队语音房间、开关麦克风和扬声器。
/// The engine answers joins and quits on Poll, which SDK.Update and MainScene.Update call every
/// frame; only the join result goes to OnResult.
/// </summary>
public class RealTimeVoiceManager
{
    private static class Inner
    {
        internal static RealTimeVoiceManager INSTANCE = new RealTimeVoiceManager();
    }

    /// <summary>
    /// 语音日志
    /// </summary>
    public Action<string> LogEvent;

    /// <summary>
    /// 加入语音房间的结果
    /// </summary>
    public Action<bool> OnResult;

    private IGCloudVoice voiceEngine;

    /// <summary>
    /// 当前语音房间，不在房间时为 null
    /// </summary>
    private string roomName;

    private RealTimeVoiceManager()
    {
        voiceEngine = GCloudVoice.GetEngine();
        voiceEngine.OnJoinRoomComplete += OnJoinRoomComplete;
        voiceEngine.OnQuitRoomComplete += OnQuitRoomComplete;
        // 语音测试场景(MainScene)不调用 Init, 所以先用本机标识初始化
        Init(SDK.Voice.APP_ID, SDK.Voice.APP_KEY, SystemInfo.deviceUniqueIdentifier);
    }

    public static RealTimeVoiceManager GetInstance()
    {
        return Inner.INSTANCE;
    }

    /// <summary>
    /// Called again on every room entry with the player's id; the constructor first calls it with
    /// this device's id, for the voice test scene MainScene, which never calls it.
    /// </summary>
    public void Init(string appId, string appKey, string openId)
    {
        int err = voiceEngine.SetAppInfo(appId, appKey, openId);
        if (err == (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC)
        {
            err = voiceEngine.Init();
        }
        Log("初始化语音", err);
    }

    public void Poll()
    {
        voiceEngine.Poll();
    }

    /// <summary>
    /// 加入语音房间：成功要等 Poll 回调；调用即失败时马上通知 OnResult(false)
    /// </summary>
    public void JoinRoom(string roomName, int msTimeout = 10000)
    {
        int err = voiceEngine.JoinTeamRoom(roomName, msTimeout);
        if (err == (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC)
        {
            this.roomName = roomName;
        }
        else
        {
            Log("加入语音房间" + roomName, err);
            Result(false);
        }
    }

    /// <summary>
    /// 退出语音房间；不在房间时什么也不做
    /// </summary>
    public void QuitRoom(int msTimeout = 10000)
    {
        if (roomName == null)
        {
            return;
        }
        int err = voiceEngine.QuitRoom(roomName, msTimeout);
        if (err == (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC)
        {
            roomName = null;
        }
        else
        {
            Log("退出语音房间" + roomName, err);
        }
    }

    /// <summary>
    /// 开关麦克风，返回 true 表示麦克风开着
    /// </summary>
    public bool OpenCloseMic()
    {
        if (voiceEngine.GetMicState() == 1)
        {
            CloseMic();
        }
        else
        {
            OpenMic();
        }
        return voiceEngine.GetMicState() == 1;
    }

    /// <summary>
    /// 开关扬声器，返回 true 表示扬声器开着
    /// </summary>
    public bool OpenCloseSpeaker()
    {
        if (voiceEngine.GetSpeakerState() == 1)
        {
            CloseSpeaker();
        }
        else
        {
            OpenSpeaker();
        }
        return voiceEngine.GetSpeakerState() == 1;
    }

    public void OpenMic()
    {
        Log("打开麦克风", voiceEngine.OpenMic());
    }

    public void CloseMic()
    {
        Log("关闭麦克风", voiceEngine.CloseMic());
    }

    public void OpenSpeaker()
    {
        Log("打开扬声器", voiceEngine.OpenSpeaker());
    }

    public void CloseSpeaker()
    {
        Log("关闭扬声器", voiceEngine.CloseSpeaker());
    }

    /// <summary>
    /// 关闭麦克风和扬声器；不在房间时什么也不做
    /// </summary>
    public void ClearMicAndSpeaker()
    {
        if (roomName == null)
        {
            return;
        }
        CloseMic();
        CloseSpeaker();
    }

    private void OnJoinRoomComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
    {
        bool success = code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_JOINROOM_SUCC;
        Log("加入语音房间" + roomName + (success ? "成功" : "失败：" + code));
        Result(success);
    }

    private void OnQuitRoomComplete(IGCloudVoice.GCloudVoiceCompleteCode code, string roomName, int memberID)
    {
        Log("退出语音房间" + roomName + (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_QUITROOM_SUCC ? "成功" : "失败：" + code));
    }

    private void Result(bool success)
    {
        if (OnResult != null)
        {
            OnResult(success);
        }
    }

    private void Log(string action, int err)
    {
        if (err == (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC)
        {
            Log(action + "成功");
        }
        else
        {
            Log(action + "失败：" + (GCloudVoiceErr)err);
        }
    }

    private void Log(string log)
    {
        if (LogEvent != null)
        {
            LogEvent(log);
        }
    }
}
