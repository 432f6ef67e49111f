/*
 * Holds one girl's saved state (girlNo, buyLook, lookChange) as text that is parsed to int on
 * read; DataPaser creates six of these with zeros and rewrites them on each setGirlData.
 */
using UnityEngine;

public class GirlData {
    private string mGirlNo;
    private string mBuyLook;
    private string mLookChange;

    // Constructors
    public GirlData() {}

    // Properties
    public int girlNo {
        get {
            return int.Parse(mGirlNo);
        }
        set {
            mGirlNo = value.ToString();
        }
    }

    public int buyLook {
        get {
            return int.Parse(mBuyLook);
        }
        set {
            mBuyLook = value.ToString();
        }
    }

    public int lookChange {
        get {
            return int.Parse(mLookChange);
        }
        set {
            mLookChange = value.ToString();
        }
    }
}
