/*
 * Asks the player to confirm leaving the room, with a penalty warning while a battle is in
 * progress and a waiting message otherwise. Show registers the panel for the back key, and its
 * Exit acts as NoClick. YesClick hands the exit to the battle panel and does not hide this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIExitRoomHintPanel : MonoBehaviour,IBaseExit {

    public Text hintTitle;
    public Text hintContent;

    public UIRoomBattlePanel uiRoomBattlePanel;

    /// <summary>
    /// 展示游戏面板(玩家 游戏中)
    /// </summary>
    public void Show(BattleStatus battleStatus)
    {
        GameBackControl.setCurrentPanelInteface(this);
        if (battleStatus == BattleStatus.ING)
        {
            SetPlayingHintContent();
        }
        else
        {
            SetNoPlayingHintContent();
        }
    }

    // 设置游戏中的显示
    public void SetPlayingHintContent()
    {
        hintTitle.text = "警告";
        hintContent.text = "游戏中途退出将受到惩罚\n确定要退出？";
    }

    // 设置游戏等待中的显示
    public void SetNoPlayingHintContent()
    {
        hintTitle.text = "是否退出";
        hintContent.text = "客官请留步，马上就开始了\n确定要退出？";
    }

    // 确定退出
    public void YesClick()
    {
        uiRoomBattlePanel.BreakExitRoom();
    }

    // 不退出
    public void NoClick()
    {
        GameBackControl.ClearLastPanel();
        UIManager.Hide(gameObject);
    }
    public void Exit()
    {
        NoClick();
    }
}
