/// <summary>
/// 排行榜类型
/// </summary>
public enum RankingType:short{
	/// <summary>
	/// Backed by short, with values starting at 1 and 0 left unnamed.
	/// </summary>
	[System.ComponentModel.Description("魅力榜")]CHARM = 1,
	[System.ComponentModel.Description("财富榜")]WEALTH = 2,
	[System.ComponentModel.Description("能力榜")]COMPOSITE = 3
}
