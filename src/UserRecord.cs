/*
 * Serializable game records: each UserRecord holds a list of RecordPerson entries, and each entry
 * carries a participant's ids, result, role and seat, all as strings.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// 个人战绩Btoa
/// </summary>
[Serializable]
public class UserRecord {

    public string endTime;
    public string id;
    public List<RecordPerson> personList;
    public string result;
    public string roomType;
    public string roomNo;
    public string accountId;
}

[Serializable]
public class RecordPerson {
    public string accountId;
    public string choiceSkinId;
    public string nickName;
    public string result;
    public string roleStatus;
    public string roleType;
    public string seatNo;
}
