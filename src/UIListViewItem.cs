using UnityEngine;

/// <summary>
/// 列表条目, 挂在条目预制体上, 由 UIListView 填充数据.
/// </summary>
public abstract class UIListViewItem : MonoBehaviour
{
    /// <summary>
    /// 是否响应点击(条目上的 Button)
    /// </summary>
    public virtual bool NeedClickEvent()
    {
        return false;
    }

    /// <summary>
    /// 显示一条数据
    /// </summary>
    public abstract void SetData(object data);
}
