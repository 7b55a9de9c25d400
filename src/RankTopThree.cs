/*
 * Fills one top-three ranking slot with the player's head image from the chosen skin, the nickname
 * and a score text that the caller formats.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankTopThree : MonoBehaviour
{
    public Image userheadImg;
    public Text nickNameText;
    public Text numText;

    public void UpdateInfo(Ranking ranking, string num)
    {
        string chioseSkinId = ranking.ChoiseSkinId;
        string path = ChoiseSkin.ChageSkinPath(chioseSkinId, SkinType.USER_HEAD);
        UIManager.ChangeImage(userheadImg, path);    
        nickNameText.text = ranking.NickName;
        numText.text = num;
    }
}
