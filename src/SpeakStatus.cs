/// <summary>
/// A seat's speaking state in a round: not yet spoken, already spoken, or not needed.
/// </summary>
public enum SpeakStatus{
	[System.ComponentModel.Description("还未发言")]NOT_YET_SPEAK=0,
	[System.ComponentModel.Description("已经发过言")]ALREADY_SPEAK=1,
	[System.ComponentModel.Description("不需要发言")]NOT_NEED_SPEAK=2
}
