/*
 * Drives the invite panel. It shows the player's short id as the invite code, one character per
 * Text. It sends an entered code or an award claim to the server and reflects the server's replies
 * in the award items. On Start it fills the code, wires the input panel's callback, registers on
 * the event bus and then paints the award items from the state cached in GameDataManager;
 * RECEIVE_INVITE_RESULT later repaints them from server data. A claim stores its id in
 * currentGetId, which the GET_INVITE_AWARD reply handler reads to pick the reward to show and
 * record.
 */
using cn.sharesdk.unity3d;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using MELVANIA.Event;
using MELVANIA.Net;

public class UIInvitePanel : UIMenuMovePanel
{
    public List<Text> inviteCodeTexts;
    public UIInputCodePanel inputCodePanel; 
    public List<UIAwardItem> items;
    private string MyInviteCode;

    /// <summary>
    /// Id of the last claim sent by PostGetInviteAward, read by GetAward when the reply arrives.
    /// Only one claim is tracked, so a second claim sent before the first reply replaces it.
    /// </summary>
    private int currentGetId;

    void Start()
    {
        SetMyInviteCode();
        SetupPanel();
        EventBus.GetDefault().Register(this);
        // Paints the items from the cached state; a later RECEIVE_INVITE_RESULT repaints them from
        // the server's values.
        UpdatePanel();
    }

    private void OnDestroy()
    {
        EventBus.GetDefault().UnRegister(this);
    }

    private void UpdatePanel ()
    {
        int codeId = GameDataManager.GetInstance().CanReceivedCode;
        List<int> alreadyReceivedCodes = GameDataManager.GetInstance().AlreadyReceivedCodes;
        List<int> schedule = GameDataManager.GetInstance().Schedules;
        SetAwardItems(codeId,alreadyReceivedCodes,schedule);
    }

    private void SetupPanel()
    {
        if (inputCodePanel == null)
        {
            return;
        }
        // The input panel calls this with the typed code, which is sent as is with no check here.
        inputCodePanel.OnClick = (code) =>
        {
            PostInviteCode(code);
        };
    }

    private void PostInviteCode(string code)
    {
        // The reply comes back as a SEND_INVITE_CODE event, handled by ReceiveGetInviteAward.
        ServerCore.Send(CMD.SEND_INVITE_CODE,ByteBuffer.AllocateObjects(code), true);
    }

    public void PostGetInviteAward(int id)
    {
        // Stored before sending so that GetAward can map the reply to a reward.
        currentGetId = id;

        ServerCore.Send(CMD.GET_INVITE_AWARD, ByteBuffer.AllocateObjects(id), true);

   }

    #region 收到服务器消息
    /// <summary>
    /// Handles the reply to a submitted invite code. On success it shows a fixed reward of 100 of
    /// item 999999, closes the input panel and records the coin gain with the player's current
    /// total; otherwise it shows the server message as a toast.
    /// </summary>
    [Subscribe(CMD.SEND_INVITE_CODE)]
    public void ReceiveGetInviteAward(CommonResponse response)
    {
        if(response.Code== CodeType.SUCCESS)
        {
            UIAssistCanvasControl.ShowAcquirePanel("999999", 100);
            inputCodePanel.Exit();
            long total = GameDataManager.GetInstance().CurrentPlayer.DiamondCount;
            DCCoin.gain("填写邀请码", "网杀币", 100, total);
        }
        else
        {
            UIAssistCanvasControl.ShowToast(response.Message, ToastStyle.DEFAULT);
        }
       
    }

    /// <summary>
    /// Handles the reply to an award claim. On success it closes the input panel and shows the
    /// reward for currentGetId; on failure it makes the input panel's tip text visible and puts the
    /// server message in it.
    /// </summary>
    [Subscribe(CMD.GET_INVITE_AWARD)]
    public void ReceiveInviteCode(CommonResponse response)
    {
        if(response.Code==CodeType.SUCCESS)
        {
            inputCodePanel.Exit();
            GetAward();
        }
        else
        {
            inputCodePanel.tipText.gameObject.SetActive(true);
            inputCodePanel.tipText.text = response.Message;
        }
    }

