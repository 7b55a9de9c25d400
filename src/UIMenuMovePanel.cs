using DG.Tweening;
using UnityEngine;

/// <summary>
/// 用于菜单的动画
/// </summary>
public class UIMenuMovePanel : MonoBehaviour ,IBaseExit{
    //是否展开
    protected bool isUnfold;
    private Vector3 SETTING_UNFOLD_VEC = Vector3.zero;
    private Vector3 SETTING_CLOSE_UNFOLD_VEC = new Vector3(640, 0, 0);


    /// <summary>
    /// 添加按钮点击事件
    /// </summary>
    public virtual void ControleClick()
    {
        if (isUnfold)
        {
            transform.DOLocalMove(SETTING_CLOSE_UNFOLD_VEC, 0.3f);
            GameBackControl.ClearLastPanel();

            // Deactivation waits for the 0.3 s tween to finish, so the slide-out stays visible.
            Invoke("SetActiveGameObject",0.3f);
        }
        else
        {
            // Activated before the tween so the panel is visible while it slides in; a deactivation
            // still pending from a close within the last 0.3 s is cancelled.
            CancelInvoke("SetActiveGameObject");
            gameObject.SetActive(true);
            GameBackControl.setCurrentPanelInteface(this);

            transform.DOLocalMove(SETTING_UNFOLD_VEC, 0.3f);
        }
        // Toggled for both branches, so a call while a tween is still running reverses the
        // direction.
        isUnfold = !isUnfold;
    }

    private void SetActiveGameObject()
    {
        gameObject.SetActive(false);
    }

    public void Exit()
    {
        ControleClick();
    }
}
