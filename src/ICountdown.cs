/// <summary>
/// 倒计时专用接口.
/// </summary>
public interface ICountdown{
	/// <summary>
	/// Receives the remaining time as a whole int.
	/// </summary>
	void UpdateText (int time);
}
