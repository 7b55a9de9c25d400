/// <summary>
/// 玩家登录状态
/// </summary>
public enum PlayerStatus{
	/// <summary>
	/// Compared with Player.LoginStatus, where 1 enters the game.
	/// </summary>
	ON_LINE = 1
}
