/*
 * Sells the per-girl answer hint from the shop popup. A price button whose name ends in the girl
 * index charges the listed gold, stores a purchase flag under the MEN_ITEM_2_index key and
 * refreshes which lock objects are shown. Talk_Event reads the same flag to highlight the best
 * reply.
 */
using UnityEngine;
using System.Text;

public class Popup_Shop_Answer : EventManager {
    public GameObject[] lockObject;

    private Talk_Event talk_event;

    public Popup_Shop_Answer() {
    }

    private void OnEnable() {
        // Requires the talk scene's scene_talk object to exist, since the gold label refresh after
        // a purchase goes through it.
        talk_event = GameObject.Find ("scene_talk").GetComponent<Talk_Event> ();
        checkItemBuy ();
    }

    public override void OnClick(GameObject gui) {
        if(gui.name.IndexOf ("price_btn") >= 0) {
            // For price_btn_3, the third underscore segment gives girl index 3.
            int girlNo = int.Parse (gui.name.Split (new char[]{ '_' })[2]);
            buyAnswer (girlNo);
        }
    }

    private void buyAnswer(int girlNo) {
        int gold = Strings.MEN_ITME_GOLD[2][girlNo];

        if(Prefs.getPrefsGold() < gold) {//골드확인
            string msg = "골드가 부족합니다.";
            iGoSingleTone<Popup>.Instance.OpenPopUP("notice",msg,MonoSingleton<Main>.Instance.goldFailOpenOfferwall,null,false);
            return;
        }

        MonoSingleton<Main>.Instance.playEffect ("e_buy_answer");//구매 효과음

        // Gold is reduced by passing the negative cost, and the chat's label is then refreshed
        // from prefs.
        Prefs.setPrefsGold (-gold);
        talk_event.viewGoldUI ();

        string prefsKey = new StringBuilder ().AppendFormat ("{0}_{1}_{2}", Prefs.MEN_ITEM, 2, girlNo).ToString ();

        Prefs.setPrefsBoolean (prefsKey, true);

        checkItemBuy ();
    }

    private void goGoldShop(bool bOK, object caller) {
        iGoSingleTone<Popup>.Instance.ClosPopUP(false);
        iGoSingleTone<Popup>.Instance.OpenPopUP ("buyGold"); 
    }

    private void checkItemBuy() {
        // Only turns objects on; an index with no stored flag keeps whatever state it already has.
        for(int i = 0; i < lockObject.Length; i++) {
            string seledtGirlKey = new StringBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 2, i).ToString();
            bool bUnlock = Prefs.getPrefsBoolean(seledtGirlKey);

            if(bUnlock) {
                lockObject[i].SetActive(true);
            }
        }
    }
}
