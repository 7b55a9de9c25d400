/*
 * Drives the in-room battle screen as the view half of a presenter pair. Start registers it as the
 * current back-navigation view, fills the overlay lookup, and creates and starts a
 * RoomBattlePresenter bound to this view. It then wires the child-panel callbacks, which forward
 * clicks, gift sends, chat and actions to the presenter. The presenter answers through the public
 * view methods, which delegate to child panels, switch the exclusive overlays and run countdowns.
 * Countdowns go through GameTimer under three fixed keys: starting one stops all three, and
 * OnDestroy stops them again after tearing down the presenter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/*
	 * 游戏房间的Panel
	 * 
	 * 1.负责游戏房间的UI显示
	 * 
	 * 
	 * */

public class UIRoomBattlePanel : MonoBehaviour,IRoomBattleView, IBaseExit, IBaseView{

    /// <summary>
    /// Keys for exclusive overlays. Only ROB_ROLE, SHOW_MYROLE, VOTE_RESULT and BATTLE_RESULT are
    /// registered in goManagerDict, so ShowPanel with DEAD_LIST or SEER_ROLE shows nothing and
    /// hides all four registered overlays.
    /// </summary>
    public enum RoomPanelType
    {
        ROB_ROLE,//抢身份
        SHOW_MYROLE,//显示自己的身份
        DEAD_LIST,//死亡
        SEER_ROLE,//预言家
        VOTE_RESULT,//投票结果
        BATTLE_RESULT,//游戏结果
    }


    public UIRoomOperatePanel operatePanel;
    public UISeatPanel seatPanel;
    public UIActionPanel actionPanel;
    public UIRobIdentityPanel robIdentityPanel;
    public UIMyRolePanel myRolePanel;
    public UIExitRoomHintPanel exitRoomHintPanel;
    public UISeerRolePanel seerRolePanel;
    public UIDeadPanel deadPanel;
    public UIVoteResultPanel voteResultPanel;
    public UIGameResultPanel gameResultPanel;
    public UISidePanel sidePanel;
    public UIReplayPanel replayPanel;
    public UIMicOrder micOrderPanel;
    public UIGiveGiftPanel giveGiftPanel;
    public UIGiftCountPanel giftCountPanel;
    public UIMyRoleSignPanel myRoleSignPanel;

    
    /// <summary>
    /// Created in Start and used by every wired callback and by OnDestroy. The lambdas built in
    /// SetupPanel read this field when they fire, not when they are built.
    /// </summary>
    RoomBattlePresenter presenter;
   
    /// <summary>
    /// Maps overlay types to their game objects for ShowPanel. It is filled once by
    /// SetupAllPanelManager, and Dictionary.Add there would throw if the same key were added a
    /// second time.
    /// </summary>
    private Dictionary<RoomPanelType, GameObject> goManagerDict = new Dictionary<RoomPanelType, GameObject>();

    /// <summary>
    /// Order matters here. The overlay lookup is filled before the presenter starts, so view
    /// methods that use ShowPanel already work if the presenter calls them during OnStart. Panel
    /// callbacks are wired only after OnStart returns.
    /// </summary>
    void Start()
    {
        GameBackControl.setCurrentViewInteface(this);
        this.SetupAllPanelManager();
        presenter = new RoomBattlePresenter(this);
        presenter.OnStart();

        this.SetupPanel();
        
    }

   
    

    /// <summary>
    /// Clears back navigation, lets the presenter tear down, and then stops the three keyed
    /// GameTimer countdowns that StartCountDown may have started.
    /// </summary>
    void OnDestroy()
    {
        GameBackControl.ClearPanel();
        presenter.OnDestroy();
        StopAllTime();
    }

    #region panel
    private void SetupAllPanelManager() {
        this.goManagerDict.Add(RoomPanelType.ROB_ROLE, this.robIdentityPanel.gameObject);
        this.goManagerDict.Add(RoomPanelType.SHOW_MYROLE, this.myRolePanel.gameObject);
        this.goManagerDict.Add(RoomPanelType.VOTE_RESULT, this.voteResultPanel.gameObject);
        this.goManagerDict.Add(RoomPanelType.BATTLE_RESULT, this.gameResultPanel.gameObject);
    }
    #endregion

    //开始初始化各个面板信息

