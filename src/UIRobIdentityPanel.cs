/*
 * Shows the role cards a player can buy during the role grab. Show rebuilds the cards and
 * schedules Hide after ten seconds. Each card's click is passed on through OnItemClick with a
 * price and item id from the prop table in Data/Etcitem. ChoiceSuccess puts a mask over the cards,
 * and ChoiceDefeat shows a toast saying there are not enough coins. Hide destroys the cards, hides
 * the panel and removes the mask.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRobIdentityPanel : MonoBehaviour
{
    /// <summary>
    /// This is read at click time, so a listener set after the cards are built still receives
    /// clicks. While it is null, clicks do nothing.
    /// </summary>
    public Action<int, RoleType,string, IdentityItem> OnItemClick;

    public Transform identityLayout;
    private TextAsset propInfoText;
    /// <summary>
    /// The CSV is parsed once, on the first UpdateIdentityList call, and kept after that.
    /// </summary>
    private List<PropInfo> propInfoList;
    /// <summary>
    /// 身份  图片 + 名称
    /// </summary>
    private List<IdentityItem> identityItemList=new List<IdentityItem>();

    public GameObject robRoleMaskPanel;
    public void Show(List<RobIdentity> identityList)
    {
        UpdateIdentityList(identityList);
        // Hide runs after ten seconds even if Hide was already called, and it destroys whatever
        // cards are there at that moment; a new Show cancels the earlier pending one.
        CancelInvoke("Hide");
        Invoke("Hide", 10);
    }
    /// <summary>
    /// 本人选择成功
    /// </summary>
    public void ChoiceSuccess()
    {
        alreadyChoice = true;
        robRoleMaskPanel.SetActive(true);
    }

    private bool alreadyChoice =false;

    /// <summary>
    /// 本人选择失败
    /// </summary>
    public void ChoiceDefeat()
    {
        alreadyChoice = false;
        UIAssistCanvasControl.ShowToast("网杀币不足，请充值", ToastStyle.DEFAULT);
    }
    /// <summary>
    /// 选择框关闭
    /// </summary>
    public void Hide()
    {
        ClearList();
        UIManager.Hide(gameObject);
        alreadyChoice = false;
        robRoleMaskPanel.SetActive(false);
    }
    /// <summary>
    /// 清除list
    /// </summary>
    private void ClearList()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during this
        // loop and every child is visited.
        for (int i = 0; i < identityLayout.childCount; i++)
        {
            GameObject child = identityLayout.GetChild(i).gameObject;
            Destroy(child);
        }
        // Clearing the list makes InstantiateItem create new cards instead of returning ones just
        // destroyed.
        identityItemList.Clear();
    }
    /// <summary>
    /// 显示选择身份列表
    /// </summary>
    public void UpdateIdentityList(List<RobIdentity> identityList)
    {
        ClearList();
        // The text asset is loaded on every update, but only the first load is parsed.
        propInfoText = Resources.Load("Data/Etcitem", typeof (TextAsset)) as TextAsset;
        if (propInfoList==null)
        {
            propInfoList = CsvUtils.Load<PropInfo>(propInfoText, "Parser");
        }
        int count = identityList.Count;
        for (int i = 0; i < count; i++)
        {
            IdentityItem item = InstantiateItem(i);
            // GetPropInfo returns null for a role that has no NORMAL_PROP row, and the next line
            // would then throw. Each offered role needs such a row.
            PropInfo info = GetPropInfo(identityList[i].RoleType);
            int itemPrice = info.Price;
            string propId = info.Id;
            item.SetIdentity(itemPrice, identityList[i].RoleType, propId);
            // Assigning replaces any handler the card had before.
            item.OnClick =
                ((price, type, itemId, roleItem) =>
                {
                    if (OnItemClick != null)
                    {
                        OnItemClick(price, type,itemId, roleItem);
                    }
                });
        }
    }
    //点击选择身份遮罩调用
    private void RobRoleMaskClick()
    {
        UIAssistCanvasControl.ShowToast("你已经选过了", ToastStyle.DEFAULT);
    }
    /// <summary>
    /// 实例化item
    /// </summary>
    private IdentityItem InstantiateItem(int pos)
    {
        int count = identityItemList.Count;
        // An existing card is returned when pos is within the list. After ClearList the list is
        // empty, so each call here makes a new card.
        if (pos <= count - 1)
        {
            return identityItemList[pos];
        }
        var resObj = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/identityItem");
        GameObject go = Instantiate(resObj);
        go.transform.SetParent(identityLayout);
        // The scale is reset because SetParent keeps the world transform by default, which can
        // leave a scale other than one.
        go.transform.localScale = Vector3.one;
        IdentityItem item = go.GetComponent<IdentityItem>();
        identityItemList.Add(item);

        return item;
    }
    /// <summary>
    /// 选择后
    /// </summary>
    public void ChangeIdentityItemImg(RoleType roleType)
    {
        if (identityItemList==null)
        {
            return;
        }
        int count = identityItemList.Count;
        for (int i = 0; i < count; i++)
        {
            IdentityItem item = identityItemList[i];
            if (item.Type==roleType)
            {
                item.ChangeImg();
            }
        }
    }

    /// <summary>
    /// 根据roleType返回信息
    /// </summary>
    public PropInfo GetPropInfo(RoleType roleType)
    {
        // The first NORMAL_PROP row for the role wins. propInfoList is loaded only in
        // UpdateIdentityList, so this must not be called before Show.
        int count = propInfoList.Count;
        for (int i = 0; i < count; i++)
        {
            PropType type = propInfoList[i].Type;
            RoleType role = propInfoList[i].Role;
            if (type == PropType.NORMAL_PROP && role == roleType)
            {
                return propInfoList[i];
            }
        }
        return null;
    }
}
