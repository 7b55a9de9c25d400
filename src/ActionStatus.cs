/// <summary>
/// 战斗操作状态
/// </summary>
public enum ActionStatus{
	/// <summary>
	/// Int on the wire. Any other value is the end of the action. WITCH is the same state: the
	/// witch's and guard's payloads come with the start of their action.
	/// </summary>
	START = 1,
	WITCH = START
}
