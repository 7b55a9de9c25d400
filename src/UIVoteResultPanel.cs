/*
 * Rebuilds the vote result display from a map of each voted seat to its voters. Old rows and
 * abstainer heads are destroyed first. Each entry with a nonzero seat number then becomes a
 * UIVoteItem row under content, while the entry keyed by seat number 0 lists abstainers as plain
 * heads in giveUpGroup. Rows follow the dictionary's enumeration order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIVoteResultPanel : MonoBehaviour
{
    public Transform content;
    public Transform giveUpGroup;
    private GameObject headItemGo;

    public void SetVoteItem(Dictionary<Seat, List<Seat>> voteList)
    {
        for (int i = 0; i < content.childCount; i++)
        {
            Destroy(content.GetChild(i).gameObject);
        }
        for (int i = 0; i < giveUpGroup.childCount; i++)
        {
            Destroy(giveUpGroup.GetChild(i).gameObject);
        }
        foreach (KeyValuePair<Seat, List<Seat>> keyValue in voteList)
        {
            // Seat number 0 keys the entry for players who gave up their vote.
            if (keyValue.Key.No != 0)
            {
                // The row prefab is fetched for every entry, while the head prefab below is cached
                // in headItemGo after its first load.
                GameObject voteItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/voteItem");
                GameObject go = Instantiate(voteItem);
                UIVoteItem itemUI = go.GetComponent<UIVoteItem>();
                // The row lays itself out before it is parented under content, and its scale is
                // then reset to 1.
                itemUI.UpdateGridItem(keyValue.Value, keyValue.Key);
                go.transform.SetParent(content);
                go.transform.localScale = Vector3.one;
            }
            else
            {
                List<Seat> voteGiveUpList = keyValue.Value;
                int voteGiveUpCount = voteGiveUpList.Count;
                for (int i = 0; i < voteGiveUpCount; i++)
                {
                    if (headItemGo == null)
                    {
                        headItemGo = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/playerHeadItem");
                    }
                    GameObject headGo = Instantiate(headItemGo);
                    PlayerHeadItem itemUI = headGo.GetComponent<PlayerHeadItem>();
                    itemUI.SetPlayerNo(voteGiveUpList[i]);
                    headGo.transform.SetParent(giveUpGroup);
                    headGo.transform.localScale = Vector3.one;
                }
            }
        }
    }

    public void CloseClick()
    {
        UIManager.Hide(gameObject);
    }
}
