/*
 * Holds day, night and time counters. BattleTimeString turns day and night into an image resource
 * path and ignores time.
 */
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

    public string BattleTimeString {
		get{
            // Both counters at zero select the preparation image, and day 0 with any nonzero night
            // selects night_00.
            if (day == 0 && night == 0) {
                return "Images/Room/Top/dayNumPreparation";
            }
            else if (day == 0) {
                return "Images/Room/Top/night_00";
            }
            else {
                // The day takes two digits, e.g. day 12 by day gives ".../day_12".
                string timeStrPer = night == 0 ? "Images/Room/Top/day_" : "Images/Room/Top/night_";
                // Night only counts as zero or nonzero, so day 3 with night 1 or night 2 both give
                // ".../night_03".
                return timeStrPer + day.ToString("00");
            } 
        }
	}
}
