/*
 * Invite code input panel. EnsureClick shows a tip for empty input or any length other than six
 * characters, and otherwise passes the code to OnClick. Exit clears the tip and the text, then
 * hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIInputCodePanel : MonoBehaviour, IBaseExit
{
    public Action<string> OnClick;
    public InputField inputCode;
    public Text tipText;

    void Start()
    {
        inputCode.keyboardType = TouchScreenKeyboardType.NumberPad;
    }
    
    public void EnsureClick()
    {
        string numString = inputCode.text;
        if (string.IsNullOrEmpty(numString))
        {
            tipText.gameObject.SetActive(true);
            tipText.text = "输入为空，请重新输入";
            return;
        }

        // Length is the only format check. For example, 12345 shows the not-found tip without
        // calling OnClick.
        if (numString.Length != 6)
        {
            tipText.gameObject.SetActive(true);
            tipText.text = "emm...邀请码不存在，请重新输入";
            return;
        }
        if (OnClick != null)
        {
            OnClick(numString);
        }
    }

    public void Exit()
    {
        GameBackControl.ClearLastPanel();
        tipText.gameObject.SetActive(false);
        inputCode.text = string.Empty;
        UIManager.Hide(gameObject);
    }
}
