using System;
using System.Collections.Generic;

/// <summary>
/// 列表适配器中与数据类型无关的部分, 由 UIListView 使用.
/// </summary>
public abstract class BaseAdapter
{
    private string itemPrefabPath;
    private Action<int, object> itemClickListener;

    /// <summary>
    /// 数据变化时的回调, 由 UIListView.SetAdapter 设置
    /// </summary>
    public Action OnDataChanged;

    protected BaseAdapter(string itemPrefabPath)
    {
        this.itemPrefabPath = itemPrefabPath;
    }

    /// <summary>
    /// 条目预制体路径
    /// </summary>
    public string ItemPrefabPath
    {
        get { return itemPrefabPath; }
    }

    /// <summary>
    /// 数据个数
    /// </summary>
    public abstract int Count { get; }

    /// <summary>
    /// 第 position 个数据
    /// </summary>
    public abstract object GetItem(int position);

    /// <summary>
    /// 通知列表按当前数据重新显示
    /// </summary>
    public void NotifyDataChanged()
    {
        if (OnDataChanged != null)
        {
            OnDataChanged();
        }
    }

    /// <summary>
    /// 条目点击回调: (位置, 数据)
    /// </summary>
    public void SetItemClickListener(Action<int, object> listener)
    {
        itemClickListener = listener;
    }

    /// <summary>
    /// 第 position 个条目被点击
    /// </summary>
    public void ItemClick(int position)
    {
        if (itemClickListener != null)
        {
            itemClickListener(position, GetItem(position));
        }
    }
}

/// <summary>
/// 列表数据适配器
/// </summary>
public class DataAdapter<T> : BaseAdapter
{
    private List<T> dataList = new List<T>();

    /// <param name="itemPrefabPath">条目预制体路径, 预制体上挂有 UIListViewItem 的子类.</param>
    public DataAdapter(string itemPrefabPath) : base(itemPrefabPath)
    {
    }

    public override int Count
    {
        get { return dataList.Count; }
    }

    public override object GetItem(int position)
    {
        return dataList[position];
    }

    /// <summary>
    /// 换成新的数据并刷新列表
    /// </summary>
    public void Replace(List<T> list)
    {
        dataList = list;
        NotifyDataChanged();
    }
}
