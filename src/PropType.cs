/** 道具类型 */
public enum PropType{
	/// <summary>
	/// Numbered from 1, so a zero default matches no prop type.
	/// </summary>
	[System.ComponentModel.Description("普通道具")]NORMAL_PROP = 1,
	[System.ComponentModel.Description("礼物")]GIFT = 2,
	[System.ComponentModel.Description("角色")]ROLE = 3,
	[System.ComponentModel.Description("时装")]FASHION_DRESS = 4
}
