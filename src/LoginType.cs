/// <summary>
/// Login methods (WeChat, QQ, account, mobile and token) are numbered 1 to 5, so zero matches none.
/// </summary>
public enum LoginType{
	[System.ComponentModel.Description("微信")]WEIXIN = 1,
	[System.ComponentModel.Description("QQ")]QQ = 2,
	[System.ComponentModel.Description("账号")]ACCOUNT = 3,
	[System.ComponentModel.Description("手机号")]MOBILE = 4,
	[System.ComponentModel.Description("Token")]TOKEN = 5
}
