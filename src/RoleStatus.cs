/// <summary>
/// Death causes plus WEAK and ALIVE; ALIVE is 7, so a zero default reads as KILL_DIE, not alive.
/// </summary>
public enum RoleStatus{
	[System.ComponentModel.Description("刀死")]KILL_DIE=0,
	[System.ComponentModel.Description("放逐")]EXILE_DIE=1,
	[System.ComponentModel.Description("决斗")]DUEL_DIE=2,
	[System.ComponentModel.Description("猎人同归")]TOGETHER_DIE=3,
	[System.ComponentModel.Description("毒死")]POISON_DIE = 4,
	[System.ComponentModel.Description("自爆")]SUICIDE = 5,
	[System.ComponentModel.Description("虚弱")]WEAK = 6,
	[System.ComponentModel.Description("存活")]ALIVE = 7
}
