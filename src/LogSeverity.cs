/// <summary>
/// Log levels numbered 0 to 6, from plain Log up to LogException.
/// </summary>
public enum LogSeverity{
	Log = 0,
	LogDebug = 1,
	LogInfo = 2,
	LogWarning = 3,
	LogAssert = 4,
	LogError = 5,
	LogException = 6
}
