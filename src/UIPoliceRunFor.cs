/*
 * A yes/no prompt that runs the matching callback, if one is set, and then hides itself in either
 * case.
 */
using UnityEngine;

public class UIPoliceRunFor : MonoBehaviour {

    public System.Action YES_CLICK_EVENT;
    public System.Action NO_CLICK_EVENT;
    public void YesBtnClick()
    {
        if (YES_CLICK_EVENT != null)
        {
            YES_CLICK_EVENT();
        }
        Hide();
    }
    public void NoBtnClick()
    {
        if (NO_CLICK_EVENT != null)
        {
            NO_CLICK_EVENT();
        }
        Hide();
    }
    private void Hide() {
        UIManager.Hide(gameObject);
    }
}
