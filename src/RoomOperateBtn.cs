/// <summary>
/// 房间button枚举
/// </summary>
public enum RoomOperateBtn{
	/// <summary>
	/// No explicit values; buttons number from 0 by position, so inserting one shifts every later
	/// value.
	/// </summary>
	BACK,		//返回
	INVATE,		//邀请
	WATCH,		//观战
	MIC_COMPETE, //抢麦
	MIC_DOWN,	//下麦
	MIC_UP,		//上麦
	MIC_SORT,	//排麦
	MIC_ORDER,	//麦序
	MIC_BAN,	//禁言
	INFOMATION, //个人信息
	CARD_SHOW,	//发言卡
	CARD_DELAY, //延时卡
	WOLF_BLEW,	//狼人自爆
	SETTING,	//设置
	MYROLE		//我的角色

}
