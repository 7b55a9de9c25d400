/// <summary>
/// 新手引导版本
/// </summary>
public enum BootVersion{
	/// <summary>
	/// The guides send the versions 1 to 6, one each; the other four are written as numbers.
	/// </summary>
	VERSION_FIRST = 1,
	VERSION_1126 = 4
}
