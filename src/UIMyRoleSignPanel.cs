/*
 * Shows the player's own role badge: seat number, role name and identity image, or a placeholder
 * when no role is known.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIMyRoleSignPanel : MonoBehaviour {
    public Image roleHeadImg;
    public Text roleHeadText;
    public Text seatNoText;

    public void GetMyRoleLeft(Role role,int seatNo)
    {
        GetRoleTypeByRole(role,seatNo);
    }

    // 属性转化
    void GetRoleTypeByRole(Role role,int seatNo)
    {
        string roleType;
        // With no role, a seat of 0 or below shows 观众 and any higher seat shows 身份, both with the
        // civilian image and an empty seat label. For example, seat 0 gives 观众.
        if(role == null)
        {
            seatNoText.text = string.Empty;
            roleHeadText.text = (seatNo <= 0) ?"观众" : "身份";
            roleType = RoleType.CIVILIAN.ToString().ToLower();
        }else
        {
            seatNoText.text = seatNo + "号";
            string _roleName = EnumUtils.GetDescription(role.Type, true);
            roleHeadText.text = _roleName;
            roleType = role.Type.ToString().ToLower();
        }        
        string rolePath = "Images/Room/Battle/identity_" + roleType;
        UIManager.ChangeImage(roleHeadImg, rolePath);
    }

    /// <summary>
    /// 游戏结束后清理界面
    /// </summary>
    public void MyRoleClear()
    {
        // Restores the same state as a null role with a seat above zero.
        string roleType = RoleType.CIVILIAN.ToString().ToLower();
        string rolePath = "Images/Room/Battle/identity_" + roleType;
        UIManager.ChangeImage(roleHeadImg, rolePath);
        roleHeadText.text = "身份";
        seatNoText.text = string.Empty;

    }
}
