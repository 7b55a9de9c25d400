/// <summary>
/// Holds Resources-relative asset paths under Prefab/ and Images/. Each full path already includes
/// BASE_PREFAB or BASE_IMG, so those two are not prepended again. Paths ending in an underscore
/// name no asset on their own and need a suffix appended. PLAYERINFO_DEFALT_BG is PLAYERINFO_BG
/// followed by 140001. Some names share one path: WEREWOLF_ACTION_IMG and WHITEWOLF_ACTION_IMG both
/// point at the same asset, as do POLICE_ACTION_IMG and SEAT_POLICE_SHIELD_IMAGE. These are const
/// values, so callers compile the string in, and a change needs a rebuild of every user.
/// </summary>
public class ResourcesConstant {
	public const string BASE_PREFAB = "Prefab/";
	public const string BASE_IMG = "Images/";

	public const string ROOM_ITEM = "Prefab/RoomList/roomItem";
	public const string SEAT_ITEM = "Prefab/Room/seatItem";
	public const string UI_ASSIST_CANVS = "Prefab/UI/UIAssistCanvas";
	public const string UI_LOADING = "Prefab/UI/UILoading";
	public const string UI_TOAST = "Prefab/UI/UIToast";
	public const string UI_LOG = "Prefab/UI/UILog";
	public const string IDENTITY_ITEM = "Prefab/Room/identityItem";
	public const string PLAYER_HEAD_ITEM = "Prefab/Room/playerHeadItem";
	public const string VOTE_RESULT_ITEM = "Prefab/Room/voteItem";
	public const string MESSAGE_LINK_ITEM = "Prefab/Room/Message/linkItem";
	public const string MESSAGE_ITEM = "Prefab/Room/Message/messageItem";
	public const string MESSAGE_SEATNO_ITEM = "Prefab/Room/Message/seatNoItem";
	public const string MESSAGE_TIP_ITEM = "Prefab/Room/Message/tipItem";
	public const string MESSAGE_REPLAY_ITEM = "Prefab/Room/Replay/replayItem";
	public const string MESSAGE_USERINFO_PANEL = "Prefab/UI/UserInfoPanel";
	public const string MESSAGE_USER_RECORD_ITEM = "Prefab/UI/RecordItem";
	public const string MESSAGE_USER_GIFT_ITEM = "Prefab/UI/GiftInfoItem";
	public const string MESSAGE_USER_GIFT_INFO_ITEM = "Prefab/UI/GiftItem";
	public const string REPLAY_SEAT_ITEM = "Prefab/UI/RePlaySeatItem";
	public const string RANKING_ITEM = "Prefab/UI/rankingItem";
	public const string GUIDE_ITEM = "Prefab/UI/UIGuidePanel";
	public const string CALL_UP_PANEL = "Prefab/RoomList/UICallUpPanel";

	//技能图片  Image
	public const string WEREWOLF_ACTION_IMG = "Images/Room/Battle/wereWolfAction";
	public const string SEER_ACTION_IMG = "Images/Room/Battle/seerAction";
	public const string GUARD_ACTION_IMG = "Images/Room/Battle/guardAction";
	public const string WITCH_ACTION_IMG = "Images/Room/Battle/witchAction";
	public const string HUNTER_ACTION_IMG = "Images/Room/Battle/hunterAction";
	public const string WHITEWOLF_ACTION_IMG = "Images/Room/Battle/wereWolfAction";
	public const string EXILE_VOTE_ACTION_IMG = "Images/Room/Battle/voteAction";
	public const string POLICE_ACTION_IMG = "Images/Room/Battle/policeShield";
	//技能按钮 button
	public const string WEREWOLF_ACTION_BTN = "Images/Room/Battle/kill";
	public const string SEER_ACTION_BTN = "Images/Room/Battle/seer";
	public const string GUARD_ACTION_BTN = "Images/Room/Battle/guard";
	public const string WITCH_POISON_ACTION_BTN = "Images/Room/Battle/posionKill";
	public const string HUNTER_ACTION_BTN = "Images/Room/Battle/onset";
	public const string VOTE_ACTION_BTN = "Images/Room/Battle/vote";
	public const string POLICE_TRANSFER_ACTION_BTN = "Images/Room/Battle/turnOver";

	//------座位图片------
	public const string SEAT_LOCK_IMAGE = "Images/Room/lock";
	public const string SEAT_ADD_IMAGE = "Images/Room/add";

