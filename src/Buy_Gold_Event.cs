/*
 * Drives the gold shop popup. On enable it may clear the stored video-ad count, then shows the
 * free-offer group. Clicks either start an in-app purchase for one of three products or open one
 * of two offerwalls.
 */
using UnityEngine;
using System;

public class Buy_Gold_Event : EventManager {
    public GameObject freeGroup;
    public GameObject freeText;

    public Buy_Gold_Event() {
    }

    private void OnEnable() {
        removeUnityAdKey ();

        freeGroup.SetActive (true);
        freeText.SetActive (true);
    }

    public override void OnClick(GameObject gui) {
        // The pack is identified by the button's parent object: item1 to item3 map to product list
        // indices 0 to 2. Any other parent name buys nothing.
        if(gui.name.Equals("buy_btn")) {//각각의 골드 구매
            string itemNo = gui.transform.parent.name;
            if("item1".Equals(itemNo)) {
                buyCash(0);
            }
            else if("item2".Equals(itemNo)) {
                buyCash(1);
            }
            else if("item3".Equals(itemNo)) {
                buyCash(2);
            }
        }
        else if(gui.name.Equals("free1")) {//광고 1
            Day7OfferwallAds.Instance.ShowOfferwall1();
        }
        else if(gui.name.Equals("free2")) {//광고 2
            Day7OfferwallAds.Instance.ShowOfferwall2();
        }

        // Set after every click routed here, whether or not a button matched.
        HomeSceneManager.clickItem = true;
    }

    private void goUnityAd(bool bOK, object caller) {
        if(bOK) {
            Day7SDK.Singleton<Day7VideoAdManager>.Instance.ShowVideoAd();
        }
    }

    private void buyCash(int cashItem) {
        Day7SDK.Singleton<Day7InappManager>.Instance.InappPurchase (Day7SDK.Singleton<Day7InappManager>.Instance.ProductList [cashItem].product_id);
    }

    private bool checkUnityAdCount() {
        int unityAdCount = Prefs.getPrefsInt (Prefs.UNITY_AD_COUNT);

        if(unityAdCount < 10) {
            return true;
        }
        else {
            return false;
        }
    }

    private void removeUnityAdKey() {
        // Only acts once the count has reached 10. Example: a stored time of 10:00 and a server
        // time of 10:05 give a span of -300 seconds, so the count key is deleted and counting
        // starts again; a stored time still ahead of the server time keeps the count.
        int unityAdCount = Prefs.getPrefsInt (Prefs.UNITY_AD_COUNT);
        if(unityAdCount >= 10) {
            string prefsTime = Prefs.getPrefsString (Prefs.UNITY_AD_TIME);
            DateTime serverTime = DateTime.Parse (Main.serverTime);
            DateTime date = DateTime.Parse (prefsTime);

            TimeSpan timeSpan = date - serverTime;

            double getSecTime = timeSpan.TotalSeconds;

            if(getSecTime < 0) {
                PlayerPrefs.DeleteKey (Prefs.UNITY_AD_COUNT);
            }
        }
    }
}
