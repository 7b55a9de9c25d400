using UnityEngine;

public class BattleTime {

    /// <summary>
    /// Values of Night.
    /// </summary>
    public const int DAY = 0;
    public const int NIGHT = 1;

    private int day;
    private int night;
    private int time;

    public BattleTime() { }

    public int Day {
        get { return day; }
        set { day = value; }
    }
    public int Night {
        get { return night; }
        set { night = value; }
    }

    public int Time {
        get { return time; }
        set { time = value; }
    }

    /// <summary>
    /// Day 0 with night 0 is the preparation phase; otherwise the day number is appended, e.g. day
    /// 2 at night gives ".../night_02".
    /// </summary>
    public string BattleTimeString {
		get{
            if (day == 0 && night == 0) {
                return "Images/Room/Top/dayNumPreparation";
            }
            else if (day == 0) {
                return "Images/Room/Top/night_00";
            }
            else {
                // A single digit is appended after "_0", so a day of 10 or more yields a path with
                // an extra digit.
                string timeStrPer = night == 0 ? "Images/Room/Top/day_0" : "Images/Room/Top/night_0";
                return timeStrPer + day;
            } 
        }
	}
}
