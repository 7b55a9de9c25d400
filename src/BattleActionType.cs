/// <summary>
/// 战斗操作类型.
/// </summary>
public enum BattleActionType : short {
	/// <summary>
	/// Short on the wire. INIT (0) is a seat with no action; the two votes keep the numbers of
	/// VoteType.
	/// </summary>
	[System.ComponentModel.Description("无")]INIT = 0,
	[System.ComponentModel.Description("袭击")]KILL = 1,
	[System.ComponentModel.Description("守护")]GUARD = 2,
	[System.ComponentModel.Description("查验")]SELECT = 3,
	[System.ComponentModel.Description("解药")]RESUCE = 4,
	[System.ComponentModel.Description("放逐投票")]EXILE_VOTE = 5,
	[System.ComponentModel.Description("警长投票")]POLICE_VOTE = 6,
	[System.ComponentModel.Description("毒药")]POISON = 7,
	[System.ComponentModel.Description("开枪")]SHOOT = 8,
	[System.ComponentModel.Description("上警")]RAN = 9,
	[System.ComponentModel.Description("退水")]UN_RAN = 10,
	[System.ComponentModel.Description("结束发言")]STOP_SPEAK = 11,
	[System.ComponentModel.Description("自爆")]SUICIDE = 12,
	[System.ComponentModel.Description("移交警徽")]TRANSFER_POLICE = 13,
	[System.ComponentModel.Description("选择发言顺序")]MIC_DIRECTION = 14
}
