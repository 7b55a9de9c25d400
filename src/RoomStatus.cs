/// <summary>
/// 房间状态
/// </summary>
public enum RoomStatus{
	/// <summary>
	/// UN_READY is 0, so an unset status reads as not ready.
	/// </summary>
	[System.ComponentModel.Description("未准备")]UN_READY=0,
	[System.ComponentModel.Description("准备")]READY=1,
	[System.ComponentModel.Description("开始")]ING=2
}
