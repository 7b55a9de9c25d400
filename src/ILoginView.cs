/*
 * Operations a login screen exposes to its caller: a loading indicator, a profile-completion popup
 * with success or failure, a countdown, nickname entry, the WeChat option and the switch to the
 * main scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 登陆界面.
/// </summary>

public interface ILoginView : IBaseView {

	void ShowLoading ();

	void HideLoading ();

	/// <summary>
	/// 切换到大厅场景
	/// </summary>
	void SwitchMainScene ();

	void ShowCompletionInfoPopup ();

	void HideCompletionInfoPopup ();

	void CompletionInfoSuccess ();

	void CompletionInfoFail (string error);

	void LoginOK (bool isLogin);

	void StartCountDown (string key);
    void EnterNickName();
    void ShowWechat(bool show);
	
}
