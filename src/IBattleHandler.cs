/*
 * Callbacks through which the battle logic pushes game events to a listener, covering countdowns,
 * nodes and actions, deaths, votes, chat and replay data. Many of them carry raw seat numbers as
 * ints or lists of ints rather than Seat objects.
 */
using System.Collections.Generic;

/// <summary>
/// 游戏逻辑回调接口.
/// </summary>
public interface IBattleHandler {
	void OnCountdown (int time);
	void OnBattleNode (BattleNode node);
	void OnRobIdentity (List<RobIdentity> identityList);
	void OnBattleAction (BattleAction action);
	void OnBattleLog (BattleLog log);
	void OnGameTimeChanged (BattleTime time);
	/// <summary>
	/// isShow is an int flag, not a bool.
	/// </summary>
	void OnSeatRoleChange (int isShow,List<Seat> seatList);
	void OnDeadList (List<int> deadList,int night,RoleStatus status);
	void OnShowToast (string message);
	void OnBattleActionResult (int seatNo,BattleActionType type);
	void OnBattleResult (GameResult result);
	void OnExileRanList (List<int> allList,List<int> puthandList);
	void OnBattleVote (VoteBattleAction voteBattleNode);
	/// <summary>
	/// Keyed by int seat numbers, while IRoomBattleView.BattleVoteResult takes the same shape with
	/// Seat keys and lists.
	/// </summary>
	void OnBattleVoteResult (Dictionary<int,List<int>> voteResultDic);
	void OnWolfKill (List<WolfKill> killerList);
	void OnRanResult (int seatNo);
	void OnRobRole (int buyUsertry,string itemId,int price);
	void OnMicStatus (int status);
	void OnReplayMessage (List<BattlePersonInfo> infoList,List<BattleLog> logList);
	void OnShowVotePanel ();
	void OnChatMessage (List<ChatMessage> messageList,ChatMessageType type);
	void ClearInput ();
}
