/// <summary>
/// Outcomes of a day's vote: peaceful day, someone voted out, or a tie.
/// </summary>
public enum ExileVoteStatus{
	[System.ComponentModel.Description("平安日")]SCATHELESS_DAYTIME = 0,
	[System.ComponentModel.Description("有人被票死")]DEAD = 1,
	[System.ComponentModel.Description("平票")]DRAW = 2,
}
