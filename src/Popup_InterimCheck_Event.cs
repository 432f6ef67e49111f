/*
 * Shows the item shop popup for the character being played. Only the panel in items at index
 * character number minus 1 is shown. Its type_2 slot sells the character's own item (type 0), and
 * its type_1 slot sells the next hair item (type 1) after the highest one owned. A purchase
 * deducts gold, stores an ownership key of the form "MEN_ITEM_type_itemNo", equips the item, adds
 * charm and then rebuilds the popup. itemEvent is looked up from scene_home each time the popup
 * opens.
 */
using UnityEngine;

/**
  * @class Popup_InterimCheck_Event
  * 이벤트를 처리합니다.
  */
public class Popup_InterimCheck_Event : EventManager {
	public GameObject[] items;
	private int mGirlNo;
	/// <summary>
	/// Hair tier shown in the type_1 slot, from 1 to 4, as worked out by checkHaveHairItem. OnClick
	/// buys this tier.
	/// </summary>
	private int heirNo;
	public Item_Event itemEvent;

	/**
	 * @function: Start
	 * 초기화를 합니다.
	 */
	private void Start() {
	}
	
	
	/**
	 * @function: OnEnable
	 * 활성화 될때 호출합니다.
	 */
	private void OnEnable() {
		if(GameObject.Find("scene_home") != null) {
			// If scene_home is not loaded, itemEvent keeps its earlier value, and itemBuy still
			// calls bindBtnData on it.
			itemEvent = GameObject.Find("scene_home").transform.Find("UI Root").Find("Camera").Find("object_home").GetComponent<Item_Event>();
		}
		btnOpenCheck();
	}
	
	/**
	 * @function: btnOpenCheck
	 * 버튼을 확인합니다.
	 */
	private void btnOpenCheck() {
		mGirlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
		// PLAY_CHARACTER_NUMBER is one-based: character 2 uses items[1]. A stored value of 0 would
		// index -1.
		GameObject tempObj = items[mGirlNo-1];

		string tempKeyName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 0, mGirlNo).ToString();
		
		// Once the character's own item is owned, its buy button is hidden and a lock is shown
		// instead.
		if(Prefs.getPrefsBoolean(tempKeyName)){
			tempObj.transform.Find("type_2").Find("btn").Find("buy_item_2").gameObject.SetActive(false);
			tempObj.transform.Find("type_2").Find("btn").Find("lock").gameObject.SetActive(true);
		}

		heirNo = checkHaveHairItem();
		string tempSpriteStr = Strings.sbBuilder().AppendFormat("iteam_p4_boy_b{0}", heirNo).ToString();

		tempObj.transform.Find("type_1").Find("item_name").GetComponent<UILabel>().text = ClassSingleton<StringDatas>.Instance.MEN_ITEM_NAME[1][heirNo];
		tempObj.transform.Find("type_1").Find("item").GetComponent<UISprite>().spriteName = tempSpriteStr;
		tempObj.transform.Find("type_1").Find("btn").Find("buy_item_1").Find("price").GetComponent<UILabel>().text = Strings.MEN_ITME_GOLD[1][heirNo].ToString();

		// Only the last tier needs an ownership check, because checkHaveHairItem already moves
		// past any owned lower tier.
		if(heirNo == 4){
			string tempKeyName1 = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, heirNo).ToString();

