/*
 * Shows the speaking order as a row of seat heads. SetOrderPanel replaces the heads with one per
 * seat and keeps the caller's list. When the battle status becomes ING, the panel hides and
 * empties that list. ShowPanel and CloseClick register and clear the panel as the back-key panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMicOrder : MonoBehaviour,IBaseExit {
    public Transform micOrderHeads;
    private List<Seat> micList;                 // 麦上列表

    public void ShowPanel()
    {
        GameBackControl.setCurrentPanelInteface(this);
        UIManager.Show(this.gameObject);
    }

    public void SetOrderPanel(List<Seat> list)
    {
        micList = new List<Seat>();
        int count = list.Count;
        // Destroy is deferred to the end of the frame, so this loop can index the children while
        // removing them.
        for (int i = 0; i < micOrderHeads.childCount; i++)
        {
            Destroy(micOrderHeads.GetChild(i).gameObject);
        }
        for (int i = 0; i < count; i++)
        {
            GameObject obj = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/playerHeadItem");
            GameObject childObj = GameObject.Instantiate(obj);
            childObj.transform.SetParent(micOrderHeads);
            PlayerHeadItem item = childObj.GetComponent<PlayerHeadItem>();
            item.SetPlayerNo(list[i]);
        }
        micList = list;
    }

    public void ChangeUIByGameStatus(BattleStatus status)
    {
        if(status == BattleStatus.ING)
        {
            UIManager.Hide(gameObject);
            if(micList != null)
                micList.Clear();
        }
    }

    public void CloseClick()
    {
        UIManager.Hide(this.gameObject);
        GameBackControl.ClearLastPanel();
    }

    public void Exit()
    {
        CloseClick();
    }
}
