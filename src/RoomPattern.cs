/// <summary>
/// 房间模式.
/// </summary>
public enum RoomPattern : short {
	/// <summary>
	/// Short-backed; zero is NET_KILL, so an unset field reads as an online game.
	/// </summary>
	[System.ComponentModel.Description("网杀")]NET_KILL=0,
	[System.ComponentModel.Description("面杀")]FACE_KILL=1,
	/// <summary>
	/// Other names of the online game: the voice room with mic control, left back to the room list.
	/// </summary>
	[System.ComponentModel.Description("网杀")]COMMON=NET_KILL,
	[System.ComponentModel.Description("网杀")]MIC_CONTROL=NET_KILL,
	[System.ComponentModel.Description("网杀")]Newbie=NET_KILL
}
