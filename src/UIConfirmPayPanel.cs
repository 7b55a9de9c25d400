/*
 * A confirmation dialog for paid actions: confirming passes a fixed price of 50 to the caller's
 * OnClick. Show registers the panel for back navigation. Cancel, or Exit from the back handler,
 * clears that entry and hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIConfirmPayPanel : MonoBehaviour,IBaseExit
{
    public Action<int> OnClick;
    public void EnsureClick() {
        int c=50;
        if (OnClick!=null) {
            OnClick(c);
        }
    }

    public void Show() {
        GameBackControl.setCurrentPanelInteface(this);
        UIManager.Show(this.gameObject);
    }

    public void CancelClick() {
        GameBackControl.ClearLastPanel();
        UIManager.Hide(this.gameObject);
    }

    public void Exit() {
        this.CancelClick();
    }
}
