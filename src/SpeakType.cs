/// <summary>
/// 发言类型
/// </summary>
public enum SpeakType{
	/// <summary>
	/// Only the first value is explicit; EXILE_VOTE is 1 and LAST_WORLD is 2 by position.
	/// </summary>
	[System.ComponentModel.Description("警长竞选发言")]ELECTION_VOTE = 0,
	[System.ComponentModel.Description("放逐投票发言")]EXILE_VOTE,
	[System.ComponentModel.Description("遗言")]LAST_WORLD,
	/// <summary>
	/// The election speech, the turn in which a candidate may withdraw.
	/// </summary>
	[System.ComponentModel.Description("警长竞选发言")]DEFAULT = ELECTION_VOTE
}
