using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows the player's own role card with skill and goal text for five seconds, when a role is first
/// assigned or changes.
/// </summary>
public class UIMyRolePanel : MonoBehaviour {

    public Text skill;
    public Text aim;

    public Image roleNameImg;
    public Image roleImg;

    /// <summary>
    /// 展示(得到玩家身份时展示)
    /// 玩家得到身份
    /// 身份的转换
    /// </summary>
    public void Show(Role role)
    {
        SetRoleName(role);
        // A second Show within five seconds cancels the pending Hide, so the new card gets its own
        // five seconds.
        CancelInvoke("Hide");
        Invoke("Hide", 5f);
    }

    public void Hide()
    {
        UIManager.Hide(gameObject);
    }

    // 关闭
    public void KnowClick()
    {
        Hide();
    }

    // 属性转化
    public void SetRoleName(Role role)
    {
        // 设置身份图片
        string roleType = role.Type.ToString().ToLower();
        string rolePath = "Images/Room/Battle/myRole_" + roleType;
        string rolePathName = "Images/Room/Battle/name_" + roleType;
        UIManager.ChangeImage(roleImg, rolePath);
        UIManager.ChangeImage(roleNameImg, rolePathName);
        // 设置说明文字
        skill.text = TextConstant.ROLE_SKILL[(int)(role.Type)-1];
        aim.text = TextConstant.ROLE_AIM[(int)(role.Type)-1];
    }
}
