/*
 * Opens and closes the user agreement panel through GameBackControl, the same way as the other
 * exit panels. Closing also scrolls the content back to the top, so the next open starts at the
 * beginning.
 */
using UnityEngine;

public class UserAgreementPanel : MonoBehaviour, IBaseExit
{
    public RectTransform userAgreementContent;

    #region 页面的开关
    public void CloseClick()
    {
        UIManager.Hide(this.gameObject);
        GameBackControl.ClearLastPanel();
        UserAgreementContentRecover();
    }

    public void OpenClick()
    {
        GameBackControl.setCurrentPanelInteface(this);
        UIManager.Show(this.gameObject);
    }
    #endregion

    #region 用户协议
    private void UserAgreementContentRecover()
    {
        ContentTopRecover(userAgreementContent);
    }
    #endregion

    #region 公有方法
    private void ContentTopRecover(RectTransform go)
    {
        // Keeps the right offset and sets the top offset to zero.
        float x = go.GetComponent<RectTransform>().offsetMax.x;
        go.GetComponent<RectTransform>().offsetMax = new Vector2(x, 0);
    }
    #endregion
    public void Exit()
    {
        CloseClick();
    }
}
