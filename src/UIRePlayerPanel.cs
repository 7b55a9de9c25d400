/*
 * Fills the replay panel for one match record. RePlayUpdata paints the header from the record:
 * room number, end time, room type, the viewer's role and seat, and the result. It also lays out
 * and fills the seat grid. Meanwhile GetRecord fetches the match detail over HTTP; when it
 * arrives, its persons and logs are parsed from strings into BattlePersonInfo and BattleLog lists
 * and handed to replayPanel. CloseClick, also reached through Exit, clears the back-button target
 * and dismisses the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRePlayerPanel : MonoBehaviour,IBaseExit {
    public Text roomNo;
    public Text timeText;
    public Image roomTypeImg;
    public Image userInfoIcon;
    public Text seatNoText;
    public Text userNameText;
    public Image resultImg;
    public UIReplaySeatPanel uiReplaySeatPanel;
    public UIReplayPanel replayPanel;

    public void RePlayUpdata(UserRecord userRecord,string accountId)
    {
        // Starts the request only; the detail lands later through the coroutine, while the rest of
        // this method runs now.
        GetRecord(userRecord.id);
        // Must run before FirstLoadRoomData, which indexes the seat items this call creates.
        uiReplaySeatPanel.DicUpdata();
        // Pads to three digits, e.g. "7" becomes "007"; roomNo must be an integer string.
        roomNo.text = int.Parse(userRecord.roomNo).ToString("000");
        TimeUpdata(userRecord.endTime);
        RoomTypeUpdata(userRecord.roomType);
        GetUserRole(userRecord,accountId);
        uiReplaySeatPanel.FirstLoadRoomData(userRecord.personList,accountId);
        ResultTextUpdata(userRecord);
    }

    private void ResultTextUpdata(UserRecord userRecord)
    {
        string result = userRecord.result;
        string bg = "Images/Room/Battle/";
        // "1" selects GOOD_GUYS_WIN and any other value BAD_GUYS_WIN; the enum name is appended to
        // the image path.
        BattleResult battleResult = result == "1" ? BattleResult.GOOD_GUYS_WIN : BattleResult.BAD_GUYS_WIN;
        UIManager.ChangeImage(resultImg, bg + battleResult);
    }




    private void GetUserRole(UserRecord userRecord,string accountId)
    {
        int count = userRecord.personList.Count;
        // The loop does not stop at a match, so if several persons carry the account id, the last
        // one is shown.
        for (int i= 0;i< count;i++)
        {
            RecordPerson person = userRecord.personList[i];
            if (person.accountId==accountId)
            {
                UserNameUpdata(person.roleType,person.seatNo);
            }
        }
    }

    private void UserNameUpdata(string roleType,string seatNo)
    {
        // roleType is parsed and cast to RoleType; its description fills the name text, and its
        // enum name picks the identity image.
        RoleType type = (RoleType)int.Parse(roleType);
        userNameText.text = EnumUtils.GetDescription(type, true);
        seatNoText.text = seatNo;
        string bg = "Images/Room/Battle/identity_"  + type;
        UIManager.ChangeImage(userInfoIcon, bg);
    }



    private void RoomTypeUpdata(string roomType)
    {
        // The room type string follows a literal 0, e.g. "3" gives roomType_03.
        string bg = "Images/Room/Top/roomType_0" + roomType;
        UIManager.ChangeImage(roomTypeImg, bg);
    }


    public void CloseClick()
    {
        GameBackControl.ClearLastPanel();
        UIManager.Dismiss(gameObject);
    }

    private void TimeUpdata(string time)
    {
        long timelong = long.Parse(time);
        // endTime is a number string converted through TimeUtils; only hour and minute are shown.
        DateTime times = TimeUtils.GetTime(timelong);
        timeText.text = times.ToString("HH:mm");
    }

    #region 业务逻辑
    private void GetRecord(string id)
    {
        UIAssistCanvasControl.ShowLoading(LoadingStyle.LOADING);
        StartCoroutine(GetRePlayerRequest(id, response =>
        {
            UIAssistCanvasControl.HideLoading();

            // Only code 1 counts as success; any other code shows the response message as a toast.
            if (response.code == 1)
            {
                RePlayer(response.content);
            }
            else
            {
                UIAssistCanvasControl.ShowToast(response.message, ToastStyle.DEFAULT);
            }

        }));
    }

    private void RePlayer(RePlayer rePlayer)
    {
        List<BattlePersonInfo> BattlePersonInfoList=GetBattlePersonInfo(rePlayer);
        List<BattleLog> battleLogList =GetBattleLog(rePlayer);
        replayPanel.SetReplayMessage(BattlePersonInfoList, battleLogList);
    }

    private List<BattlePersonInfo> GetBattlePersonInfo(RePlayer rePlayer)
    {
        int count= rePlayer.personList.Count;
        List<BattlePersonInfo> BattlePersonInfoList = new List<BattlePersonInfo>();
        for (int i=0;i< count;i++)
        {
            PersonList personList = rePlayer.personList[i];
            // Seat, role and status arrive as strings and are parsed before the enum casts; a
            // non-numeric value throws.
            int seatNo = int.Parse(personList.seatNo);
            int roleType = int.Parse(personList.roleType);
            int status = int.Parse(personList.roleStatus);
            BattlePersonInfoList.Add(new BattlePersonInfo(seatNo, (RoleType)roleType, (RoleStatus)status));
        }
        return BattlePersonInfoList;
    }

    private List<BattleLog> GetBattleLog(RePlayer rePlayer)
    {
        int count = rePlayer.logs.Count;
        List<BattleLog> battleLogList = new List<BattleLog>();
        for (int i = 0; i < count; i++)
        {
            Logs logs = rePlayer.logs[i];
            int no = int.Parse(logs.no);
            int type = int.Parse(logs.type);
            long gameTime = long.Parse(logs.gameTime);
            string title = logs.title;
            // Each log's unit list is parsed entry by entry; an empty one yields an empty list,
            // not null.
            int unitCount = logs.unitList.Count;
            List<int> unitList = new List<int>();
            if (unitCount != 0)
            {
                for (int j = 0; j < unitCount; j++)
                {
                    unitList.Add(int.Parse(logs.unitList[j]));
                }
            }
            battleLogList.Add(new BattleLog(no,type, gameTime, title, unitList));
        }
        return battleLogList;
    }

    private IEnumerator GetRePlayerRequest(string id, Action<BaseHttpResponse<RePlayer>> callback)
    {
        string url = "http://www.game.example/player//book/detail?gameBookId=" + id;
        WWW www = new WWW(url);
        yield return www;
        // A network error skips parsing, and the callback gets a failure response with a fixed
        // message.
        if (www != null && www.isDone && string.IsNullOrEmpty(www.error))
        {
            BaseHttpResponse<RePlayer> response = JsonUtility.FromJson<BaseHttpResponse<RePlayer>>(www.text);
            if (callback != null)
            {
                callback(response);
            }
        }
        else if (callback != null)
        {
            callback(new BaseHttpResponse<RePlayer>((int)HttpType.FAILURE, "加载失败"));
        }
    }
    #endregion

    public void Exit()
    {
        CloseClick();
    }
}
