/// <summary>
/// Http请求结果
/// </summary>
public enum HttpType{
	/// <summary>
	/// The code of a response made up when a request fails; 1 is success.
	/// </summary>
	FAILURE = -2
}
