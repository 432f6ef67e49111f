/*
 * Holds one date point row with girl, day and point numbers; values are stored as text and parsed
 * on each read, so reading a property before it is set throws, because int.Parse rejects the null
 * field.
 */
using UnityEngine;

public class DatePointData {

    private string mGirlNo;
    private string mDay;
    private string mDatePoint;

    // Constructors
    public DatePointData() {}

    // Properties
    public int girlNo {
        get {
            return int.Parse(mGirlNo);
        }
        set {
            mGirlNo = value.ToString();
        }
    }

    public int day {
        get {
            return int.Parse(mDay);
        }
        set {
            mDay = value.ToString();
        }
    }

    public int datePoint {
        get {
            return int.Parse(mDatePoint);
        }
        set {
            mDatePoint = value.ToString();
        }
    }
}
