using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 查找房间界面
/// </summary>
public class UIFindRoomPanel : MonoBehaviour,IBaseExit
{
    /// <summary>
    /// 房间号输入
    /// </summary>
    public InputField inputRoomNo;
    /// <summary>
    /// 确定回调
    /// </summary>
    public System.Action<int> OnEnsureClick;
  
    private void Start()
    {
        // Only sets the on-screen keyboard to a number pad; typed text is not restricted by this.
        inputRoomNo.keyboardType = TouchScreenKeyboardType.NumberPad;
    }
    /// <summary>
    /// 确定点击
    /// </summary>
    public void EnsureClick()
    {
        // Empty or non-digit text, or a value outside the int range, asks for a room number.
        int roomNo;
        if(int.TryParse(inputRoomNo.text, out roomNo))
        {
            if(null != OnEnsureClick)
            {
                OnEnsureClick(roomNo);
                // The input is cleared only when a callback handled the number.
                inputRoomNo.text = string.Empty;
            }
        }else
        {
            UIAssistCanvasControl.ShowToast("请输入房间号",ToastStyle.DEFAULT);
        }
    }
    /// <summary>
    /// 关闭点击
    /// </summary>
    public void CloseClick()
    {
        inputRoomNo.text = string.Empty;
        GameBackControl.ClearLastPanel();
        UIManager.Hide(gameObject);
    }
    public void Exit()
    {
        CloseClick();
    }
}
