/// <summary>
/// Seat presence states numbered 1 to 4 (online, offline, left and dead), so zero matches none.
/// </summary>
public enum SeatStatus{
	[System.ComponentModel.Description("在线")]ON_LINE = 1,
	[System.ComponentModel.Description("离线")]OFF_LINE = 2,
	[System.ComponentModel.Description("离开")]OUT = 3,
	[System.ComponentModel.Description("死亡")]DIE = 4
}
