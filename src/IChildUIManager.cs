/// <summary>
/// 界面切换管理器.
/// </summary>
public interface IChildUIManager{
	/// <summary>
	/// Hands a child the parent it can call for SwitchPanel and Back.
	/// </summary>
	void SetParent (IParentUIManager parent);
}


/// <summary>
/// Panels are chosen by an int id.
/// </summary>
public interface IParentUIManager {
	void SwitchPanel (int id);
	void Back ();
}
