using System.Collections.Generic;
using MELVANIA.Event;
using MELVANIA.Net;
using UnityEngine;
using System.Text;

/// <summary>
/// Presenter that the BattleCore it owns calls back into as its IBattleHandler; every handler
/// except the constructor assumes OnStart has already assigned room.
/// </summary>
public class RoomBattlePresenter : BasePresenter, IBattleHandler
{
    /// <summary>
    /// Target of every UI update; assigned once in the constructor.
    /// </summary>
    private IRoomBattleView view;

    /// <summary>
    /// Built with this presenter as its handler, started in OnStart and stopped in OnDestroy.
    /// </summary>
    private IBattleCore battleCore;

    /// <summary>
    /// Null until OnStart; all seat and player lookups in this class go through its SeatDict and
    /// PlayerDict.
    /// </summary>
    private Room room;

    /// <summary>
    /// Mirrors the last successful ready response; ExitRoom reads it to choose between leaving at
    /// once and showing a hint, and OnBattleResult resets it to false.
    /// </summary>
    private bool isReady = false;

    /// <summary>
    /// Set only in OnSeatRoleChange when the pushed seat is room.MySeatNo and cleared in
    /// OnBattleResult; null means no role is known, which several night checks treat like a
    /// seatless observer.
    /// </summary>
    private Role myRole;

    /// <summary>
    /// True when my seat was in the latest put-up-hand list from OnExileRanList; handed to the view
    /// whenever a speech starts.
    /// </summary>
    private bool ranMyself = false;

    /// <summary>
    /// Recomputed by CheckTreeHaveMe during every TreeUpdate; true when the current player is among
    /// the players whose SeatNo is 0.
    /// </summary>
    private bool treeHaveMe = false;

    public RoomBattlePresenter(IRoomBattleView view)
    {
        this.view = view;
        // Passing this makes the presenter receive the core's callbacks such as OnBattleAction,
        // OnDeadList and OnBattleResult.
        battleCore = new BattleCore(this);
    }

    public bool TreeHaveMe
    {
        get { return treeHaveMe; }
    }

    public Role MyRole
    {
        get { return myRole; }
    }

    public override void OnStart()
    {
        base.OnStart();

        battleCore.LogicStart();

        // Every later handler dereferences room, so this assignment has to come before any of them
        // run.
        room = GameDataManager.GetInstance().CurrentRoom;

        Player player = GameDataManager.GetInstance().CurrentPlayer;

        // Copies my seat number into the player object so TreeUpdate, which treats SeatNo 0 as
        // seatless, classifies me correctly.
        player.SeatNo = room.MySeatNo;

        // Seat UI is built only when the room arrived with a seat dictionary.
        if (room.SeatDict != null)
        {
            view.LoadSeatsUI(room.SeatDict);
        }

        // Voice is set up only for COMMON rooms; OpenCloseMic and OpenCloseSpeaker apply the same
        // pattern check, so other patterns make no voice calls from this class.
        if (room.RoomPattern == RoomPattern.COMMON)
        {
            //初始化语音
            SDK.InitVoice(player.Id);

            //监听语音加入房间结果
            RealTimeVoiceManager.GetInstance().OnResult += VoiceResult;

            //加入语音房间
            RealTimeVoiceManager.GetInstance().JoinRoom(room.GetVoiceId());
        }

        // Marks my seat with IsMe and stamps the current room status on every seat before the rest
        // of the UI is drawn.
        QueryMySeatUpdateSeatStatus(room.MySeatNo, room.Status);

        RoleMessegeChangeReceive roleReceive = GameDataManager.GetInstance().RoleListCache;
        // When joining a battle that is already past INIT, the cached role list is replayed so
        // seat roles and myRole are restored; in INIT no roles exist yet.
        if (room.Status != BattleStatus.INIT && roleReceive != null)
        {
            OnSeatRoleChange(roleReceive.IsShow, roleReceive.RoleList);
        }

        // Runs after the replay so it shows the restored role, or no role when myRole is still
        // null.
        view.ChangeMyRoleSign(MyRole, MySeatNo());

        // The room number is zero-padded to three digits, e.g. 7 becomes "007" and 123 stays
        // "123".
        view.SetRoomTitle(room.No.ToString("000"), room.GetRoomTitle());

        // Must run before GameStatusChange and IsHideReady below because it sets treeHaveMe, which
        // both of them receive.
        TreeUpdate();

        view.GameStatusChange(room.Status, 0, room.Type, treeHaveMe,room.RoomPattern);

        // Applies the room's current time: the speaker is muted when Night is 1, the mic is closed
        // and speaking and action marks are cleared.
        GameTimeChange(room.CurrentTime);

        if (room.Status == BattleStatus.INIT)
        {
            view.IsHideReady(treeHaveMe);
        }
    }

    public override void OnDestroy()
    {
        battleCore.LogicStop();

        //关闭所有声音
        AudioController.Instance.SoundAllPause();

        // Voice teardown mirrors the setup in OnStart and is skipped outside COMMON rooms.
        if (room.RoomPattern == RoomPattern.COMMON) {
            //清除相关语音房间监听
            RealTimeVoiceManager.GetInstance().ClearMicAndSpeaker();

            //退出语音房间
            RealTimeVoiceManager.GetInstance().QuitRoom();
        }

        AudioController.Instance.BGMStop();

        base.OnDestroy();
    }

    /// <summary>
    /// Handler subscribed in OnStart for the voice room join result. On success the speaker follows
    /// the room time: Night 1 mutes it and any other value opens it. On failure nothing is changed.
    /// </summary>
    public void VoiceResult(bool result)
    {
        if (result)
        {
            //观战时,若为夜晚时间,无论座位有没有人都静音
            if(room.CurrentTime.Night == 1) {
                OpenCloseSpeaker(false);
            }
            else
            {
                OpenCloseSpeaker(true);
            }
        }
    }

    /// <summary>
    /// 根据座位号和房间状态，设置自己的UI状态
    /// </summary>
    /// <param name="no"></param>
    /// <param name="status"></param>
    private void QueryMySeatUpdateSeatStatus(int no, BattleStatus status)
    {
        // Every seat gets IsMe and BStatus set and is redrawn; e.g. with no 3, seat 3 is marked as
        // mine and all other seats as not mine.
        foreach (Seat seat in room.SeatDict.Values)
        {
            if (seat.No == no)
            {
                seat.IsMe = true;
            }
            else
            {
                seat.IsMe = false;
            }
            seat.BStatus = status;

            view.SeatUpdate(seat);
        }
    }

    /// <summary>
    /// 清除座位上的所有状态UI
    /// </summary>
    private void ClearSeatAllStatus()
    {
        foreach (Seat seat in room.SeatDict.Values)
        {
            // Each seat resets itself through Clear and is redrawn; called when a battle ends.
            seat.Clear();
            view.SeatUpdate(seat);
        }
    }

