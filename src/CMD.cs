/// <summary>
/// Holds integer command codes as public constants that other code reads as CMD.NAME, with no
/// instance state or methods. Four ACTION_ codes run from 10000 to 10003, one code sits below 1000,
/// and the rest lie between 1000 and 2550, with no two constants sharing a value. Being const, each
/// value is copied into referencing code at compile time, so changing one means rebuilding every
/// user.
/// </summary>
public class CMD
{
	/// <summary>
	/// The ACTION_ codes form their own consecutive 10000 to 10003 band, well above every other
	/// code here.
	/// </summary>
	public const int ACTION_COMPLETION = 10000;
	public const int ACTION_LOGIN_CALLBACK = 10001;
	public const int ACTION_LOGIN_EXPIRE = 10002;
	public const int ACTION_LOGIN_SUC = 10003;


	/// <summary>
	/// At 99 this is the only code below 1000.
	/// </summary>
	public const int HEART_BEAT = 99;
	//连接断开后接受消息的CMD
	public const int RECEIVE_OFF_LINE = 2000;
	/// <summary>
	/// Codes 1000 to 1004 run in sequence here, and 1005 is taken by WHETHER_SHOW_CDK at the end of
	/// the class, so a new value in this run must skip it.
	/// </summary>
	public const int LOGIN = 1000;
	public const int COMPLETION = 1001;
	public const int LOGOUT = 1002;
	public const int VERIFICATION = 1003;
	public const int GUIDE = 1004;
	public const int RECEIVE_BUDDY_LIST = 1620;
	public const int JOIN_SERVICE_AREA = 1101;
	public const int EXIT_SERVICE_AREA = 1102;
	public const int RECEIVE_ROOM_LIST = 2100;
	public const int RECEIVE_ROOM_ITEM = 2101;
	public const int RECEIVE_ROOM_DESTROY = 2102;
    public const int SEND_INVITE_CODE = 1710;
    public const int GET_INVITE_AWARD = 1711;
    public const int GET_CDK_AWARD = 1712;
    public const int RECEIVE_INVITE_RESULT = 2006;
    /// <summary>
    /// Although named RECEIVE_, this value lies in the 1000s band, as do RECEIVE_BUDDY_LIST and
    /// RECEIVE_SORT_MIC, so the prefix does not tell which band a code is in.
    /// </summary>
    public const int RECEIVE_RANKING = 1601;
    public const int CREATE_ROOM = 1200;
	public const int JOIN_ROOM = 1201;
	public const int EXIT_ROOM = 1202;
	public const int QUICK_JOIN_ROOM = 1204;
	public const int READY_STATUS = 1300;
	public const int SEAT_SIT_STATUS = 1301;
	public const int JOIN_OFFLINE_ROOM = 1203;
	public const int RECEIVE_JOIN_ROOM = 2103;
	public const int RECEIVE_MIC_ORDERNUMER = 2202;
	public const int RECEIVE_SORT_MIC = 1312;
	public const int RECEIVE_MIC_COMPETE = 1313;
	public const int RECEIVE_MIC_BAN = 1314;
	public const int SEND_MESSSAGE = 1350;
	public const int RECEIVE_CHAT_MESSAGE = 2550;
	public const int RECEIVE_EXIT_ROOM = 2104;
	public const int RECEIVE_OFFLINE_ROOM = 2110;
	public const int RECEIVE_SEAT_UPDATE = 2320;
	public const int RECEIVE_GIVE_GIFT = 2350;
	public const int HOLD_DOWN_SPEAK = 1315;
	public const int RECEIVE_HOLD_MIC_STATUS = 2204;
	public const int CALL_UP = 1508;
	public const int RECEIVE_CALL_UP = 2108;
	public const int JOIN_CALL_UP_ROOM = 1208;
	public const int DO_STOP_SPEAK = 1311;
	public const int DO_BATTLE_ACTION = 1401;
	public const int DO_GIVE_PROP = 1502;
	public const int DO_IDENTITY_ROB = 1503;
	public const int RECEIVE_ROB_ROLE = 2304;
	public const int RECEIVE_PLAYER_UPDATE = 2002;
	public const int RECEIVE_ROOM_STATUS = 2200;
	public const int RECEIVE_SPEAK_INFO = 2201;
	public const int RECEIVE_MIC_STATUS = 2203;
	/// <summary>
	/// 2299 sits just under the 2300 to 2337 block that follows, which skips 2333.
	/// </summary>
	public const int RECEIVE_COUNTDOWN_TIME = 2299;
	public const int RECEIVE_BATTLE_NODE = 2300;
	public const int RECEIVE_BATTLE_IDENTITY_ROB = 2301;
	public const int RECEIVE_BATTLE_ACTION = 2302;
	public const int RECEIVE_BATTLE_LOG = 2303;
	public const int RECEIVE_BATTLE_TIME_CHANGE = 2311;
	public const int RECEIVE_ROLE_MESSEGE_CHANGE = 2321;
	public const int RECEIVE_BATTLE_DEAD_LIST = 2322;
	public const int RECEIVE_BATTLE_EXILE_VOTE_RESULT = 2323;
	public const int RECEIVE_BATTLE_EXILE_RAN_LIST = 2330;
	public const int RECEIVE_BATTLE_VOTE = 2331;
	public const int RECEIVE_BATTLE_ACTION_RESULT = 2332;
	public const int RECEIVE_BATTLE_SEER_RESULT = 2334;
	public const int RECEIVE_WOLF_KILL_ACTION = 2335;
	public const int RECEIVE_VOTE_RESULT = 2336;
	public const int RECEIVE_RAN_RESULT = 2337;
	public const int RECEIVE_BATTLE_RESULT = 2400;
	public const int RECEIVE_REPLAY_MESSAGE = 2401;
	public const int USE_TIME_CARD = 1506;
	public const int USE_SHOW_CARD = 1507;
	public const int RECEIVE_PLAYER_PACKAGE = 2003;
	public const int PACKAGE_USE_PROP = 1501;
	public const int OPEN_STORE = 1504;
	public const int STORE_BUY_PROP = 1505;
	public const int RECEIVE_PLAYER_SKIN = 2004;
    public const int PAY_MESSAGE = 2005;
    /// <summary>
    /// Declared order does not follow value order: 1205 and 1206 sit among the 1200s room codes
    /// above, leaving 1207 unused in this class.
    /// </summary>
    public const int CREAT_FACEKILL_ROOM = 1205;
    public const int JOIN_FACEKILL_ROOM = 1206;
    public const int WHETHER_SHOW_CDK = 1005;





}
