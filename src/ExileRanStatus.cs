/// <summary>
/// Badge-race states for a player; INIT is 5, so an unset value's zero default reads as
/// PUT_UP_HAND.
/// </summary>
public enum ExileRanStatus{
	[System.ComponentModel.Description("举手")]PUT_UP_HAND = 0,
	[System.ComponentModel.Description("放手")]PUT_DOWN_HAND = 1,
	[System.ComponentModel.Description("没有上警")]GIVE_UP = 2,
	[System.ComponentModel.Description("得到警徽")]GET = 3,
	[System.ComponentModel.Description("撕掉警徽")]LACERATION = 4,
	[System.ComponentModel.Description("初始")]INIT = 5,
}
