/// <summary>
/// Short-backed sex field where FEMALE is 0, the default of an unset value.
/// </summary>
public enum SexType : short{
	[System.ComponentModel.Description("女")]FEMALE=0,
	[System.ComponentModel.Description("男")]MALE=1
}
