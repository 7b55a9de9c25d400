/*
 * Collects a nickname and a sex for profile completion and raises YES_CLICK_EVENT, which
 * UILoginPanel forwards to the presenter.
 */
using UnityEngine;
using UnityEngine.UI;
using MELVANIA.Net;

public class UICompletionPanel : MonoBehaviour
{
    public System.Action<short, string> YES_CLICK_EVENT;
    public InputField userNickname;
    public Text warnText;

    public Toggle boySexTogger;
    public Toggle girlSexTogger;

    public void YesBtnClick()
    {
        string nickname = userNickname.text;
        // Only an exactly empty string is rejected; a nickname of only whitespace passes.
        if (nickname == string.Empty)
        {
            warnText.text = "请输入昵称...";
            return;
        }
        warnText.text = string.Empty;
        short sex = GetSex();
        if (YES_CLICK_EVENT != null)
        {
            YES_CLICK_EVENT(sex, nickname);
        }
    }

    public void NickNameRepetition()
    {
        warnText.text = "emm...昵称已存在，请重新输入";
    }

    public void WarnTextToEmpty()
    {
        warnText.text = string.Empty;
    }

    public short GetSex()
    {
        // With the boy toggle on this returns 1; anything else, including neither toggle on,
        // returns 0.
        if (boySexTogger.isOn)
        {
            return 1;
        }
        return 0;
    }
}
