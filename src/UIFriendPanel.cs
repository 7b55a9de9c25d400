/*
 * Opens the new-friend panel through UIManager when the add-friend button is clicked.
 */
using UnityEngine;

public class UIFriendPanel : MonoBehaviour {

    public UINewFriendPanel newFriendPanel;
    public UIChatPanel chatPanel;

    public void AddFriendClick()
    {
        UIManager.Show(newFriendPanel);
    }
}
