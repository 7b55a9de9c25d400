/*
 * Builds a resource path for a skin by putting a folder-and-file prefix, chosen by SkinType, in
 * front of the skin id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 换装
/// </summary>
public static class ChoiseSkin {

	//路径
	private const string userHead = "Images/ChoiseSkin/userhead_";
	private const string seatSkin = "Images/ChoiseSkin/seat_";
	private const string speakSkin = "Images/ChoiseSkin/speak_";
	private const string chatSkin = "Images/ChoiseSkin/friend_";

	/// <summary>
	/// 换装
	/// </summary>
	/// <param name="choiseSkinId">在选择的换装.</param>
	public static string ChageSkinPath (string choiseSkinId, SkinType type) {
		// Stays empty when type matches none of the four cases, so only the bare id comes back.
		// For example, USER_HEAD with id "5" gives "Images/ChoiseSkin/userhead_5".
		string path = string.Empty;
		switch (type) {
			case SkinType.USER_HEAD:
				path = userHead;
			break;
			case SkinType.SEAT_SKIN:
				path = seatSkin;
			break;
			case SkinType.SPEAK_SKIN:
				path = speakSkin;
			break;
			case SkinType.CHAT_SKIN:
				path = chatSkin;
			break;
		}
		return path + choiseSkinId;
	}
}