    #region IRoomBattleView
    public void SetRoomTitle(string title, string subTitle)
    {
        this.operatePanel.SetTitle(title,subTitle);
    }

    //根据panel类型 显示panel
    private void ShowPanel(RoomPanelType type) {
        // Shows the entry matching type and hides every other registered overlay. For example,
        // VOTE_RESULT shows the vote panel and hides the rob, my-role and result panels.
        foreach (KeyValuePair<RoomPanelType, GameObject> pair in this.goManagerDict) {
            if (pair.Key == type) {
                UIManager.Show(pair.Value);
            } else {
                UIManager.Hide(pair.Value);
            }
        }
    }

    /// <summary>
    /// 设置面板信息
    /// </summary>
    private void SetupPanel()
    {
        this.operatePanel.ButtonClick = OpreateBtnClick;
        // A rob attempt counts as chosen only when presenter.CheckRobRole approves the price, type
        // and item id. Success also swaps the clicked item's image; failure only calls
        // ChoiceDefeat.
        this.robIdentityPanel.OnItemClick = (price, type, itemId, roleItem) =>
        {
            if (this.presenter.CheckRobRole(price, type, itemId))
            {

                this.robIdentityPanel.ChoiceSuccess();
                roleItem.ChangeImg();

            }
            else
            {
                this.robIdentityPanel.ChoiceDefeat();
            }
        };
        // Acting on a seat takes priority. If the seat allows an action, its ActionType and number
        // go to the presenter. Otherwise an occupied seat opens the gift panel, and an empty seat
        // that cannot act does nothing.
        this.seatPanel.OnItemClick = seat =>
        {   
            int seatNo = seat.No;
            if (seat.CanAction) //立即行动
            {
                this.presenter.PostBattleActionCheck(seat.ActionType, seatNo);
            }
            else if (seat.CurrentPlayer != null) //送礼物记录
            {
                UIManager.Show(giveGiftPanel.gameObject);
                giveGiftPanel.ShowPanel(seat.CurrentPlayer,this.presenter.TreeHaveMe);

            }
        };

        //操作面板上的 禁麦  取消禁麦
        this.operatePanel.OnStopMic = type =>
        {   
            //禁止说话  禁止说话后 应该往后台发送的是 当前座位上的人说话结束
            //所以0为 禁止说话

            this.presenter.PostBattleStopSpeak(type);
        };

        //道具动作
        this.actionPanel.EXCUTE_ACTION = (type, no) =>
        {
            // INIT only shows a not-implemented toast. STOP_SPEAK ignores no and sends 0, the
            // stop-speaking command. Every other type is posted together with the seat number.
            if (type == BattleActionType.INIT)
            {
                UIAssistCanvasControl.ShowToast("暂未实现该功能", ToastStyle.DEFAULT);
            }
            else if (type == BattleActionType.STOP_SPEAK)
            {   //当点击结束说话时 0 为发给服务器的指令
                this.presenter.PostBattleStopSpeak(0);
            }
            else
            {
                this.presenter.PostBattleAction(type, no);
            }            
        };

        //送礼物按钮
        this.giveGiftPanel.OnGiveClick = (propInfo, player, count) =>
          {
              // The gift is posted by the receiver's Id with the count and prop info; the Player
              // object itself is not passed on.
              this.presenter.PostGiveGiftAction(player.Id, count, propInfo);
          };

        //发送聊天信息
        this.sidePanel.OnSendClick = message =>
          {
              this.presenter.PostChatMessage(message);
          };
    }

    //女巫救活
    public void WitchRescue(int seatNo) {
        // Posts the RESUCE action for the given seat straight to the presenter, without going
        // through the action panel's EXCUTE_ACTION callback.
        this.presenter.PostBattleAction(BattleActionType.RESUCE, seatNo);
    }
    

