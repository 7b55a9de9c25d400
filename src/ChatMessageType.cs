/** 聊天类型枚举 */
public 	enum ChatMessageType{
	/// <summary>
	/// Values start at 1, so a zero default matches neither member.
	/// </summary>
	[System.ComponentModel.Description("私聊")]PRIVATE_CHAT = 1,
	[System.ComponentModel.Description("群聊")]GROUP_CHAT = 2
};