	public const string SEAT_NO_IMAGE = "Images/Room/Battle/seatNo_";
	public const string SEAT_GOOD_SIGN_IMAGE = "Images/Room/Battle/goodSign";
	public const string SEAT_WOLF_SIGN_IMAGE = "Images/Room/Battle/wolfSign";
	public const string SEAT_DEAD_IMAGE = "Images/Room/Battle/dead";
	public const string SEAT_READ_IMAGE = "Images/Room/Battle/ready";
	public const string SEAT_OFFLINE_IMAGE = "Images/Room/Battle/offLine";
	public const string SEAT_CIVILIAN_SIGN_IMAGE = "Images/Room/Battle/civilianSign";
	public const string SEAT_FOOL_SIGN_IMAGE = "Images/Room/Battle/foolSign";
	public const string SEAT_GUARD_SIGN_IMAGE = "Images/Room/Battle/guardSign";
	public const string SEAT_HUNTER_SIGN_IMAGE = "Images/Room/Battle/hunterSign";
	public const string SEAT_SEEER_SIGN_IMAGE = "Images/Room/Battle/seerSign";
	public const string SEAT_WITCH_SIGN_IMAGE = "Images/Room/Battle/witchSign";

	public const string SEAT_KILL_CANCEL_IMAGE = "Images/Room/Battle/killCancel";
	public const string SEAT_GUARD_CANCEL_IMAGE = "Images/Room/Battle/guardCancel";
	public const string SEAT_SEER_CANCEL_IMAGE = "Images/Room/Battle/SeerCancel";
	public const string SEAT_POSIONKILL_CANCEL_IMAGE = "Images/Room/Battle/posionKillCancel";
	public const string SEAT_ONSET_CANCEL_IMAGE = "Images/Room/Battle/onsetCancel";
	public const string SEAT_VOTE_CANCEL_IMAGE = "Images/Room/Battle/voteCancel";
	public const string SEAT_TURNOVER_CANCEL_IMAGE = "Images/Room/Battle/turnOverCancel";
	public const string SEAT_KILL_NO_IMAGE = "Images/Room/Battle/kill_";
	public const string SEAT_PUT_HAND_IMAGE = "Images/Room/Battle/putHand";
	public const string SEAT_POLICE_SHIELD_IMAGE = "Images/Room/Battle/policeShield";

	public const string SEAT_GRAY_BOX_IMAGE = "Images/Room/grayBox";
	public const string SEAT_BLACK_BOX_IMAGE = "Images/Room/blackBox";

	//------顶部日常连续------
	public const string ROOM_DAY_IMAGE = "Images/Room/Top/dayNumPreparation";

	//------白天，黑夜背景------
	public const string ROOM_DAY_BG_IMAGE = "Images/Common/dayBg";
	public const string ROOM_NIGHT_BG_IMAGE = "Images/Common/nightBg";

	public const string BATTLE_IDENTITY = "Images/Room/Battle/identity_";
	public const string BATTLE_IDENTITY_CHOICEBG = "Images/Room/Battle/ronIdentityBgChoice";

	//------道具图片------
	public const string PROP_ITEM = "Prefab/Store/propItem";
	public const string PROP_BTN = "Images/Store/btnBg";

	//------商店图片------
	public const string STORE_JEWEL = "Images/Pay/bigCoin";

	//------RoleFunction------
	public const string ROLE_WOLF = "Images/Roomlist/popup/wolf";
	public const string ROLE_SEER = "Images/Roomlist/popup/seer";
	public const string ROLE_WITCH = "Images/Roomlist/popup/witch";
	public const string ROLE_HUNTER = "Images/Roomlist/popup/hunter";
	public const string ROLE_FOOL = "Images/Roomlist/popup/fool";
	public const string ROLE_GUARD = "Images/Roomlist/popup/guard";
	public const string ROLE_CIVILIAN = "Images/Roomlist/popup/civilian";

	//------ChoiceSkin------
	public const string USER_HEAD = "Images/ChoiseSkin/userhead_";
	public const string SEAT_SKIN = "Images/ChoiseSkin/seat_";
	public const string SPEAK_SKIN = "Images/ChoiseSkin/speak_";

	//------UIPlayerInfo------
	public const string PLERINFO_HEAD = "Images/PlayerInfo/userhead_";
	public const string CHAT_SKIN = "Images/ChoiseSkin/friend_";
	public const string STORE_ICON = "Images/Store/Icon/icon_";
	public const string SETTING_SLIDER_ON = "Images/Home/Setting/slideBtnOn";
	public const string SETTING_SLIDER_OFF = "Images/Home/Setting/slideBtnOff";

	public const string PLAYERINFO_DEFALT_BG = "Images/PlayerInfo/bg_140001";
	public const string PLAYERINFO_BG = "Images/PlayerInfo/bg_";
	public const string MENU_BOY_SIGN = "Images/Menu/male";
	public const string MENU_GIRL_SIGN = "Images/Menu/female";
	public const string INVITE_CAN_RECEIVE = "Images/Invite/get";
	public const string INVITE_NO_FINISH = "Images/Invite/noFinish";

}
