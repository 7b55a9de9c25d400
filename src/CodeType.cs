/** 错误码类型 */
public enum CodeType {
	/// <summary>
	/// Values run from -2 to 1, and an unset CodeType defaults to 0, which is ALERT, not INIT.
	/// </summary>
	[System.ComponentModel.Description("初始")] INIT = -2,
	[System.ComponentModel.Description("错误")] ERROR = -1,
	[System.ComponentModel.Description("弹窗")] ALERT = 0,
	[System.ComponentModel.Description("成功")] SUCCESS = 1
}
