/*
 * Fills a player profile's ability tab from three HTTP lookups keyed by account id: a fans list
 * shown in fixed slots, a gift summary rebuilt as prefab items, and a paged gift detail list fed
 * into a list view. Each Get method starts a coroutine that downloads JSON, wraps it in a
 * BaseHttpResponse and hands it to a callback. On code 1 the callback routes the content to an
 * Updata method; on any other code it shows the message as a toast. AbilityUpdata(string) stores
 * the id in idCache, which OpenGiftInfoPanel and the fan click handler read later, so it must run
 * before them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAbilityPanel : MonoBehaviour
{
    /// <summary>
    /// Receives the adapter once, in CheckAdapter.
    /// </summary>
    public UIListView listview;

    /// <summary>
    /// Created the first time gift details are displayed and then reused, so later displays only
    /// swap its data.
    /// </summary>
    DataAdapter<UserGiftInfo> adapter;


    public Text charmNum, wealthNum, abilityNum, synthesizeNum;

    public Image[] fansUserHerd;
    public Text[] userFansName;
    public Text[] integral;

    public UIUserInfoPanel userInfoPanel;
    

    public Transform contentTransform;
    public GameObject giftInfoPanel;
    /// <summary>
    /// Next page to request in the gift detail chain; OpenGiftInfoPanel requests page 0 itself,
    /// which is why this starts at 1.
    /// </summary>
    int pageIndex = 1;

    /// <summary>
    /// Gift detail rows gathered across pages. The list is reset on each OpenGiftInfoPanel and
    /// handed to the adapter only when the last page arrives.
    /// </summary>
    List<UserGiftInfo> userGiftInfoCache = new List<UserGiftInfo>();
	
	
    /// <summary>
    /// Account id of the profile being shown, set by AbilityUpdata. It is also the prefix of the
    /// gift detail query strings.
    /// </summary>
    public string idCache;

    /// <summary>
    /// A null id leaves everything unchanged, idCache included. Both requests start before idCache
    /// is set, but their callbacks run in later frames.
    /// </summary>
    public void AbilityUpdata(string id)
    {
        if (id == null)
            return;
        GetFans(id);
        GetGift(id);
        idCache = id;
    }

    //------------------粉丝榜--------------------
    public void GetFans(string id)
    {
        StartCoroutine(GetUserFans(id, delegate (BaseHttpResponse<List<UserFans>> response)
        {
            // Code 1 is the success value; the failure path of GetUserFans passes -2, which lands
            // in the toast branch.
            if (response.code == 1)
            {
                UserFansUpdata(response.content);
            }
            else
            {
                UIAssistCanvasControl.ShowToast(response.message);
            }
        }));
    }

    //-------------------回馈------------
    public void GetGift(string id)
    {
        StartCoroutine(GetUserGift(id, delegate (BaseHttpResponse<List<UserGift>> response)
        {
            if (response.code == 1)
            {
                UserGiftUpdata(response.content);
            }
            else
            {
                UIAssistCanvasControl.ShowToast(response.message);
            }
        }));
    }

    public void GetGiftInfo(string id)
    {
        StartCoroutine(GetUserGiftInfo(id, delegate (BaseHttpResponse<List<UserGiftInfo>> response)
        {
            if (response.code == 1)
            {
                UserGiftInfoListUpdata(response.content);
            }
            else
            {
                UIAssistCanvasControl.ShowToast(response.message);
            }
        }));
    }

    /// <summary>
    /// Shows the detail panel and starts the page chain at page 0 with ten rows per page. Extra
    /// query parameters are appended to the id because GetUserGiftInfo places the id at the end of
    /// the URL. With no idCache, the panel opens without a request.
    /// </summary>
    public void OpenGiftInfoPanel()
    {
        giftInfoPanel.SetActive(true);
        pageIndex = 1;
        // A fresh list, so rows from an earlier opening are not mixed in.
        userGiftInfoCache = new List<UserGiftInfo>();
        if (idCache != null)
        {
            GetGiftInfo(idCache + string.Format("&pageIndex=0&pageSize=10"));
        }
    }
    /// <summary>
    /// Appends each page to the cache, and a page of exactly 10 rows triggers a request for the
    /// next one. Example: pages of 10, 10 and 4 rows request pages 0, 1 and 2, then show 24 rows.
    /// With exactly 20 rows in total, one more request returns 0 rows before the list is shown.
    /// </summary>
    public void UserGiftInfoListUpdata(List<UserGiftInfo> content)
    {
        int count = content.Count;
        for (int i = 0; i < count; i++)
        {
            userGiftInfoCache.Add(content[i]);
        }

        if (count == 10)
        {
            // The request uses pageIndex before the increment, so a full page 0 leads to a request
            // for page 1 and pageIndex becomes 2.
            GetGiftInfo(idCache + string.Format("&pageIndex={0}&pageSize=10", pageIndex));
            pageIndex++;
        }
        else
        {
            ReplaceUserGiftList(userGiftInfoCache);
        }
    }

    /// <summary>
    /// Ensures the adapter exists, then replaces the list view's contents with the gathered rows.
    /// </summary>
    void ReplaceUserGiftList(List<UserGiftInfo> userRecord)
    {
        CheckAdapter();
        adapter.Replace(userRecord);
    }

    /// <summary>
    /// Builds the adapter from the gift detail item prefab and binds it to listview on the first
    /// call; later calls do nothing.
    /// </summary>
    public void CheckAdapter()
    {
        if (adapter == null)
        {
            adapter = new DataAdapter<UserGiftInfo>(ResourcesConstant.MESSAGE_USER_GIFT_INFO_ITEM);
            listview.SetAdapter(adapter);
        }
    }

    /// <summary>
    /// Each call replaces the items under contentTransform with new ones.
    /// </summary>
    public void UserGiftUpdata(List<UserGift> content)
    {
        // Removes the previous items before new ones are added, so an empty list leaves the area
        // blank.
        for (int i = contentTransform.childCount - 1; i >= 0; i--)
        {
            Destroy(contentTransform.GetChild(i).gameObject);
        }
        if (content.Count == 0)
            return;
        int length = content.Count;
        for (int i = 0; i < length; i++)
        {
            string giftId = content[i]._id;
            string giftNum = content[i].totalNum;

            // Each gift gets its own prefab instance. The instance is parented to contentTransform
            // with its local scale reset to 1, and GiftInfoItem fills it from the gift id and
            // total.
            GameObject prefab = Instantiate<GameObject>(ResourcesUitls.GetInstance().LoadGameObject(ResourcesConstant.MESSAGE_USER_GIFT_ITEM));
            prefab.transform.SetParent(contentTransform);
            prefab.transform.localScale = Vector3.one;

            GiftInfoItem infoItem = prefab.GetComponent<GiftInfoItem>();
            infoItem.GiftInfoUpdata(giftId, giftNum);
        }
    }

    /// <summary>
    /// Fills fan slot i from entry i with the fan's head image from their chosen skin, nickname and
    /// score. The click button sits on the parent of each head image. Slots beyond the list's
    /// length keep their earlier contents.
    /// </summary>
    public void UserFansUpdata(List<UserFans> content)
    {
        int length = content.Count;
        for (int i = 0; i < length; i++)
        {
            string choiceSkinId = content[i].fromPlayer.choiceSkinId;
            UIManager.ChangeImage(fansUserHerd[i], ChoiseSkin.ChageSkinPath(choiceSkinId, SkinType.USER_HEAD));
            userFansName[i].text = content[i].fromPlayer.nickName;
            integral[i].text = content[i].integral;
            Button button = fansUserHerd[i].transform.parent.GetComponent<Button>();
            string id = content[i].fromPlayer.accountId;
            // The id is copied into a local so that each listener captures its own account id and
            // not the loop's last one. Old listeners are removed first so that a later update does
            // not stack click handlers.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate {
                OpenFansInfoClick(id);
            });
        }
    }

    /// <summary>
    /// Clicking the fan whose profile is already shown does nothing. Otherwise a new profile panel
    /// opens; if userInfoPanel was itself opened from a fan click, it is dismissed, leaving only
    /// the new one.
    /// </summary>
    void OpenFansInfoClick(string accountId)
    {
        if (accountId == idCache)
            return;

        OpenFansInfoPanel(accountId);
        if (userInfoPanel.isMyUserInfo)
        {
            userInfoPanel.Dismiss();
        }
    }

    /// <summary>
    /// Instantiates a profile panel under the object named Canvas, centres it and sizes it to the
    /// canvas. It then asks the panel to load the given id and sets isMyUserInfo to true, the flag
    /// OpenFansInfoClick checks.
    /// </summary>
    public void OpenFansInfoPanel(string id)
    {
        GameObject obj = ResourcesUitls.GetInstance().LoadGameObject(ResourcesConstant.MESSAGE_USERINFO_PANEL);
        GameObject prefab = Instantiate<GameObject>(obj);

        RectTransform prefabRect = prefab.GetComponent<RectTransform>();
        RectTransform canvasRect = GameObject.Find("Canvas").GetComponent<RectTransform>();

        prefabRect.SetParent(canvasRect);
        prefabRect.localPosition = Vector2.zero;
        prefabRect.localScale = Vector3.one;
        prefabRect.sizeDelta = canvasRect.sizeDelta;

        UIUserInfoPanel userInfo = prefabRect.GetComponent<UIUserInfoPanel>();
        userInfo.GetUserInfo(id);
        userInfo.isMyUserInfo = true;
    }

    //----------能力榜----------
    public void AbilityUpdata(UserInfo content)
    {
        // Null or empty values count as 0. Example: charm 12, an empty wealth and composite 30
        // display 12, 0 and 30, with 42 as the total.
        int charm = int.Parse(string.IsNullOrEmpty(content.charm) ? "0" : content.charm);
        int wealth = int.Parse(string.IsNullOrEmpty(content.wealth) ? "0" : content.wealth);
        int composite = int.Parse(string.IsNullOrEmpty(content.composite) ? "0" : content.composite);

        charmNum.text = charm.ToString();
        wealthNum.text = wealth.ToString();
        abilityNum.text = composite.ToString();

        synthesizeNum.text = (charm + wealth + composite).ToString();
    }

    /// <summary>
    /// Sends a GET with the id appended to the query string and yields until it finishes. On
    /// success the body is parsed with JsonUtility and passed on; on an error the callback receives
    /// code -2 and a fixed message. With a null callback, the result is dropped.
    /// </summary>
    IEnumerator GetUserFans(string id, Action<BaseHttpResponse<List<UserFans>>> callback)
    {

        string url = "http://www.playserver.example//player/fans?accountId=" + id;

        WWW www = new WWW(url);
        yield return www;

        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            BaseHttpResponse<List<UserFans>> response = JsonUtility.FromJson<BaseHttpResponse<List<UserFans>>>(www.text);
            if (callback != null)
            {
                callback(response);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(new BaseHttpResponse<List<UserFans>>(-2, "加载失败"));
            }
        }
    }

    /// <summary>
    /// Same flow as GetUserFans, for the gift summary.
    /// </summary>
    IEnumerator GetUserGift(string id, Action<BaseHttpResponse<List<UserGift>>> callback)
    {

        string url = "http://www.playserver.example//player/gift?accountId=" + id;

        WWW www = new WWW(url);
        yield return www;

        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            BaseHttpResponse<List<UserGift>> response = JsonUtility.FromJson<BaseHttpResponse<List<UserGift>>>(www.text);
            if (callback != null)
            {
                callback(response);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(new BaseHttpResponse<List<UserGift>>(-2, "加载失败"));
            }
        }
    }

    IEnumerator GetUserGiftInfo(string id, Action<BaseHttpResponse<List<UserGiftInfo>>> callback)
    {
        // The id here may already carry the page parameters appended by OpenGiftInfoPanel or
        // UserGiftInfoListUpdata.
        string url = "http://www.playserver.example//player/gift/detail?accountId=" + id;

        WWW www = new WWW(url);
        yield return www;

        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            BaseHttpResponse<List<UserGiftInfo>> response = JsonUtility.FromJson<BaseHttpResponse<List<UserGiftInfo>>>(www.text);
            if (callback != null)
            {
                callback(response);
            }
        }

        else
        {
            if (callback != null)
            {
                callback(new BaseHttpResponse<List<UserGiftInfo>>(-2, "加载失败"));
            }
        }
    }
}