    /// <summary>
    /// 点击des button
    /// </summary>
    /// <param name="btn"></param>
    private void OpreateBtnClick(RoomOperateBtn btn)
    {
        // Routes each operate-panel button to its handler. Values without a case do nothing, and
        // INFOMATION reaches an empty handler.
        switch (btn)
        {
            case RoomOperateBtn.BACK:
                BackBtnClick();
                break;
            case RoomOperateBtn.INVATE:
                InvateFriendBtnClick();
                break;
            case RoomOperateBtn.WATCH:
                WatchBtnClick();
                break;
            case RoomOperateBtn.MIC_COMPETE:
                MicCompeteBtnClick();
                break;
            case RoomOperateBtn.MIC_DOWN:
                MicBtnDown();
                break;
            case RoomOperateBtn.MIC_UP:
                MicBtnUp();
                break;
            case RoomOperateBtn.MIC_SORT:
                MicSortBtnClick();
                break;
            case RoomOperateBtn.MIC_ORDER:
                MicOrderNumerBtnClick();
                break;
            case RoomOperateBtn.MIC_BAN:
                MicBanBtnClick();
                break;
            case RoomOperateBtn.INFOMATION:
                InformationBtnClick();
                break;
            case RoomOperateBtn.CARD_SHOW:
                CardShowBtnClick();
                break;
            case RoomOperateBtn.CARD_DELAY:
                CardDelayBtnClick();
                break;
            case RoomOperateBtn.WOLF_BLEW:
                WolfBlewBtnClick();
                break;
            case RoomOperateBtn.SETTING:
                SettingBtnClick();
                break;
            case RoomOperateBtn.MYROLE:
                ShowMyRoleClick();
                break;
            default:
                break;
        }
    }

    private void BackBtnClick()
    {
        // The last back-navigation panel is cleared before the presenter is asked to exit. Exit
        // from IBaseExit routes here as well.
        GameBackControl.ClearLastPanel();
        presenter.ExitRoom();
       
    }

    public void InvateFriendBtnClick()
    {
        AudioController.Instance.SoundPlay("KeySound", 1);
    }

    public void WatchBtnClick()
    {

        AudioController.Instance.SoundPlay("KeySound", 1);
        this.operatePanel.topPanel.TreePanelShow();
      

    }

    public void SettingBtnClick()
    {
        AudioController.Instance.SoundPlay("KeySound", 1);
        this.operatePanel.topPanel.SettingPanelShow();
    }

    public void ShowMyRoleClick()
    {
        AudioController.Instance.SoundPlay("KeySound", 1);
        // A null MyRole is treated as spectating: the role panel opens only when the presenter
        // holds a role, and otherwise a toast explains there is none.
        if (this.presenter.MyRole != null)
        {
            UIManager.Show(this.myRolePanel);
            this.myRolePanel.Show(this.presenter.MyRole);
        }
        else {
            UIAssistCanvasControl.ShowToast("观战中，暂无身份", ToastStyle.DEFAULT);
        }
    }
    
    //竞选管理员
    private void MicCompeteBtnClick()
    {
        AudioController.Instance.SoundPlay("KeySound", 1);
        this.presenter.PostMicCompeteAction();
    }

    //开始说话
    public void MicBtnDown()
    {
        // Press and release post true and false to PostHoldDownSpeak, giving push-to-talk through
        // the presenter.
        this.presenter.PostHoldDownSpeak(true);
    }

    public void MicBtnUp()
    {
        this.presenter.PostHoldDownSpeak(false);
    }
    //点击自动排麦
    public void MicSortBtnClick()
    {
        AudioController.Instance.SoundPlay("KeySound", 1);
        this.presenter.PostSortMicAction();
    }
    //禁麦
    public void MicBanBtnClick()
    {
        AudioController.Instance.SoundPlay("KeySound", 1);
        this.presenter.PostBanMicAction();
    }
    
    public void MicOrderNumerBtnClick()
    {
        AudioController.Instance.SoundPlay("KeySound", 1);
        // Only opens the mic-order panel locally; nothing is posted to the presenter.
        this.micOrderPanel.ShowPanel();
    }
    
    public void InformationBtnClick()
    {
    }



    //卡片展示（预言镜）
    public void CardShowBtnClick()
    {
        this.presenter.PoastUseCardShow();
    }
    //延时卡
    public void CardDelayBtnClick() {
        this.presenter.PostUseTimeCard();
    }
    //狼人吹哨
    public void WolfBlewBtnClick() 
    {
        this.presenter.PostWolfBlew();
    }

    //玩家坐下
    public void SitSetUpBtnClick()
    {
        this.presenter.PostSitAction();
    }

    #region 加载基础数据


    /// <summary>
    /// 更新树状用户列表
    /// </summary>
    public void TreeUpdate(List<Player> treePlayer,bool treeHaveMe)
    { 
        operatePanel.topPanel.UpdateTree(treePlayer, treeHaveMe);
    }


