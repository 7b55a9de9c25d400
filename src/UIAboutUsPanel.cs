/*
 * Shows and hides the about panel, registering it with GameBackControl on open and clearing it on
 * close or Exit.
 */
using UnityEngine;

public class UIAboutUsPanel : MonoBehaviour,IBaseExit
{

    public void CloseClick()
    {
        GameBackControl.ClearLastPanel();
        UIManager.Hide(gameObject);
    }

    public void Exit()
    {
        CloseClick();
    }

    public void OpenClick()
    {
        GameBackControl.setCurrentPanelInteface(this);
        UIManager.Show(gameObject);
    }
}
