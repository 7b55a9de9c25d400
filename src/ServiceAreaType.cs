/// <summary>
/// 大厅区域.
/// </summary>
public enum ServiceAreaType{
	/// <summary>
	/// Lobby areas numbered 1 to 4; IRoomListView.ShowCallUpPanel receives one as serviceLevel.
	/// </summary>
	[System.ComponentModel.Description("萌新")]MENG_XIN=1,
	[System.ComponentModel.Description("进阶")]JIN_JIE=2,
	[System.ComponentModel.Description("大神")]DA_SHEN=3,
	[System.ComponentModel.Description("博弈")]BO_YI=4
}
