/*
 * Shows one match record as a list item. SetData keeps the record and fills the head image, result
 * text, room type and end time from it. The role and result come from the person whose accountId
 * equals the record's accountId, which the performance panel sets on every record it loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRecordItem : UIListViewItem
{
    public Image userHead;
    public Text resultText;
    public Text roomTypeText;
    public Text dayAndTimeText;
    public UserRecord userRecord;
    public override void SetData(object data)
    {
        userRecord = (UserRecord)data;
        UserRecordUpdate(userRecord);
    }

    public override bool NeedClickEvent()
    {
        return true;
    }

    private void UserRecordUpdate(UserRecord userRecord)
    {
        RoleType roleType;
        string result;
        GetUserRoleType(userRecord,out result, out  roleType);
        UserHead(roleType);
        Result(result);
        RecordRoomType(userRecord.roomType);
        DayAndTime(userRecord.endTime);
    }

    public void GetUserRoleType(UserRecord userRecord, out string result, out RoleType roleType)
    {
        // Defaults when no person matches: CIVILIAN and result "0", which then shows as a loss.
        roleType = RoleType.CIVILIAN;
        result = "0";
        List<RecordPerson> personList = userRecord.personList;
        int count = personList.Count;
        string accountId = userRecord.accountId;
        for (int i= 0;i<count;i++)
        {
            // The first matching person wins, and the method returns at once.
            if (accountId == personList[i].accountId)
            {
                int intRoleTyps = int.Parse(personList[i].roleType);
                roleType = (RoleType)intRoleTyps;
                result = personList[i].result;
                return;
            }
        }
    }

    private void UserHead(RoleType roleType)
    {
        string bg = "Images/PlayerInfo/userhead_";
        // The role's enum name, in lower case, completes the image path.
        string path = bg + roleType.ToString().ToLower();
        UIManager.ChangeImage(userHead, path);
    }

    private void Result(string result)
    {
        // "1" and "0" set the win and loss texts; any other value leaves whatever text was there
        // before.
        if (result == "1")
        {
            resultText.text = "<color=#C6DD4CFF>胜利</color>";
        }
        else if (result == "0")
        {
            resultText.text = "<color=#D95831FF>失败</color>";
        }
    }

    private void RecordRoomType(string recordRoomType)
    {
        int roomTypeInt = int.Parse(recordRoomType);
        roomTypeText.text = EnumUtils.GetDescription((RoomType)roomTypeInt, true);
    }

    private void DayAndTime(string time)
    {
        long timelong = long.Parse(time);
        DateTime times = TimeUtils.GetTime(timelong);
        // Shows month, day, hour and minute of the end time.
        dayAndTimeText.text = times.ToString("MM-dd HH:mm");
    }
}
