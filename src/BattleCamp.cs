/// <summary>
/// 阵营
/// </summary>
public enum BattleCamp{
	/// <summary>
	/// Int on the wire: 0 好人, 1 狼人. UNKNOW is a seat not yet checked.
	/// </summary>
	[System.ComponentModel.Description("好人")]GOOD = 0,
	[System.ComponentModel.Description("狼人")]BAD = 1,
	[System.ComponentModel.Description("未知")]UNKNOW = 2
}
