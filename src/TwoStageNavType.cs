/// <summary>
/// 商店二级导航.
/// </summary>
public enum TwoStageNavType{
	/// <summary>
	/// Zero is PROP; SKIN is 1.
	/// </summary>
	PROP = 0,
	SKIN = 1
}
