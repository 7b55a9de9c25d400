/*
 * Shows one header line of the replay, with a sign icon chosen from the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIReplayLinkItem : MonoBehaviour {

    public Image sign;
    public Text content;
    public HorizontalLayoutGroup group;

    public void SetLink(string text)
    {
        string imgPath = string.Empty;
        // The keywords are checked in order, so text with 天 gets the day sign even if it also
        // contains 夜. Text with none of the three keywords gets no sign path and a leading space.
        if (text.Contains("天"))
        {
            imgPath = "Images/Room/Battle/daySign";
            content.text = text;
        } else if (text.Contains("夜"))
        {
            imgPath = "Images/Room/Battle/nightSign";
            content.text = text;
        }else if(text.Contains("份"))
        {
            imgPath = "Images/Room/Battle/roleSign";
            content.text = text;
        }else 
        {
            content.text = " " + text;
        }

        ResourcesUIUtils.SetSprite(sign, ResourcesUitls.GetInstance().LoadSprite(imgPath));
    }
}
