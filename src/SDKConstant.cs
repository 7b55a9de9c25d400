/// <summary>
/// SDK相关的PlayerPrefs键
/// </summary>
public static class SDKConstant {
	public const string LOGIN_TYPE_KEY = "login_type_key";
}
