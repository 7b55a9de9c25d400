/*
 * Draws one invite reward row: a button state from InviteType and a progress text from id and two
 * counts. Each count is capped at its target, so an over-achieved goal reads as complete. Rows
 * 1005 to 1008 track two goals, invites and a finished count, on separate lines.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAwardItem : MonoBehaviour
{
    public Text scheduleText;
    public GameObject receive;
    public GameObject finishiShade;
    public string id;

    /// <summary>
    /// ALREADY_RECEIVE shows the shade with the can-receive sprite and the button off. CAN_UP hides
    /// the shade, uses the same sprite and enables the button. Any other type shows the
    /// not-finished sprite with the button off, so only CAN_UP leaves the row clickable.
    /// </summary>
    public void SetItem(InviteType type)
    {
        Button button = receive.GetComponent<Button>();
        Image image = receive.GetComponent<Image>();


        if (type == InviteType.ALREADY_RECEIVE)
        {
            finishiShade.SetActive(true);
            image.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(ResourcesConstant.INVITE_CAN_RECEIVE);
            button.enabled = false;
        }
        else if (type == InviteType.CAN_UP)
        {
            finishiShade.SetActive(false);
            image.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(ResourcesConstant.INVITE_CAN_RECEIVE);
            button.enabled = true;
        }
        else
        {
            finishiShade.SetActive(false);
            image.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(ResourcesConstant.INVITE_NO_FINISH);
            button.enabled = false;
        }

    }
    /// <summary>
    /// Targets by id: 1001 needs 1 invite, 1002 needs 3, 1003 needs 5 and 1004 needs 10. The
    /// two-goal rows need 15 and 5 (1005), 20 and 10 (1006), 25 and 5 (1007), and 30 and 10 (1008).
    /// Example: id 1006 with 23 invites and 4 finished shows 20/20 above 4/10. Any other id leaves
    /// the text empty.
    /// </summary>
    public void Setschedule(int inviteCount, int finishiCount)
    {
        string text = string.Empty;
        switch (id)
        {
            case "1001":
                if (inviteCount >= 1)
                {
                    text = "1/1";
                }
                else
                {
                    text = inviteCount + "/1";
                }
                break;
            case "1002":
                if (inviteCount >= 3)
                {
                    text = "3/3";
                }
                else
                {
                    text = inviteCount + "/3";
                }
                break;
            case "1003":
                if (inviteCount >= 5)
                {
                    text = "5/5";
                }
                else
                {
                    text = inviteCount + "/5";
                }
                break;
            case "1004":
                if (inviteCount >= 10)
                {
                    text = "10/10";
                }
                else
                {
                    text = inviteCount + "/10";
                }
                break;
            case "1005":
                if (inviteCount >= 15)
                {
                    // The newline puts the second goal on its own line.
                    text = "15/15\n";
                }
                else
                {
                    text = inviteCount + "/15\n";
                }
                if (finishiCount >= 5)
                {
                    text += "5/5";
                }
                else
                {
                    text += finishiCount + "/5";
                }
                break;
            case "1006":
                if (inviteCount >= 20)
                {
                    text = "20/20\n";
                }
                else
                {
                    text = inviteCount + "/20\n";
                }
                if (finishiCount >= 10)
                {
                    text += "10/10";
                }
                else
                {
                    text += finishiCount + "/10";
                }
                break;
            case "1007":
                if (inviteCount >= 25)
                {
                    text = "25/25\n";
                }
                else
                {
                    text = inviteCount + "/25\n";
                }
                if (finishiCount >= 5)
                {
                    text += "5/5";
                }
                else
                {
                    text += finishiCount + "/5";
                }
                break;
            case "1008":
                if (inviteCount >= 30)
                {
                    text = "30/30\n";
                }
                else
                {
                    text = inviteCount + "/30\n";
                }
                if (finishiCount >= 10)
                {
                    text += "10/10";
                }
                else
                {
                    text += finishiCount + "/10";
                }
                break;
        }
        scheduleText.text = text;
    }
}
