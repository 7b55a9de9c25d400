// 文本框方向
public enum Direction{
	/// <summary>
	/// An unset Direction defaults to 0, which reads as Vertical.
	/// </summary>
	Vertical = 0,
	Horizontal = 1
}
