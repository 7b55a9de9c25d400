/*
 * Draws one seat of the game room and runs its speaking countdown. UpdateSeat stores the Seat and
 * calls a fixed chain of helpers. Each helper redraws images from the seat's number, status, role,
 * pending action, speech, wolf killers, hand or badge, player or camp. Several helpers write the
 * same images, so later calls override earlier ones. A null seat is drawn as a locked, empty slot.
 * Update advances the speak bar each frame during a timed turn, and ItemClick hands the stored
 * Seat to OnClick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISeatItem : MonoBehaviour
{ 
    /// <summary>
    /// 座位关联需要回调
    /// </summary>
    public System.Action<Seat> OnClick;

    #region 组件
    public Image seatNoImage;
    public Image seatBoxImage;
    /// <summary>
    /// shadeImage covers dead, offline and locked seats, while darkShadeImage is the separate
    /// dimming for unready and speaking states.
    /// </summary>
    public Image shadeImage;
    public Image darkShadeImage;
    public Image addImage;
    public Image playerSkinImage;
    public Image battleStatusImage;
    /// <summary>
    /// One image per killer slot, filled in order from the seat's KillerList by UpdateKillers.
    /// </summary>
    public List<Image> wereWolfKillNo;
    public Text nameText;
    public GameObject numBox;
    public Image seatNoBgImage;
    public Image roleNameImage;
    public Image exileRanImage;
    public Image doActionButton;
    public Image nameBgImgae;
	/// <summary>
	/// Shown only while the seat is speaking.
	/// </summary>
	public GameObject speakSeatBoxImage;
    /// <summary>
    /// 说话进度条图片
    /// </summary>
    public Image speakSlider;
    #endregion

    #region 颜色
    /// <summary>
    /// 鲜亮文字颜色
    /// </summary>
    private static Color textBrightColor = new Color(0.9f, 0.7f, 0.6f, 1);
    /// <summary>
    /// 暗色文字颜色
    /// </summary>
    private static Color textDarkClolr = new Color(0.44f, 0.36f, 0.33f, 1);
    #endregion
    
    /// <summary>
    /// 当前总时间
    /// </summary>
    private float currentTotalTime = 0;
    /// <summary>
    /// 当前已用时间
    /// </summary>
    private float currentUsedTime = 0;
    /// <summary>
    /// 是否开始倒计时
    /// </summary>
    private bool startTime = false;
    /// <summary>
    /// 进度条
    /// </summary>
    private float time;
    /// <summary>
    /// The seat last passed to UpdateSeat, null before the first update or after a null one.
    /// </summary>
    public Seat SeatData
    {
        get
        {
            return seatData;
        }
    }

    /// <summary>
    /// 麦序数据
    /// </summary>
    private Seat seatData;

    /// <summary>
    /// Runs only while startTime is set by UpdateSeatSpeakBoxBg for a timed speaker, until speech
    /// stops or the seat is cleared.
    /// </summary>
    private void Update()
    {
        if(startTime)
        {
            // Fill runs from 1 down to 0 as elapsed time nears the total, e.g. 15 s into a 60 s
            // turn gives time 0.25 and fill 0.75. The fill is set before this frame's delta is
            // added, so it trails by one frame.
            time = currentUsedTime / currentTotalTime;
            speakSlider.fillAmount = 1 - time;
            currentUsedTime += Time.deltaTime;
        }
    }
    /// <summary>
    /// 点击item
    /// </summary>
    public void ItemClick()
    {
        // Clicks are ignored until a seat is assigned and a callback is set.
        if (seatData != null && null != OnClick)
        {
            OnClick(seatData);
        }
    }

    /// <summary>
    /// Also called by UpdatePlayer, unlocked for an empty seat and locked for a null seat.
    /// </summary>
    public void SetSeatLock(bool locking)
    {
        // Locked shows the lock icon, hides the number box, turns the shade on and writes the
        // locked label in the dark colour. Unlocked restores the add icon, the number box and the
        // bright empty-seat label.
        if (locking)
        {
            addImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/lock");
            numBox.SetActive(false);
            shadeImage.gameObject.SetActive(true);
            nameText.text = "锁定";
            nameText.color = textDarkClolr;
        }
        else
        {
            addImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/add");
            numBox.SetActive(true);
            shadeImage.gameObject.SetActive(false);
            nameText.text = "空位";
            nameText.color = textBrightColor;
        }
    }

    public void UpdateSeat(Seat seat)
    {
        // seatData is replaced first, so after a null update ItemClick stops firing.
        seatData = seat;
        UpdateSeatNo(seat);
        UpdateSeatStatus(seat);
        UpdateRole(seat);
        // Order matters: UpdateSeatSpeakBoxBg runs after UpdateSeatStatus and rewrites
        // darkShadeImage, so speaking state decides the dark shade, except that a silent online
        // player keeps the unready shade.
        UpdateSeatByDoAction(seat);
        UpdateSeatSpeakBoxBg(seat);
        UpdateKillers(seat);
        UpdateSeatExileRan(seat);
        // UpdatePlayer runs after UpdateSeatStatus and may call SetSeatLock, which sets shadeImage
        // again; an empty or null seat ends with the shade SetSeatLock chose.
        UpdatePlayer(seat);
        // Runs last, so a GOOD or BAD camp sign, put in overrideSprite, is displayed over the role
        // sign that UpdateRole put in sprite.
        UpdateSeatCamp(seat);
    }

    /// <summary>
    /// 更新阵营
    /// </summary>
    private void UpdateSeatCamp(Seat seat)
    {
        string spritePath = string.Empty;
        if(seat!= null)
        {
            // Only GOOD and BAD force roleNameImage visible; another camp keeps the visibility
            // UpdateRole left, and a null seat changes nothing.
            if(seat.Camp == BattleCamp.GOOD)
            {
                roleNameImage.gameObject.SetActive(true);
                spritePath = "Images/Room/Battle/goodSign";
            }else if(seat.Camp == BattleCamp.BAD)
            {
                roleNameImage.gameObject.SetActive(true);
                spritePath = "Images/Room/Battle/wolfSign";
            }
            roleNameImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(spritePath);
        }
    }
    /// <summary>
    /// 更新座位编号
    /// </summary>
    /// <param name="seat"></param>
    private void UpdateSeatNo(Seat seat)
    {
        if (seat != null)
        {
            // Each seat number has its own sprite, e.g. seat 5 loads Images/Room/Battle/seatNo_5.
            string name = seat.No.ToString();
            seatNoImage.gameObject.SetActive(true);
            seatNoImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/seatNo_" + name);
        }
        else
        {
            seatNoImage.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 更改座位状态
    /// </summary>
    /// <param name="seat"></param>
    private void UpdateSeatStatus(Seat seat)
    {
        // Status images apply only to an occupied seat; with no seat or no player, the status
        // image and shade are hidden.
        if (seat != null && null != seat.CurrentPlayer)
        {
            // DIE and OFF_LINE do not touch darkShadeImage here.
            if (seat.Status == SeatStatus.DIE)
            {
                battleStatusImage.gameObject.SetActive(true);
                shadeImage.gameObject.SetActive(true);
                battleStatusImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/dead");
            }
            else if (seat.Status == SeatStatus.ON_LINE)
            {
                // The dark shade is cleared first, then set only outside play for a player who is
                // not ready; during play an online seat stays undimmed here.
                battleStatusImage.gameObject.SetActive(false);
                shadeImage.gameObject.SetActive(false);
				darkShadeImage.gameObject.SetActive(false);
                //游戏没有开始并且设置准备之后，添加准备图片
                if (seat.BStatus != BattleStatus.ING)
                {
                    if (seat.Ready)
                    {
                        battleStatusImage.gameObject.SetActive(true);
                        battleStatusImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/ready");
                        darkShadeImage.gameObject.SetActive(false);
                    }
                    else
                    {
                        battleStatusImage.gameObject.SetActive(false);
                        darkShadeImage.gameObject.SetActive(true);
                    }
                }
            }
            else if (seat.Status == SeatStatus.OFF_LINE)
            {
                battleStatusImage.gameObject.SetActive(true);
                shadeImage.gameObject.SetActive(true);
                battleStatusImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/offLine");
            }
            else
            {
                // Any other status goes by the player id: none hides both images, and a set id is
                // drawn like an offline player.
                if (string.IsNullOrEmpty(seat.CurrentPlayerId))
                {
                    battleStatusImage.gameObject.SetActive(false);
                    shadeImage.gameObject.SetActive(false);
                }
                else
                {
                    battleStatusImage.gameObject.SetActive(true);
                    shadeImage.gameObject.SetActive(true);
                    battleStatusImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/offLine");
                }
            }
        }
        else
        {
            battleStatusImage.gameObject.SetActive(false);
            shadeImage.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 设置职位
    /// </summary>
    /// <param name="seat"></param>
    private void UpdateRole(Seat seat)
    {
        if (seat != null)
        {
            string spritePath = string.Empty;
            if (seat.Role != null)
            {
                // Maps a known role to its battle sign; a type outside these cases leaves
                // spritePath empty while the image is still shown.
                switch (seat.Role.Type)
                {
                    case RoleType.CIVILIAN:
                        spritePath = "Images/Room/Battle/civilianSign";
                        break;
                    case RoleType.FOOL:
                        spritePath = "Images/Room/Battle/foolSign";
                        break;
                    case RoleType.GUARD:
                        spritePath = "Images/Room/Battle/guardSign";
                        break;
                    case RoleType.HUNTER:
                        spritePath = "Images/Room/Battle/hunterSign";
                        break;
                    case RoleType.SEER:
                        spritePath = "Images/Room/Battle/seerSign";
                        break;
                    case RoleType.WEREWOLF:
                        spritePath = "Images/Room/Battle/wolfSign";
                        break;
                    case RoleType.WITCH:
                        spritePath = "Images/Room/Battle/witchSign";
                        break;
                    case RoleType.GOOD:
                        spritePath = "Images/Room/Battle/goodSign";
                        break;
                }


                roleNameImage.gameObject.SetActive(true);
                roleNameImage.sprite = ResourcesUitls.GetInstance().LoadSprite(spritePath);
            }
            else
            {
                roleNameImage.gameObject.SetActive(false);
            }
        }
        else
        {
            roleNameImage.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 是否是自己
    /// </summary>
    /// <param name="isMe"></param>
    private void UpdateBoxBg(bool isMe)
    {
        // The local player's seat gets orange frames and the highlighted name background, and
        // other seats get the gray and black set.
        if (isMe)
        {
            seatNoBgImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/orangeNoBox");
            seatBoxImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/orangeBox");
            nameBgImgae.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/myNameBg");
        }
        else
        {
            seatNoBgImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/grayNoBox");
            seatBoxImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/blackBox");
            nameBgImgae.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/nameBg");
        }
    }
    /// <summary>
    /// 更新麦框背景
    /// </summary>
    /// <param name="seat"></param>
    private void UpdateSeatSpeakBoxBg(Seat seat)
    {
        if (null != seat)
        {
            // A hold-to-talk speaker gets an empty bar and no countdown, while any other speaker
            // starts or keeps the per-frame countdown in Update.
            if (seat.IsSpeaking)
            {
                //判断是否是长按说话
                if (seat.IsHoldDownSpeak)
                {
                    startTime = false;
                    speakSlider.fillAmount = 0;
                }
                else
                {
                    startTime = true;
                }
               
                // The speaking frame and the dark shade are shown for hold-to-talk and timed
                // speech alike.
                speakSeatBoxImage.SetActive(true);
                darkShadeImage.gameObject.SetActive(true);
                // The total is re-read from seat.SpeakTime on each update, but elapsed time is not
                // reset in this branch, so repeated updates in one turn continue the bar rather
                // than restart it.
                currentTotalTime = seat.SpeakTime;
                time = currentUsedTime / currentTotalTime;
                currentUsedTime = (currentTotalTime * time);
            }
            else
            {
                // Stopping speech resets every timer field, so the next turn starts from zero. An
                // online player keeps the dark shade that UpdateSeatStatus gave an unready seat.
                speakSeatBoxImage.SetActive(false);
                if (seat.CurrentPlayer == null || seat.Status != SeatStatus.ON_LINE)
                {
                    darkShadeImage.gameObject.SetActive(false);
                }
                currentTotalTime = 0;
                currentUsedTime = 0;
                startTime = false;
                time = 0;
            }
        }
        else
        {
            // A null seat gets the same timer reset as a silent seat, and the dark shade is
            // cleared regardless of status.
            speakSeatBoxImage.SetActive(false);
            darkShadeImage.gameObject.SetActive(false);
            currentTotalTime = 0;
            currentUsedTime = 0;
            startTime = false;
            time = 0;
        }
    }
    /// <summary>
    /// 更改麦位行动操作
    /// </summary>
    /// <param name="seat"></param>
    private void UpdateSeatByDoAction(Seat seat)
    {
        Sprite sprite = null;
        // Dead and null seats get no action icon, because sprite stays null.
        if (seat != null && seat.Status != SeatStatus.DIE)
        {
            // Picks the icon for the pending action; RESUCE is in neither switch, so it always
            // gets a null sprite.
            switch (seat.ActionType)
            {
                case BattleActionType.KILL:
                    sprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/kill");
                    break;
                case BattleActionType.GUARD:
                    sprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/guard");
                    break;
                case BattleActionType.SELECT:
                    sprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/seer");
                    break;
                case BattleActionType.POISON:
                    sprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/posionKill");
                    break;
                case BattleActionType.SHOOT:
                    sprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/onset");
                    break;
                case BattleActionType.EXILE_VOTE:
                case BattleActionType.POLICE_VOTE:
                    sprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/vote");
                    break;
                case BattleActionType.TRANSFER_POLICE:
                    sprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/turnOver");
                    break;
            }

            // Once the action has been taken, the icon becomes its Cancel variant, e.g. KILL
            // changes from kill to killCancel.
            if (seat.IsAction && seat.ActionType != BattleActionType.RESUCE)
            {
                string path = string.Empty;
                switch (seat.ActionType)
                {
                    case BattleActionType.KILL:
                        path = "Images/Room/Battle/killCancel";
                        break;
                    case BattleActionType.GUARD:
                        path = "Images/Room/Battle/guardCancel";
                        break;
                    case BattleActionType.SELECT:
                        path = "Images/Room/Battle/SeerCancel";
                        break;
                    case BattleActionType.POISON:
                        path = "Images/Room/Battle/posionKillCancel";
                        break;
                    case BattleActionType.SHOOT:
                        path = "Images/Room/Battle/onsetCancel";
                        break;
                    case BattleActionType.EXILE_VOTE:
                    case BattleActionType.POLICE_VOTE:
                        path = "Images/Room/Battle/voteCancel";
                        break;
                    case BattleActionType.TRANSFER_POLICE:
                        path = "Images/Room/Battle/turnOverCancel";
                        break;
                }
                sprite = ResourcesUitls.GetInstance().LoadSprite(path);
            }
        }
        ResourcesUIUtils.SetSprite(doActionButton, sprite);
    }
    /// <summary>
    /// 谁要狼人击杀
    /// </summary>
    /// <param name="seat"></param>
    private void UpdateKillers(Seat seat)
    {
        int killSize = wereWolfKillNo.Count;
        // Every killer image is hidden and cleared first, so a shorter killer list leaves no stale
        // numbers.
        for (int i = 0; i < killSize; i++)
        {
            wereWolfKillNo[i].gameObject.SetActive(false);
            wereWolfKillNo[i].overrideSprite = null;
        }
        if (seat != null && null != seat.KillerList && seat.KillerList.Count > 0)
        {
            int size = seat.KillerList.Count;
            List<int> killers = seat.KillerList;
            // Slot i shows killer i, e.g. KillerList [3, 7] fills the first two slots with kill_3
            // and kill_7. The list is indexed in step with wereWolfKillNo, so it relies on having
            // no more killers than image slots.
            for (int i = 0; i < size; i++)
            {
                wereWolfKillNo[i].gameObject.SetActive(true);
                wereWolfKillNo[i].overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/kill_" + killers[i]);
            }
        }
    }
    /// <summary>
    /// 更改是否举手
    /// </summary>
    /// <param name="seat"></param>
    public void UpdateSeatExileRan(Seat seat)
    {
        if (null != seat)
        {
            // PUT_UP_HAND shows a raised hand, GET shows the police badge, and any other status
            // hides the image.
            if(seat.ExileStatus == ExileRanStatus.PUT_UP_HAND)
            {
                PutUpHand(); 
            }else if(seat.ExileStatus == ExileRanStatus.GET)
            {
                GetPoliceBadge();
            }else 
            {
                PutDownHand();
            }
        }
        else
        {
            PutDownHand();
        }
    }
    /// <summary>
    /// 举手
    /// </summary>
    private void PutUpHand()
    {
        exileRanImage.gameObject.SetActive(true);
        exileRanImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/putHand");
    }
    /// <summary>
    /// 放手
    /// </summary>
    private void PutDownHand()
    {
        exileRanImage.gameObject.SetActive(false);
    }
    /// <summary>
    /// 获取警徽
    /// </summary>
    private void GetPoliceBadge()
    {
        exileRanImage.gameObject.SetActive(true);
        exileRanImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/policeShield");
    }
    /// <summary>
    /// 更改player头像
    /// </summary>
    /// <param name="seat"></param>
    private void UpdatePlayer(Seat seat)
    {
        if (seat != null)
        {
            // An occupied seat shows name, skin and frame. The skin path comes from the player's
            // chosen skin id through ChoiseSkin for the seat skin type.
            Player player = seat.CurrentPlayer;
            if (player != null)
            {
                // numBox is set visible here because an earlier locked draw may have hidden it.
                addImage.gameObject.SetActive(false);
                numBox.SetActive(true);
                nameText.text = player.NickName;
                nameText.color = textBrightColor;//设置有人，颜色显示
                string skinId = player.ChoiceSkinId;
                string playerButtonSkinPath = ChoiseSkin.ChageSkinPath(skinId, SkinType.SEAT_SKIN);

                playerSkinImage.gameObject.SetActive(true);
                playerSkinImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(playerButtonSkinPath);
                // IsMe only matters here; empty and null seats always get the other-player frame.
                UpdateBoxBg(seat.IsMe);
            }
            else
            {
                // An empty seat shows the add icon, the unlocked empty-seat label, a gray skin and
                // a black box; a null seat differs only in being drawn locked.
                addImage.gameObject.SetActive(true);
                UpdateBoxBg(false);
                SetSeatLock(false);
                playerSkinImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/grayBox");
                seatBoxImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/blackBox");
                UpdateBoxBg(false);
            }
        }
        else
        {
            addImage.gameObject.SetActive(true);
            UpdateBoxBg(false);
            SetSeatLock(true);
            playerSkinImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/grayBox");
            seatBoxImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/blackBox");
            UpdateBoxBg(false);
        }
    }
}
