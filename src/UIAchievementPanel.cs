/*
 * Unity panel script whose back handler loads the scene named Home.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIAchievementPanel : MonoBehaviour {

	/// <summary>
	/// 返回按钮点击.
	/// </summary>
	public void BackClick () {
		SceneManager.LoadScene("Home");
	}
}
