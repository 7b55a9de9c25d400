/*
 * Panel that lists players as items built from a prefab under content. An image shows whether the
 * local player is among them, and battle status decides whether the sit button shows. Exit and
 * Hide close the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreePanel : MonoBehaviour,IBaseExit {

    public Transform content;

    public Image sitStatus;

    public GameObject sitBtn;

    public void UpdateTreePlayer(List<Player> players,bool treeHaveMe) {
        ClearTree();
        int count = players.Count;
        for (int i = 0; i < count; i++) {
            GameObject pre = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/treeItem");
            GameObject item = Instantiate(pre);
            item.transform.SetParent(content);
            item.transform.localScale = Vector3.one;
            UITreeItem uiItem = item.GetComponent<UITreeItem>();
            uiItem.SetTree(players[i]);
        }
        if (treeHaveMe) {
            sitStatus.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/sitDown");
        } else {
            sitStatus.overrideSprite = ResourcesUitls.GetInstance().LoadSprite("Images/Room/watchSetUp");
        }
    }

    public void HideSitButton(BattleStatus status) {
        // Shows the button only for HAVE_SITED; any other status hides it.
        if (status == BattleStatus.HAVE_SITED) {
            sitBtn.SetActive(true);
        } else {
            sitBtn.SetActive(false);
        }
    }

    private void ClearTree() {
        // Destroy takes effect only at the end of the frame, so the child count and indexes stay
        // valid while looping.
        int count = content.childCount;
        if (count > 0) {
            for (int i = 0; i < count; i++) {
                GameObject childGo = content.GetChild(i).gameObject;
                Destroy(childGo);
            }
        }
    }

    public void Hide() {
        // Clears the back-navigation record and the top panel's shown flag before hiding this
        // object.
        GameBackControl.ClearLastPanel();
        UIRoomOperateTopPanel.isShow = false;
        UIManager.Hide(this.gameObject);
    }
    public void Exit() {
        Hide();
    }
}
