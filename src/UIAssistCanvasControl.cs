/*
 * Keeps one canvas for overlays across scene loads. Initialize must run first: it creates the
 * canvas, stores this component as the static instance, and adds the loading, toast and log panels
 * hidden. The other methods read these static fields. The two pay panels are created on first use
 * and then reused, while the pay-success and acquire panels are added anew on each call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 辅助画布：跨场景保留，放加载遮罩、Toast、日志以及充值相关的弹框。
/// 对外是静态方法；挂在画布上的组件用来做 Toast 的延时隐藏。
/// </summary>
public class UIAssistCanvasControl : MonoBehaviour
{
    /// <summary>
    /// Toast 显示的秒数
    /// </summary>
    private const float TOAST_TIME = 2f;

    private static UIAssistCanvasControl instance;

    private static GameObject loading;
    private static GameObject toast;
    private static Text toastText;
    private static UILog log;
    private static UIPayPanel payPanel;
    private static UIChoicePayPanel choicePayPanel;

    /// <summary>
    /// 创建辅助画布，只创建一次
    /// </summary>
    public static void Initialize()
    {
        // A second call returns here, so the canvas and its panels are never duplicated.
        if (instance != null)
        {
            return;
        }

        GameObject canvas = Instantiate(ResourcesUitls.GetInstance().LoadGameObject(ResourcesConstant.UI_ASSIST_CANVS));
        DontDestroyOnLoad(canvas);
        // AddPanel parents panels under this instance's transform, so instance must be set before
        // the panels below are added.
        instance = canvas.AddComponent<UIAssistCanvasControl>();

        loading = AddPanel(ResourcesConstant.UI_LOADING);
        UIManager.Hide(loading);

        toast = AddPanel(ResourcesConstant.UI_TOAST);
        // The toast prefab needs a direct child named Text with a Text component; otherwise Find
        // gives null and this line throws.
        toastText = toast.transform.Find("Text").GetComponent<Text>();
        UIManager.Hide(toast);

        GameObject logObject = AddPanel(ResourcesConstant.UI_LOG);
        log = logObject.GetComponent<UILog>();
        UIManager.Hide(logObject);
    }

    /// <summary>
    /// 实例化预制体，放到辅助画布下
    /// </summary>
    private static GameObject AddPanel(string path)
    {
        GameObject go = Instantiate(ResourcesUitls.GetInstance().LoadGameObject(path));
        // SetParent keeps world position by default, so local position and scale are reset
        // afterwards to put the panel at the canvas origin at unit scale.
        go.transform.SetParent(instance.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void ShowToast(string content, ToastStyle style = ToastStyle.DEFAULT)
    {
        toastText.text = content;
        // Only ERROR gives red text; every other style is white.
        toastText.color = style == ToastStyle.ERROR ? Color.red : Color.white;
        UIManager.Show(toast);
        // 连续弹出时从最后一次开始计时
        instance.CancelInvoke("HideToast");
        // Invoke finds the private HideToast by its name string, so renaming that method stops the
        // hide. A toast at 0 s followed by another at 1.5 s stays up until 3.5 s.
        instance.Invoke("HideToast", TOAST_TIME);
    }

    private void HideToast()
    {
        UIManager.Hide(toast);
    }

    /// <summary>
    /// style：1 加载中（HandleConstant.SHOW_LOADING、LoadingStyle.LOADING），0 断线重连，都显示加载遮罩
    /// </summary>
    public static void ShowLoading(int style)
    {
        UIManager.Show(loading);
    }

    public static void HideLoading()
    {
        UIManager.Hide(loading);
    }

    /// <summary>
    /// 充值界面
    /// </summary>
    public static void ShowPay()
    {
        // The first call only creates the panel; later calls reuse it and call UpdateDiamond
        // before showing it.
        if (payPanel == null)
        {
            payPanel = AddPanel("Prefab/UI/UIPayPanel").GetComponent<UIPayPanel>();
        }
        else
        {
            payPanel.UpdateDiamond();
        }
        UIManager.Show(payPanel);
        GameBackControl.setCurrentPanelInteface(payPanel);
    }

    /// <summary>
    /// 选择支付方式
    /// </summary>
    public static void ShowChoicePay(int price)
    {
        if (choicePayPanel == null)
        {
            choicePayPanel = AddPanel("Prefab/UI/UIChoicePayPanel").GetComponent<UIChoicePayPanel>();
        }
        UIManager.Show(choicePayPanel);
        GameBackControl.setCurrentPanelInteface(choicePayPanel);
        // The price is passed after showing and on every call, so a reused panel gets the new
        // price.
        choicePayPanel.ShowChoicePayPanel(price);
    }

    /// <summary>
    /// 充值成功，面板 2.5 秒后自行销毁
    /// </summary>
    public static void ShowPaySuccess(int count)
    {
        // A new panel is added on every call and no reference is kept here, so several can stand
        // at once.
        UIPaySuccessPanel panel = AddPanel("Prefab/UI/UIPaySuccessPanel").GetComponent<UIPaySuccessPanel>();
        panel.SetCoinCount(count);
    }

    /// <summary>
    /// 获得道具，面板确认后自行销毁
    /// </summary>
    public static void ShowAcquirePanel(string itemId, int count)
    {
        UIAcquirePanel panel = AddPanel("Prefab/UI/UIAcquirePanel").GetComponent<UIAcquirePanel>();
        panel.UpdataAcquire(itemId, count);
    }

    /// <summary>
    /// 错误信息显示在日志界面
    /// </summary>
    public static void ShowBugTip(string tip)
    {
        // The log panel is shown before the line is added; AddLog below writes the line without
        // showing the panel.
        UIManager.Show(log);
        log.AddLog(tip);
    }

    public static void AddLog(string content)
    {
        log.AddLog(content);
    }
}
