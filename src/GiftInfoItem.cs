using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 个人信息中收到的一种礼物: 图标和总数.
/// </summary>
public class GiftInfoItem : MonoBehaviour
{
    public Image giftIcon;
    public Text giftNumText;

    /// <summary>
    /// 显示礼物
    /// </summary>
    /// <param name="giftId">礼物道具 id.</param>
    /// <param name="giftNum">收到的总数.</param>
    public void GiftInfoUpdata(string giftId, string giftNum)
    {
        UIManager.ChangeImage(giftIcon, ResourcesConstant.STORE_ICON + giftId);
        giftNumText.text = "x" + giftNum;
    }
}
