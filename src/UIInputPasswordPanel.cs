/*
 * Shows and hides the password popup. Opening registers it with GameBackControl, and closing
 * clears that registration and the typed text. Exit closes it the same way.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 输入密码面板
/// </summary>
public class UIInputPasswordPanel : MonoBehaviour, IBaseExit
{
    /// <summary>
    /// 密码输入
    /// </summary>
    public InputField passwordInput;
    public void OpenClick()
    {
        GameBackControl.setCurrentPanelInteface(this);
        UIManager.Show(this.gameObject);
    }

    public void CloseClick()
    {
        passwordInput.text = string.Empty;
        GameBackControl.ClearLastPanel();
        UIManager.Hide(this.gameObject);
    }
    public void Exit()
    {
        CloseClick();
    }
}
