/*
 * A Unity panel that shows or hides the room's bottom button groups, role button and wolf-blow
 * button according to battle status, room pattern and phase. It swaps the mic button sprites
 * through UIManager.ChangeImage and sets which buttons can be pressed. Each click handler reports
 * a RoomOperateBtn value through ButtonClick, and MicSpeakEnd reports a stop-mic action through
 * OnStopMic, so game logic sits with the subscribers. Several methods chain: MicSpeakEnd calls
 * SpeakEnd, which calls SortMicBtn, CloseMicSort, CompeteOpenClose and MicCompeteBtn, all acting
 * on the same serialized fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIRoomOperatePanel : MonoBehaviour {

    #region Fields
    /// <summary>
    /// Every click handler checks this for null before raising it. With no subscriber a click does
    /// nothing, except MicBtnDown and MicBtnUp, which still swap the mic sprites.
    /// </summary>
    public Action<RoomOperateBtn> ButtonClick;
    /// <summary>
    /// Receives an action code. The only caller shown, MicSpeakEnd, passes 1.
    /// </summary>
    public Action<int> OnStopMic;

    public Image dayTitleImg;
    public Text titleText;
    public Image subTitleImage;
    public Image backgroundImg;
    public Image micImg;
    public Button micBtn;
    public Image gameMicImage;
    public Button micEndBtn;
    public Image micEndImg;
    public Button sortMicBtn;
    public Button banMicBtn;
    public Button micCompeteBtn;
    public GameObject bottomGo1;
    public GameObject bottomGo2;
    public GameObject wolfBlewBtn;
    public GameObject myRoleBtn;
    public UIRoomOperateTopPanel topPanel;

    #endregion

    #region MyRegion
    /// <summary>
    /// 根据游戏的阶段来调整UI
    /// </summary>
    /// <param name="status"></param>
    public void ChangeUIByGameStatus(BattleStatus status, RoomPattern pattern) {
        // In WAITTING, bottomGo1 is turned on only for MIC_CONTROL. For other patterns it keeps
        // whatever state it already had, while bottomGo2 and the wolf button are hidden.
        if (status == BattleStatus.WAITTING) {
            //房间模式为抢麦且游戏未开始时的UI
            if (pattern == RoomPattern.MIC_CONTROL) {
                bottomGo1.SetActive(true);
            }
            wolfBlewBtn.SetActive(false);
            bottomGo2.SetActive(false);
        } else {
            bottomGo2.SetActive(true);
            bottomGo1.SetActive(false);
        }
        // Runs on every status change in MIC_CONTROL rooms. It resets both mic sprites to
        // holdToTalk and raises MIC_UP to the subscriber, as if the button had been released.
        if (pattern == RoomPattern.MIC_CONTROL) {
            MicBtnUp();
        }
    }

    /// <summary>
    /// 游戏中不同阶段不同按钮的显隐
    /// </summary>
    /// <param name="time"></param>
    /// <param name="myRole"></param>
    /// <param name="status"></param>
    public void ChangeButtonByWolf(BattleTime time, RoleType myRole, SeatStatus status) {
        // A dead seat or a non-werewolf role always gets myRoleBtn and never the wolf button. In
        // every branch exactly one of the two is active.
        if (myRole == RoleType.WEREWOLF && status != SeatStatus.DIE) {
            // The wolf button appears only when time.Night equals BattleTime.DAY. For any other
            // value the role button is shown instead.
            if (time.Night == BattleTime.DAY) {//夜间爆狼人的时候展示爆狼人的按钮
                myRoleBtn.SetActive(false);
                wolfBlewBtn.SetActive(true);
            } else {
                myRoleBtn.SetActive(true);
                wolfBlewBtn.SetActive(false);
            }
        } else {
            myRoleBtn.SetActive(true);
            wolfBlewBtn.SetActive(false);
        }
    }

    public void OpenCloseMic(bool open) {
        // Both the room mic image and the in-game mic image always get the same sprite, so they
        // stay in step.
        if (open) {//打开其他人麦克风
            UIManager.ChangeImage(micImg, "Images/Room/endSpeaker");
            UIManager.ChangeImage(gameMicImage, "Images/Room/endSpeaker");
        } else {//关闭其他人的麦克风
            UIManager.ChangeImage(micImg, "Images/Room/holdToTalk");
            UIManager.ChangeImage(gameMicImage, "Images/Room/holdToTalk");
        }
    }

    public void CompeteOpenClose(bool open) {
        if (open) {
            UIManager.ChangeImage(micEndImg, "Images/Room/endSpeaker");
        } else {
            UIManager.ChangeImage(micEndImg, "Images/Room/holdToTalk");
        }
    }

    public void CloseMicSort(bool isClose) {
        if (isClose) {
            // Both branches pass isClose through, so banMicBtn is visible exactly when isClose is
            // true.
            banMicBtn.gameObject.SetActive(isClose);
        } else {
            banMicBtn.gameObject.SetActive(isClose);
        }
    }

    #endregion

    #region Click

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    public void BackBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.BACK);
        }
    }

    /// <summary>
    /// 点击邀请按钮
    /// </summary>
    public void InvateBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.INVATE);
        }
    }

    /// <summary>
    /// 点击查看身份按钮
    /// </summary>
    public void ShowMyRoleClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.MYROLE);
        }
    }

    /// <summary>
    /// 旁观者
    /// </summary>
    public void WatcherBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.WATCH);
        }
    }

    public void SettingBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.SETTING);
        }
    }

    /// <summary>
    /// 点击抢麦按钮
    /// </summary>
    public void MicCompeteBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.MIC_COMPETE);
        }
    }

    /// <summary>
    /// 点击禁麦
    /// </summary>
    public void MicBanBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.MIC_BAN);
        }
    }

    /// <summary>
    /// 按下
    /// </summary>
    public void MicBtnDown() {
        // The sprite is switched before subscribers are notified, so it changes even when nobody
        // listens.
        OpenCloseMic(true);
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.MIC_DOWN);
        }
    }

    /// <summary>
    /// 抬起，禁麦
    /// </summary>
    public void MicBtnUp() {
        OpenCloseMic(false);
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.MIC_UP);
        }
    }

    /// <summary>
    /// 点击排麦
    /// </summary>
    public void MicSortBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.MIC_SORT);
        }
    }

    /// <summary>
    /// 排麦数字
    /// </summary>
    public void MicOrderNumerBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.MIC_ORDER);
        }
    }

    /// <summary>
    /// 点击身份按钮
    /// </summary>
    public void InformationBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.INFOMATION);
        }
    }

    /// <summary>
    /// 卡牌展示
    /// </summary>
    public void CardShowBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.CARD_SHOW);
        }
    }

    /// <summary>
    /// 卡牌延迟
    /// </summary>
    public void CardDelayBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.CARD_DELAY);
        }
    }

    /// <summary>
    /// 爆狼人按钮
    /// </summary>
    public void WolfBlewBtnClick() {
        if (ButtonClick != null) {
            ButtonClick(RoomOperateBtn.WOLF_BLEW);
        }
    }


    /// <summary>
    /// 设置room title
    /// </summary>
    /// <param name="title"></param>
    /// <param name="subTitle"></param>
    public void SetTitle(string title, string subTitle) {
        // Goes through SetSubTitle, so it also re-shows a subtitle hidden by HideSubTitle.
        SetTitle(title);
        SetSubTitle(subTitle);
    }

    /// <summary>
    /// 设置room title
    /// </summary>
    /// <param name="title"></param>
    public void SetTitle(string title) {
        titleText.text = title;
    }
    /// <summary>
    /// 设置天数
    /// </summary>
    /// <param name="path"></param>
    public void SetRoomDay(string path) {
        UIManager.ChangeImage(dayTitleImg, path);
    }

    /// <summary>
    /// 副标题
    /// </summary>
    /// <param name="subTitle">标题</param>
    public void SetSubTitle(string subTitle) {
        // The image is activated first, so a path set after HideSubTitle becomes visible again.
        subTitleImage.gameObject.SetActive(true);
        UIManager.ChangeImage(subTitleImage, subTitle);
    }

    /// <summary>
    /// 隐藏副标题
    /// </summary>
    public void HideSubTitle() {
        subTitleImage.gameObject.SetActive(false);
    }

    public void MicSpeakEnd() {
        // The code is passed through unchanged.
        int action = 1;
        //关麦
        if (OnStopMic != null) {
            OnStopMic(action);
        }
        // Runs after OnStopMic, so the buttons are reset even if there is no subscriber.
        SpeakEnd(false);
    }

    /// <summary>
    /// 停止发言开关
    /// </summary>
    /// <param name="isEnd"></param>
    public void SpeakEnd(bool isEnd) {
        //排麦禁用
        SortMicBtn(!isEnd);
        // With isEnd true, sort is disabled, ban is shown, the end sprite is endSpeaker, and
        // micEndBtn is shown and enabled. With false, sort is enabled, ban is hidden, the sprite
        // is holdToTalk, and micEndBtn is hidden and disabled.
        CloseMicSort(isEnd);
        CompeteOpenClose(isEnd);
        micEndBtn.gameObject.SetActive(isEnd);
        ImgInteractable(micEndBtn, isEnd);
        // The compete button is made interactable whatever isEnd is.
        MicCompeteBtn(true);
    }
    /// <summary>
    /// 排麦开关
    /// </summary>
    /// <param name="isOpen"></param>
    public void SortMicBtn(bool isOpen) {
        ImgInteractable(sortMicBtn, isOpen);
    }
    /// <summary>
    /// 抢麦开关
    /// </summary>
    /// <param name="isCompete"></param>
    public void MicCompeteBtn(bool isCompete) {
        ImgInteractable(micCompeteBtn, isCompete);
    }

    /// <summary>
    /// 结束禁麦
    /// </summary>
    internal void MicBan(bool isMicBan) {
        // The sprite and interactable flag are set from the negated flag, but visibility from the
        // flag itself. With true, micEndBtn shows holdToTalk, visible but disabled. With false, it
        // shows endSpeaker, enabled but hidden.
        CompeteOpenClose(!isMicBan);
        ImgInteractable(micEndBtn, !isMicBan);
        micEndBtn.gameObject.SetActive(isMicBan);
    }

    /// <summary>
    /// 设置button可操作性
    /// </summary>
    /// <param name="btn">button</param>
    /// <param name="isInteractable">可操作性</param>
    public void ImgInteractable(Button btn, bool isInteractable) {
        // Changes only whether the button can be pressed. Whether it is shown is set separately
        // through its gameObject.
        btn.interactable = isInteractable;
    }
    #endregion
}