			if(Prefs.getPrefsBoolean(tempKeyName1)){
				tempObj.transform.Find("type_1").Find("btn").Find("buy_item_1").gameObject.SetActive(false);
				tempObj.transform.Find("type_1").Find("btn").Find("lock").gameObject.SetActive(true);
			}
		}

		// Shows only the current character's panel and hides all the others.
		for(int i=0; i<items.Length; i++){
			if(i == mGirlNo-1){
				items[i].SetActive(true);
			}else{
				items[i].SetActive(false);
			}
		}
	}
	
	/**
     * @function: checkHaveHairItem
     * 헤어 타입을 확인합니다.
     * 
     * @return
     *  반환값은 타입 입니다.
     */
	private int checkHaveHairItem() {
		int heirNo = 0;
		// Keeps the highest owned index from 0 to 4, adds one and caps the result at 4. Owning 0
		// and 2 gives 3, owning 4 gives 4, and owning nothing or only 0 gives 1.
		for(int i=0; i<5; i++){
			string tempKeyName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, i).ToString();
			if(Prefs.getPrefsBoolean(tempKeyName)){
				heirNo = i;
			}
		}
		heirNo++;
		if(heirNo >= 4){
			heirNo = 4;
		}
		return heirNo;
	}
	
	/**
	 * @function: OnClick
	 * 버튼이 클릭될때 호출 됩니다.
	 * 
	 * @param gui
	 *  버튼 객체 입니다.
	 */
	public override void OnClick(GameObject gui)
	{
		// Uses heirNo and mGirlNo from the last btnOpenCheck, so these must be set before any
		// click.
		if(gui.name.Equals("buy_item_1")) {
			string tempKeyName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, heirNo).ToString();
			itemBuy(1, heirNo, tempKeyName);
		}else if(gui.name.Equals("buy_item_2")) {
			string tempKeyName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 0, mGirlNo).ToString();
			itemBuy(0, mGirlNo, tempKeyName);
		}
	}
	
	/**
	 * @function: itemBuy
	 * 아이템을 구입합니다.
	 * 
	 * @param type
		*  아이템 타입입니다.
	 * 
	 * @param itemNo
	 *  아이템 번호입니다.
	 * 
	 * @param itemSaveName
	 *  저장될 key 입니다.
	 */
	public void itemBuy(int type, int itemNo, string itemSaveName) {
		// Prices come from Strings.MEN_ITME_GOLD[type][itemNo]. With too little gold, a notice
		// opens whose callback leads to the offerwall prompt in Main.
		if(Prefs.getPrefsGold() < Strings.MEN_ITME_GOLD[type][itemNo]) {
			string tempStr = "골드가 부족합니다.";
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", 
				tempStr,
				new Popup.CALLBACK(MonoSingleton<Main>.Instance.goldFailOpenOfferwall), null, false);
		}else{
			MonoSingleton<Main>.Instance.playEffect("e_buy_item");

			// setPrefsGold takes a change in gold, so a negative price deducts it.
			Prefs.setPrefsGold(-Strings.MEN_ITME_GOLD[type][itemNo]);
			if (HomeScript.Instance != null) {
				HomeScript.Instance.titleView.viewGoldUI();
			}
			// The key is saved before btnOpenCheck runs, so the rebuilt popup locks the item just
			// bought and moves on to the next hair tier.
			Prefs.setPrefsBoolean(itemSaveName, true);
			lookEquip(type, itemNo, true);
			btnOpenCheck();
			itemEvent.bindBtnData();
			MonoSingleton<HomeScript>.Instance.setItemPurchase(type, itemNo);
		}
	}
	
	
	/**
	 * @function: lookEquip
	 * 캐릭터 조합하기
	 * 
	 * @param type
	 *  아이템 타입입니다
	 * @param itemNo
	 *  아이템 번호 입니다.
	 * @param buyFlag
	 *  아이템 구매여부입니다.
	 */
	public void lookEquip(int type, int itemNo, bool buyFlag) {
		int tempTotalPoint = Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE);
		
		// Each call adds charm: 30 for type 0 and 10 for type 1. Any other type leaves the score
		// unchanged.
		if(type == 0) {
			Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, tempTotalPoint+30);
		}else if(type == 1) {
			Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, tempTotalPoint+10);
		}
		
		// Stores the equipped item for each type under "MEN_ITEM_ON_type", replacing the earlier
		// item of that type.
		string tempKeyName = Strings.sbBuilder().AppendFormat("{0}_{1}", Prefs.MEN_ITEM_ON, type).ToString();
		Prefs.setPrefsInt(tempKeyName, itemNo);
		
		MonoSingleton<HomeScript>.Instance.charmSetting();
		MonoSingleton<HomeScript>.Instance.setItem_Wear(type, itemNo, true);
	}
}
