/// <summary>
/// 房间类型.
/// </summary>
public enum RoomType{
	[System.ComponentModel.Description("全部")]ALL=0,
	[System.ComponentModel.Description("6人无脑快速局")]ROOM_TYPE_6=1,
	[System.ComponentModel.Description("6人无脑快速局(可插麦）")]ROOM_TYPE_6_1=2,
	[System.ComponentModel.Description("9人欢乐推理局")]ROOM_TYPE_9=3,
	[System.ComponentModel.Description("9人欢乐推理局（可插麦）")]ROOM_TYPE_9_1=4,
	/// <summary>
	/// Here the _1 and _2 suffixes mark different role sets in the labels, not mic-cutting as in
	/// the 6 and 9 player rooms.
	/// </summary>
	[System.ComponentModel.Description("12人预女猎守局")]ROOM_TYPE_12_1=5,
	[System.ComponentModel.Description("12人预女猎白局")]ROOM_TYPE_12_2=6,
	/// <summary>
	/// WATCH, value 7, is spectating rather than a table size.
	/// </summary>
	[System.ComponentModel.Description("观战")]WATCH=7
}
