/*
 * Shows one role slot of the create-room preview: a name from the role type's description, an icon
 * from a per-type sprite path and a count badge, or an empty placeholder for a null entry.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 职位
/// </summary>
public class UIRoleItem : MonoBehaviour
{
    public Text roleName;
    public Image roleSprite;
    public Text roleCount;
    private string GetRoleSpritePath(RoleType type)
    {
        switch (type)
        {
            case RoleType.CIVILIAN:
                return "Images/Roomlist/popup/civilian";
            case RoleType.FOOL:
                return "Images/Roomlist/popup/fool";
            case RoleType.GUARD:
                return "Images/Roomlist/popup/guard";
            case RoleType.HUNTER:
                return "Images/Roomlist/popup/hunter";
            case RoleType.SEER:
                return "Images/Roomlist/popup/seer";
            case RoleType.WEREWOLF:
                return "Images/Roomlist/popup/wolf";
            case RoleType.WITCH:
                return "Images/Roomlist/popup/witch";
        }
        // Any role type not in the switch gets a null path.
        return null;
    }
    public void SetRoleItem(RoleCount role)
    {
        if(null != role)
        {
            RoleType roleType = role.Type;
           
            roleName.text = EnumUtils.GetDescription(roleType, true);
            roleSprite.sprite = ResourcesUitls.GetInstance().LoadSprite(GetRoleSpritePath(roleType));
            int count = role.Count;
            // A single holder of a role shows no badge, and larger counts show X plus the number,
            // e.g. 4 wolves gives X4.
            if (count == 1)
            {
                roleCount.text = string.Empty;
            }
            else
            {
                roleCount.text = "X" + role.Count;
            }
        }else
        {
            // Clears name and count and loads the none icon.
            roleName.text = string.Empty;
            roleSprite.sprite = ResourcesUitls.GetInstance().LoadSprite("Images/Roomlist/popup/none");
            roleCount.text = string.Empty;
        }
    }
}
