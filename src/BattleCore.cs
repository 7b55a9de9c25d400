/*
 * Links the battle screen and the server in both directions. The Do and Post methods pack their
 * arguments with ByteBuffer.AllocateObjects and send them through ServerCore under a CMD code. The
 * methods marked Subscribe take decoded server messages and pass their fields to the
 * IBattleHandler given to the constructor. Those methods are wired up only between LogicStart and
 * LogicStop, which register and unregister this instance on the default EventBus; the Game
 * lifecycle methods do nothing. DO_BATTLE_ACTION and SEND_MESSSAGE are both sent and subscribed
 * to, so the server's reply to each request arrives at the matching receive method.
 */
using System.Collections.Generic;
using MELVANIA.Event;
using MELVANIA.Net;

public class BattleCore : IBattleCore
{
    /// <summary>
    /// Takes every callback below and is set only in the constructor; nothing checks it for null
    /// before use.
    /// </summary>
    private IBattleHandler handler;

    public BattleCore(IBattleHandler handler)
    {
        this.handler = handler;
    }

    public void GameStart()
    {
    }

    public void GameStop()
    {
    }

    public void GameResume()
    {
    }

    public void GamePause()
    {
    }

    public void LogicStart()
    {
        // Registration is what connects the Subscribe methods to incoming messages, so LogicStart
        // must come before any server push is expected, and it should be paired with LogicStop.
        EventBus.GetDefault().Register(this);
    }
    public void LogicStop()
    {
        EventBus.GetDefault().UnRegister(this);
    }
    //点麦发言
    public void DoStopSpeak(int type)
    {
        // The single int is the whole payload.
        ServerCore.Send(CMD.DO_STOP_SPEAK, ByteBuffer.AllocateObjects(type));
    }

    /// <summary>
    /// 发送角色操作行为
    /// </summary>
    public void DoBattleAction(BattleActionType actionType, int seatNo)
    {
        // The action type is narrowed to short before packing, so the payload is a short followed
        // by the int seat number; the order and types of these arguments form the message layout.
        ServerCore.Send(CMD.DO_BATTLE_ACTION, ByteBuffer.AllocateObjects((short)actionType, seatNo));
    }

    [Subscribe(CMD.DO_BATTLE_ACTION)]
    public void ReceiveActionResult(BattleActionResponse response)
    {
        // Only a SUCCESS code passes the seat and action type on; any other code shows the
        // server's message as a toast instead.
        if (response.Code == CodeType.SUCCESS)
        {
            handler.OnBattleActionResult(response.SeatNo, response.Type);
        }
        else
        {
            handler.OnShowToast(response.Message);
        }
    }

    [Subscribe(CMD.RECEIVE_COUNTDOWN_TIME)]
    public void ReceiveCountdown(CountdownReceive response)
    {
        handler.OnCountdown(response.Time);
    }

    [Subscribe(CMD.RECEIVE_MIC_STATUS)]
    public void ReceiveMicStatus(MicStatusReceive receive)
    {
        handler.OnMicStatus(receive.Status);
    }

    [Subscribe(CMD.RECEIVE_BATTLE_NODE)]
    public void ReceiveBattleNode(BattleNodeReceive response)
    {
        handler.OnBattleNode(response.Node);
    }

    /// <summary>
    /// 收到抢角色的身份列表
    /// </summary>
    [Subscribe(CMD.RECEIVE_BATTLE_IDENTITY_ROB)]
    public void ReceiveBattleRobRole(BattleRobIdentityReceive response)
    {
        handler.OnRobIdentity(response.IdentityList);
    }

    /// <summary>
    /// 确认抢角色
    /// </summary>
    public void DoIdentityRob(RoleType roleType)
    {
        // The role goes out as its int value.
        ServerCore.Send(CMD.DO_IDENTITY_ROB, ByteBuffer.AllocateObjects((int)roleType));
    }

    [Subscribe(CMD.RECEIVE_ROB_ROLE)]
    public void ReceiveRobRole(RobRoleReceive receive)
    {
        handler.OnRobRole(receive.BuyUserty, receive.ItemId, receive.Price);
    }

    [Subscribe(CMD.RECEIVE_BATTLE_ACTION)]
    public void ReceiveBattleAction(BattleActionReceive receive)
    {
        handler.OnBattleAction(receive.Action);
    }