    /*
     * 退出房间 回到上一个界面
     * @pattern  样式有新手局 标准局 娱乐局
     */
    public void ExitRoom(RoomPattern pattern)
    {
        // Newbie rooms return to RoomList through the loading scene, with the loading coroutine
        // run on this component. Every other pattern loads Home directly.
        if (pattern == RoomPattern.Newbie)
        {
            LoadingAnimationScene.LoadNewScene("Prefab/UI/UILoadingScene");
            StartCoroutine(LoadingAnimationScene.BeginLoading("RoomList"));
        }
        else {
            SceneManager.LoadScene("Home");
        }

    }

    /// <summary>
    /// 玩家进入
    /// 游戏开始之前的来人提示
    /// </summary>
    /// <param name="player"></param>
    public void PlayerJoinRoom(Player player)
    {
    }

    /// <summary>
    /// 玩家退出  给予提示
    /// </summary>
    /// <param name="player"></param>
    public void PlayerExitRoom(Player player)
    {

    }
    #endregion

    #region 座位相关 处理
    /// <summary>
    /// 加载头像列表
    /// 首次加载所有头像
    /// </summary>
    /// <param name="seatDict"></param>
    public void LoadSeatsUI(Dictionary<int, Seat> seatDict)
    {
        this.seatPanel.FirstLoadRoomData(seatDict);
    }

    //单个坐位会随时发生改变
    public void SeatUpdate(Seat seat)
    {
        this.seatPanel.UpdateSeat(seat);
    }
    
    #endregion

    //预言家查验结果
    public void SeerRoleResult(Seat seat,BattleCamp camp)
    {
        actionPanel.SeerRole(seat,camp);
    } 

    //点击准备按钮的回调
    public void ReadyClick()
    {
        AudioController.Instance.SoundPlay("KeySound", 1);
        this.presenter.PostReadyAction();
    }

    
    //改变按钮样式
    public void ReadyStatusChange(bool isReady)
    {

        actionPanel.ReadyStatusChange(isReady);

    }
    /// <summary>
    /// 游戏开始结束的时候的样式控制
    /// 游戏结束，离开房间，观战 三种情况都要现实操作面板的按钮
    /// </summary>
    /// <param name="status"></param>
    public void GameStatusChange(BattleStatus status,  int countDownTime, RoomType type,  bool treeHaveMe, RoomPattern pattern)
    {
        // Child panels are updated first. Then READY hides the replay panel, ING stops the
        // game-start countdown, and any other status resets the day image to the preparation
        // picture. The mic-order panel is updated last, for every status.
        operatePanel.ChangeUIByGameStatus(status, pattern);
        actionPanel.ChangeUIByGameStatus(status, countDownTime, type, treeHaveMe);
        operatePanel.topPanel.treePanel.HideSitButton(status);

        if (status == BattleStatus.READY)
        {
            replayPanel.gameObject.SetActive(false);
        }
        else if (status == BattleStatus.ING)
        {
            actionPanel.StopGameStartCountDown();
        }
        else
        {
            //游戏结束 天数图片换回准备阶段。
            this.operatePanel.SetRoomDay("Images/Room/Top/dayNumPreparation");
        }

        //管理员操作面板 游戏开始时为顺序玩家，游戏结束时为排麦菜单，排置时隐藏
        micOrderPanel.ChangeUIByGameStatus(status);
    }

    public void ChangeMyRoleSign(Role role, int seatNo) {
        myRoleSignPanel.GetMyRoleLeft(role, seatNo);
    }

    /// <summary>
    /// 游戏时间修改
    /// </summary>
    /// <param name="time"></param>
    public void OnGameTimeChanged(BattleTime time)
    {
        Text totalCountText = this.operatePanel.topPanel.totalCountdown;

        // Only night starts the total countdown, under its own key; starting it first stops all
        // three timers. In the day, any running countdown is left alone. The day label and
        // background refresh on every call.
        if (time.Night == BattleTime.NIGHT)
        {
			StartCountDown("UIRoomBattlePanelOnGameTimeChanged",time.Time,totalCountText);
        }

        //更新白天黑夜秒数 t0
        this.operatePanel.SetRoomDay(time.BattleTimeString);
        UpdateBackgroundByTime(time);
    }
    //当preseter中closeTimes时，关掉所有倒计时
    public void StopAllTime() {
		// These are the three keys StartCountDown is called with. A countdown under any other key
		// would not be stopped here, by OnDestroy or by ResultClearMyRole.
		StopTimerByKey("UIRoomBattlePanelOnGameTimeChanged");
		StopTimerByKey("UIRoomBattlePanelCountdown");
		StopTimerByKey("UIRoomBattlePanelSortMicCountdown");
	}