    private void GetAward()
    {
        string itemId=string.Empty;
        int value=0;
        string itemName=string.Empty;
        // Maps the claimed id to item, amount and name: 1001 to 1003 give 5, 10 and 20 of item
        // 100002, 1004 to 1007 give 100, 200, 500 and 1000 of item 999999, and 1008 gives one of
        // item 140007. Any other id leaves an empty item id and 0.
        switch (currentGetId)
        {
            case 1001:
                itemId = "100002";
                value=5;
                itemName = "延时卡";
                break;
            case 1002:
                itemId = "100002";
                value = 10;
                itemName = "延时卡";
                break;
            case 1003:
                itemId = "100002";
                value = 20;
                itemName = "延时卡";
                break;
            case 1004:
                itemId = "999999";
                value = 100;
                itemName = "网杀币";
                break;
            case 1005:
                itemId = "999999";
                value = 200;
                itemName = "网杀币";
                break;
            case 1006:
                itemId = "999999";
                value =500;
                itemName = "网杀币";
                break;
            case 1007:
                itemId = "999999";
                value =1000;
                itemName = "网杀币";
                break;
            case 1008:
                itemId = "140007";
                value =1;
                itemName = "预言家女皮肤";
                break;
        }

        // Item 999999 is recorded through the coin-gain call with the current total; every other
        // item id, the empty one included, goes through the item call.
        if (itemId!="999999")
        {
            DCItem.get(itemId, itemName, value, "完成邀请任务领取");
        }
        else
        {
            long total = GameDataManager.GetInstance().CurrentPlayer.DiamondCount;
            DCCoin.gain("完成邀请任务领取", "网杀币", value, total);
        }

       
        UIAssistCanvasControl.ShowAcquirePanel(itemId, value);

    }

    [Subscribe(CMD.RECEIVE_INVITE_RESULT)]
    public void ReceiveInviteResult(InviteResultReceive receive)
    {
      
        // Repaints with the server's values; items these values do not name keep the state they
        // had.
        SetAwardItems(receive.CanReceivedCode, receive.AlreadyReceivedCodes, receive.Schedules);
    }
    #endregion
    /// <summary>
    /// 邀请进度
    /// </summary>
    /// <param name="alreadyReceivedCodes">已经领取的id</param>
    /// <param name="schedules">当前进度</param>
    public void SetAwardItems(int canReceivedCode,List<int> alreadyReceivedCodes,  List<int> schedules)
    {
        // -1 means nothing can be claimed. Otherwise items up to the claimable one are marked: for
        // 1004, maxCode is 4 and items 0 to 3 are marked.
        if (canReceivedCode!=-1)
        {
            int maxCode= canReceivedCode-1000;
            for (int i = 1; i <= maxCode; i++)
            {
                UIAwardItem item = items[i-1];
                item.SetItem(InviteType.CAN_RECEIVE);
            }
        }
        // Runs after the claimable pass, so claimed items end up as ALREADY_RECEIVE: with
        // claimable 1004 and claimed [1001, 1002], items 0 and 1 show as claimed and items 2 and 3
        // as claimable.
        if (alreadyReceivedCodes!=null)
        {
           int codeCount= alreadyReceivedCodes.Count;
            if (codeCount> 0)
            {
                for (int i = 0; i < codeCount; i++)
                {
                    // Code 1003 gives originIndex 3 and list index 2, so each code must lie
                    // between 1001 and 1000 plus the number of items.
                    int originIndex = alreadyReceivedCodes[i] - 1000;
                    int index = originIndex - 1;
                    UIAwardItem item = items[index];
                    item.SetItem(InviteType.ALREADY_RECEIVE);
                }
             
            }
        }

        // The first entry is a shared key and the rest are per-item values.
        if (schedules != null&& schedules.Count >0)
        {
           int key = schedules[0];
            int count = schedules.Count - 1;
            // For schedules [3, 1, 2], items 0 and 1 both get key 3, with values 1 and 2; items
            // past Count - 1 are not touched.
            for (int i = 0; i < count; i++)
            {
                UIAwardItem item = items[i];
               int value = schedules[i + 1];
                item.Setschedule(key, value);
            }
        }
    }

    public void ShareClick()
    {
        string id = GameDataManager.GetInstance().CurrentPlayer.ShortId;
        string title = "玩网杀，交朋友！快来一起狂飙演技吧！";
        string info = "快进入游戏填写我的ID：" + id + "即可获得豪华大礼包！";
        // The shared text carries the player's short id, the same value shown as the invite code.
        GameApplication.Instance.ShareInviteCode(PlatformType.WeChat, title, info);
    }

    private  void SetMyInviteCode()
    {
        string id = GameDataManager.GetInstance().CurrentPlayer.ShortId;
        MyInviteCode = id;
        int count = inviteCodeTexts.Count;
        for (int i = 0; i < count; i++)
        {
            // Fills one character per Text in list order, so the short id needs at least as many
            // characters as there are Texts.
            inviteCodeTexts[i].text = id[i].ToString();
        }
    }

    public void InputCodeClick()
    {
        UIManager.Show(inputCodePanel);
        GameBackControl.setCurrentPanelInteface(inputCodePanel);
    }

  
}
