/// <summary>
/// 游戏角色
/// </summary>
public enum RoleType{
	/// <summary>
	/// Numbering starts at 1, so zero names no role.
	/// </summary>
	[System.ComponentModel.Description("熊")]BEAR=1,
	[System.ComponentModel.Description("村民")]CIVILIAN = 2,
	[System.ComponentModel.Description("白痴")]FOOL=3,
	[System.ComponentModel.Description("守卫")]GUARD=4,
	[System.ComponentModel.Description("猎人")]HUNTER=5,
	[System.ComponentModel.Description("预言家")]SEER=6,
	[System.ComponentModel.Description("狼人")]WEREWOLF=7,
	/// <summary>
	/// The white wolf king has its own value 8, distinct from WEREWOLF 7, so any test for wolf
	/// roles by value needs both.
	/// </summary>
	[System.ComponentModel.Description("白狼王")]WHITE_WOLF=8,
	[System.ComponentModel.Description("女巫")]WITCH = 9,
	[System.ComponentModel.Description("好人")]GOOD = 10,
	[System.ComponentModel.Description("骑士")]KNIGHT = 11,
	[System.ComponentModel.Description("丘比特")]CUPID = 12,
}
