/*
 * Keeps a back-key stack of open panels above a single root view, all in static state shared by
 * every scene. Panels pushed by setCurrentPanelInteface sit on top. BackClick closes the topmost
 * panel that is still open, and exits currentView only when no open panel is left. Panels that
 * were hidden or destroyed without being popped stay listed until BackClick reaches them and drops
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 返回键控制。面板打开时 setCurrentPanelInteface(this) 入栈，关闭时 ClearLastPanel() 出栈；
/// 场景的根界面由 setCurrentViewInteface 记录。返回键先关闭最上层打开的面板，没有面板时退出当前界面。
/// </summary>
public static class GameBackControl
{
    /// <summary>
    /// true表示是在大厅，flase表示在游戏
    /// </summary>
    public static bool isHomeScene;

    private static List<IBaseExit> panels = new List<IBaseExit>();

    private static IBaseExit currentView;

    public static void setCurrentPanelInteface(IBaseExit panel)
    {
        // Remove then Add moves a panel that is already listed to the top instead of listing it
        // twice: with [A, B], pushing A gives [B, A].
        panels.Remove(panel);
        panels.Add(panel);
    }

    public static void setCurrentViewInteface(IBaseExit view)
    {
        currentView = view;
    }

    /// <summary>
    /// 移除最上层的面板
    /// </summary>
    public static void ClearLastPanel()
    {
        if (panels.Count > 0)
        {
            panels.RemoveAt(panels.Count - 1);
        }
    }

    /// <summary>
    /// 移除所有面板
    /// </summary>
    public static void ClearPanel()
    {
        panels.Clear();
    }

    /// <summary>
    /// 返回键：关闭最上层打开的面板，没有则退出当前界面
    /// </summary>
    public static void BackClick()
    {
        // Example: with [A open, B hidden], B is dropped, then A's Exit runs and the method
        // returns, so one press closes at most one panel.
        while (panels.Count > 0)
        {
            IBaseExit panel = panels[panels.Count - 1];
            // 已销毁或已隐藏的面板（关闭时没有出栈）直接移除
            if (!IsOpen(panel))
            {
                panels.RemoveAt(panels.Count - 1);
                continue;
            }

            panel.Exit();
            // Exit 没有出栈的面板在这里移除
            if (panels.Count > 0 && panels[panels.Count - 1] == panel)
            {
                // If Exit already popped through ClearLastPanel, the top is no longer this panel
                // and nothing more is removed.
                panels.RemoveAt(panels.Count - 1);
            }
            return;
        }

        // IsOpen is false for a null view, so before any view is set an empty stack makes the back
        // key do nothing.
        if (IsOpen(currentView))
        {
            currentView.Exit();
        }
    }

    /// <summary>
    /// 菜单只有在没有其他面板盖在上面时才能划动
    /// </summary>
    public static bool IsMenuMove(IBaseExit menu)
    {
        // The menu may slide when the stack is empty or when the menu itself is the topmost entry.
        return panels.Count == 0 || panels[panels.Count - 1] == menu;
    }

    public static bool IsRoomScene()
    {
        return SceneManager.GetActiveScene().name == "Room";
    }

    private static bool IsOpen(IBaseExit exit)
    {
        MonoBehaviour behaviour = exit as MonoBehaviour;
        // A destroyed MonoBehaviour compares equal to null through Unity's operator, so destroyed
        // panels count as closed, as do non-MonoBehaviour implementations.
        return behaviour != null && behaviour.isActiveAndEnabled;
    }
}
