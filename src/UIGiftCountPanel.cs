/*
 * Shows a short notice each time one player gives another a gift. SetGiftCountPanel looks the gift
 * up in the item table loaded in Start. It takes a notice from objectPool, or makes one from the
 * cached prefab, and fills it. It sends the same text to the side panel and moves the oldest
 * notice back to the pool once the group grows past three. A notice also returns to the pool by
 * itself when its own Hide runs.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIGiftCountPanel : MonoBehaviour
{
    public Transform group;
    public Transform objectPool;

    public UISidePanel sidePanel;

    private GameObject countItem;

    private TextAsset propInfoText;                 // 表                    
    private List<PropInfo> propInfoList;            // 道具表

    private void Start()
    {
        // 加载道具表
        propInfoText = Resources.Load("Data/Etcitem", typeof(TextAsset)) as TextAsset;
        if (propInfoList == null)
        {
            propInfoList = CsvUtils.Load<PropInfo>(propInfoText, "Parser");
        }

        if (countItem == null)
        {
            countItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/giftCountItem");
        }
    }

    //host送给object id count个
    public void SetGiftCountPanel(Player from, Player to, string id, int count)
    {
        // An id missing from the table has no name to show, so no notice is taken from the pool.
        PropInfo info = GetPropInfo(id);
        if (info == null)
        {
            return;
        }
        UIGiftCountItem item = GetItem();
        if (item != null)
        {
            item.SetItem(from, to, id, info.Name, count);
            string message = from.NickName + "送给" + to.NickName+info.Name+"x"+count;
            sidePanel.SetGiftMessage(message);
        }

        int childCount = group.childCount;
        // This runs after the new notice is added. With three shown, a fourth makes four, so child
        // 0 is moved out and three remain.
        if (childCount > 3)
        {
            Transform trans = group.GetChild(0);
            trans.SetParent(objectPool);
        }
    }

    UIGiftCountItem GetItem()
    {
        int poolCount = objectPool.childCount;
        // A pooled notice is reused before a new one is instantiated. It is reactivated here
        // because Hide deactivates it.
        if (poolCount > 0)
        {
            UIGiftCountItem item = objectPool.GetChild(0).GetComponent<UIGiftCountItem>();
            item.gameObject.SetActive(true);
            item.transform.SetParent(group);
            return item;
        }
        else
        {
            GameObject obj = GameObject.Instantiate(countItem);
            UIGiftCountItem item = obj.GetComponent<UIGiftCountItem>();
            item.transform.SetParent(group);
            item.transform.localScale = Vector3.one;
            return item;
        }       
    }

    /// <summary>
    /// Searches linearly by Id. The first match wins, and an unknown id returns null.
    /// </summary>
    public PropInfo GetPropInfo(string id)
    {
        int count = propInfoList.Count;
        for (int i = 0; i < count; i++)
        {
            if (propInfoList[i].Id == id)
            {
                return propInfoList[i];
            }
        }
        return null;
    }
}
