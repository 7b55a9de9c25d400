/*
 * Shows the profile of the current player or another player, fetched over HTTP. GetUserInfo blocks
 * overlapping requests with isLoading, shows a loading overlay and runs GetUserRequest. That
 * coroutine's callback always fires, with either the parsed reply or a failure reply, so isLoading
 * is always cleared. A reply with code 1 fills the header fields and the performance and ability
 * panels, and stores the id for the record tab. Start registers the panel with GameBackControl so
 * the back action calls Exit.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MELVANIA.Event;

public class UIUserInfoPanel : MonoBehaviour, IBaseExit
{
    public Image bg;
    public Image userHead;
    public Text nickNameText;
    public Image sexImg;
    public Text levelText;
    public Button addBuddyBtn;
    public UIPerformancePanel preformance;
    public UIAbilityPanel ability;

    private bool isLoading;
    public bool isMyUserInfo;

    public Toggle[] toggles;

    public bool isUserInfoMove = true;

    void Start()
    {
        GameBackControl.setCurrentPanelInteface(this);
    }

    public void GetUserInfo(string id)
    {
        // A second call while a request is running is dropped, not queued.
        if (isLoading)
        {
            return;
        }
        isLoading = true;
        ShowLoading();
        StartCoroutine(GetUserRequest(id, (response) =>
        {
            HideLoading();
            isLoading = false;
            // Both the parsed reply and the failure reply arrive here, and only code 1 updates the
            // panel.
            if (response.code == 1)
            {
                UserInfoUpdate(response.content);
                ability.AbilityUpdata(id);
                preformance.idCache = id;
            }
            else
            {
                UIAssistCanvasControl.ShowToast(response.message, ToastStyle.DEFAULT);
            }
        }));
    }

    /// <summary>
    /// The overlay also hides itself after 3 seconds, so a response that never arrives cannot leave
    /// it stuck on screen; the hide of an earlier request is cancelled first.
    /// </summary>
    public void ShowLoading()
    {
        UIAssistCanvasControl.ShowLoading(LoadingStyle.LOADING);
        CancelInvoke("HideLoading");
        Invoke("HideLoading", 3);
    }

    public void HideLoading()
    {
        UIAssistCanvasControl.HideLoading();
    }

    private void UserInfoUpdate(UserInfo content)
    {
        IsShowAddBtn(content.accountId);
        ChangeBg(content.choiceSkinId);
        ChangeUserHead(content.choiceSkinId);
        // A null nickname shows as empty.
        nickNameText.text = content.nickName == null ? string.Empty : content.nickName;
        // A null level shows as "LV0".
        levelText.text = "LV" + (content.level == null ? "0" : content.level);
        UIManager.ChangeImage(sexImg, SetSexImg(content.sex));
        preformance.PerformanceUpdata(content);
        ability.AbilityUpdata(content);
    }

    private void IsShowAddBtn(string accountId)
    {
        bool isMyPlayerInfo = accountId == GameDataManager.GetInstance().CurrentPlayer.Id;
        // The add button is hidden only on the player's own profile.
        addBuddyBtn.gameObject.SetActive(!isMyPlayerInfo);
    }

    public void AddBuddyClick()
    {
        UIAssistCanvasControl.ShowToast("敬请期待", ToastStyle.DEFAULT);
    }

    private void ChangeBg(string choiceSkinId)
    {
        string path = string.Empty;
        // A null id or either listed id uses the bg_140001 image; any other id uses "bg_" plus the
        // id.
        if (choiceSkinId == null || choiceSkinId == "140001" || choiceSkinId == "140002")
        {
            path = "Images/PlayerInfo/bg_140001";
        }
        else
        {
            path = "Images/PlayerInfo/bg_" + choiceSkinId;
        }
        UIManager.ChangeImage(bg, path);
    }
    private void ChangeUserHead(string choiceSkinId)
    {
        string path = ChoiseSkin.ChageSkinPath(choiceSkinId, SkinType.USER_HEAD);
        UIManager.ChangeImage(userHead, path);
    }

    private string SetSexImg(string sex)
    {
        string path = "Images/Menu/";
        // Only "0" gives female; any other value, including null, gives male.
        return path + (sex == "0" ? "female" : "male");
    }

    IEnumerator GetUserRequest(string id, System.Action<BaseHttpResponse <UserInfo>> callback)
    {
        string url = "http://www.game.example/player/info?accountId=" + id;
        WWW www = new WWW(url);
        yield return www;
        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            // JsonUtility fills the fields by name from the reply text.
            BaseHttpResponse<UserInfo> response = JsonUtility.FromJson<BaseHttpResponse<UserInfo>>(www.text);
            if (callback != null)
            {
                callback(response);
            }
        }
        else
        {
            if (callback != null)
            {
                // A network error produces a FAILURE-coded reply with a load-failed message, so
                // the caller shows a toast.
                callback(new BaseHttpResponse<UserInfo>((int)HttpType.FAILURE, "加载失败"));
            }
        }
    }

    public void PreforManceClick(bool isOn)
    {
        // The record tab starts hidden, so its Start (the history request) runs once idCache is set.
        preformance.gameObject.SetActive(isOn);
        GuideUtils.GeTCompleteBoot(GuideType.PERFORMANCE, (int)BootVersion.VERSION_1126);
    }

    public void CloseClick()
    {
        GameBackControl.ClearLastPanel();
        Dismiss();
    }
    public void Dismiss()
    {
        UIManager.Dismiss(gameObject);
    }
    public void Exit()
    {
        CloseClick();
    }
}
