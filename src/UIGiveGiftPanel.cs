/*
 * Lets the player pick a gift from the store, set a count and give it to another player. Start
 * registers for events, asks the server for the store and loads the item table. ReceiveOpenStore
 * rebuilds the toggle list from the reply, matching each gift to its table row, and the UIGiftItem
 * toggles write the chosen PropInfo back through the property. GiveClick checks the count, the
 * selection and the spectator flag before raising OnGiveClick. CloseClick resets the toggles and
 * the count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MELVANIA.Event;
using MELVANIA.UI;

public class UIGiveGiftPanel : MonoBehaviour,IBaseExit {

    public Text playerName;
    public Text coinNum;
    public InputField giftNum;

    public Transform content;
    public Action<PropInfo, Player,int> OnGiveClick;

    // 头像以及名字的存放位置
    public RectTransform parentTrans;

    private List<PropInfo> propInfoList;            // 道具表
    private TextAsset propInfoText;                 // 表
    private List<StoreProp> storePropList;          // 商店物品列表
    private PropInfo propInfo;
    /// <summary>
    /// Set by ShowPanel. When true, GiveClick refuses with a spectator notice instead of giving.
    /// </summary>
    private bool treeHaveMe;
    private Player player;

    public PropInfo PropInfo
    {
        get
        {
            return propInfo;
        }

        set
        {
            propInfo = value;
        }
    }

    void Start () {
        // The store request goes out before the table is loaded below, yet the reply handler needs
        // propInfoList through GetPropInfo.
        EventBus.GetDefault().Register(this);
        PostOpenStore();
        propInfoText = Resources.Load("Data/Etcitem", typeof(TextAsset)) as TextAsset;
        if (propInfoList == null)
        {
            propInfoList = CsvUtils.Load<PropInfo>(propInfoText, "Parser");
        }
        giftNum.keyboardType = TouchScreenKeyboardType.NumberPad; 
    }

    void OnDestroy()
    {
        // Unregistering here stops the event bus from calling into a destroyed panel.
        EventBus.GetDefault().UnRegister(this);
    }

    public void PostOpenStore()
    {
        ServerCore.Send(CMD.OPEN_STORE, true);
    }

    [Subscribe(CMD.OPEN_STORE)]
    public void ReceiveOpenStore(StoreMessageReceive receive)
    {
        // Every 1504 reply replaces the toggles in content with a new set.
        for (int i = content.childCount - 1; i >= 0; i--)
        {
            Destroy(content.GetChild(i).gameObject);
        }
        storePropList = receive.StorePropList;
        SetGiftItem();
    }

    /// <summary>
    /// 展示礼物面板
    /// </summary>
    /// <param name="player">玩家基本信息</param>
    public void ShowPanel(Player player,bool treeHaveMe)
    {
        GameBackControl.setCurrentPanelInteface(this);
        // The player is kept for GiveClick and OpenUserInfoPanel.
        this.player = player;
        this.treeHaveMe = treeHaveMe;
        playerName.text = player.NickName;
        UpdateCoin();
    }

    // 展示用户信息
    public void OpenUserInfoPanel()
    {
        // prefab
        GameObject prefab = ResourcesUitls.GetInstance().LoadGameObject("Prefab/UI/UserInfoPanel");
        GameObject obj = GameObject.Instantiate(prefab);
        RectTransform rectTrans = obj.GetComponent<RectTransform>();
        // 赋值 赠送礼物窗口的位置
        rectTrans.SetParent(parentTrans);
        rectTrans.localPosition = Vector2.zero;
        rectTrans.localScale = Vector3.one;
        // The user-info panel is centred in parentTrans and given the same size.
        rectTrans.sizeDelta = parentTrans.sizeDelta;
        obj.GetComponent<UIUserInfoPanel>().GetUserInfo(player.Id);
    }

    void SetGiftItem()
    {
        int count = storePropList.Count;
        for (int i = 0; i < count; i++)
        {
            // Only GIFT entries are listed.
            if (storePropList[i].Type == PropType.GIFT)
            {
                // 基础数据
                PropInfo info = GetPropInfo(storePropList[i].ItemId);                
                // A gift missing from the table is skipped. After this check the table row itself
                // receives the store's ShopId and Price, so those values stay on it afterwards.
                // int.Parse throws if ShopId is not an integer, which stops the loop for the
                // remaining entries.
                if (info == null)
                {
                    continue;
                }
                // 折扣 
                info.ShopId = int.Parse(storePropList[i].ShopId);
                // 折扣价
                info.Price = storePropList[i].Price;
                // 展示
                GameObject prefab = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/giftItem");
                GameObject obj = GameObject.Instantiate(prefab);
                obj.transform.SetParent(content);
                obj.transform.localScale = Vector3.one;
                Toggle toggle = obj.GetComponent<Toggle>();
                toggle.group = content.GetComponent<ToggleGroup>();
                // 属性设置
                UIGiftItem item = obj.GetComponent<UIGiftItem>();
                item.SetGiftItem(info);
            }
        }
    }
    
    PropInfo GetPropInfo(string id)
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

    //跳转到商店
    public void PayClick()
    {
        UIAssistCanvasControl.ShowPay();
    }

    // ===========【 CLOSE】===========
    // 关闭
    public void CloseClick()
    {
        GameBackControl.ClearLastPanel();
        int count = content.childCount;
        // Each toggle is turned off and its first child hidden, so the next opening shows no
        // selection. The count field goes back to 1.
        for (int i = 0; i < count; i++)
        {
            Toggle toggle = content.GetChild(i).GetComponent<Toggle>();
            GameObject obj = toggle.transform.GetChild(0).gameObject;
            toggle.isOn = false;
            obj.SetActive(false);
        }
        giftNum.text = 1.ToString();
        UIManager.Hide(gameObject);
    }
    // 赠送
    public void GiveClick()
    {
        // Non-numeric input, numeric text too large for int, and zero or negative counts do
        // nothing and show no message.
        int num;
        // The checks run in order: a valid count, then a listener, then a chosen gift, then the
        // spectator flag. For example, "3" with a gift chosen and treeHaveMe false calls
        // OnGiveClick with 3.
        if (StringUtils.IsNumeric(giftNum.text) && int.TryParse(giftNum.text, out num) && num > 0)
        {
            if (OnGiveClick != null)
            {
                // 没选
                if (propInfo == null)
                {
                    UIAssistCanvasControl.ShowToast("请选择你要送的礼物", ToastStyle.DEFAULT);
                }else
                {
                    if (treeHaveMe)
                    {
                        UIAssistCanvasControl.ShowToast("观战玩家暂不支持赠送礼物",ToastStyle.DEFAULT);
                    }
                    else
                    {
                        OnGiveClick.Invoke(propInfo, player,num);
                    }
                }
            }
        }
    }

    public static int IDToCount(string id)
    {
        // A fixed lookup by gift id. Any id not listed returns 0.
        switch (id)
        {
            case "120102":                  // 神秘礼物
                return 18;
            case "120103":                  // 皱脸礼物
                return 13;
            case "120105":                  // 爱心
                return 20;
            case "120106":                  // 惊讶礼物
                return 11;
            case "120201":                  // 捏脸
                return 6;
            case "120203":                  // 刷新
                return 4;
            case "120204":                  // 祝福
                return 3;
            case "120206":                  // 惊吓
                return 8;
        }
        return 0;
    }

    public void UpdateCoin()
    {
        // Reads the current player's DiamondCount, so the label is only as fresh as the last call.
        coinNum.text = GameDataManager.GetInstance().CurrentPlayer.DiamondCount.ToString();
    }   

    public void Exit()
    {
        CloseClick();
    }
}
