/*
 * Drives the middle area of the battle room: the game-start countdown, the ready and call-up
 * buttons, the role-progress node panel and the action/speech prompt panel. The Execute overloads
 * and StartSpeak turn battle state into CommonActionModel objects through the Build methods.
 * Button callbacks inside those models call PostAction, which forwards the chosen action type and
 * seat number to the EXCUTE_ACTION subscriber. Countdowns run under two GameTimer keys, and
 * OnDestroy stops both. ChangeUIByGameStatus caches roomType, which HoldDownControl later reads,
 * so it must run first for hold-to-talk to react.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIActionPanel : MonoBehaviour {

	
	/// <summary>
	/// The subscriber receives (action type, seat number). The number is 0 for untargeted actions
	/// such as RAN or STOP_SPEAK, and 0 or 1 for MIC_DIRECTION left or right.
	/// </summary>
	public Action<BattleActionType,int> EXCUTE_ACTION;

	public Text countdownText;//倒计时
	/// <summary>
	/// This label is shown only at night and is toggled by Execute and StartSpeak. The action
	/// countdown digits themselves go to commonActionPanel.countdownText.
	/// </summary>
	public Text actionCountdownText;

	public GameObject readyButtonGo;

	public GameObject callUpButtonGo;

	public UICommonNodePanel commonNodePanel;
	public UICommonActionPanel commonActionPanel;

	public UISeerRolePanel seerRolePanel;

	public UIConfirmPayPanel confirmPayPanel;

	public GameObject holdDownSpeak;

	/// <summary>
	/// Holds the enum default until ChangeUIByGameStatus sets it.
	/// </summary>
	private RoomType roomType;


	#region 游戏开始倒计时
	public void GameStartCountdown(int countDownTime){
		// The key UIActionPanel1 must match the one used in StopGameStartCountDown and OnDestroy,
		// or those calls will not stop this timer.
		CountDown("UIActionPanel1",countDownTime,countdownText);
	}

	public void StopGameStartCountDown() {

		GameTimer.StopTimerByKey("UIActionPanel1");

   }



	#endregion

	public void CloseActionCountdown() {
		
		this.countdownText.gameObject.SetActive(false);

	}

	#region 召集按钮
	private void CallUpEnterClick() {
		// Assigning, rather than adding, replaces any earlier handler. The panel passes the price,
		// which is 50 from EnsureClick. CALL_UP is sent only when the current diamond count is at
		// least that price; otherwise a toast appears and the panel stays open.
		confirmPayPanel.OnClick=delegate(int count) {
			int count1=GameDataManager.GetInstance().CurrentPlayer.DiamondCount;
			if (count1<count) {
				UIAssistCanvasControl.ShowToast("网杀币不足");
			return;
			}
			ServerCore.Send(CMD.CALL_UP,true);
		};
	}

	/// <summary>
	/// Reply to CALL_UP. When isOK is false nothing changes and the confirm panel remains open.
	/// </summary>
	public void CallUpBack(bool isOK) {
		if (isOK) {
			UIAssistCanvasControl.ShowToast("使用召集令成功");
			confirmPayPanel.Exit();
		}
	}

	public void CallUpClick() {
		// The handler is attached before Show, so a confirm click always sees the current
		// callback.
		CallUpEnterClick();
		confirmPayPanel.Show();
	}

	#endregion

	/// <summary>
	/// 关闭中间发言栏或动作栏
	/// </summary>
	/// <param name="isNode">true关闭动作栏，否则关闭发言栏.</param>
	public void CloseMiddlePanel(bool isNode) {
		// The two panels are swapped: whichever one is hidden, the other is shown.
		if (isNode) {
			UIManager.Hide(this.commonActionPanel);
			UIManager.Show(this.commonNodePanel);
		}else {
			this.commonNodePanel.Hide();
			UIManager.Show(this.commonActionPanel);
		}
	}

	#region 动作倒计时
	public void ActionCountdown(int time) {
		// Does nothing when no action panel is assigned. The separate key UIActionPanel2 lets this
		// countdown run alongside the game-start one.
		if (this.commonActionPanel!=null) {
			CountDown("UIActionPanel2",time,this.commonActionPanel.countdownText);
		}
	}

	#endregion

	/// <summary>
	/// Stops both timers by key so neither keeps ticking after this panel is destroyed.
	/// </summary>
	private void OnDestroy() {
		GameTimer.StopTimerByKey("UIActionPanel1");
		GameTimer.StopTimerByKey("UIActionPanel2");
	}

	#region 准备状态改变
	public void ReadyStatusChange(bool isReady) {
		Image readImage=this.readyButtonGo.GetComponent<Image>();
		// The sprite shows the next possible action: a player who is already ready sees
		// cancel-ready.
		string path=isReady?"Images/Room/cancelReady":"Images/Room/ready" ;
		readImage.overrideSprite=ResourcesUitls.GetInstance().LoadSprite(path);
	}

	public void IsHideReady(bool isHide) {
		if (isHide) {
			// Resets the sprite to ready before hiding, so the button reappears in the unready
			// state.
			this.readyButtonGo.GetComponent<Image>().overrideSprite=ResourcesUitls.GetInstance().LoadSprite("Images/Room/ready");
			this.readyButtonGo.SetActive(false);
			this.callUpButtonGo.SetActive(false);
		}else {
			this.readyButtonGo.SetActive(true);
			this.callUpButtonGo.SetActive(true);
		}
	}
	#endregion

	#region 改变准备UI
	public void ChangeUIByGameStatus(BattleStatus status,int countDownTime,RoomType type,bool treeHaveMe) {
		roomType = type;
		// READY starts the countdown and hides both buttons. NULL shows the buttons only when
		// treeHaveMe is false. Any other status clears and hides the countdown and leaves the
		// buttons untouched.
		if (status==BattleStatus.READY) {
			this.GameStartCountdown(countDownTime);
			UIManager.Hide(this.readyButtonGo);
			UIManager.Hide(this.callUpButtonGo);
		}else if (status==BattleStatus.NULL) {
       
			if (treeHaveMe==false) {
				UIManager.Show(this.readyButtonGo);
				UIManager.Show(this.callUpButtonGo);
			}

		}else {
			//隐藏倒计时
			HideGameCountdown();
		}
	}

	#endregion

	#region 倒计时
	/// <summary>
	/// 倒计时
	/// </summary>
	/// <param name="countDownTime">Count down time.</param>
	public void CountDown(string key, int countDownTime,Text text){
		// Shows the text and writes the starting value immediately, so the number appears before
		// the first tick. Each tick is queued through Loom onto the main thread, writes the
		// remaining time, and hides the text once the value is at or below 0. Ticks that arrive
		// while the text is inactive, for example after CloseActionCountdown, are dropped by the
		// isActiveAndEnabled check.
		UIManager.Show (text);
		text.text = countDownTime.ToString ();
		GameTimer.Execute(key,countDownTime, time => {

         
               Loom.QueueOnMainThread(()=>{
						if (text!=null && text.isActiveAndEnabled) {
							text.text=time.ToString ();
							if (time <= 0)
								UIManager.Hide (text);       
						}
               });
        }
   );     

	}

	/// <summary>
	/// 关闭倒计时
	/// </summary>
	private void HideGameCountdown() {
		// Clears the text as well as hiding it, so the old number is gone when the label is shown
		// again.
		countdownText.text = string.Empty;
		UIManager.Hide(countdownText);
	}

	#endregion

	#region 处理游戏动作
	//根据当前状态执行
	public void Execute(BattleNode node,BattleTime time) {
        // A non-null node hides the prompt panel and marks that role finished on the node panel. A
        // null node, or one whose enum value is above POISON's, then hides the node panel, which
        // also resets its icons to waiting.
        if (node!=null) {
			UIManager.Hide(commonActionPanel);
			commonNodePanel.UpdateActionUI(node,time);
		}

		if (node==null||node.NodeAction>BattleNodeType.POISON) {
			
			commonNodePanel.Hide();

		}

	}

	/// <summary>
	/// A START action builds a prompt with buttons through BuildByStart; any other status builds a
	/// result summary through BuildByEnd. A null action clears the panel's model, so clicks do
	/// nothing, before the panel is hidden.
	/// </summary>
	public void Execute(BattleAction action,BattleTime time) {
		CommonActionModel model=null;
		if (action!=null) {
			if (action.Status==ActionStatus.START) {
				model=BuildByStart(action,time);

				// Only the START branch toggles the night countdown label; end-of-action summaries
				// leave it as it was.
				if (time.Night==BattleTime.NIGHT) {
					actionCountdownText.gameObject.SetActive(true);
				} else 
				{
					actionCountdownText.gameObject.SetActive(false);
				}


			}else {
				model=BuildByEnd(action,time);
			}
			UIManager.Show(commonActionPanel.gameObject);
			commonActionPanel.UpdateUI(model);
		}else {
			commonActionPanel.UpdateUI(model);
			UIManager.Hide(commonActionPanel.gameObject);
		}

	}

	/// <summary>
	/// Both parameters are ignored. Any result just hides the prompt buttons according to the
	/// model's hide mode and the last recorded click.
	/// </summary>
	public void ExecuteResult(int no,BattleActionType type) {
		commonActionPanel.HideBtns();
	}
	#endregion

	#region 处理发言
	public void StartSpeak(SpeakModel speak,bool isMyTime,bool ranMyself,BattleTime time,bool treeHaveMe,SeatStatus status) {


       if (time.Night == BattleTime.NIGHT) {
			actionCountdownText.gameObject.SetActive(true);
		} else {
			actionCountdownText.gameObject.SetActive(false);
		}

		// The node panel is hidden after the prompt is shown, so speech replaces role progress in
		// the middle area.
		UIManager.Show(commonActionPanel);
		commonActionPanel.UpdateUI(BuildByStartSpeak(speak,isMyTime,ranMyself,treeHaveMe,status));

		commonNodePanel.Hide();
	}



	/// <summary>
	/// Clears the model first, so a late click no longer posts STOP_SPEAK or UN_RAN. The
	/// hold-to-talk control is hidden as well.
	/// </summary>
	public void EndSpeak() {
		commonActionPanel.UpdateUI(null);
		holdDownSpeak.SetActive(false);
		UIManager.Hide(commonActionPanel);
	}
	#endregion

	#region 相应事件
	/// <summary>
	/// Does nothing when there is no subscriber. no defaults to 0 for untargeted actions.
	/// </summary>
	private void PostAction(BattleActionType type,int no=0) {
		if (this.EXCUTE_ACTION!=null) {
			this.EXCUTE_ACTION(type,no);
		}
	}
	#endregion

	#region 根据操作状态构建UI
	private CommonActionModel BuildByStart(BattleAction action,BattleTime time) {
		string bgPath=string.Empty;
		// The background depends only on day or night; BuildWitch, BuildByEnd and
		// UICommonNodePanel.UpdateActionUI make the same choice.
		if (time.Night==BattleTime.DAY) {
			bgPath="Images/Room/Battle/middleBg";
		}else{
			bgPath="Images/Room/Battle/nightMiddleBg";
		}

		string imgPath=null;
		string desc=null;
		string leftPath=null;
		string rightPath=null;
		Action leftAction=null;
		Action rightAction=null;
        // Witch actions branch off to BuildWitch. Of the rest, only RAN, MIC_DIRECTION,
        // TRANSFER_POLICE and UN_RAN get buttons; kill, check, guard, shoot and the votes show
        // only an image and text. Any unlisted type yields a model with a null image and
        // description.
        if (action.ActionType==BattleActionType.POISON || action.ActionType==BattleActionType.RESUCE) {
			return BuildWitch(action,time);
		}else if (action.ActionType==BattleActionType.KILL) {
			imgPath="Images/Room/Battle/wereWolfAction";
			desc="狼人发动技能\n点击头像杀掉对方";
		}else if (action.ActionType==BattleActionType.SELECT) {
			imgPath="Images/Room/Battle/seerAction";
			desc="预言家发动技能\n点击头像查验身份";
		}else if (action.ActionType==BattleActionType.GUARD) {
			imgPath="Images/Room/Battle/guardAction";
			desc="守卫发动技能";
		}else if (action.ActionType==BattleActionType.SHOOT) {
			imgPath="Images/Room/Battle/hunterAction";
			desc="猎人发动技能";
		}else if (action.ActionType==BattleActionType.POLICE_VOTE) {
			imgPath="Images/Room/Battle/policeShield";
			desc="开始警长投票";
		}else if (action.ActionType==BattleActionType.EXILE_VOTE) {
			imgPath="Images/Room/Battle/voteAction";
			desc="开始放逐投票";
		}else if (action.ActionType==BattleActionType.RAN) {
			imgPath="Images/Room/Battle/policeShield";
			desc="是否参加警长竞选";
			leftPath="Images/Room/Battle/yes";
			rightPath="Images/Room/Battle/no";
			// The right (no) button gets a sprite but no callback, so clicking it only records the
			// click for HideBtns.
			leftAction=delegate {
				PostAction(action.ActionType);
			};
		}else if (action.ActionType==BattleActionType.MIC_DIRECTION) {
			imgPath="Images/Room/Battle/policeShield";
			desc="警长选择发言顺序";
			leftPath="Images/Room/Battle/policeLeft";
			rightPath="Images/Room/Battle/policeRight";
			leftAction=delegate {
				PostAction(action.ActionType,0);
			};
			// MIC_DIRECTION posts 0 for the left button and 1 for the right button.
			rightAction=delegate {
				PostAction(action.ActionType,1);
			};
		}else if (action.ActionType==BattleActionType.TRANSFER_POLICE) {
			imgPath="Images/Room/Battle/policeShield";
			desc="请移交警徽";
			leftPath="Images/Room/Battle/dilaceration";
			leftAction=delegate {
				PostAction(action.ActionType);
			};
        }else if (action.ActionType==BattleActionType.UN_RAN) {
			imgPath="Images/Room/Battle/policeShield";
			desc="是否放弃警长精选";
			leftPath="Images/Room/Battle/breakWater";
			leftAction=delegate {
				PostAction(BattleActionType.UN_RAN);
			};
		}

		return new CommonActionModel(bgPath,imgPath,desc,leftPath,rightPath,leftAction,rightAction);
	}

	private CommonActionModel BuildWitch(BattleAction action,BattleTime time) {
		string bgPath=string.Empty;
		if (time.Night==BattleTime.DAY) {
			bgPath="Images/Room/Battle/middleBg";
		}else{
			bgPath="Images/Room/Battle/nightMiddleBg";
		}
		string imgPath=null;
        string desc=null;
		string leftPath=null;
		string rightPath=null;
		Action leftAction=null;
		Action rightAction=null;

		// No not 0 means a seat was attacked. Yes posts RESUCE with that seat number. No either
		// retargets the action to POISON, when poison remains, or confirms the refusal. No equal
		// to 0 goes straight to poison, or to an already-used message when none remains. If Obj is
		// not a WitchAction, the model carries only the background.
		WitchAction actionObj=action.Obj as WitchAction;
		if (actionObj!=null) {
			if (actionObj.No!=0) {//死亡
				imgPath="Images/Room/Battle/witchAction";
				desc="昨晚被袭击的是"+actionObj.No+"\n是否使用解药";

                leftPath="Images/Room/Battle/yes";
				rightPath="Images/Room/Battle/no";
				leftAction=delegate {
					PostAction(BattleActionType.RESUCE,actionObj.No);

				};
				rightAction=delegate {
					if (actionObj.HavePoison) {//毒药
						action.DelegateAction(BattleActionType.POISON);
						// Replacing the model in place resets clickCache to -1 and drops the
						// yes/no callbacks.
						commonActionPanel.UpdateUI(new CommonActionModel(bgPath,"Images/Room/Battle/witchAction","点击头像使用毒药"));
					}else {
						commonActionPanel.UpdateUI(new CommonActionModel(bgPath,"Images/Room/Battle/witchAction","您选择了不使用解药"));
					}
				};
			}else if (actionObj.HavePoison) {//毒药
				// The action is retargeted to POISON while the model is built, before the panel
				// shows it.
				action.DelegateAction(BattleActionType.POISON);
				imgPath="Images/Room/Battle/witchAction";
				desc="点击头像使用毒药";
			}else {
				imgPath="Images/Room/Battle/witchAction";
				desc="已使用";
			}
		}
		return new CommonActionModel(bgPath,imgPath,desc,leftPath,rightPath,leftAction,rightAction);
	}

	private CommonActionModel BuildByEnd(BattleAction action,BattleTime time) {
		string bgPath=string.Empty;
		if (time.Night==BattleTime.DAY) {
			bgPath="Images/Room/Battle/middleBg";
		}else{
			bgPath="Images/Room/Battle/nightMiddleBg";
		}
		string imgPath=string.Empty;
		// The summary starts with the action type's description, an action-ended phrase and a line
		// break. SELECT, KILL, GUARD and SHOOT then append a target line, where No 0 means no
		// target was chosen; for example, KILL with No 5 appends that player 5 was attacked. Obj
		// is expected to be a SeerAction for SELECT and a CommonAction for the other targeted
		// types. RESUCE and POISON get only an image.
		string desc=EnumUtils.GetDescription(action.ActionType)+"动作结束\n";
		if (action.ActionType==BattleActionType.SELECT) {
			imgPath="Images/Room/Battle/seerAction";
			SeerAction obj=action.Obj as SeerAction;
			if (obj.No==0) {
				desc+="没有执行查验动作";
			}else {
				desc+="查验的是"+obj.No+"号玩家 : "+EnumUtils.GetDescription(obj.Camp);
			}
		}else if (action.ActionType==BattleActionType.KILL) {
			imgPath="Images/Room/Battle/wereWolfAction";
			CommonAction obj=action.Obj as CommonAction;
			if (obj.No==0) {
				desc+="没有执行袭击动作";
			}else {
				desc+="袭击的是"+obj.No+"号玩家";
			}
		}else if (action.ActionType==BattleActionType.GUARD) {
			imgPath="Images/Room/Battle/guardAction";
			CommonAction obj=action.Obj as CommonAction;
			if (obj.No==0) {
				desc+="没有执行守护动作";
			}else {
				desc+="守护的是"+obj.No+"号玩家";
			}
		}else if (action.ActionType==BattleActionType.SHOOT) {
			imgPath="Images/Room/Battle/hunterAction";
			CommonAction obj=action.Obj as CommonAction;
			if (obj.No==0) {
				desc+="没有执行枪杀动作";
			}else {
				desc+="枪杀的是"+obj.No+"号玩家";
			}
		}else if (action.ActionType==BattleActionType.RESUCE) {
			imgPath="Images/Room/Battle/witchAction";
		}else if (action.ActionType==BattleActionType.POISON) {
			imgPath="Images/Room/Battle/witchAction";
		}
		return new CommonActionModel(bgPath,imgPath,desc);
	}

	private CommonActionModel BuildByStartSpeak(SpeakModel speak,bool isMyTime,bool ranMyself,bool treeHaveMe,SeatStatus status) {
		Player player=speak.CurrentSeat.CurrentPlayer;
		// The background is the speaker's speak skin, and the badge shows the speaker's seat
		// number. In DEFAULT speech the speaker gets withdraw-from-race and end-speech buttons
		// with hide mode 0, so a click hides only that button. A non-speaking candidate
		// (ranMyself) gets only withdraw. In other speech types the speaker gets only end-speech.
		string bgPath=ChoiseSkin.ChageSkinPath(player.ChoiceSkinId,SkinType.SPEAK_SKIN);
		string imgPath=null;
		string desc=null;
		string leftPath=null;
		string rightPath=null;
		Action leftAction=null;
		Action rightAction=null;
        int isHide=1;
		string speakNoBg="Images/Room/speakNoBg";
        string speakNo=speak.CurrentNo.ToString();

		if (speak.Type==SpeakType.DEFAULT) {
			if (isMyTime) {
				leftPath="Images/Room/Battle/breakWater";
				rightPath="Images/Room/endSpeaker";
				isHide=0;
				leftAction=delegate {
					PostAction(BattleActionType.UN_RAN);
				};
				rightAction=delegate {
					PostAction(BattleActionType.STOP_SPEAK);
				};
			}else if (ranMyself) {
				leftPath="Images/Room/Battle/breakWater";
				leftAction=delegate {
					PostAction(BattleActionType.UN_RAN);
				};
			}
		}else if (speak.Type==SpeakType.LAST_WORLD) {
			if (isMyTime) {
				bgPath=ChoiseSkin.ChageSkinPath(player.ChoiceSkinId,SkinType.SPEAK_SKIN);
				leftPath="Images/Room/endSpeaker";
				leftAction=delegate {
					PostAction(BattleActionType.STOP_SPEAK);
				};
			}
		}else {
			if (isMyTime) {
				bgPath=ChoiseSkin.ChageSkinPath(player.ChoiceSkinId,SkinType.SPEAK_SKIN);
				leftPath="Images/Room/endSpeaker";
				leftAction=delegate {
					PostAction(BattleActionType.STOP_SPEAK);
				};
			}
		}


        // Updates hold-to-talk visibility as a side effect of building the model.
        HoldDownControl(isMyTime,treeHaveMe,status);


		return new CommonActionModel(bgPath,imgPath,desc,leftPath,rightPath,leftAction,rightAction,isHide,speakNoBg,speakNo);
	}

	public void HoldDownControl(bool isMySpeak,bool treeHaveMe,SeatStatus status) {
		// Acts only in room types 6_1 and 9_1 with treeHaveMe false; otherwise the control keeps
		// its current state. There, the control is hidden while this player speaks or the seat is
		// dead, and shown otherwise. In both cases its sprite is reset to the hold-to-talk image.
		if (roomType==RoomType.ROOM_TYPE_6_1||roomType==RoomType.ROOM_TYPE_9_1) {
			if (treeHaveMe==false) {
				if (isMySpeak||status==SeatStatus.DIE) {
					holdDownSpeak.SetActive(false);
				}else {
					Image image=holdDownSpeak.GetComponent<Image>();
					UIManager.ChangeImage(image,"Images/Room/holdToTalk");
					holdDownSpeak.SetActive(true);
				}
				Image holdImage=holdDownSpeak.GetComponent<Image>();
				holdImage.overrideSprite=ResourcesUitls.GetInstance().LoadSprite("Images/Room/holdToTalk");
			}
		}


	}

	/// <summary>
	/// Clears the prompt model, which disables its callbacks, without hiding the prompt's
	/// GameObject. It also hides the node panel and resets it to waiting.
	/// </summary>
	public void HidePanel() {
		commonActionPanel.UpdateUI(null);
		commonNodePanel.Hide();
	}


	#endregion

	#region 处理请求和响应的事件
	/// <summary>
	/// The panel is shown before it is filled with the checked seat and camp.
	/// </summary>
	public void SeerRole(Seat seat,BattleCamp camp) {
		UIManager.Show(seerRolePanel);
		seerRolePanel.ShowPanel(seat,camp);
	}

	#endregion

}
