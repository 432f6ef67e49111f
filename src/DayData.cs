/*
 * Holds one day row; day_no and event_no are stored as text and parsed to int on each read,
 * throwing if never set, while day stays a plain string.
 */
using UnityEngine;

public class DayData {
	
    private string mDay_no;
    private string mDay;
    private string mEvent_no;

    // Constructors
    public DayData() {}

	// Properties
    public int day_no {
        get {
            return int.Parse(mDay_no);
        }
        set {
            mDay_no = value.ToString();
        }
    }

    public string day {
        get {
            return mDay;
        }
        set {
            mDay = value.ToString();
        }
    }

    public int event_no {
        get {
            return int.Parse(mEvent_no);
        }
        set {
            mEvent_no = value.ToString();
        }
    }
}
