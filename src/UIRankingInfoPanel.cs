/*
 * Shows a charm, composite or wealth leaderboard. RankingInfoUpdata sorts the list by that score
 * and numbers the entries from 1. The first three go into the rankTopThree slots and the rest into
 * a list view through a DataAdapter built on first use. It then fills the bottom bar with the
 * viewer's rank, head, sex icon, name and score. Clicking a top-three slot or a list row opens a
 * user info panel for that account under the scene's Canvas.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIRankingInfoPanel : MonoBehaviour
{
    public RankTopThree[] rankTopThree;
    public UIListView listView;
    public Text myNoText;
    public Image myUserHeadImg;
    public Image mySexImg;
    public Text myNickNameText;
    public Text myNumText;

    /// <summary>
    /// Holds places four and onward. It is cleared and refilled on each update.
    /// </summary>
    private List<Ranking> viewRankingList = new List<Ranking>();
    private DataAdapter<Ranking> adapter;
    public RankingType rankingType;
    /// <summary>
    /// Holds the viewer's 1-based place from the last sort, or 0 if the viewer is not in the list.
    /// </summary>
    private long myRankNo;
    /// <summary>
    /// 更新榜单信息
    /// </summary>
    public void RankingInfoUpdata(List<Ranking> rankingList, long rank, Ranking myRanking, RankingType type)
    {
        // This is set first because RankingSort and GetNum both read it.
        rankingType = type;
        ChangeRankingInfo(rankingList, myRanking.AccountId);
        // This depends on myRankNo, which ChangeRankingInfo sets, so it must come after that call.
        ChangeMyNo(myRankNo, rankingList.Count);
        ChangeMyInfo(myRanking);
        ReplaceRankList(viewRankingList);
    }

    private void ReplaceRankList(List<Ranking> rankingList)
    {
        CheckAdapter();
        adapter.Replace(rankingList);
    }

    private void CheckAdapter()
    {
        if (adapter == null)
        {
            // The adapter is built once, on the first update, with the row prefab and the click
            // listener.
            adapter = new DataAdapter<Ranking>("Prefab/UI/rankingItem");
            adapter.SetItemClickListener(OnRankInfoClick);
            listView.SetAdapter(adapter);
        }
    }

    public void OnRankInfoClick(int index, object o)
    {
        var model = o as Ranking;
        if (model != null)
        {
            OpenRankingUserInfoClick(model.AccountId);
        }
    }

    /// <summary>
    /// 数据改变
    /// </summary>
    private void ChangeRankingInfo(List<Ranking> rankingList,string myAccountId)
    {
        List<Ranking> tempList = RankingSort(rankingList);
        int tempListCount = tempList.Count;
        viewRankingList.Clear();
        myRankNo = 0;
        for (int i = 0; i < tempListCount; i++)
        {
            tempList[i].RankingType = rankingType;

            if (tempList[i].AccountId == myAccountId)
            {
                // For example, if the viewer's entry sorts to index 4, their place is 5.
                myRankNo = i+1;
            }
            // The 1-based place is written onto the ranking objects themselves.
            tempList[i].No = i + 1;
            // The first three go to rankTopThree rather than the list view, so rankTopThree needs
            // at least three entries; a list with fewer than three hides the unused slots below.
            if (i < 3)
            {
                rankTopThree[i].gameObject.SetActive(true);
                rankTopThree[i].UpdateInfo(tempList[i], GetNum(tempList[i]));
                // 改变每一个前三名的点击事件
                Button btn = rankTopThree[i].GetComponent<Button>();
                // Copying the id into a local gives each listener its own account id. A lambda
                // that read tempList[i] would capture the shared loop variable instead.
                string id = tempList[i].AccountId;
                // Removing old listeners stops handlers from piling up on the same button across
                // updates.
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    OpenRankingUserInfoClick(id);
                });
            }
            else
            {
                viewRankingList.Add(tempList[i]);
            }
        }
        // For example, with two entries and three slots, only slot 2 is hidden here.
        for (int i = tempListCount; i < rankTopThree.Length; i++)
        {
            rankTopThree[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 打开排行榜个人界面
    /// </summary>
    private void OpenRankingUserInfoClick(string id)
    {
        var tempRankingObj = ResourcesUitls.GetInstance().LoadGameObject("Prefab/UI/UserInfoPanel");
        GameObject tempRkObj = Instantiate(tempRankingObj);
        RectTransform rkRect = tempRkObj.GetComponent<RectTransform>();
        // The canvas is found by its name. Copying its sizeDelta makes the panel fill the canvas.
        RectTransform canvasRect = GameObject.Find("Canvas").GetComponent<RectTransform>();
        rkRect.SetParent(canvasRect);
        rkRect.localPosition = Vector2.zero;
        rkRect.localScale = Vector3.one;
        rkRect.sizeDelta = canvasRect.sizeDelta;
        UIUserInfoPanel userInfoPanel = rkRect.GetComponent<UIUserInfoPanel>();
        userInfoPanel.GetUserInfo(id);
        userInfoPanel.isMyUserInfo = true;
    }
    
    /// <summary>
    /// 排序
    /// </summary>
    private List<Ranking> RankingSort(List<Ranking> rankingList)
    {
        if (rankingType == RankingType.CHARM)
        {
            // OrderByDescending is stable, so tied scores keep the order the server sent. Any
            // other ranking type leaves the list as it came.
            rankingList = rankingList.OrderByDescending(o => o.Charm).ToList();
        }
        else if (rankingType == RankingType.COMPOSITE)
        {
            rankingList = rankingList.OrderByDescending(o => o.Composite).ToList();
        }
        else if (rankingType == RankingType.WEALTH)
        {
            rankingList = rankingList.OrderByDescending(o => o.Wealth).ToList();
        }
        return rankingList;
    }

    /// <summary>
    /// 改变底部个人信息
    /// </summary>
    private void ChangeMyInfo(Ranking myRanking)
    {
        string headImgPath = ChoiseSkin.ChageSkinPath(myRanking.ChoiseSkinId, SkinType.USER_HEAD);
        UIManager.ChangeImage(myUserHeadImg, headImgPath);
       
        SexType sexType = (SexType)myRanking.Sex;
        ChangeSexImg(sexType);

        myNickNameText.text = myRanking.NickName;
        myNumText.text = GetNum(myRanking);
    }

    /// <summary>
    /// 改变排名数量
    /// </summary>
    private string GetNum(Ranking ranking)
    {
        // Any other ranking type shows "0".
        string num = "0";
        if (rankingType == RankingType.CHARM)
        {
            num = ranking.Charm.ToString();
        }
        else if (rankingType == RankingType.COMPOSITE)
        {
            num = ranking.Composite.ToString();
        }
        else if (rankingType == RankingType.WEALTH)
        {
            num = ranking.Wealth.ToString();
        }
        return num;
    }

    /// <summary>
    /// 改变性别
    /// </summary>
    private void ChangeSexImg(SexType sexType)
    {
        // The icon path is Images/Menu/ followed by the enum name in lower case.
        string imgPath = "Images/Menu/" + sexType.ToString().ToLower();
        UIManager.ChangeImage(mySexImg, imgPath);
    }

    /// <summary>
    /// 改变底部排名数字
    /// </summary>
    private void ChangeMyNo(long rank, int maxCount)
    {
        // Rank 0 means the viewer was not found. Because myRankNo never exceeds the list count,
        // only 0 reaches the fallback. For example, rank 5 of 20 shows "5".
        if (rank <=maxCount && rank!=0)
        {
            myNoText.text = rank.ToString();
        }
        else
        {
            myNoText.text = "榜外";
        }
        
    }
}
