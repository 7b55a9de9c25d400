/// <summary>
/// 退出接口.
/// </summary>
public interface IBaseExit {
	/// <summary>
	/// A single-method contract, so any screen can be closed the same way.
	/// </summary>
	void Exit ();
}
