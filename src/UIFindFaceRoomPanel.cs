/*
 * Room number search panel. EnsureClick passes non-empty input to OnEnsureClick and then clears
 * the field; empty input only shows a toast.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 面杀搜索房间面板
/// </summary>
public class UIFindFaceRoomPanel : MonoBehaviour, IBaseExit
{
    public InputField inputRoomNo;
    public Action<string> OnEnsureClick;

    private void Start()
    {
        inputRoomNo.keyboardType = TouchScreenKeyboardType.NumberPad;
    }

    public void EnsureClick()
    {
        if (inputRoomNo.text != string.Empty)
        {
            // With no handler set, the text is kept and nothing is sent.
            if (OnEnsureClick != null)
            {
                OnEnsureClick(inputRoomNo.text);
                inputRoomNo.text = string.Empty;
            }
        }
        else
        {
            UIAssistCanvasControl.ShowToast("请输入房间号");
        }
    }

    public void CloseClick()
    {
        inputRoomNo.text = string.Empty;
        GameBackControl.ClearLastPanel();
        UIManager.Hide(this.gameObject);
    }

    public void Exit()
    {
        CloseClick();
    }

}
