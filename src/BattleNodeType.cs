/// <summary>
/// 战斗节点类型.
/// </summary>
public enum BattleNodeType : short {
	/// <summary>
	/// Short on the wire. The night nodes come first and end with POISON: the night node panel
	/// stays open only up to POISON.
	/// </summary>
	[System.ComponentModel.Description("狼人行动")]WOLF_ACTIVITY = 1,
	[System.ComponentModel.Description("狼人袭击")]KILL = 2,
	[System.ComponentModel.Description("预言家行动")]SEER_ACTIVITY = 3,
	[System.ComponentModel.Description("预言家查验")]SELECT = 4,
	[System.ComponentModel.Description("守卫行动")]GUARD_ACTIVITY = 5,
	[System.ComponentModel.Description("守卫守护")]GUARD = 6,
	[System.ComponentModel.Description("女巫行动")]WITCH_ACTIVITY = 7,
	[System.ComponentModel.Description("女巫用药")]POISON = 8,
	[System.ComponentModel.Description("待触发技能环节")]WAIT_SKILL_TRIGGER = 9,
	[System.ComponentModel.Description("警长竞选")]BEGIN_ELECTION_RAN = 10,
	[System.ComponentModel.Description("不上警")]EXIT_VOTE_ELECTION_RAN = 11,
	[System.ComponentModel.Description("警长投票")]BEGIN_ELECTION_VOTE = 12,
	[System.ComponentModel.Description("警长选择发言顺序")]ELECTION_SELECT_SAY_DIRECTION = 13,
	[System.ComponentModel.Description("放逐投票")]BEGIN_EXILE_VOTE = 14
}
