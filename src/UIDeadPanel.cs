/*
 * Shows the players who died in the last phase, then hides itself after a delay. Show first calls
 * SetDeadPlayer, which builds one head per dead seat and fills seatNoList. It then calls
 * ChangeTip, which reads seatNoList to pick the caption, so the two must run in that order.
 * deadList holds the caller's own list, so ClearList empties that list as well.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIDeadPanel : MonoBehaviour {
    public Text tip;
    public Image christmasDay;
    public Transform deadPlayerHeads;
    private List<Seat> deadList;

    private List<int> seatNoList;
    // 显示死亡玩家信息
    public void Show(List<Seat> list,int night,RoleStatus status)
    {
        SetDeadPlayer(list);     
        ChangeTip(list,night,status);
        // Auto-hide after 3 seconds. OKClick hides earlier but leaves this Invoke pending, so Hide
        // still runs later and clears the list, unless a new Show cancels it first.
        CancelInvoke("Hide");
        Invoke("Hide", 3);
    }

    /// <summary>
    /// Night 0 is a day result. Hunter shot and self-explosion are checked before the count, so
    /// they show their caption even for an empty list, and christmasDay keeps whatever visibility
    /// it had. Otherwise an empty list shows the peaceful-day picture and a non-empty one shows the
    /// exile caption. Any other night shows last night's deaths or the peaceful-night picture.
    /// </summary>
    private void ChangeTip(List<Seat> list,int night,RoleStatus status)
    {
        int count = list.Count;
        string noString = SeatNoToString(seatNoList);
        if(night == 0)
        {
            if(status == RoleStatus.TOGETHER_DIE)
            {
                tip.text = string.Format("被猎人枪杀的是:【<color=#FF0000FF>{0}</color>】", noString);
            }else if(status == RoleStatus.SUICIDE)
            {
                tip.text = string.Format("自爆的是:【<color=#FF0000FF>{0}</color>】", noString);
            }else if(count <= 0)
            {
                tip.text = "平安日";
                christmasDay.gameObject.SetActive(true);
            }else
            {
                christmasDay.gameObject.SetActive(false);
                tip.text = string.Format("被放逐的是:【<color=#FF0000FF>{0}</color>】", noString);
            }      
        }else
        {
            if(count <= 0) 
            {
                christmasDay.gameObject.SetActive(true);
                tip.text = "昨夜是平安夜";
            }else
            {
                christmasDay.gameObject.SetActive(false);
                tip.text = string.Format("昨夜死亡的是:【<color=#FF0000FF>{0}</color>】", noString);
            }
        }
    }

    /// <summary>
    /// Joins seat numbers with the 号 suffix and a full-width comma between them. For example, [3,
    /// 7] gives "3号，7号" and [5] gives "5号". An empty list gives an empty string, and null gives
    /// null.
    /// </summary>
    string SeatNoToString(List<int> seatList)
    {
        string strList = string.Empty;
        if (seatList != null)
        {
            int count = seatList.Count;
            for (int i = 0; i < count; i++)
            {
                strList += seatList[i];
                strList += (i == count - 1) ? "号" : "号，";
            }
            return strList;
        }
        return null;
    }

    void SetDeadPlayer(List<Seat> list)
    {
        int count = list.Count;
        // Destroy takes effect at the end of the frame, so childCount and the child indices stay
        // valid while the old heads are removed.
        for (int i = 0; i < deadPlayerHeads.childCount; i++)
        {
            Destroy(deadPlayerHeads.GetChild(i).gameObject);
        }
        seatNoList = new List<int>();
        for (int i = 0; i < count; i++)
        {
            GameObject _acObj = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/playerHeadItem");
            GameObject _obj = GameObject.Instantiate(_acObj);
            _obj.transform.SetParent(deadPlayerHeads);
            _obj.transform.localScale = Vector3.one;
            PlayerHeadItem _item = _obj.GetComponent<PlayerHeadItem>();
            _item.SetPlayerNo(list[i]);
            seatNoList.Add(list[i].No);
        }
        deadList = list;
    }

    void Hide()
    {
        ClearList();
        christmasDay.gameObject.SetActive(false);
        UIManager.Hide(gameObject);
    }

    void ClearList()
    {
        for (int i = 0; i < deadPlayerHeads.childCount; i++)
        {
            GameObject obj = deadPlayerHeads.GetChild(i).gameObject;
            Destroy(obj);
        }        
        deadList.Clear();
        if(seatNoList != null)
            seatNoList.Clear();
    }

    public void OKClick()
    {
        UIManager.Hide(gameObject);
    }

}
