/// <summary>
/// Holds Chinese UI text: two login errors, server error messages, titles and bodies for exit
/// dialogs, and the role tables. ROLE_SKILL and ROLE_AIM hold nine entries each, so any index valid
/// in one is valid in the other. The two array fields are static and not readonly, so they can be
/// replaced or edited at run time.
/// </summary>
public class TextConstant {
	public static string[] LOGIN_ERROR = new string[2] {
		"非法访问", "账号重复登录：您的账号在别处登录"
	};

	public const string SERVER_NET_ERROR = "网络异常";
	public const string SERVER_ERROR_UNKNOW = "未知错误";
	public const string SERVER_MESSAGE_IS_NULL = "message is null";

	public const string EXITROOM_WARNTITLE = "警告";
	public const string EXITROOM_ASKTITLE = "是否退出";
	public const string EXITROOM_WARNCONTENT = "游戏中途退出将受到惩罚\n确定要退出？";
	public const string EXITROOM_ASKCONTENT = "客官请留步，马上就开始了\n确定要退出？";

	public static string[] ROLE_SKILL = new string[9] {
		"天亮时，如果身边相连的两个玩家中有狼人，即会进行咆哮",
		"无技能，白天根据发言判断其身份，投票处决可能为狼人的玩家",
		"白天公投出局时，翻牌亮出身份，可免除死亡，此后无法投票和被投票，当仍可正常发言",
		"每晚可守护一名玩家，狼人无法杀死被守护的玩家，不能连续两个晚上守护同一个玩家",
		"夜晚被狼人杀死或投票处决时，可开枪射杀一名玩家。被女巫毒死则不能发动该技能",
		"每晚可查验一名玩家，可知道其是好人或是狼人，但不知道具体身份",
		"晚上可袭击一名活在的玩家",
		"白狼王白天自爆可带走一名玩家",
		"有解药和毒药各一瓶，解药救活一名被狼人袭击的玩家，毒药可在夜晚毒死任意一名玩家，解药和毒药不能同一晚使用"
	};

	public static string[] ROLE_AIM = new string[9] {
		"找出所有狼人，帮助好人胜利",
		"找出所有狼人，帮助好人胜利",
		"找出所有狼人，帮助好人胜利",
		"找出所有狼人，帮助好人胜利",
		"找出所有狼人，帮助好人胜利",
		"找出所有狼人，帮助好人胜利",
		"击杀所有平民或者所有神职",
		"击杀所有平民或者所有神职",
		"找出所有狼人，帮助好人胜利"
	};
}
