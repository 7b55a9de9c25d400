/*
 * Opens and closes a panel through GameBackControl. Opening registers the panel so the back action
 * calls Exit, and closing clears it.
 */
using UnityEngine;

public class UINewStrategy : MonoBehaviour, IBaseExit
{
    public void CloseClick()
    {
        // Unity's null check also catches a destroyed object.
        if (gameObject != null)
        {
            GameBackControl.ClearLastPanel();
            UIManager.Hide(this.gameObject);
        }
    }

    public void Exit()
    {
        CloseClick();
    }

    public void OpenClick()
    {
        GameBackControl.setCurrentPanelInteface(this);
        UIManager.Show(this.gameObject);
    }
}
