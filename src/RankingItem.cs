/*
 * Shows one row of a ranking list: the position, head image, sex icon, nickname and the score that
 * matches the entry's RankingType.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingItem : UIListViewItem
{
    public Text noText;
    public Image userHeadImg;
    public Image sexImg;
    public Text nickName;
    public Text numText;

    public override bool NeedClickEvent()
    {
        return true;
    }

    public override void SetData(object o)
    {
        // The object must be a Ranking. Anything else becomes null, and SetRanking then fails on
        // its first field access.
        Ranking ranking = o as Ranking;
        SetRanking(ranking);
    }
    /// <summary>
    /// 更新排行榜条目
    /// </summary>
    /// <param name="ranking">排行数据</param>
    private void SetRanking(Ranking ranking)
    {
        noText.text = ranking.No.ToString();
        string path = ChoiseSkin.ChageSkinPath(ranking.ChoiseSkinId, SkinType.USER_HEAD);
        UIManager.ChangeImage(userHeadImg, path);
        SexType sexType = (SexType)ranking.Sex;
        ChangeSexImg(sexType);
        nickName.text = ranking.NickName;
        numText.text = GetNum(ranking).ToString();
    }

    private void ChangeSexImg(SexType sexType)
    {
        // The lowercased enum name picks the icon, so SexType.MALE gives "Images/Menu/male".
        string path = "Images/Menu/" + sexType.ToString().ToLower();
        UIManager.ChangeImage(sexImg, path);
    }

    private long GetNum(Ranking ranking)
    {
        long num = 0;
        if (ranking.RankingType == RankingType.CHARM)
        {
            num = ranking.Charm;
        }
        else if (ranking.RankingType == RankingType.COMPOSITE)
        {
            num = ranking.Composite;
        }
        else if (ranking.RankingType == RankingType.WEALTH)
        {
            num = ranking.Wealth;
        }
        // Any RankingType other than the three checked yields 0.
        return num;
    }
}
