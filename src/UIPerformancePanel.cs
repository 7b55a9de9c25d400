/*
 * Shows a player's match statistics and paged match history. PerformanceUpdata fills the counters
 * from a UserInfo. Start, when idCache is set, begins a chain of HTTP requests for record pages of
 * 10, where each full page triggers the next, and the list view is filled only once a shorter page
 * arrives. Clicking a record opens a replay panel inside userInfoPanel and registers it with
 * GameBackControl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPerformancePanel : MonoBehaviour {
    public UIListView listview;
    public Text winrateText;
    public Text mvpText;
    public Text runAwayText;
    public Text reportText;
    public Text recordText;
    public RectTransform userInfoPanel;
    private DataAdapter<UserRecord> adapter;
    /// <summary>
    /// Account id of the shown player. It also begins the query string, so page parameters are
    /// appended to it, and it is copied into every record's accountId.
    /// </summary>
    public string idCache;
    /// <summary>
    /// Next page to request; Start asks for page 0 itself.
    /// </summary>
    private int pageIndex = 1;
    /// <summary>
    /// Records from all pages received so far, in arrival order, handed to the adapter in one
    /// Replace at the end.
    /// </summary>
    private List<UserRecord> userRecordCache=new List<UserRecord>();
    // Use this for initialization
    void Start () {
        if (idCache == null)
        {
            return;
        }
        GetRecord(idCache + "&pageIndex=0&pageSize=10");
    }

  
    /// <summary>
    /// 获取战绩记录
    /// </summary>
    private void GetRecord(string id)
    {
        // The loading overlay is shown for each page request and hidden in the callback whatever
        // its outcome.
        UIAssistCanvasControl.ShowLoading(LoadingStyle.LOADING);
        StartCoroutine(GetUserRequest(id, response =>
        {
            UIAssistCanvasControl.HideLoading();

            if (response.code == 1)
            { 
                UserRecordUpdate(response.content);              
            }
            else
            {
                 UIAssistCanvasControl.ShowToast(response.message, ToastStyle.DEFAULT);
            }

        }));
    }

    public void PerformanceUpdata(UserInfo content)
    {
        reportText.text = content.reportTImes == null ? "0" : content.reportTImes;
        mvpText.text = content.mvp == null ? "0" : content.mvp;
        runAwayText.text = GetRateText(content.totalTimes, content.escapeTimes);
        winrateText.text = GetRateText(content.totalTimes, content.victoryTimes);
        GetRecordResult(content.totalTimes, content.victoryTimes);
    }

    private void CheckAdapter()
    {
        // The adapter is created on first use only, so the item prefab and click listener are set
        // once.
        if (adapter == null)
        {
            adapter = new DataAdapter<UserRecord>("Prefab/UI/RecordItem");
            adapter.SetItemClickListener(OnRecordItemClick);
            listview.SetAdapter(adapter);
        }
    }

    private void OnRecordItemClick(int index, object o)
    {
        UserRecord record = o as UserRecord;
        if (record != null)
        {
            OpenUserInfo(record);
        }
    }
    /// <summary>
    /// 打开个人信息面板
    /// </summary>
    public void OpenUserInfo(UserRecord record)
    {
        GameObject userInfoPanelObj = ResourcesUitls.GetInstance().LoadGameObject("Prefab/UI/UIReplayPanel");

        GameObject userInfoPanelNew = Instantiate(userInfoPanelObj);
        RectTransform userInfoRect = userInfoPanelNew.GetComponent<RectTransform>();
        userInfoRect.SetParent(userInfoPanel);
        userInfoRect.localPosition = Vector2.zero;
        userInfoRect.localScale = Vector3.one;
        userInfoRect.sizeDelta = userInfoPanel.sizeDelta;
        UIRePlayerPanel panel = userInfoRect.GetComponent<UIRePlayerPanel>();
        panel.RePlayUpdata(record,idCache);
        GameBackControl.setCurrentPanelInteface(panel);
    }

    /// <summary>
    /// 进箱整形的数据
    /// </summary>
    private String GetRateText(string denominator, string numerator)
    {
        // Missing or zero counts give "0"; otherwise the ratio is formatted as a whole percent,
        // e.g. 7 of 20 gives 0.35 and "35%".
        if (denominator == null || denominator == "0" || numerator == null || numerator == "0")
        {
            return "0";
        }

        float denominatorValue=float.Parse(denominator);
        float numeratorValue=float.Parse(numerator);
        return string.Format("{0:0%}", numeratorValue/ denominatorValue);
    }


    private void ReplaceUserRecordList(List<UserRecord> userRecord)
    {
        CheckAdapter();
        adapter.Replace(userRecord);
    }

    private void UserRecordUpdate(List<UserRecord> content)
    {
        int recordCount = content.Count;
        for (int i = 0; i < recordCount; i++)
        {
            content[i].accountId = idCache;
            userRecordCache.Add(content[i]);
        }

        // A full page of 10 means more may follow. With 23 records, pages 0, 1 and 2 return 10, 10
        // and 3, and the list is filled with all 23 after the third. A total of exactly 20 needs
        // an extra empty page to finish.
        if (recordCount == 10)
        {
            GetRecord(idCache + string.Format("&pageIndex={0}&pageSize=10", pageIndex));
            // The request string is already built, so raising pageIndex here readies the number
            // for the next reply.
            pageIndex++;
        }
        else
        {
            ReplaceUserRecordList(userRecordCache);
        }
    }



    private void GetRecordResult(string totalTimes,string victoryTimes)
    {
        if (totalTimes==null ||victoryTimes==null)
        {
            return;
        }
        // Defeats are total minus victories, e.g. 20 and 7 give 13. Both counts must be integer
        // strings.
        int defeatTimes = int.Parse(totalTimes) - int.Parse(victoryTimes);
        recordText.text = string.Format("胜 {0}负 {1}", victoryTimes, defeatTimes);
    }

    #region 业务逻辑
    private  IEnumerator GetUserRequest(string id, Action<BaseHttpResponse<List<UserRecord>>> callback)
    {
        string url = "http://www.game.example/player/book?accountId=" + id;
        WWW www = new WWW(url);
        yield return www;
        // A network error skips parsing, and the callback gets a failure response with a fixed
        // message instead.
        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            BaseHttpResponse<List<UserRecord>> response = JsonUtility.FromJson<BaseHttpResponse<List<UserRecord>>>(www.text);
            if (callback != null) {
                callback(response);
            }
        }
        else if (callback != null)
        {
            callback(new BaseHttpResponse<List<UserRecord>>((int)HttpType.FAILURE, "加载失败"));
        }
    }
    #endregion

}
