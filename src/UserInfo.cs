/*
 * Serializable public-field user profile. Every value, counts included, is a string, so numeric
 * use needs parsing first.
 */
using System;

[Serializable]
public class UserInfo {
    public string accountId;
    public string choiceSkinId;
    public string charm;
    public string wealth;
    public string composite;//战绩
    public string escapeTimes;//背锅数
    public string iD;
    public string level;
    public string mvp;
    public string nickName;
    public string sex;
    public string victoryTimes;//胜利数
    public string totalTimes;//总场数
    public string reportTImes;//被举报数
}
