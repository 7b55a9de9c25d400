/// <summary>
/// 游戏结果.
/// </summary>
public enum BattleResult : short {
	/// <summary>
	/// Short on the wire; 1 is a good-side win, as in the web records. The names are also the
	/// sprite names under Images/Room/Battle/.
	/// </summary>
	GOOD_GUYS_WIN = 1,
	BAD_GUYS_WIN = 2
}
