/// <summary>
/// Two sides, LEFT then RIGHT, with LEFT as the zero default.
/// </summary>
public enum SpeakDirection{
	LEFT,
	RIGHT
}
