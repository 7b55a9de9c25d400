/*
 * Confirms quitting: EnsureClick notifies DCAgent and quits the application, while cancel or Exit
 * clears the back entry and hides the panel.
 */
using UnityEngine;

public class UIExitGamePanel : MonoBehaviour, IBaseExit
{
    public void EnsureClick()
    {
        DCAgent.onKillProcessOrExit();
        Application.Quit();
    }

    public void CancelClick()
    {
        GameBackControl.ClearLastPanel();

        UIManager.Hide(this.gameObject);
    }

    public void Exit()
    {
        CancelClick();
    }

}
