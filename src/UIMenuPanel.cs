/*
 * Runs the side menu. ControleClick, Exit and a horizontal swipe all toggle it between folded and
 * unfolded, sliding this panel and the home panel together and showing the mask only while it is
 * unfolded. isUnfold is the one flag both animation methods flip, so each tween and mask change
 * must stay paired with it. The toggle handlers open the settings, invite and CDK sub-panels
 * through their own ControleClick. The remaining methods fill in the player's name, level, id, sex
 * icon and head image, or open a user info panel built from a prefab.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MELVANIA.Event;

public class UIMenuPanel : MonoBehaviour, IBaseExit
{
    public GameObject homePanel;
    public GameObject maskPanel;
    public Image userHead;
    public Text nickName;
    public Image sex;
    public Text level;
    public Text id;
    public UISettingPanel settingPanel;
    public UIInvitePanel invitePanel;
    public UICDKPanel cdkPanel;
    /// <summary>
    /// True while the menu is open; only PanckUpAnimation and UnfoldAnimation flip it.
    /// </summary>
    private bool isUnfold;
    /// <summary>
    /// Fold target: 640 units left of the open position at zero.
    /// </summary>
    private static Vector3 PACK_UP_VEC= new Vector3(-640,0,0 );
    private static Vector3 UNFOLD_VEC= Vector3.zero;
    /// <summary>
    /// Where the home panel sits while the menu is open; it returns to zero when the menu folds.
    /// </summary>
    private static Vector3 HOME_UNFOLD_VEC = new Vector3(489, -124, 0);

    #region 划动菜单
    /// <summary>
    /// Last pointer position seen by OnGUI. It is updated on every drag event, so a swipe is
    /// measured step by step, not from where it began.
    /// </summary>
    Vector2 first= Vector2.zero;
    Vector2 second =Vector2.zero;
  

    /// <summary>
    /// 收起菜单的动画
    /// </summary>
    private void PanckUpAnimation()
    {
        // Drops this panel as the back-button target before folding, undoing the registration in
        // UnfoldAnimation.
        GameBackControl.ClearLastPanel();
        transform.DOLocalMove(PACK_UP_VEC, 0.3f);
        homePanel.transform.DOLocalMove(UNFOLD_VEC, 0.3f);
        isUnfold = !isUnfold;
    }

    /// <summary>
    /// 展开打开菜单的动画
    /// </summary>
    private void UnfoldAnimation()
    {
       
        GuideUtils.GeTCompleteBoot(GuideType.MENU,2);
        GameBackControl.setCurrentPanelInteface(this);
        transform.DOLocalMove(UNFOLD_VEC, 0.3f);
        homePanel.transform.DOLocalMove(UNFOLD_VEC, 0.3f);
        homePanel.transform.DOLocalMove(HOME_UNFOLD_VEC, 0.3f);
        isUnfold = !isUnfold;
    }

    #endregion

    /// <summary>
    /// 设置面板的展开与收起
    /// </summary>
    public void SettingClick(bool isOn)
    {
        // Only the true value acts; a call with false does nothing, so turning the control off
        // does not fold the sub-panel. The handlers below follow the same rule.
        if (isOn)
        {
            settingPanel.ControleClick();
        }
    }

    /// <summary>
    /// 邀请有礼的展开与收起
    /// </summary>
    public void InviteControleClick(bool isOn)
    {
        if (isOn)
        {
            invitePanel.ControleClick();
        }
    }


    /// <summary>
    /// CDK界面的展开与收起
    /// </summary>
    public void CDKClick(bool isOn)
    {
        if (isOn)
        {
            cdkPanel.ControleClick();
        }
        
    }


    /// <summary>
    /// 网杀TV
    /// </summary>
    public void NetKillClick(bool isOn)
    {
        if (isOn)
        {
            // Toggles this menu itself instead of a sub-panel.
            ControleClick();
        }
    }

    /// <summary>
    /// 添加按钮点击事件
    /// </summary>
    public void ControleClick()
    {
        if (isUnfold)
        {
            PanckUpAnimation();
            // The mask is hidden after folding and shown before unfolding, so it is on exactly
            // while the menu is open.
            maskPanel.SetActive(false);
        }
        else
        {
            maskPanel.SetActive(true);
            UnfoldAnimation();
        }
    }


    /// <summary>
    /// 玩家数据的更新
    /// </summary>
    public void PlayerUpdate()
    {
        Player curPlayer = GameDataManager.GetInstance().CurrentPlayer;

        nickName.text = curPlayer.NickName;
        level.text = "LV" + curPlayer.Level;
        id.text = "ID:" + curPlayer.ShortId;
        // The sex value's name, in lower case, is appended to Images/Menu/ to pick the icon.
        string path = "Images/Menu/" + curPlayer.Sex.ToString().ToLower();
        UIManager.ChangeImage(sex, path);
        ChangeUserHead();
    }

    /// <summary>
    /// 点击个人信息显示个人的详细信息
    /// </summary>
    public void PersonalInfoBtnClick()
    {
        string id = GameDataManager.GetInstance().CurrentPlayer.Id;
    }
    /// <summary>
    /// 新手引导按钮监听事件
    /// </summary>
    public void NewStrategyBtn()
    {
        SceneManager.LoadScene("NewStrategy");
    }

    /// <summary>
    /// 打开个人信息面板
    /// </summary>
    public void OpenUserInfoClick()
    {
        string id = GameDataManager.GetInstance().CurrentPlayer.Id;
        OpenUserInfo(id);

        GuideUtils.GeTCompleteBoot(GuideType.USERINFO, 3);

    }
   
    /// <summary>
    /// 打开个人信息面板
    /// </summary>
    public void OpenUserInfo(string id)
    {
        GameObject userInfoPanelObj = ResourcesUitls.GetInstance().LoadGameObject("Prefab/UI/UserInfoPanel");

        GameObject userInfoPanelNew = Instantiate(userInfoPanelObj);
        RectTransform userInfoRect = userInfoPanelNew.GetComponent<RectTransform>();
        // The new panel is parented under the scene object named Canvas, centred at zero, unscaled
        // and sized to the canvas, so such an object must exist.
        RectTransform canvasRect = GameObject.Find("Canvas").GetComponent<RectTransform>();
        userInfoRect.SetParent(canvasRect);
        userInfoRect.localPosition = Vector2.zero;
        userInfoRect.localScale = Vector3.one;
        userInfoRect.sizeDelta = canvasRect.sizeDelta;

        UIUserInfoPanel panel = userInfoRect.GetComponent<UIUserInfoPanel>();
        panel.GetUserInfo(id);
    }

    //改变用户头像
    public void ChangeUserHead()
    {
        string id = GameDataManager.GetInstance().CurrentPlayer.ChoiceSkinId;
        string path = ChoiseSkin.ChageSkinPath(id, SkinType.USER_HEAD);
        UIManager.ChangeImage(userHead, path);
    }

    private void OnGUI()
    {
        // Swipes are read only while GameBackControl allows menu movement for this panel.
        if (!GameBackControl.IsMenuMove(this))
        {
            return;
        }
        if (Event.current.type == EventType.MouseDown)
        {
            first = Event.current.mousePosition;
        }
        if (Event.current.type == EventType.MouseDrag)
        {
            second = Event.current.mousePosition;
            // Each drag event is compared with the previous one. A step of more than 20 units left
            // folds an open menu, and more than 20 right opens a closed one. A single jump from x
            // 100 to 125 opens the menu, while a slow drag of 10 per event never does.
            if (second.x < first.x - 20 && isUnfold)
            {
                PanckUpAnimation();
                maskPanel.SetActive(false);
            }
            if (second.x > first.x + 20 && !isUnfold)
            {
                UnfoldAnimation();
                maskPanel.SetActive(true);
            }
            first = second;
        }
    }

   

    public void Exit()
    {
        // Exit only folds; on a folded menu it does nothing.
        if (isUnfold)
        {
            ControleClick();
        }
    }
}