    /// <summary>
    /// 更新座位状态
    /// </summary>
    private void UpdateSeat()
    {
        // Only redraws; callers such as OnExileRanList and OnWolfKill mutate seats first and call
        // this once at the end.
        foreach (Seat seat in room.SeatDict.Values)
        {
            view.SeatUpdate(seat);
        }
    }

    /// <summary>
    /// 更新座位上警状态
    /// </summary>
    /// <param name="seatNo"></param>
    private void UpdateSeatRan(int seatNo = 0)
    {
        // The seat whose number equals seatNo gets GET and every other seat gets LACERATION; if
        // seatNo matches no seat, every seat gets LACERATION.
        foreach (Seat seat in room.SeatDict.Values)
        {
            if (seat.No == seatNo)
            {
                seat.ExileStatus = ExileRanStatus.GET;
            }
            else
            {
                seat.ExileStatus = ExileRanStatus.LACERATION;
            }
            view.SeatUpdate(seat);
        }
    }

    /// <summary>
    /// 清除玩家发言状态
    /// </summary>
    private void ClearSeatSpeakStatus()
    {
        // Seat number 0 means no speaker here, so every seat whose number is not 0 ends up not
        // speaking with time 0.
        UpdateSeatSpeakStatus(0, 0);
    }

    /// <summary>
    /// 按照座位号更新发言信息
    /// </summary>
    /// <param name="speakTime"></param>
    /// <param name="seatNo"></param>
    private void UpdateSeatSpeakStatus(int speakTime, int seatNo = 0)
    {
        // Exactly one seat can end up speaking: the one whose number equals seatNo.
        foreach (Seat seat in room.SeatDict.Values)
        {
            //当前发言人
            if (seat.No == seatNo)
            {
                // The new speaker is first redrawn in a cleared state, which also ends any
                // hold-down speaking, and only then gets the flag and time, so the view sees a
                // reset before the new countdown.
                seat.IsSpeaking = false;
                seat.SpeakTime = 0;
                seat.IsHoldDownSpeak = false;
                view.SeatUpdate(seat);

                seat.IsSpeaking = true;
                seat.SpeakTime = speakTime;
            }
            else
            {
                seat.IsSpeaking = false;
                seat.SpeakTime = 0;
            }
            view.SeatUpdate(seat);
        }
    }

    /// <summary>
    /// 清除动作状态
    /// </summary>
    private void ClearSeatActionType()
    {
        // Resets per-seat action state at the start of every action, every vote and every time
        // change; KillerList stays null until OnWolfKill fills it again.
        foreach (Seat seat in room.SeatDict.Values)
        {
            seat.KillerList = null;
            seat.CanAction = false;
            seat.IsAction = false;
            seat.ActionType = BattleActionType.INIT;
            view.SeatUpdate(seat);
        }
    }

    /// <summary>
    /// 根据动作类型更新所有人动作状态
    /// </summary>
    /// <param name="type"></param>
    /// <param name="seatNo"></param>
    private void UpdateSeatActionStatus(BattleActionType type, int seatNo = 0)
    {
        // The excluded seat (for GUARD, the seat already being guarded) and dead seats cannot be
        // targeted. Every other seat gets CanAction and the given type. E.g. GUARD with seatNo 4:
        // seat 4 and the dead seats are disabled, and the rest become GUARD targets.
        foreach (Seat seat in room.SeatDict.Values)
        {
            if (seatNo == seat.No)
            {
                seat.CanAction = false;
                seat.ActionType = BattleActionType.INIT;
            }
            else
            {
                if (seat.Status == SeatStatus.DIE)
                {
                    seat.CanAction = false;
                    seat.ActionType = BattleActionType.INIT;
                }
                else
                {
                    seat.CanAction = true;
                    seat.ActionType = type;
                }
            }
            view.SeatUpdate(seat);
        }
    }

    /// <summary>
    /// 根据receive的座位数据更新本地
    /// </summary>
    /// <param name="seat"></param>
    /// <returns></returns>
    private Seat UpdateSeatPlayer(Seat seat)
    {
        // The local Seat is updated in place from the pushed copy; the pushed object is only read.
        Seat local = GetSeatByNo(seat.No);
        local.Status = seat.Status;
        local.Ready = seat.Ready;

        string localAccountId = local.CurrentPlayerId;

        string currtenPlayerId = GameDataManager.GetInstance().CurrentPlayer.Id;


        // An empty id means the seat was vacated. The previous occupant's SeatNo is zeroed so
        // TreeUpdate lists them as seatless.
        if (string.IsNullOrEmpty(seat.CurrentPlayerId))
        {
            //这个座位没玩家,先找之前这个座位的玩家
            Player localCurrentPlayer = QueryPlayer(local.CurrentPlayerId);
            //把座位号清除
            if(localCurrentPlayer != null) {
                localCurrentPlayer.SeatNo = 0;
            }
            
            //清除掉currentPlayer
            local.CurrentPlayer = null;

            // If the one who left was me, my seat is reset and room.MySeatNo becomes 0.
            if (localAccountId == currtenPlayerId)
            {
                local.Clear();

                local.CurrentPlayer = null;
                local.IsMe = false;
                room.MySeatNo = 0;
            }
        }else{
            //此时这个座位有玩家
            Player player  = QueryPlayer(seat.CurrentPlayerId);
            if (player != null)
            {
                player.SeatNo = seat.No;
            }
            local.CurrentPlayer = player;

            if(player != null && player.Id == currtenPlayerId)
            {
                local.IsMe = true;
                room.MySeatNo = local.No;
            }
        }

        local.CurrentPlayerId = seat.CurrentPlayerId;


        return local;
    }