	public void StopTimerByKey(string key){
		GameTimer.StopTimerByKey(key);
	}

    public void ChangeButtonByWolf(BattleTime time,RoleType myRole,SeatStatus status) {
        this.operatePanel.ChangeButtonByWolf(time, myRole, status);
    }


    //修改背景图片 by time
    public void UpdateBackgroundByTime(BattleTime time) {
        string imgPath = string.Empty;
        // Chooses the background from time.Night. BattleResult sets the day image directly rather
        // than calling this method.
        if (time.Night == BattleTime.DAY)
        {
            //白天
            imgPath = "Images/Common/dayBg";
        }
        else if (time.Night == BattleTime.NIGHT)
        {
            //黑夜
            imgPath = "Images/Common/nightBg";
        }
        UIManager.ChangeImage(operatePanel.backgroundImg,imgPath);
    }
    



    //离开房间提示  看玩家身份 单方位
    public void ExitRoomHint(BattleStatus battleStatus)
    {
        UIManager.Show(exitRoomHintPanel.gameObject);
        exitRoomHintPanel.Show(battleStatus);
    }

    //断线退出房间
    public void BreakExitRoom() {
        presenter.BreakExitRoom();
    }

    #region 通用提示
    public void ShowToast(string content,ToastStyle style)
    {
        UIAssistCanvasControl.ShowToast(content, style);
    }

    #endregion
    //抢身份
    public void ShowRobIdentity(List<RobIdentity> identityList)
    {
        ShowPanel(RoomPanelType.ROB_ROLE);
        this.robIdentityPanel.Show(identityList);
    }

    public void OpenPayPanel() {
        // Opens the pay screen and shows a not-enough-currency toast in the same call.
        UIAssistCanvasControl.ShowPay();
        UIAssistCanvasControl.ShowToast("网杀币不足，请充值", ToastStyle.DEFAULT);
    }


    //show出我的身份

    public void ShowMyRole(Role role)
    {
        // Hides the rob mask and rob panel directly instead of going through ShowPanel, then shows
        // the my-role panel. The vote and result overlays keep whatever state they had.
        UIManager.Hide(robIdentityPanel.robRoleMaskPanel);
        UIManager.Hide(this.robIdentityPanel);
        UIManager.Show(this.myRolePanel); 
        myRolePanel.Show(role);
    }


    #region 对战面板
    //执行行动界面
    public void ExecuteBattleAction(BattleAction action, BattleTime time)
    {
        // commonActionPanel is made visible before Execute fills it, and ExecuteBattleNode does
        // the same with commonNodePanel. GameTimeUIClose hides both.
        UIManager.Show(actionPanel.commonActionPanel);
        this.actionPanel.Execute(action,time);
    }

    //执行行动  action
    public void ExecuteBattleActionResult(int no, BattleActionType type)
    {
        this.actionPanel.ExecuteResult(no, type);
    }

    //死亡之后 要清除我的牌
    public void ResultClearMyRole()
    {
        // Stops every keyed countdown before clearing the role sign.
        StopAllTime();
        myRoleSignPanel.MyRoleClear();
        
    }


    //执行行动界面 等待 某玩家执行行动
    public void ExecuteBattleNode(BattleNode node, BattleTime time,RoomType type)
    {
        UIManager.Show(actionPanel.commonNodePanel);
        this.actionPanel.Execute(node,time);
    }

    //开始说话
    public void StartSpeak(SpeakModel speak, bool isMyTime, bool ranMyself,BattleTime time, bool treeHaveMe, SeatStatus status)
    {
        this.actionPanel.StartSpeak(speak,isMyTime, ranMyself, time, treeHaveMe, status);
    }

    //结束说话
    public void EndSpeak()
    {
        this.actionPanel.EndSpeak();
    }

