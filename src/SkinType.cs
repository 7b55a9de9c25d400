/// <summary>
/// 皮肤类型
/// </summary>
public enum SkinType{
	/// <summary>
	/// Values 0 to 3 are explicit; zero is USER_HEAD, the default.
	/// </summary>
	USER_HEAD = 0,
	SEAT_SKIN = 1,
	SPEAK_SKIN = 2,
	CHAT_SKIN = 3
}
