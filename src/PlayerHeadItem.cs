/*
 * Fills a seat's head icon with its number and the head skin its current player chose. ChoiseSkin
 * turns the skin id into a sprite path.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHeadItem : MonoBehaviour
{
    public Image playerHead;
    public Text playerNo;
    public void SetPlayerNo(Seat seat)
    {
        // A seat number of zero or less shows as blank. The seat must have a current player.
        playerNo.text = seat.No <= 0 ? string.Empty : seat.No.ToString();
        Player player = seat.CurrentPlayer;
        string choiceSkinId = player.ChoiceSkinId;
        string skinPath = ChoiseSkin.ChageSkinPath(choiceSkinId, SkinType.USER_HEAD);
        playerHead.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(skinPath);
    }
}
