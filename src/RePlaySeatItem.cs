/*
 * Fills one replay seat from a RecordPerson: nickname, seat skin, role sign, a dead marker and the
 * seat frame. Every image is set through overrideSprite from a sprite loaded by Resources path.
 * UpdateSeat redoes all of it on each call, so the seat can be redrawn by calling it again with
 * new data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 复盘中的一个座位: 座位号、皮肤、昵称、身份、是否死亡, 自己的座位用橙色框.
/// </summary>
public class RePlaySeatItem : MonoBehaviour
{
    public Image numImg;
    public Image seatBoxImage;
    public Image playerSkinImage;
    public Image roleNameImage;
    public Image battleStatusImage;
    public Text nameText;

    /// <summary>
    /// 显示座位上的玩家
    /// </summary>
    /// <param name="record">玩家战绩.</param>
    /// <param name="isCurrentUser">是否是查看的玩家本人.</param>
    public void UpdateSeat(RecordPerson record, bool isCurrentUser)
    {
        nameText.text = record.nickName;
        string skinPath = ChoiseSkin.ChageSkinPath(record.choiceSkinId, SkinType.SEAT_SKIN);
        playerSkinImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(skinPath);

        // roleType and roleStatus arrive as numeric strings, and int.Parse throws on anything
        // else. The number is cast to the enum with no range check, so a value with no matching
        // case in GetRoleSignPath yields the empty path.
        RoleType roleType = (RoleType)int.Parse(record.roleType);
        roleNameImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(GetRoleSignPath(roleType));

        // 存活以外的状态都是死亡
        RoleStatus status = (RoleStatus)int.Parse(record.roleStatus);
        battleStatusImage.gameObject.SetActive(status != RoleStatus.ALIVE);
        // The dead sprite is loaded on every call, even while the marker stays hidden for a living
        // player.
        battleStatusImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(ResourcesConstant.SEAT_DEAD_IMAGE);

        // Only the viewed player's own seat gets the orange frame; every other seat uses the black
        // frame.
        string boxPath = isCurrentUser ? "Images/Room/orangeBox" : ResourcesConstant.SEAT_BLACK_BOX_IMAGE;
        seatBoxImage.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(boxPath);
    }

    /// <summary>
    /// 身份标志图片, 与 UISeatItem 相同; 没有图片的身份返回空路径
    /// </summary>
    private string GetRoleSignPath(RoleType roleType)
    {
        switch (roleType)
        {
            case RoleType.CIVILIAN:
                return ResourcesConstant.SEAT_CIVILIAN_SIGN_IMAGE;
            case RoleType.FOOL:
                return ResourcesConstant.SEAT_FOOL_SIGN_IMAGE;
            case RoleType.GUARD:
                return ResourcesConstant.SEAT_GUARD_SIGN_IMAGE;
            case RoleType.HUNTER:
                return ResourcesConstant.SEAT_HUNTER_SIGN_IMAGE;
            case RoleType.SEER:
                return ResourcesConstant.SEAT_SEEER_SIGN_IMAGE;
            case RoleType.WEREWOLF:
                return ResourcesConstant.SEAT_WOLF_SIGN_IMAGE;
            case RoleType.WITCH:
                return ResourcesConstant.SEAT_WITCH_SIGN_IMAGE;
            case RoleType.GOOD:
                return ResourcesConstant.SEAT_GOOD_SIGN_IMAGE;
        }
        return string.Empty;
    }
}