    /// <summary>
    /// Returns null when there is no seat dictionary or the number has no entry.
    /// </summary>
    private Seat GetSeatByNo(int seatNo)
    {
        if (room.SeatDict != null)
        {
            if (room.SeatDict.ContainsKey(seatNo))
            {
                return room.SeatDict[seatNo];
            }
            return null;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 玩家加入房间
    /// </summary>
    /// <param name="player"></param>
    private void AddPlayer(Player player)
    {
        // Insert-or-replace, so a repeated join for the same id keeps one entry holding the latest
        // data.
        if (room.PlayerDict.ContainsKey(player.Id))
        {
            room.PlayerDict[player.Id] = player;
        }
        else
        {
            room.PlayerDict.Add(player.Id, player);
        }
        TreeUpdate();
    }

    /// <summary>
    /// 玩家离开房间
    /// </summary>
    /// <param name="player"></param>
    private void RemovePlayer(Player player)
    {
        // Removing an unknown id changes nothing, but the seatless list is still refreshed.
        if (room.PlayerDict.ContainsKey(player.Id))
        {
            room.PlayerDict.Remove(player.Id);
        }
        TreeUpdate();
    }
    /// <summary>
    /// 根据玩家id查找玩家
    /// </summary>
    /// <param name="playerId"></param>
    /// <returns></returns>
    private Player QueryPlayer(string playerId)
    {
        // Returns null for an id that is not in PlayerDict.
        if (room.PlayerDict.ContainsKey(playerId))
        {
            return room.PlayerDict[playerId];
        }
        return null;
    }

    /// <summary>
    /// 玩家退出房间
    /// </summary>
    /// <param name="player"></param>
    private void OtherPlayerExitRoomUpdateSeatOrTree(Player player)
    {
        // Only the seat's occupant fields are cleared; the caller removes the player right after,
        // so the player's own SeatNo is left as it is.
        if (room.SeatDict.ContainsKey(player.SeatNo))
        {
            Seat seat = room.SeatDict[player.SeatNo];
            seat.CurrentPlayer = null;
            seat.CurrentPlayerId = null;
            
            view.SeatUpdate(seat);
        }
    }

    /// <summary>
    /// 刷新观众列表
    /// </summary>
    private void TreeUpdate()
    {
        // Rebuilds the list of seatless players, meaning those with SeatNo 0, from scratch on
        // every call, recomputes treeHaveMe and hands both to the view.
        List<Player> treeList = new List<Player>();
        foreach (Player player in room.PlayerDict.Values)
        {
            if (player.SeatNo == 0)
            {
                //座位等零
                treeList.Add(player);
            }
        }

        if (treeList != null)
        {
            CheckTreeHaveMe(treeList);
        }

        view.TreeUpdate(treeList, TreeHaveMe);
    }

    /// <summary>
    /// 检测观众席里有没有我
    /// </summary>
    /// <param name="players"></param>
    private void CheckTreeHaveMe(List<Player> players)
    {
        // With no current player or no id, the method returns early and treeHaveMe keeps its
        // previous value.
        Player me = GameDataManager.GetInstance().CurrentPlayer;
        if (me == null)
        {
            return;
        }
        string myId = me.Id;
        if (string.IsNullOrEmpty(myId))
        {
            return;
        }

        // Null entries are skipped and the first id match sets the flag and stops; if nothing
        // matches, the flag becomes false.
        for (int i = 0, n = players.Count; i < n; i++)
        {
            Player player = players[i];
            if (player == null)
            {
                continue;
            }
            if (myId.Equals(player.Id))
            {
                //观众席中存在自己
                treeHaveMe = true;
                return;
            }
        }
        //自己不在观众席
        treeHaveMe = false;
    }

    /// <summary>
    /// 执麦顺序变化
    /// </summary>
    [Subscribe(CMD.RECEIVE_MIC_ORDERNUMER)]
    public void MicOrderNumber(MicOrderNumberReceive receive)
    {
        var ban = receive.Ban;
        int status = receive.Status;
        var accountId = receive.AccountId;
        int time = receive.Time;
        room.CurrentSpeakId = accountId;
        var micList = receive.OrderNumberList;

        OnMicOrder(ban, status, accountId, micList, time);
    }

    private void OnMicOrder(int ban, int status, string accountId, List<GameMicResult> micList, int time)
    {
        // Maps each account in the server's order list to its seat, dropping accounts that are
        // unknown or seatless (seat 0). E.g. [A at seat 2, B seatless, C at seat 5] becomes [seat
        // 2, seat 5].
        List<Seat> seatList = new List<Seat>();
        int count = micList.Count;

        int accountSeatNo = GetSeatNoById(accountId);
        string myPlayerId = GameDataManager.GetInstance().CurrentPlayer.Id;
        //自己执麦
        bool myMic = myPlayerId == accountId;

        if (micList.Count == 0)
        {
            micList.Clear();
        }
        for (int i = 0; i < count; i++)
        {
            var micId = micList[i].AccountId;
            int no = GetSeatNoById(micId);
            if (no != 0)
            {
                seatList.Add(GetSeatByNo(no));
            }
        }

        // Both branches pass myMic to SortMicSpeak. Only when someone else holds the mic is
        // SpeakEndMicClose called, with true when ban is 0.
        if (myMic && accountId != null)//自己执麦
        {
            view.SortMicSpeak(myMic,time);
        } else {
            view.SortMicSpeak(myMic, time);
            //非自己执麦
            view.SpeakEndMicClose(ban == 0);
        }

        view.MicOrderNumber(seatList);
        // Marks the holder's seat as speaking for the given time; a holder without a seat yields
        // 0, which clears every seat's speaking mark.
        UpdateSeatSpeakStatus(time, accountSeatNo);
    }

    /// <summary>
    /// Linear scan of PlayerDict; an unknown id returns 0, the same value as a seatless player.
    /// </summary>
    private int GetSeatNoById(string id)
    {
        foreach (KeyValuePair<string, Player> item in room.PlayerDict)
        {
            if (item.Key == id)
            {
                return item.Value.SeatNo;
            }
        }
        return 0;
    }

    /// <summary>
    /// 打开排序麦弹窗
    /// </summary>
    [Subscribe(CMD.CALL_UP)]
    public void CallUpBack(CommonResponse response)
    {
        // A success opens the mic ordering panel; any other code shows the server's message as a
        // toast.
        if (response.Code == CodeType.SUCCESS)
        {
            view.CallUpBack(true);
        }
        else {
            UIAssistCanvasControl.ShowToast(response.Message, ToastStyle.DEFAULT);
           
        }
    }

    /// <summary>
    /// 调麦发送
    /// </summary>
    [Subscribe(CMD.RECEIVE_SORT_MIC)]
    public void SortMic(CommonResponse response)
    {
        // Only a success reaches the view; other codes produce no feedback here.
        if (response.Code == CodeType.SUCCESS)
        {
            view.SortMic(true);
        }
    }

    /// <summary>
    /// 抢麦
    /// </summary>
    [Subscribe(CMD.RECEIVE_MIC_COMPETE)]
    public void MicCompete(CommonResponse response) {

        Debug.Log("抢麦返回"+ response.Code);
        // Only a success reaches the view; other codes are only logged.
        if (response.Code == CodeType.SUCCESS) {
            
            view.MicCompete(true);
        }
    }

    /// <summary>
    /// 其他玩家进入房间
    /// </summary>
    [Subscribe(CMD.RECEIVE_JOIN_ROOM)]
    public void ReceivePlayerInRoom(RoomPlayerUpdateReceive receive)
    {
        // The joining player is added or replaced and the seatless list is refreshed before the
        // view hears about the join.
        Player player = receive.Player;
        AddPlayer(player);

        view.PlayerJoinRoom(player);
    }

    /// <summary>
    /// 其他玩家退出房间
    /// </summary>
    [Subscribe(CMD.RECEIVE_EXIT_ROOM)]
    public void ReceivePlayerOutRoom(RoomPlayerUpdateReceive receive)
    {
        // The stored player is used instead of the pushed one so that its local SeatNo decides
        // which seat to clear. The seat is cleared before the removal because afterwards the
        // player can no longer be looked up.
        Player player = QueryPlayer(receive.Player.Id);
        if (player != null)
        {
            OtherPlayerExitRoomUpdateSeatOrTree(player);
            RemovePlayer(player);
            view.PlayerExitRoom(player);
        }
    }

    /// <summary>
    /// 座位变化
    /// </summary>
    [Subscribe(CMD.RECEIVE_SEAT_UPDATE)]
    public void ReceiveSeatUpdate(SeatUpdateReceive receive)
    {
        // TreeUpdate has to follow UpdateSeatPlayer, because that method changes players' SeatNo
        // values.
        Seat seat = UpdateSeatPlayer(receive.Seat);
        TreeUpdate();
        view.SeatUpdate(seat);
    }

    /// <summary>
    /// 切换房间阶段
    /// </summary>
    [Subscribe(CMD.RECEIVE_ROOM_STATUS)]
    public void ReceiveRoomStatus(RoomStatusReceive response)
    {
        room.Status = response.Status;
        foreach (Seat seat in room.SeatDict.Values)
        {
            seat.BStatus = response.Status;
            view.SeatUpdate(seat);
        }
        if (response.Status == BattleStatus.ING && treeHaveMe)
        {
            view.ChangeMyRoleSign(null, 0);
        }

        view.GameStatusChange(response.Status, response.CountDownTime, room.Type, treeHaveMe, room.RoomPattern);
    }

    /// <summary>
    /// 收到玩家准备响应
    /// </summary>
    [Subscribe(CMD.READY_STATUS)]
    public void ReceivePlayerReady(ReadyStatusReceive response)
    {
        if (response.Code == CodeType.SUCCESS)
        {
            // isReady follows the server's value, not a local toggle.
            isReady = response.IsReady;
            view.ReadyStatusChange(isReady);
        }
    }

    /// <summary>
    /// 上下座返回
    /// </summary>
    [Subscribe(CMD.SEAT_SIT_STATUS)]
    public void SitStatusResponse(CommonResponse respoonse)
    {
        if (respoonse.Code == CodeType.SUCCESS)
        {
            // Ready visibility is recomputed from treeHaveMe as it stands when this response
            // arrives.
            view.IsHideReady(treeHaveMe);
        }
    }

    /// <summary>
    /// 收到赠送礼物推送
    /// </summary>
    /// <param name="receive"></param>
    [Subscribe(CMD.RECEIVE_GIVE_GIFT)]
    public void ReceiveGiveGift(GiveGiftReceive receive)
    {
        // An unknown sender or receiver becomes seat 0 for the effect, while the count display
        // receives the players, which may be null.
        Player from = QueryPlayer(receive.FromId);
        Player to = QueryPlayer(receive.ToId);

        int fromSeat = from == null ? 0 : from.SeatNo;
        int toSeat = to == null ? 0 : to.SeatNo;

        view.PlayGiveGiftEffect(fromSeat, toSeat, receive.ItemId);

        view.ShowGiveGiftCount(from, to, receive.ItemId, receive.Count);
    }

    public void PostGiveGiftAction(string accountId, int count, PropInfo info)
    {
        // The cost is count times unit price, e.g. 3 gifts at 10 diamonds give 30. The balance
        // read before sending is passed to DCCoin.lost together with the cost.
        int total = count * info.Price;

        long t = GameDataManager.GetInstance().CurrentPlayer.DiamondCount;
        // The balance check is local; when it fails, the pay panel opens and nothing is sent.
        if (IsDiamondCount(total))
        {
            ///最后调用网络请求
            ServerCore.Send(CMD.DO_GIVE_PROP, ByteBuffer.AllocateObjects(accountId, info.ShopId, count));

            DCCoin.lost("送礼物", info.Name, total, t);
        }
        else {
            view.OpenPayPanel();
        }
      
    }

    [Subscribe(CMD.DO_GIVE_PROP)]
    public void GiveGiftReceive(CommonResponse response)
    {
        if (response.Code == CodeType.SUCCESS)
        {
            // On success the view refreshes the displayed coins; failures are not shown.
            view.UpdateCoin();
        }
    }

    /// <summary>
    /// 收到发送状态推送
    /// </summary>
    /// <param name="response"></param>
    [Subscribe(CMD.RECEIVE_SPEAK_INFO)]
    public void ReceiveSpeakResponse(SpeakReceive response)
    {
        SpeakModel speak = response.Speak;
        // CurrentNo 0 ends the speaking phase: all speaking marks are cleared and my mic is
        // closed.
        if (speak.CurrentNo == 0)//结束发言
        {
            ClearSeatSpeakStatus();//清除状态
            view.EndSpeak();
            OpenCloseMic(false);
            Debug.Log("发言环节结束");
        }
        else
        {
            // My mic opens only when the current speaker's seat is mine, and closes for every
            // other speaker.
            bool mySpeak = speak.CurrentNo == room.MySeatNo;

            OpenCloseMic(mySpeak);
            //状态变化
            UpdateSeatSpeakStatus(speak.SpeakTime, speak.CurrentNo);
            // Attaches the speaker's Seat for the view; it is null if the number has no seat.
            speak.CurrentSeat = GetSeatByNo(speak.CurrentNo);

            //添加我的座位,用于判断排麦按钮
            Seat mySeat = GetSeatByNo(MySeatNo());
            SeatStatus seatStatus;
            if (mySeat != null)
            {
                seatStatus = mySeat.Status;
            }
            else {
                seatStatus = SeatStatus.ON_LINE;
            }
            //执行发言
            view.StartSpeak(speak, mySpeak, ranMyself, room.CurrentTime,treeHaveMe, seatStatus);

            Debug.Log("发言:" + speak.CurrentNo + "-" + mySpeak + "-" + speak.Type.GetDescription(true));

            // A last-words speech also queues its own announcement clip.
            if (speak.Type == SpeakType.LAST_WORLD)
            {
                AudioController.Instance.AddAudioQueue(null, null, "PublishLatWords");
            }
        }
    }

    /// <summary>
    /// 离开房间响应
    /// </summary>
    [Subscribe(CMD.EXIT_ROOM)]
    public void ReceiveExitRoomResponse(CommonResponse response)
    {
        // Unlike OnDestroy, this voice cleanup runs for every room pattern.
        if (response.Code == CodeType.SUCCESS)
        {
            RealTimeVoiceManager.GetInstance().ClearMicAndSpeaker();
            RealTimeVoiceManager.GetInstance().QuitRoom();

            view.ExitRoom(room.RoomPattern);
        }
    }

    /// <summary>
    /// 离开房间
    /// </summary>
    public void ExitRoom()
    {
        // Leaves immediately when not ready, or in FACE_KILL rooms; otherwise the view shows a
        // hint for the current status. BreakExitRoom sends the same request without this check.
        if (!isReady || room.RoomPattern == RoomPattern.FACE_KILL)
        {
            ServerCore.Send(CMD.EXIT_ROOM);
        }
        else {
            view.ExitRoomHint(room.Status);
           
        }
    }

    public void BreakExitRoom() {
        ServerCore.Send(CMD.EXIT_ROOM);
    }

    public void PostReadyAction()
    {
        ServerCore.Send(CMD.READY_STATUS);
    }

    public void PostSortMicAction()
    {
        ServerCore.Send(CMD.RECEIVE_SORT_MIC, false);
    }

    public void PostBanMicAction()
    {
        ServerCore.Send(CMD.RECEIVE_MIC_BAN, false);
    }

    public void PostMicCompeteAction()
    {
        // Requires at least 30 diamonds by the local balance; the request itself carries no
        // amount.
        if (IsDiamondCount(30))
        {
            ServerCore.Send(CMD.RECEIVE_MIC_COMPETE, false);
        }
        else {
            view.OpenPayPanel();
        }
       
    }

    /// <summary>
    /// Compares against the locally cached balance, e.g. 29 diamonds against 30 returns false; with
    /// no current player it returns false.
    /// </summary>
    public bool IsDiamondCount(int diamondCount) {
        Player player = GameDataManager.GetInstance().CurrentPlayer;
        if(player != null) {
            return player.DiamondCount >= diamondCount;
        }
        return false;
    }

    public void PostSitAction()
    {
        string myId = GameDataManager.GetInstance().CurrentPlayer.Id;
        // Sitting down or standing up is refused while my id is the mic holder recorded by
        // MicOrderNumber.
        if (myId == room.CurrentSpeakId) {
            view.ShowToast("当前正在发言，请结束发言后操作", ToastStyle.DEFAULT);
        }else
            ServerCore.Send(CMD.SEAT_SIT_STATUS, true);
    }

    /// <summary>
    /// Does nothing outside COMMON rooms, so every mic change in this class follows the pattern
    /// check.
    /// </summary>
    public void OpenCloseMic(bool open)
    {
        if (room.RoomPattern == RoomPattern.COMMON)
        {
            if (open)
            {
                RealTimeVoiceManager.GetInstance().OpenMic();
            }
            else
            {
                RealTimeVoiceManager.GetInstance().CloseMic();
            }
        }
    }

    public void OpenCloseSpeaker(bool open)
    {
        if (room.RoomPattern == RoomPattern.COMMON)
        {
            if (open)
            {
                RealTimeVoiceManager.GetInstance().OpenSpeaker();
            }
            else
            {
                RealTimeVoiceManager.GetInstance().CloseSpeaker();
            }
        }
    }

    public void PostHoldDownSpeak(bool down)
    {
        // Pressing is sent as short 1 and releasing as 0. The mic is switched locally right after
        // sending, without waiting for a reply.
        short status = (short)(down? 1 : 0);
        ServerCore.Send(CMD.HOLD_DOWN_SPEAK, ByteBuffer.AllocateObjects(status));

        OpenCloseMic(down);
    }

    /// <summary>
    /// 按住发言
    /// </summary>
    /// <param name="response"></param>
    [Subscribe(CMD.RECEIVE_HOLD_MIC_STATUS)]
    public void ReceiveHoldMicStatus(HoldDownMicStatusReceive response)
    {
        // A status of 1 means holding; any other value releases. The speak time is reset either
        // way.
        int seatNo = response.SeatNo;
        short status = response.Status;
        Seat seat = GetSeatByNo(seatNo);
        if (seat != null)
        {
            bool hold = status == 1;
            seat.IsSpeaking = hold;
            seat.IsHoldDownSpeak = hold;
            seat.SpeakTime = 0;
        }

        view.SeatUpdate(seat);
    }

    public void PostRobIdentity(RoleType type)
    {
        battleCore.DoIdentityRob(type);
    }

    public void PoastUseCardShow() {
        battleCore.PostUseCardShow();
    }

    public void PostUseTimeCard() {
        // Allowed with at least 29 diamonds or when the prop with that id is owned; otherwise the
        // pay panel opens.
        if (IsDiamondCount(29) || GameDataManager.GetInstance().IsHaveProp("100002"))
        {
            battleCore.PostUseTimeCard();
        }
        else {
            view.OpenPayPanel();
        }
      
    }

    [Subscribe(CMD.USE_TIME_CARD)]
    public void ReceiveUseTimeCard(CommonResponse response)
    {
        if(response.Code == CodeType.SUCCESS)
        {
            view.ShowToast("加时成功", ToastStyle.DEFAULT);
        } else
            UIAssistCanvasControl.ShowToast(response.Message, ToastStyle.DEFAULT);
    }

    /// <summary>
    /// Sends through the core, then in COMMON rooms plays the sound for shoot, kill or poison; it
    /// returns true regardless of the action.
    /// </summary>
    public bool PostBattleAction(BattleActionType actionType, int seatNo)
    {
        battleCore.DoBattleAction(actionType, seatNo);

        if(room.RoomPattern == RoomPattern.COMMON) {
            if (actionType == BattleActionType.SHOOT)
            {
                AudioController.Instance.SoundPlay("HunterShoot");
            }
            else if (actionType == BattleActionType.KILL)
            {
                AudioController.Instance.SoundPlay("KillSound");
            }
            else if (actionType == BattleActionType.POISON)
            {
                AudioController.Instance.SoundPlay("PosionSound");
            }
        }
        
        return true;
    }

    public bool PostBattleAction(BattleActionType actionType)
    {
        // Seat 0 is passed when the action has no target.
        battleCore.DoBattleAction(actionType, 0);
        return true;
    }    

    /// <summary>
    /// Rejects INIT actions, unknown seats and dead targets before forwarding; these are the only
    /// local checks.
    /// </summary>
    public bool PostBattleActionCheck(BattleActionType actionType, int seatNo)
    {
        if (actionType == BattleActionType.INIT)
        {
            Debug.Log("PostBattleActionCheck非法动作");
            return false;
        }
        Seat seat = GetSeatByNo(seatNo);
        if (seat == null)
        {
            Debug.Log("当前座位为空");
            return false;
        }

        if (seat.Status == SeatStatus.DIE)
        {
            Debug.Log("此人已经死了，不能执行动作");
            return false;
        }

        return PostBattleAction(actionType, seatNo);
    }

    public void PostBattleStopSpeak(int type)
    {
        battleCore.DoStopSpeak(type);
    }

    public void PostChatMessage(string message)
    {

        string myId = GameDataManager.GetInstance().CurrentPlayer.Id;
        battleCore.PostSendMessage(ChatMessageType.GROUP_CHAT, myId, message);
    }

    public void PostWolfBlew()
    {
        // Sends SUICIDE targeting my own seat number.
        battleCore.DoBattleAction(BattleActionType.SUICIDE, room.MySeatNo);
    }

    public void OnReplayMessage(List<BattlePersonInfo> infoList, List<BattleLog> logList)
    {
        view.ReplayMessage(infoList, logList);
    }

    public void OnChatMessage(List<ChatMessage> messageList, ChatMessageType type)
    {
        // Only GROUP_CHAT messages are shown and bubbled; other types are ignored.
        if (type == ChatMessageType.GROUP_CHAT)
        {
            view.ChatMessage(messageList);
            SetChatBubble(messageList);
        }
    }

    private void SetChatBubble(List<ChatMessage> messageList)
    {
        if (messageList == null || messageList.Count == 0)
        {
            return;
        }

        // Each message's bubble goes to the sender's seat; a seatless sender yields seat 0.
        for (int i = messageList.Count, j = 0; j < i; j++)
        {
            ChatMessage message = messageList[j];
            int seatNo = GetSeatNoById(message.AccountId);
            view.SetChatBubble(seatNo, message.Content);
        }
    }
    public void ClearInput()
    {
        view.ClearInput();
    }

    public void OnCountdown(int time)
    {
        // The countdown is shown against the room's stored current time.
        view.Countdown(room.CurrentTime, time);
    }

    public int MySeatNo()
    {
        return room.MySeatNo;
    }

    /// <summary>
    /// Robbing a role goes ahead when the item is owned or the balance covers the price, e.g. price
    /// 20 with 15 diamonds and no item returns false and sends nothing.
    /// </summary>
    public bool CheckRobRole(int price, RoleType roleType, string itemId)
    {
        Player player = GameDataManager.GetInstance().CurrentPlayer;
        if (player != null) {
            int currentMoney = player.DiamondCount;

            if (GameDataManager.GetInstance().IsHaveProp(itemId) || currentMoney >= price)
            {
                PostRobIdentity(roleType);
                return true;
            }
            else {//没有钻石
                
                return false;
            }
        }
        return false;
    }

    public void OnBattleAction(BattleAction action)
    {
        //每个动作都先清除动作状态
        ClearSeatActionType();
        // Every action, start or end, first clears all action marks and the middle panel.
        view.CloseMiddlePanel(false);
        if (action.Status == ActionStatus.START)
        {
            Debug.Log("动作:开始" + action.ActionType.GetDescription(true));
            // For GUARD, Obj is read as a CommonAction and its seat is excluded from the targets.
            if (action.ActionType == BattleActionType.GUARD)
            {
                CommonAction guardTo = action.Obj as CommonAction;//守卫正在守的人
                UpdateSeatActionStatus(action.ActionType, guardTo.No);
            }
            else
            {
                UpdateSeatActionStatus(action.ActionType, 0);
            }            

            // Whoever invokes DelegateAction can re-enable targeting for another type, with no
            // seat excluded.
            action.DelegateAction = (type) =>
            {
                UpdateSeatActionStatus(type, 0);
            };
        }
        else
        {
            Debug.Log("动作:结束" + action.ActionType.GetDescription(true));
            view.CloseAntionCountdown();
            //结束
            if (action.ActionType == BattleActionType.SELECT)
            {
                // The end of SELECT carries a SeerAction. The result is shown and the camp is
                // stored on the seat only when No is non-zero and not my own seat.
                SeerAction sa = action.Obj as SeerAction;
                //不为空则查验成功
                if(sa.No != 0 && sa.No != MySeatNo()) {
                    Seat seat = GetSeatByNo(sa.No);
                    view.SeerRoleResult(seat, sa.Camp);
                    UpdateSeatBySelectRole(sa.No, sa.Camp);
                }

                // The camp sound plays whenever Camp is GOOD or BAD, even if no seat result was
                // shown above.
                if (room.RoomPattern == RoomPattern.COMMON) {
                    if (sa.Camp == BattleCamp.GOOD)
                    {
                        AudioController.Instance.AddAudioQueue(null, null, "HisRoleGood");
                    }
                    else if (sa.Camp == BattleCamp.BAD)
                    {
                        AudioController.Instance.AddAudioQueue(null, null, "HisRoleWolf");
                    }
                }
            }
        }

        // The view executes both starts and ends, using the stored room time.
        view.ExecuteBattleAction(action, room.CurrentTime);

    }

    private void UpdateSeatBySelectRole(int no, BattleCamp camp)
    {
        Seat seat = GetSeatByNo(no);
        if (seat != null)
        {
            seat.Camp = camp;
            view.SeatUpdate(seat);
        }
    }

    public void OnBattleActionResult(int no, BattleActionType type)
    {
        Debug.Log("动作返回:" + no);

        // The target seat's IsAction toggles, so choosing it again unmarks it, and other
        // targetable seats are unmarked. E.g. choosing seat 2 and then seat 5 leaves only seat 5
        // marked among targetable seats.
        foreach (Seat seat in room.SeatDict.Values)
        {
            if (seat.No == no)
            {
                seat.IsAction = !seat.IsAction;
            }
            else
            {
                if (seat.CanAction)
                {
                    seat.IsAction = false;
                }
            }

            view.SeatUpdate(seat);
        }

        view.ExecuteBattleActionResult(no, type);
    }

    public void OnBattleLog(BattleLog log)
    {
        view.BattleLog(log);
    }

    public void OnGameTimeChanged(BattleTime time)
    {
        GameTimeChange(time);

        // The room time is stored after GameTimeChange, which takes the new time as its parameter.
        room.CurrentTime = time;

        // Night 0 stops the night music and queues the day clip; any other value starts the night
        // music and clips.
        if (time.Night == 0)
        {
            AudioController.Instance.BGMStop();
            AudioController.Instance.AddAudioQueue(null, null, "Day");
        }
        else
        {
            AudioController.Instance.BGMPlay("NightBGM");
            AudioController.Instance.SoundPlay("Howl");
            AudioController.Instance.AddAudioQueue(null, null, "NightCloseEyes");
        }
    }

    private void GameTimeChange(BattleTime time)
    {
        if(time.Night == 1)
        {
            OpenCloseSpeaker(false);
        }
        else
        {
            OpenCloseSpeaker(true);
        }
        OpenCloseMic(false);
        ClearSeatSpeakStatus();
        ClearSeatActionType();
        view.OnGameTimeChanged(time);
        view.GameTimeUIClose();

        if (room.MySeatNo > 0)
        {
            Seat mySeat = GetSeatByNo(room.MySeatNo);
            if (MyRole != null)
            {
                view.ChangeButtonByWolf(time, MyRole.Type, mySeat.Status);
            }
        }
        
    }

    public void OnRobIdentity(List<RobIdentity> identityList)
    {
        view.ShowRobIdentity(identityList);
    }

    public void OnSeatRoleChange(int isShow, List<Seat> seatList)
    {
        Debug.Log("2.身份展示");
        // Each pushed seat's role is copied onto the local seat; myRole changes only when my seat
        // is in the list, otherwise it keeps its previous value.
        for (int i = seatList.Count, j = 0; j < i; j++)
        {
            Seat changedSeat = seatList[j];
            Seat seat = GetSeatByNo(changedSeat.No);
            seat.Role = changedSeat.Role;
            if (room.MySeatNo == seat.No)
            {
                seat.IsMe = true;
                myRole = seat.Role;
            }
            view.SeatUpdate(seat);
        }

        view.ChangeMyRoleSign(MyRole, MySeatNo());

        if (MyRole != null)
        {
            // isShow 1 also opens my role card; any other value only updates the sign.
            bool show = isShow == 1 ? true : false;
            if (show)
            {
                view.ShowMyRole(MyRole);
            }
        }
        else
        {
            // A seated player without a role is logged as an error; a seatless player gets
            // nothing.
            if (room.MySeatNo != 0)
            {
                Debug.LogError("身份异常 : 没有身份牌" + room.MySeatNo);
            }
        }
    }

    public void OnBattleNode(BattleNode node)
    {
        Debug.Log("节点:" + node.NodeAction.GetDescription(true));

        //是否关闭所有界面
        Seat mySeat = GetSeatByNo(room.MySeatNo);

        // At night the middle panel closes and the node runs only for civilians, hunters, fools, a
        // dead me or no role. Other roles get neither call here, and in the daytime this method
        // only queues audio.
        if (room.CurrentTime.Night == 1)
        {
            if(MyRole != null) {
                //平民都直接关闭正中的UI面板
                if (MyRole.Type == RoleType.CIVILIAN 
                    || mySeat.Status == SeatStatus.DIE
                    ||MyRole.Type == RoleType.HUNTER||MyRole.Type == RoleType.FOOL)//猎人平民直接关闭
                {
                    view.CloseMiddlePanel(true);
                    view.ExecuteBattleNode(node, room.CurrentTime, room.Type);
                }
            }
            else
            {
                view.CloseMiddlePanel(true);
                view.ExecuteBattleNode(node, room.CurrentTime, room.Type);
            }
            
        }

        // In COMMON rooms with a known role, werewolves do not hear the seer, guard and witch
        // cues; everyone else does. Unlisted nodes queue an empty list.
        List<string> list = new List<string>();
        switch (node.NodeAction)
        {
            case BattleNodeType.WOLF_ACTIVITY://狼人
                list.Add("WolfOpenEyes");
                list.Add("WolfChoiceKillTarget");
                break;
            case BattleNodeType.SEER_ACTIVITY://预言家
                if (MyRole != null && room.RoomPattern == RoomPattern.COMMON)
                {
                    if(MyRole.Type != RoleType.WEREWOLF)
                    {
                        list.Add("SeerOpenEyes");
                        list.Add("SeerSelectPlayer");
                    }
                }
                else
                {
                    list.Add("SeerOpenEyes");
                    list.Add("SeerSelectPlayer");
                }
                break;
            case BattleNodeType.GUARD_ACTIVITY://守卫
                if (MyRole != null && room.RoomPattern == RoomPattern.COMMON)
                {
                    if (MyRole.Type != RoleType.WEREWOLF)
                    {
                        list.Add("GuardOpenEyes");
                        list.Add("ChoiceGuardPlayer");
                    }
                }
                else
                {
                    list.Add("GuardOpenEyes");
                    list.Add("ChoiceGuardPlayer");
                }
                break;
            case BattleNodeType.WITCH_ACTIVITY://女巫
                if (MyRole != null && room.RoomPattern == RoomPattern.COMMON)
                {
                    if (MyRole.Type != RoleType.WEREWOLF)
                    {
                        list.Add("WitchOpenEyes");
                        list.Add("WeatherUseAntidote");
                        list.Add("WeatherUsePosion");
                    }
                }
                else
                {
                    list.Add("WitchOpenEyes");
                    list.Add("WeatherUseAntidote");
                    list.Add("WeatherUsePosion");
                }
                break;
            case BattleNodeType.BEGIN_ELECTION_RAN://警徽流
                list.Add("PloiceRan");
                break;
            case BattleNodeType.EXIT_VOTE_ELECTION_RAN://不上警
                list.Add("GiveUpRanLink");
                break;
            case BattleNodeType.BEGIN_ELECTION_VOTE://警长投票
                list.Add("StartPloiceVote");
                break;
            case BattleNodeType.BEGIN_EXILE_VOTE://开始投票
                list.Add("StartVote");
                break;
            case BattleNodeType.ELECTION_SELECT_SAY_DIRECTION://警长选择
                list.Add("PloiceChoiceSpeakOrder");
                break;
            case BattleNodeType.WAIT_SKILL_TRIGGER://待触发技能环节
                list.Add("WaitingForsKillSet");
                break;
            default:
                break;
        }
        AudioController.Instance.AddAudioQueue(null, list);
    }

    public void OnDeadList(List<int> deadList, int night, RoleStatus status)
    {
        StringBuilder sb = new StringBuilder();
        List<Seat> deadSeatList = new List<Seat>();
        // Each dead number is logged and mapped to its seat, and an unknown number adds a null
        // entry; the audio queue receives the raw numbers.
        for (int i = deadList.Count, j = 0; j < i; j++)
        {
            sb.Append(deadList[j]);
            sb.Append(" ,");
            deadSeatList.Add(GetSeatByNo(deadList[j]));
        }
        AudioController.Instance.AddAudioQueue(deadList, null, "PlayerDieNo", true);

        view.ShowDeadList(deadSeatList, night, status);
        Debug.Log("死亡信息:" + sb.ToString());
    }

    public void OnExileRanList(List<int> allList, List<int> puthandList)
    {
        StringBuilder aSb = new StringBuilder();
        StringBuilder pSb = new StringBuilder();
        aSb.Append("所有上警玩家列表");
        pSb.Append("所有还在举手玩家列表");

        // All candidates are first marked PUT_DOWN_HAND. If no hands remain up, every seat gets
        // GIVE_UP; otherwise the raised ones get PUT_UP_HAND. E.g. all [1,3,5] with up [3]: seats
        // 1 and 5 are down and seat 3 is up.
        for (int i = allList.Count, j = 0; j < i; j++)
        {
            Seat seat = GetSeatByNo(allList[j]);
            seat.ExileStatus = ExileRanStatus.PUT_DOWN_HAND;
            aSb.Append(seat.No + "=");
        }
        // Reset before the loop so it is true only when my seat is in the current raised list.
        ranMyself = false;
        int size = puthandList.Count;
        if (size == 0)
        {
            foreach (Seat seat in room.SeatDict.Values)
            {
                seat.ExileStatus = ExileRanStatus.GIVE_UP;
            }

        }
        for (int i = 0; i < size; i++)
        {
            Seat seat = GetSeatByNo(puthandList[i]);
            seat.ExileStatus = ExileRanStatus.PUT_UP_HAND;
            pSb.Append(seat.No + "=");
            if (room.MySeatNo == puthandList[i])
            {
                ranMyself = true;
            }
        }
        Debug.Log(aSb.ToString());
        Debug.Log(pSb.ToString());
        UpdateSeat();
    }

    public void OnWolfKill(List<WolfKill> killerList)
    {
        StringBuilder sb = new StringBuilder();
        // Every seat gets a fresh list first so kills from earlier nights do not carry over.
        foreach (Seat seat in room.SeatDict.Values)
        {
            seat.KillerList = new List<int>();
        }

        // Each entry adds the attacker's number to the target's list, skipping unknown targets;
        // e.g. 2→4 and 6→4 leave seat 4 with [2,6].
        for (int i = 0; i < killerList.Count; i++)
        {
            WolfKill wk = killerList[i];
            Seat seat = GetSeatByNo(wk.To);
            if (seat != null)
            {
                sb.Append(wk.From);
                sb.Append("-");
                sb.Append(wk.To);
                sb.Append(",");
                seat.KillerList.Add(wk.From);
            }
        }
        Debug.Log("袭击信息:" + sb.ToString());
        UpdateSeat();
    }

    public void OnBattleVote(VoteBattleAction action)
    {
        //每个动作都先清除动作状态
        ClearSeatActionType();
        Debug.Log("投票 : " + action.Status);

        // Candidate seats become targetable only when my seat is in VoteList; otherwise they stay
        // cleared, and the view runs the vote either way.
        if (action.Status == ActionStatus.START)
        {
            bool myVoteAccess = false;
            int mySeatNo = room.MySeatNo;
            int count = action.VoteList.Count;
            //能投票的座位列表
            List<int> access = action.VoteList;

            for (int i = 0; i < count; i++)
            {
                int seatNo = access[i];
                if (seatNo == mySeatNo)
                {
                    myVoteAccess = true;
                    break;
                }
            }
            Debug.Log("我可以投票 : " + myVoteAccess);

            if (myVoteAccess)
            {
                List<int> byVotingList = action.ByVotingList;
                for (int i = 0; i < byVotingList.Count; i++)
                {
                    Seat seat = GetSeatByNo(byVotingList[i]);
                    seat.ActionType = action.ActionType;
                    seat.CanAction = true;
                }

                UpdateSeat();
            }
        }
        view.ExecuteBattleAction(action,room.CurrentTime);
    }

    public void OnRanResult(int seatNo)
    {
        string result = seatNo.ToString();
        // -1 and 0 are special outcomes that are only logged. A positive number queues an
        // announcement clip whose name ends with that number.
        if (seatNo == -1)
        {
            result = "撕掉警徽";
        }
        else if (seatNo == 0)
        {
            result = "没有警长,狼人吞掉警徽";
        }
        else {
            AudioController.Instance.AddAudioQueue(null, null, "ElectPloiceNo" + seatNo,true);
        }
        Debug.Log("警徽结果 : " + result);

        // -1 and 0 mark every seat LACERATION unless a seat has that number.
        UpdateSeatRan(seatNo);
    }

    public void OnMicStatus(int status)
    {
        // 1 opens both mic and speaker; any other value closes both.
        bool open = status == 1?true:false;
        OpenCloseMic(open);
        OpenCloseSpeaker(open);
    }

    public void OnBattleVoteResult(Dictionary<int, List<int>> voteResultDic)
    {
        // Builds a map from each voter seat to the seats it voted for; an unknown target number
        // adds a null entry.
        Dictionary<Seat, List<Seat>> sortDic = new Dictionary<Seat, List<Seat>>();

        foreach (KeyValuePair<int, List<int>> kv in voteResultDic)
        {
            Seat fromSeat = null;
            // Key 0 is not looked up; a new Seat built with number 0 is used for it.
            if(kv.Key != 0)
            {
                fromSeat = GetSeatByNo(kv.Key);
            } else
            {
                fromSeat = new Seat(kv.Key);
            }
            List<Seat> listTo = new List<Seat>();
            List<int> li = kv.Value;
            for (int i = li.Count, j = 0; j < i; j++)
            {
                Seat toSeat = GetSeatByNo(li[j]);
                listTo.Add(toSeat);
            }
            sortDic.Add(fromSeat, listTo);
        }

        view.BattleVoteResult(sortDic);
    }

    public void OnShowVotePanel()
    {
        view.ShowVoteResult();
    }

    public void OnBattleResult(GameResult result)
    {
        Debug.Log("游戏结果 : " + result.Result);
        // Resets all seats, readiness, role and raised-hand state so the room is ready for another
        // round.
        ClearSeatAllStatus();
        OpenCloseMic(false);
        isReady = false;
        view.ReadyStatusChange(isReady);
        myRole = null;
        ranMyself = false;
        OpenCloseMic(false);

        //清除自己的座位信息
        Seat mySeat = GetSeatByNo(MySeatNo());
        if (mySeat != null)
        {
            mySeat.Clear();
        }

        view.BattleResult(result);

        view.ResultClearMyRole();

        List<string> list = new List<string>();
        // Any result other than BAD_GUYS_WIN is announced as a good-side win.
        if (result.Result == BattleResult.BAD_GUYS_WIN)
        {
            list.Add("GameOver");
            list.Add("WolfWin");
        }
        else
        {
            list.Add("GameOver");
            list.Add("GoodGuysWin");
        }

        AudioController.Instance.AddAudioQueue(null, list);
    }

    public void OnShowToast(string message)
    {
        view.ShowToast(message, ToastStyle.DEFAULT);
    }

    public void OnRobRole(int buyUsertry, string itemId, int price)
    {
        view.OnRobRole(buyUsertry, itemId, price);
    }
}
