/*
 * A list row that UIListView fills through SetData. It keeps the gift record and copies the
 * sender's head skin and nickname, the item icon and name, the count and the creation time into
 * its UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收到的一次礼物: 送礼人的头像和昵称, 礼物的图标、名称和数量, 赠送时间.
/// </summary>
public class UIUserGiftInfoItem : UIListViewItem
{
    public Image userHead;
    public Text nickNameText;
    public Image giftIcon;
    public Text giftNameText;
    public Text giftNumText;
    public Text timeText;
    public UserGiftInfo userGiftInfo;
    public override void SetData(object data)
    {
        // The data must be a UserGiftInfo, or the cast throws.
        userGiftInfo = (UserGiftInfo)data;
        UserGiftInfoUpdate(userGiftInfo);
    }

    private void UserGiftInfoUpdate(UserGiftInfo userGiftInfo)
    {
        UIManager.ChangeImage(userHead, ChoiseSkin.ChageSkinPath(userGiftInfo.fromPlayer.choiceSkinId, SkinType.USER_HEAD));
        nickNameText.text = userGiftInfo.fromPlayer.nickName;
        UIManager.ChangeImage(giftIcon, ResourcesConstant.STORE_ICON + userGiftInfo.item.id);
        giftNameText.text = userGiftInfo.item.name;
        // The count gets an "x" prefix, so 3 shows as "x3".
        giftNumText.text = "x" + userGiftInfo.number;
        // createTime is a numeric string, and long.Parse throws if it is not. The time is shown as
        // month-day and 24-hour hour:minute.
        DateTime time = TimeUtils.GetTime(long.Parse(userGiftInfo.createTime));
        timeText.text = time.ToString("MM-dd HH:mm");
    }
}