    [Subscribe(CMD.RECEIVE_BATTLE_LOG)]
    public void ReceiveBattleLog(BattleLogReceive receive)
    {
        handler.OnBattleLog(receive.Log);
    }

    [Subscribe(CMD.RECEIVE_REPLAY_MESSAGE)]
    public void ReceiveReplayMessage(ReplayMessageReceive receive)
    {
        handler.OnReplayMessage(receive.InfoList, receive.LogList);
    }

    [Subscribe(CMD.RECEIVE_BATTLE_TIME_CHANGE)]
    public void ReceiveBattleTimeUpdate(BattleTimeReceive response)
    {
        handler.OnGameTimeChanged(response.Time);
    }

    [Subscribe(CMD.RECEIVE_ROLE_MESSEGE_CHANGE)]
    public void ReceiveRoleMessegeChange(RoleMessegeChangeReceive receive)
    {
        handler.OnSeatRoleChange(receive.IsShow, receive.RoleList);
    }

    [Subscribe(CMD.RECEIVE_BATTLE_DEAD_LIST)]
    public void ReceiveBattleDeadList(DeadReceive receive)
    {
        // The night and role status travel in the same callback as the dead list.
        handler.OnDeadList(receive.DeadList, receive.Night,receive.RoleStatus);
    }

    [Subscribe(CMD.RECEIVE_BATTLE_EXILE_RAN_LIST)]
    public void ReceiveBattleExileRanList(ElectionRanReceive receive)
    {
        handler.OnExileRanList(receive.AllList, receive.PuthandList);
    }

    [Subscribe(CMD.RECEIVE_BATTLE_VOTE)]
    public void ReceiveBattleVote(VoteBattleNodeReceive receive)
    {
        handler.OnBattleVote(receive.VoteBattleNode);
    }

    /// <summary>
    /// 恶人出手
    /// </summary>
    [Subscribe(CMD.RECEIVE_WOLF_KILL_ACTION)]
    public void ReceiveWolfKillAction(WolfKillReceive receive)
    {
        handler.OnWolfKill(receive.KillerList);
    }

    [Subscribe(CMD.RECEIVE_VOTE_RESULT)]
    public void ReceiveVote(VoteResultReceive response)
    {
        handler.OnBattleVoteResult(response.VoteDict);
    }

    [Subscribe(CMD.RECEIVE_RAN_RESULT)]
    public void ReceiveExileRan(RunResultReceive receive)
    {
        handler.OnRanResult(receive.SeatNo);
    }

    [Subscribe(CMD.RECEIVE_BATTLE_RESULT)]
    public void ReceiveBattleResult(BattleResultReceive receive)
    {
        handler.OnBattleResult(receive.Result);
    }

    //发送群聊或者悄悄话
    public void PostSendMessage(ChatMessageType type, string to, string content)
    {
        // The payload is the type as an int, then the recipient and the content strings, in that
        // order.
        ServerCore.Send(CMD.SEND_MESSSAGE, ByteBuffer.AllocateObjects((int)type, to, content));
    }

    [Subscribe(CMD.SEND_MESSSAGE)]
    public void ReceiveSendMessage(CommonResponse response)
    {
        // The response fields are not read; any reply to a sent message clears the input box.
        handler.ClearInput();
    }

    [Subscribe(CMD.RECEIVE_CHAT_MESSAGE)]
    public void ReceiveChatMessage(ChatMessageReceive receive)
    {
        handler.OnChatMessage(receive.MessageList, receive.Type);
    }

    public void PostUseTimeCard()
    {
        // This command and the one below carry only a true flag as payload.
        ServerCore.Send(CMD.USE_TIME_CARD, true);
    }
    
    public void PostUseCardShow()
    {
        ServerCore.Send(CMD.USE_SHOW_CARD, true);
    }
    

    [Subscribe(CMD.USE_SHOW_CARD)]
    public void UseCardReceiive(CommonResponse response)
    {

    }

    [Subscribe(CMD.RECEIVE_BATTLE_EXILE_VOTE_RESULT)]
    [System.Obsolete("废弃了")]
    public void ReceiveBattleExileVoteResult(ExileVoteResultReceive receive)
    {
        var result = receive.Result;
    }
}
