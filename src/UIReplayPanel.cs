/*
 * Builds the post-game replay in content. SetReplayMessage clears it, adds an identity header and
 * one row per player, then adds one line per log. Type 1 logs become headers, titles with # are
 * split into text pieces and seat-number pieces, and other titles become a single text piece. The
 * four prefabs are loaded on first use and cached in the fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIReplayPanel : MonoBehaviour {
    public Transform content;
    private GameObject linkItem;
    private GameObject seatNoItem;
    private GameObject messageItem;
    private GameObject tipItem;
    
    public void SetReplayMessage(List<BattlePersonInfo> infoList, List<BattleLog> logList)
    {
        // 清理
        for (int i = 0, count = content.childCount; i < count; i++)
        {
            // Destroy is deferred, so the children stay in place and count stays valid during this
            // loop.
            if (content.GetChild(i)!=null)
            {
                Destroy(content.GetChild(i).gameObject);
            }
        }
        // 显示
        int playerCount = infoList.Count;
        // The identity header is added only when there is at least one player.
        if (playerCount > 0)
        {
            SetLink("身份");
        }
        for (int i = 0; i < playerCount; i++)
        {
            SetPlayerInfo(infoList[i]);
        }
        for (int i = 0,count = logList.Count;i < count;i++)
        {
            SetMessage(logList[i]);
        }
    }

    // 玩家身份
    void SetPlayerInfo(BattlePersonInfo info)
    {
        // Player rows and log rows share the replayItem prefab and the same cached field.
        if(messageItem == null)
        {
            messageItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Replay/replayItem");
        }
        GameObject obj = GameObject.Instantiate(messageItem);
        // For example, seat 3 gives ③, followed by the role description and then the status
        // description in brackets.
        string tip = GetSeatNo(info.SeatNo) +
            EnumUtils.GetDescription(info.RoleType, true) + 
            "(" + EnumUtils.GetDescription(info.RoleStatus, true) + ")";
        ReadNormalMessage(tip, obj.transform);
        obj.transform.SetParent(content);
        obj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 复盘数据
    /// </summary>
    /// <param name="log"></param>
    void SetMessage(BattleLog log)
    {
        // 黑夜天的标示就是 1
        if (log.Type == 1) {
            SetLink(log.Title);                    
        }else{
            SetConcreteMessage(log);
        }
    }

    /// <summary>
    /// 显示天
    /// </summary>
    /// <param name="log"></param>
    void SetLink(string log)
    {
        if (linkItem == null)
        {
            linkItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Replay/replayLinkItem");
        }
        GameObject obj = GameObject.Instantiate(linkItem);
        UIReplayLinkItem item = obj.GetComponent<UIReplayLinkItem>();
        item.SetLink(log);
        obj.transform.SetParent(content);
        obj.transform.localScale = Vector3.one;
    }

    // 生成日志
    void SetConcreteMessage(BattleLog log)
    {
        if (messageItem == null)
        {
            messageItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Replay/replayItem");
        }
        GameObject obj = GameObject.Instantiate(messageItem);
        string tip = log.Title;
        // A title with # is expanded using the log's seat-number list. A plain title becomes a
        // single text piece in the row.
        if(tip.Contains("#"))          // 包含#
        {
            ReadSpecialMessage(log,obj.transform);
        }else{
            ReadNormalMessage(tip,obj.transform);
        }        
        obj.transform.SetParent(content);
        obj.transform.localScale = Vector3.one;
    }

    // 解析包含#时的log
    void ReadSpecialMessage(BattleLog log,Transform trans)
    {
        // Each "#" piece takes a seat number from the front of log.NoList and removes it from the
        // log's own list. A "#" that is the last piece prints every number still left. For
        // example, pieces [A, #, B, #] with NoList [3, 5, 7] give A ③ B ⑤ ⑦.
        List<string> messageList = ParseLogUtils.GetLogList(log);
        List<int> logNoList = log.NoList;
        for (int i = 0; i < messageList.Count; i++)
        {
            if (messageList[i] == "#")
            {
                if(seatNoItem == null)
                {
                    seatNoItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Replay/replaySeatNo");
                }
                if (i == (messageList.Count - 1))
                {
                    // 读取2
                    for (int j = 0; j < logNoList.Count; j++)
                    {
                        GameObject obj = GameObject.Instantiate(seatNoItem);
                        Text text = obj.GetComponent<Text>();
                        text.text = GetSeatNo(logNoList[j]);
                        obj.transform.SetParent(trans);
                        obj.transform.localScale = Vector3.one;
                    }                
                }else
                {
                    // 读取1
                    GameObject obj = GameObject.Instantiate(seatNoItem);
                    Text text = obj.GetComponent<Text>();
                    // At least one number must remain in logNoList here, otherwise this index
                    // throws.
                    text.text = GetSeatNo(logNoList[0]);
                    logNoList.RemoveAt(0);
                    obj.transform.SetParent(trans);
                    obj.transform.localScale = Vector3.one;
                }
            }else
            {
                // 一般文字
                if (tipItem == null)
                {
                    tipItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Replay/replayTip");
                }
                GameObject obj = GameObject.Instantiate(tipItem);
                Text text = obj.GetComponent<Text>();
                text.text = messageList[i];
                obj.transform.SetParent(trans);
                obj.transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Adds one text piece as a child of the given row.
    /// </summary>
    void ReadNormalMessage(string tip, Transform trans)
    {
        if(tipItem == null)
        {
            tipItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/Replay/replayTip");
        }
        GameObject obj = GameObject.Instantiate(tipItem);
        Text text = obj.GetComponent<Text>();
        text.text = tip;
        obj.transform.SetParent(trans);
        obj.transform.localScale = Vector3.one;
    }

    string GetSeatNo(int seatNo)
    {
        // Seats 1 to 12 map to circled digits. Any other number gives an empty string.
        switch (seatNo)
        {
            case 1:
                return "①";
            case 2:
                return "②";
            case 3:
                return "③";
            case 4:
                return "④";
            case 5:
                return "⑤";
            case 6:
                return "⑥";
            case 7:
                return "⑦";
            case 8:
                return "⑧";
            case 9:
                return "⑨";
            case 10:
                return "⑩";
            case 11:
                return "⑪";
            case 12:
                return "⑫";

        }
        return string.Empty;
    }
}
