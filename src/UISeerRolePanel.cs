using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup showing the camp a seer learned for a seat, hidden on its own after five seconds.
/// </summary>
public class UISeerRolePanel : MonoBehaviour {
    public Text roleText;
    public Image userHeadImg;
    public Text bySeerNoText;

    public void ShowPanel(Seat seat, BattleCamp camp)
    {
        SetRole(seat, camp);
        // Each call cancels the pending hide and schedules its own, so a second show inside five
        // seconds stays up for its full five seconds.
        CancelInvoke("HidePanel");
        Invoke("HidePanel", 5f);
    }

    public void HidePanel()
    {
        UIManager.Hide(gameObject);
    }

    private void SetRole(Seat seat, BattleCamp camp)
    {
        if(camp == BattleCamp.BAD)
        {
            roleText.text = "狼人";
            roleText.color = new Color(0.96862745f, 0.007843138f, 0.078431375f);
        }
        else if(camp == BattleCamp.GOOD)
        {
            roleText.text = "好人";
            roleText.color = new Color(0.67058825f, 0.45882353f, 0.28627452f);
        }
        else
        {
            // For any other camp the role text keeps its previous value; only the head and seat
            // number update.
            Debug.Log("不知道他的身份");
        }
        string itemID = seat.CurrentPlayer.ChoiceSkinId;
        userHeadImg.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(ChoiseSkin.ChageSkinPath(itemID, SkinType.USER_HEAD));
        bySeerNoText.text = seat.No.ToString();
    }
}
