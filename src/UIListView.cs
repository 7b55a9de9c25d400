/*
 * Builds a list under its own transform from a BaseAdapter. SetAdapter loads the row prefab, hooks
 * Refresh to the adapter's OnDataChanged and fills the rows once. Rows are created on demand and
 * never destroyed; Refresh reuses them by index and hides any extras.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 列表: 按适配器的数据在自身下面为每条数据放一个条目, 条目对象重复使用.
/// </summary>
public class UIListView : MonoBehaviour
{
    private BaseAdapter adapter;
    private GameObject itemPrefab;
    private List<GameObject> itemList = new List<GameObject>();

    /// <summary>
    /// 设置适配器, 之后适配器数据变化时列表刷新
    /// </summary>
    public void SetAdapter(BaseAdapter adapter)
    {
        this.adapter = adapter;
        itemPrefab = ResourcesUitls.GetInstance().LoadGameObject(adapter.ItemPrefabPath);
        // Assigning, not adding, replaces whatever handler was on OnDataChanged before.
        adapter.OnDataChanged = Refresh;
        Refresh();
    }

    /// <summary>
    /// 前 Count 个条目显示数据, 多出的隐藏
    /// </summary>
    private void Refresh()
    {
        int count = adapter.Count;
        for (int i = 0; i < count; i++)
        {
            // With 5 rows created and Count 3, rows 0–2 get data and rows 3–4 are hidden. If Count
            // grows to 6, rows 0–4 are reused and one new row is created.
            GameObject obj = i < itemList.Count ? itemList[i] : CreateItem(i);
            obj.SetActive(true);
            obj.GetComponent<UIListViewItem>().SetData(adapter.GetItem(i));
        }
        for (int i = count; i < itemList.Count; i++)
        {
            itemList[i].SetActive(false);
        }
    }

    private GameObject CreateItem(int position)
    {
        GameObject obj = Instantiate(itemPrefab);
        obj.transform.SetParent(transform);
        obj.transform.localScale = Vector3.one;
        UIListViewItem item = obj.GetComponent<UIListViewItem>();
        if (item != null && item.NeedClickEvent())
        {
            // The handler captures the row's index, not its data, so a click reports whatever the
            // adapter holds at that position at click time. The prefab then also needs a Button.
            obj.GetComponent<Button>().onClick.AddListener(delegate
            {
                adapter.ItemClick(position);
            });
        }
        itemList.Add(obj);
        return obj;
    }
}
