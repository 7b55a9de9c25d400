/// <summary>
/// Socket服务器名
/// </summary>
public static class SocketConstant {
	public const string GAME_SERVER = "common_server_logic";
}
