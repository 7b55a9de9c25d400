/*
 * Shows one buyable role card. SetIdentity stores the price and item id, shows the price, and
 * calls SetPictureAndName to set the role picture and display name. ItemClick reports the stored
 * price, role, item id and the card itself to whoever set OnClick. ChangeImg switches the
 * background to the chosen look.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class IdentityItem : MonoBehaviour
{
    /// <summary>
    /// The owning panel sets this; while it is null, clicks do nothing.
    /// </summary>
    public Action<int, RoleType, string, IdentityItem> OnClick;

    public Text identityPrice;
    public Text identityName;
    public Image bg;
    public Image picture;
    private RoleType type;
    public RoleType Type
    {
        get { return type; }
        set { type = value;}
    }
    private int price;
    private string itemId;
    public void SetIdentity(int price, RoleType roleType, string itemId)
    {
        this.price = price;
        this.itemId = itemId;
        identityPrice.text = price.ToString();
        // For every role listed in SetPictureAndName, this enum name is overwritten by the next
        // line.
        identityName.text = roleType.ToString();
        SetPictureAndName(roleType);
        // Type is what the panel matches on when it marks the chosen card.
        Type = roleType;
    }

    /// <summary>
    /// 根据类型设置图片和名字
    /// </summary>
    public void SetPictureAndName(RoleType roleType)
    {
        string pictureRoot = "Images/Room/Battle/";
        string pictureName = string.Empty;
        string nameStr = string.Empty;
        // A role with no case keeps empty strings, so the path is only the folder root and the
        // name text is cleared. BEAR, KNIGHT and WHITE_WOLF share the guardAction picture.
        switch (roleType)
        {
            case RoleType.BEAR:
                pictureName = "guardAction";
                nameStr = "熊";
                break;

            case RoleType.CIVILIAN:
                pictureName = "rob_civilian";
                nameStr = "平民";
                break;

            case RoleType.FOOL:
                pictureName = "rob_fool";
                nameStr = "白痴";
                break;

            case RoleType.GUARD:
                pictureName = "rob_guard";
                nameStr = "守卫";
                break;

            case RoleType.HUNTER:
                pictureName = "rob_hunter";
                nameStr = "猎人";
                break;

            case RoleType.KNIGHT:
                pictureName = "guardAction";
                nameStr = "骑士";
                break;

            case RoleType.SEER:
                pictureName = "rob_seer";
                nameStr = "预言家";
                break;

            case RoleType.WEREWOLF:
                pictureName = "rob_werewolf";
                nameStr = "狼人";
                break;

            case RoleType.WHITE_WOLF:
                pictureName = "guardAction";
                nameStr = "白狼王";
                break;

            case RoleType.WITCH:
                pictureName = "rob_withch";
                nameStr = "女巫";
                break;
        }
        string path = pictureRoot + pictureName;
        picture.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(path);
        identityName.text = nameStr;
    }
    /// <summary>
    /// 选择后改变
    /// </summary>
    public void ChangeImg()
    {
        bg.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/Battle/ronIdentityBgChoice");
    }
    public void ItemClick()
    {
        // The arguments come from the last SetIdentity call. Before that call they are 0, the
        // default RoleType and null.
        if (OnClick!=null)
        {
            OnClick(price, Type, itemId,this);
        }
    }

}
