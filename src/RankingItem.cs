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
        Ranking ranking = o as Ranking;
        SetRanking(ranking);
    }
    /// <summary>
    /// 更新排行榜条目
    /// </summary>
    /// <param name="rankingList">排行数据</param>
    private void SetRanking(Ranking rankingList)
    {
        noText.text = rankingList.No.ToString();
        string path = ChoiseSkin.ChageSkinPath(rankingList.ChoiseSkinId, SkinType.USER_HEAD);
        UIManager.ChangeImage(userHeadImg, path);
        // Sex is cast to SexType, and its lowercase name picks the icon path.
        SexType sexType = (SexType)rankingList.Sex;
        ChangeSexImg(sexType);
        nickName.text = rankingList.NickName;
        numText.text = GetNum(rankingList).ToString();
    }

    private void ChangeSexImg(SexType sexType)
    {
        string path = "Images/Menu/" + sexType.ToString().ToLower();
        UIManager.ChangeImage(sexImg, path);
    }

    /// <summary>
    /// Returns the stat for this board type; any other type shows 0.
    /// </summary>
    private long GetNum(Ranking rankingList)
    {
        long num = 0;
        if (rankingList.RankingType == RankingType.CHARM)
        {
            num = rankingList.Charm;
        }
        else if (rankingList.RankingType == RankingType.COMPOSITE)
        {
            num = rankingList.Composite;
        }
        else if (rankingList.RankingType == RankingType.WEALTH)
        {
            num = rankingList.Wealth;
        }
        return num;
    }
}
