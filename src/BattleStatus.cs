/// <summary>
/// 房间(游戏)状态
/// </summary>
public enum BattleStatus{
	/// <summary>
	/// Int on the wire, numbered as RoomStatus. The server has one state for a game that is not
	/// running; INIT, NULL, WAITTING and HAVE_SITED are the names the views give it.
	/// </summary>
	UN_READY = 0,
	READY = 1,
	ING = 2,
	INIT = UN_READY,
	NULL = UN_READY,
	WAITTING = UN_READY,
	HAVE_SITED = UN_READY
}
