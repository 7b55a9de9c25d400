/** 渠道类型枚举 */
public 	enum Channel{
	/// <summary>
	/// Numbering starts at 0 and each later member takes the next value, so MIUI is 1 and AppStore
	/// is 17. Inserting or reordering members shifts every later value wherever these numbers are
	/// stored or sent.
	/// </summary>
	[System.ComponentModel.Description("官网")]officialWebsite=0,
	[System.ComponentModel.Description("小米")]MIUI,
	[System.ComponentModel.Description("华为")]Huawei,
	[System.ComponentModel.Description("联想")]Lenovo,
	[System.ComponentModel.Description("OPPO")]OPPO,
	[System.ComponentModel.Description("魅族")]Meizu,
	[System.ComponentModel.Description("VIVO")]VIVO,
	[System.ComponentModel.Description("Smartisan")]Smartisan,
	[System.ComponentModel.Description("金立")]Gionee,
	[System.ComponentModel.Description("沃商店")]WoStore,
	[System.ComponentModel.Description("乐视")]Letv,
	[System.ComponentModel.Description("木蚂蚁")]MumayiMarket,
	[System.ComponentModel.Description("机锋")]keenwords,
	[System.ComponentModel.Description("搜狗")]sogou,
	[System.ComponentModel.Description("同步推")]Synchronouspush,
	[System.ComponentModel.Description("应用汇")]AppChina,
	[System.ComponentModel.Description("百度")]Baidu,
	/// <summary>
	/// Each Description attribute carries the Chinese display label for its channel.
	/// </summary>
	[System.ComponentModel.Description("苹果商店")]AppStore

};