    //死亡人员列表
    public void ShowDeadList(List<Seat> deadList,int night,RoleStatus status)
    {
        UIManager.Show(deadPanel.gameObject);
        this.deadPanel.Show(deadList,night,status);
    }

    /*
	 * 各个倒计时的相关接口
	 * */
    //开始说话  开始竞选时间倒计时  
    private void StartCountDown(string key, int countDownTime,Text text)
    {

        // Stops all keyed timers, writes the starting number at once, and then queues a UI update
        // through Loom.QueueOnMainThread on each GameTimer tick. For example, with 30 the text
        // reads 30 immediately, later ticks write the remaining values, and the tick reporting 0
        // blanks the text and hides the popup.
        StopAllTime();

        GameObject goTimePanel = operatePanel.topPanel.subTimesPanel;

        text.text = countDownTime.ToString();
        GameTimer.Execute(key, countDownTime, time =>
        {
            Loom.QueueOnMainThread(() =>
            {
                UIManager.Show(goTimePanel);
                // subTimesPanel is shown on every tick, but the number is written only while the
                // text exists and is active. A tick at or below 0 clears the text and hides the
                // panel, and only when that check passes.
                if(text != null && text.isActiveAndEnabled)
                {
                    text.text = time.ToString();
                    if (time <= 0)
                    {
                        text.text = string.Empty;
                        UIManager.Hide(goTimePanel);
                    }
                }   
            });

        });


    }

    //如果是黑夜
    public void Countdown(BattleTime bt, int time)
    {
        Text totalCountText = this.operatePanel.topPanel.totalCountdown;

        // At night the action panel runs its own countdown. In the day the top counter runs under
        // the Countdown key, and starting it stops the night game-time timer if that is still
        // running.
        if (bt.Night == BattleTime.NIGHT)
        {
            this.actionPanel.ActionCountdown(time);
        }
        else
        {
			StartCountDown("UIRoomBattlePanelCountdown",time,totalCountText);
		}
    }

    //随机结果
    public void RanResult(int seatNo)
    {

    }

    //投票结果
    public void BattleVoteResult(Dictionary<Seat, List<Seat>> voteResultDic)
    {
        ShowPanel(RoomPanelType.VOTE_RESULT);
        voteResultPanel.SetVoteItem(voteResultDic);
    }

    //游戏输赢结果  显示自己整局游戏的身份列表 展示身份和玩家信息
    public void BattleResult(GameResult result)
    {
        // Besides switching to the result overlay, this hides the action panel and the countdown
        // popup and forces the day background, whatever the current time.
        ShowPanel(RoomPanelType.BATTLE_RESULT);
        gameResultPanel.ShowPanel(result);
        actionPanel.HidePanel();

        //关掉倒计时
        UIManager.Hide(this.operatePanel.topPanel.subTimesPanel);
        UIManager.ChangeImage(operatePanel.backgroundImg, "Images/Common/dayBg");
    }

    //发送界面信息
    public void BattleLog(BattleLog log)
    {
        sidePanel.SetMessage(log);
    }

    //重播
    public void ReplayMessage(List<BattlePersonInfo> infoList, List<BattleLog> logList)
    {
        UIManager.Show(replayPanel);
        UIManager.Hide(this.actionPanel.commonActionPanel);
        replayPanel.SetReplayMessage(infoList, logList);
    }

    /// <summary>
    /// 排麦面板
    /// </summary>
    /// <param name="micList"></param>
    public void MicOrderNumber(List<Seat> micList)
    {
        micOrderPanel.SetOrderPanel(micList);
    }

    public void SortMic(bool isSortTure)
    {
        // The button receives the negation of isSortTure, so true from the presenter passes false.
        operatePanel.SortMicBtn(!isSortTure);
    }
    //竞选菜单栏  按钮变换
    public void MicCompete(bool isMicCompeteTrue)
    {
        operatePanel.MicCompeteBtn(isMicCompeteTrue);
    }

