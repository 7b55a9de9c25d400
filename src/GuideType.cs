// 新手引导类型
public enum GuideType{
	/// <summary>
	/// Newbie-guide kinds numbered 0 to 5, with HOME as the zero default.
	/// </summary>
	HOME = 0,
	ROOMLIST = 1,
	MENU = 2,
	NEW = 3,
	USERINFO = 4,
	PERFORMANCE = 5
}
