/// <summary>
/// Protocol type.
/// </summary>
public enum ProtocolType:short{
	/// <summary>
	/// Short-backed; a wider integer cast to this type must be 1 to 3 to match a member.
	/// </summary>
	[System.ComponentModel.Description("客户端发送")]CLIENT_SEND=1,
	[System.ComponentModel.Description("服务端响应")]SERVER_RESPONE=2,
	[System.ComponentModel.Description("服务端主动推送")]SERVER_PUSH=3,
	/// <summary>
	/// What the client sends, under the names its senders use.
	/// </summary>
	[System.ComponentModel.Description("客户端发送")]BINARY=CLIENT_SEND,
	[System.ComponentModel.Description("客户端发送")]PLAYER_REQUEST=CLIENT_SEND
}