    //自动排麦时
    //开始按键操作
    //time为0时 关闭倒计时
    public void SortMicSpeak(bool isMySpeak, int time)
    {
        // The presenter opens or closes the mic first. A nonzero time restarts the top countdown
        // under the sort-mic key, which stops the other two keys. A time of 0 stops only that key
        // and hides the popup.
        presenter.OpenCloseMic(isMySpeak);
        operatePanel.SpeakEnd(isMySpeak);
        if (time != 0)
        {   
            Text totalCountText = this.operatePanel.topPanel.totalCountdown;
			StartCountDown("UIRoomBattlePanelSortMicCountdown",time,totalCountText);
		}
		else
        {
			StopTimerByKey("UIRoomBattlePanelSortMicCountdown");
			UIManager.Hide(this.operatePanel.topPanel.subTimesPanel);
        }
        
    }

    //管理员在发言结束后主动关闭麦克风
    public void SpeakEndMicClose(bool isMicCompete)
    {   
        // The toast appears only when isMicCompete is false, and MicBan receives the opposite
        // value, so false both shows the toast and passes true.
        if (!isMicCompete)
        {
            UIAssistCanvasControl.ShowToast("全场禁麦", ToastStyle.DEFAULT);
        }
        operatePanel.MicBan(!isMicCompete);
    }


    //关闭发言或者倒计时
    public void GameTimeUIClose()
    {
        //关闭时间面板
        UIManager.Hide(actionPanel.commonActionPanel);
        
        //正常节点关闭
        UIManager.Hide(actionPanel.commonNodePanel);

        //关闭小结面板
        UIManager.Hide(voteResultPanel);

        //关闭死亡面板
        UIManager.Hide(deadPanel);
    }

    //发言期间关闭中间提示框
    public void CloseMiddlePanel(bool isNode)
    {
        actionPanel.CloseMiddlePanel(isNode);
    }

    //调用当前时间轴 为白天
    public void CloseAntionCountdown()
    {
        actionPanel.CloseActionCountdown();
    }

    //点击准备操作时
    public void IsHideReady(bool isHide)
    {
        actionPanel.IsHideReady(isHide);
    }

    #region 礼物播放动画
    //播放礼物道具动效
    public void PlayGiveGiftEffect(int from, int to, string itemId)
    {
        // Item id 120106 plays its effect through PlayEffect without the move; every other id goes
        // through MoveAndPlayEffect.
        if (itemId != "120106")
        {
            this.seatPanel.MoveAndPlayEffect(from, to, itemId);
        }
        else
        {
            this.seatPanel.PlayEffect(from,to,itemId);
        }
    }

    //显示礼物翻倍 连送图片
    public void ShowGiveGiftCount(Player fromPlayer, Player toPlayer, string itemId, int count)
    {   
        this.giftCountPanel.SetGiftCountPanel(fromPlayer,toPlayer,itemId,count);
    }
    #endregion

    
    //更新钻石
    public void UpdateCoin()
    {
        this.giveGiftPanel.UpdateCoin();
    }

    public void ShowVoteResult()
    {
        UIManager.Show(voteResultPanel);
    }

    public void CallUpBack(bool isOK)
    {
        actionPanel.CallUpBack(isOK);
    }
    #endregion

    //聊天界面
    public void ChatMessage(List<ChatMessage> messageList)
    {
        sidePanel.SetChatMessage(messageList);
    }

    //聊天气泡  以及隐藏
    public void SetChatBubble(int seatNo,string message)
    {
        this.seatPanel.SetChatBubble(seatNo,message);
    }

    //清除输入界面
    public void ClearInput()
    {
        this.sidePanel.ClearInput();
    }

    #endregion

    #region 后台点击事件

    public void Exit()
    {
        this.BackBtnClick();
    }

    //info 下载成功之后调用 为购买成功
    public void OnRobRole(int buyUserty,string itemId,int price)
    {
        // A buyUserty of 2 means the role was paid with an item: the item's name is looked up
        // through giftCountPanel and one unit is reported to DCItem.consume. Any other value
        // reports price to DCCoin.lost, together with the DiamondCount read at the moment of the
        // call.
        bool isTool = buyUserty == 2 ? true : false;
        if (isTool)
        {   
            //数据侧 消耗工具
            string itemName = this.giftCountPanel.GetPropInfo(itemId).Name;
            DCItem.consume(itemId, itemName, 1, "抢身份");
        }
        else
        { 
            //当抢身份消耗，金币时。记录消耗金币
            long beforeCount = GameDataManager.GetInstance().CurrentPlayer.DiamondCount;
            DCCoin.lost("抢身份", "网杀币", price, beforeCount);
            
        }
    }

    #endregion
}
