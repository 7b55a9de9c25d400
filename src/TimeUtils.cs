/*
 * Converts a millisecond count since the Unix epoch into a DateTime in local time.
 */
using UnityEngine;
using System;

public class TimeUtils{

    //转换为DateTime时间
    public static DateTime GetTime(long timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        return dtStart.AddMilliseconds(timeStamp);
    }

   

}
