/// <summary>
/// 邀请奖励状态
/// </summary>
public enum InviteType{
	/// <summary>
	/// Zero is CAN_RECEIVE, so a default value reads as a claimable reward.
	/// </summary>
	CAN_RECEIVE = 0,
	ALREADY_RECEIVE = 1,
	NO_FINISH = 2,
	CAN_UP = CAN_RECEIVE
}
