/*
 * Declares the room screen contract that the battle logic drives. It covers seats and players, mic
 * order and mic competition, game status and countdowns, night and day actions, deaths, speeches,
 * votes, results and replay, gifts and chat. Seats and players mostly arrive as Seat and Player
 * objects. Several calls, such as ExecuteBattleActionResult, ChangeMyRoleSign, PlayGiveGiftEffect
 * and SetChatBubble, take plain int seat numbers instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#region 游戏房间
/// <summary>
/// Extends IBaseView, so an implementation also supplies ShowToast. ExecuteBattleAction,
/// ExecuteBattleNode, StartSpeak, ChangeButtonByWolf and Countdown each take a BattleTime alongside
/// their data. ShowDeadList mirrors IBattleHandler.OnDeadList, but with Seat objects in place of
/// seat numbers. BattleVoteResult likewise swaps the handler's int dictionary for Seat keys and
/// lists.
/// </summary>
public interface IRoomBattleView : IBaseView {
	/// <summary>
	/// ExitRoom receives a RoomPattern, whose aliases COMMON, MIC_CONTROL and Newbie all equal
	/// NET_KILL, so an implementation cannot tell those apart.
	/// </summary>
	void SetRoomTitle (string title,string subTitle);
	/** 加载座位 */
	void LoadSeatsUI (Dictionary<int,Seat> seatDict);
	/** 有新玩家进入房间 */
	void PlayerJoinRoom (Player player);
	/** 玩家退出房间 */
	void PlayerExitRoom (Player player);
	/** 单个座位发生变化时 */
	void SeatUpdate (Seat seat);
	/** 准备状态发生更变 */
	void ReadyStatusChange (bool isReady);
	/** 退出房间 */
	void ExitRoom (RoomPattern pattern);
	/** 退出房间提示 */
	void ExitRoomHint (BattleStatus battleStatus);
	/** 根据麦序显示麦 */
	void MicOrderNumber (List<Seat> micList);
	/** 锁麦 */
	void SortMic (bool isSortTrue);
	/** 锁麦 */
	void SortMicSpeak (bool isMyMicTime,int time);
	/** 发言结束下麦小事件 */
	void SpeakEndMicClose (bool isMicCompete);
	/** 抢麦功能 */
	void MicCompete (bool isMicCompeteTrue);
	/** 打开付费界面 */
	void OpenPayPanel ();

	#region 游戏的逻辑交互事件
	/** 游戏状态发生变化 */
	void GameStatusChange (BattleStatus status,int countDownTime,RoomType type,bool treeHaveMe,RoomPattern pattern);
	/** 倒计时的控制 */
	void Countdown (BattleTime bt,int time);
	/** 角色相关 */
	void ShowRobIdentity (List<RobIdentity> identityList);
	/** 显示我的角色 */
	void ShowMyRole (Role role);

	/// <summary>
	/// 游戏进度改变时.
	/// </summary>
	/// <param name="time">Time.</param>
	void OnGameTimeChanged(BattleTime time);

	/** 执行游戏中间节点操作 */
	void ExecuteBattleAction (BattleAction action,BattleTime time);
	/** 服务端请求结果回应 */
	void ExecuteBattleActionResult (int no,BattleActionType type);
	/** 执行游戏的节点操作 */
	void ExecuteBattleNode (BattleNode node,BattleTime time,RoomType type);
	/** 死亡列表 */
	void ShowDeadList (List<Seat> deadList,int night,RoleStatus status);
	/** 开始发言 */
	void StartSpeak (SpeakModel speak,bool isMyTime,bool ranMyself,BattleTime time,bool treeHaveMe,SeatStatus status);
	/** 发言结束 */
	void EndSpeak ();
	/** 投票完成返回投票结果 */
	void BattleVoteResult (Dictionary<Seat,List<Seat>> voteResultDic);
	/** 对局结束返回结果 */
	void BattleResult (GameResult result);
	/** 实时数据返回 */
	void BattleLog (BattleLog log);
	/** 复盘的数据返回 */
	void ReplayMessage (List<BattlePersonInfo> infoList,List<BattleLog> logList);
	/** 由我自己发声明 */
	void ChangeMyRoleSign (Role role,int seatNo);
	/** 关闭游戏相关显示 */
	void GameTimeUIClose ();
	/** 隐藏中间的按钮 */
	void CloseMiddlePanel (bool isNode);
	/** 关闭动作倒计时 */
	void CloseAntionCountdown();
	/** 预言家查验结果 */
	void SeerRoleResult (Seat seat,BattleCamp camp);
	/** 狼人shoot出来对应的圈 */
	void ChangeButtonByWolf (BattleTime time,RoleType myRole,SeatStatus status);
	/** 发言树发生变化 */
	void TreeUpdate (List<Player> treePlayer,bool treeHaveMe);
	/** 隐藏所有准备 */
	void IsHideReady(bool isHide);
	/** 游戏中的礼物赠送 */
	void PlayGiveGiftEffect(int from,int to,string itemId);
	/** 赠送礼物text */
	void ShowGiveGiftCount (Player fromPlayer,Player toPlayer,string itemId,int count);
	/** 主要考虑到热更的时候可能存在少收 */
	void UpdateCoin();
    /** 展示投票结果 */
    void ShowVoteResult();
	/** 发消息 */
	void ChatMessage(List<ChatMessage> messageList);
	/** 聊天气泡 */
	void SetChatBubble (int seatNo,string message);
	/** 清空输入框 */
	void ClearInput();
	/** 重置我的角色 */
	void ResultClearMyRole ();
	/** 呼起交互返回 */
	void CallUpBack(bool isOK);
    /** 抢角色 */
    void OnRobRole(int buyUserty,string itemId,int price);

	#endregion

}
#endregion
