/*
 * Fills one player row: the head image comes from the player's chosen skin, then the nickname
 * text, then a sex icon loaded from Images/Menu/ plus the lowercased Sex value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITreeItem : MonoBehaviour {

    public Image head;

    public Text playerNickName;

    public Image playerSex;

    public void SetTree(Player player) {
        string skinId = player.ChoiceSkinId;
        string headPath = ChoiseSkin.ChageSkinPath(skinId, SkinType.USER_HEAD);
        head.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(headPath);
        playerNickName.text = player.NickName;
        string sexPath = "Images/Menu/" + player.Sex.ToString().ToLower();
        playerSex.overrideSprite = ResourcesUitls.GetInstance().LoadSprite(sexPath);

    }


}
