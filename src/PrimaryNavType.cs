/// <summary>
/// 商店一级导航.
/// </summary>
public enum PrimaryNavType{
	/// <summary>
	/// Zero is BAG, so an unset value selects the bag tab.
	/// </summary>
	BAG = 0,
	STORE = 1,
	CONVERT = 2
}
