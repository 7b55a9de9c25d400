/// <summary>
/// Payment methods, where ZHIFUBAO is an alias equal to ALI, value 0.
/// </summary>
public enum PayType{
	[System.ComponentModel.Description("支付宝")]ALI = 0,
	[System.ComponentModel.Description("微信支付")]WECHAT = 1,
	[System.ComponentModel.Description("支付宝")]ZHIFUBAO = ALI
}
