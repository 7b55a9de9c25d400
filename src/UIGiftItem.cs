/*
 * One selectable gift in the give-gift list. SetGiftItem shows the PropInfo's icon, name, price
 * and charm effect, and finds the UIGiveGiftPanel by its scene path. The toggle callback then
 * stores this item's PropInfo on that panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGiftItem : MonoBehaviour
{
    public Image icon;
    public Text  giftName;
    public Text coinNum;

    public Image box;
    public Text boxTip;

    public GameObject choice;

    private UIGiveGiftPanel giveGiftPanel;
    private PropInfo propInfo;

    public void SetGiftItem(PropInfo info)
    {
        propInfo = info;
        icon.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(ResourcesConstant.STORE_ICON + info.Id);
        giftName.text = info.Name;
        coinNum.text = info.Price.ToString();
        SetChoiceBox(info);

        GameObject giveGiftObj = GameObject.Find("Canvas/RoomPanel/UIGiveGiftPanel");
        giveGiftPanel = giveGiftObj.GetComponent<UIGiveGiftPanel>();
    }

    void SetChoiceBox(PropInfo info)
    {
        choice.SetActive(true);
        string boxPath = string.Empty;
        string charmValue = "魅力";

        // A zero Effect matches neither branch, so the tip is just 魅力 and its colour is unchanged.
        // A negative value already carries its minus sign, so -5 gives 魅力-5, while 5 gives 魅力+5.
        if (info.Effect < 0)
        {
            boxPath = "Images/Room/reduceCharmBox";
            charmValue += info.Effect;
            boxTip.color = Color.red;
        }
        else if (info.Effect > 0)
        {
            boxPath = "Images/Room/addCharmBox";
            charmValue += "+";
            charmValue += info.Effect;
            boxTip.color = Color.green;
        }

        boxTip.text = charmValue;

        box.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(boxPath);
        choice.SetActive(false);
    }

    // 单选框的回调
    public void OnValueChange(bool isChoice)
    {
        // isChoice is not read, so switching a toggle off also writes this item's PropInfo.
        giveGiftPanel.PropInfo = propInfo;
    }
}
