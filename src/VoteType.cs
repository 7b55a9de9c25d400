/// <summary>
/// 投票类型.
/// </summary>
public enum VoteType:short{
	/// <summary>
	/// Short-backed values 5 and 6, leaving 0 to 4 unnamed.
	/// </summary>
	[System.ComponentModel.Description("放逐投票")]EXILE_VOTE=5,
	[System.ComponentModel.Description("警长投票")]ELECTION_VOTE=6
}
