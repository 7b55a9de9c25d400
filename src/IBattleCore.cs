/// <summary>
/// 游戏逻辑核心接口.
/// </summary>
public interface IBattleCore {
	void LogicStart ();
	void LogicStop ();
	void DoIdentityRob (RoleType roleType);
	/// <summary>
	/// seatNo is the target seat for the chosen action type.
	/// </summary>
	void DoBattleAction (BattleActionType actionType,int seatNo);
	void PostUseTimeCard ();
	void PostUseCardShow ();
	void DoStopSpeak (int type);
	void GameStart ();
	void GameResume ();
	void GamePause ();
	void GameStop ();
	/// <summary>
	/// to is the recipient as a string, and its meaning follows type: private or group chat.
	/// </summary>
	void PostSendMessage (ChatMessageType type,string to,string content);
}
