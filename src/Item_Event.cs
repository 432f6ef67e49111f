/*
 * Runs the item shop panel, which has three item types: 0 is the look, 1 is the hair (levels 0 to
 * 4, browsed with arrows) and 2 is the answer sheet. Ownership is a Prefs boolean keyed
 * "MEN_ITEM_type_index", and the equipped index is a Prefs int under "MEN_ITEM_ON_type". OnEnable
 * and every purchase or equip rebuild the rows through bindBtnData and setItemsData. itemBuy
 * charges gold (free during the tutorial) and marks the item as owned. lookEquip then raises the
 * charm score, records the equipped index and notifies HomeScript.
 */
using UnityEngine;

public class Item_Event : EventManager
{
	public GameObject lookObject;
	public GameObject hairObject;
	public GameObject answerObject;
	public GameObject arrowGroup;

	private bool hairItemBtnFlag = false;

	private int girlNo = 0;
	private int nowHairItemNo = 0;
	
	public override void OnClick(GameObject gui)
	{
		if(gui.name.IndexOf ("btn_buy") >= 0){
			// A name such as "btn_buy_1" splits into "btn", "buy" and "1", so the type is the
			// third segment.
			int type = int.Parse(gui.name.Split('_')[2]);
			// During the tutorial, buying is blocked unless tutorialLockFlag is set, and even then
			// only type 0 passes the next check.
			if(HomeScript.tutorialFlag == true && HomeScript.tutorialLockFlag == false)
			{
				return;
			}
			if(HomeScript.tutorialLockFlag == true && type > 0)
			{
				return;
			}
			int itemNo = 0;
			// Hair buys the level currently browsed. Look and answer items are indexed by the
			// playing character number.
			if(type == 1)
			{
				//선물이 머리인 경우
				itemNo = nowHairItemNo;
			}
			else
			{
				itemNo = girlNo;
			}
			itemBuy(type, itemNo);
		}
		else if(gui.name.Equals("arrow_left"))
		{
			if(HomeScript.tutorialFlag == true)
			{
				return;
			}
			// Browsing is clamped to hair levels 0 to 4, and each step redraws only the hair row.
			nowHairItemNo -= 1;
			if(nowHairItemNo <= 0)
			{
				nowHairItemNo = 0;
			}
			setItemsData(1, nowHairItemNo);
		}
		else if(gui.name.Equals("arrow_right"))
		{
			if(HomeScript.tutorialFlag == true)
			{
				return;
			}
			
			nowHairItemNo += 1;
			if(nowHairItemNo >= 4)
			{
				nowHairItemNo = 4;
			}
			setItemsData(1, nowHairItemNo);
		}
		else if(gui.name.Equals("lock1_0"))
		{
			if(HomeScript.tutorialFlag == true)
			{
				return;
			}

			lookEquip(0, girlNo, false);
		}
		else if(gui.name.Equals("lock1_1"))
		{
			if(HomeScript.tutorialFlag == true)
			{
				return;
			}
			
			lookEquip(1, nowHairItemNo, false);
		}
	}

	void OnEnable(){
		bindBtnData();
	}

	public void bindBtnData(){
		// The character number read here indexes the item tables for types 0 and 2, and lock1_0
		// uses it to re-equip.
		girlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);

		for(int i=0;i<3;i++){
			if(i == 1){
				// The hair row starts at the level after the highest one owned, from
				// checkHaveHairItem.
				nowHairItemNo = checkHaveHairItem();
				setItemsData(i, nowHairItemNo);
			}else{
				setItemsData(i, girlNo);
			}
		}
	}

	private int checkHaveHairItem(){
		int hairNo = 0;
		for(int i=0;i<5;i++){
			// Checks ownership of hair levels 0 to 4 and keeps the highest owned. Owning level 4
			// also shows the arrows and sets hairItemBtnFlag.
			string key = string.Format("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, i);
			if(Prefs.getPrefsBoolean(key) == true){
				if(i == 4){
					hairItemBtnFlag = true;
					arrowGroup.SetActive(true);
				}
				hairNo = i; 
			}
		}

		// If levels 0 and 1 are owned, hairNo goes from 1 to 2. If none are owned it stays 0 and
		// becomes 1, the same as owning only level 0. If level 4 is owned, 5 is clamped to 4.
		hairNo +=1 ;
		if(hairNo >= 4){
			hairNo = 4;
		}

		return hairNo;
	}
	
	/// <summary>
	/// For type 1 the parameter named girlNo is the hair level, not a character.
	/// </summary>
	public void setItemsData(int type, int girlNo){

		GameObject item = null;
		string itemEx = string.Empty;
		
		switch(type){
			case 0:
			item = lookObject;
			itemEx = "호감도 15% UP";
			break;
			
			case 1:
			item = hairObject;
			// The hair label is the text around HARI_CHARM_POINT2 for that level. The look label
			// uses a fixed 15% and the answer sheet a fixed name.
			itemEx = string.Format("{0}{1}{2}","호감도 ", Strings.HARI_CHARM_POINT2[ girlNo ],"% UP");
			break;
			
			case 2:
			item = answerObject;
			itemEx = "해답지";
			break;
		}

		item.transform.Find("name").GetComponent<UILabel>().text = ClassSingleton<StringDatas>.Instance.MEN_ITEM_NAME[type][ girlNo];
		item.transform.Find("icon_box").Find("icon").GetComponent< UISprite >().spriteName = ImgDatas.MEN_ITEM_LIST[type][ girlNo ];
		item.transform.Find("icon_box").Find("icon").GetComponent< UISprite >().MakePixelPerfect();
		item.transform.Find ("icon_box").Find ("item_ex").GetComponent<UILabel> ().text = itemEx;
		string buyBtnName = Strings.MEN_ITME_GOLD[ type ][ girlNo ].ToString();
		// During the tutorial, the look's price label is replaced by a try-on label.
		if(type == 0 && HomeScript.tutorialFlag){
			buyBtnName = "입어보기";
		}

		string key = string.Format ("btn_buy_{0}", type);
		item.transform.Find("btnGroup").Find( key ).Find("Label_item_gold").GetComponent<UILabel>().text = buyBtnName;
		
		string keyStr = string.Format("{0}_{1}_{2}", Prefs.MEN_ITEM, type,girlNo);
		
		// For an owned look or hair, the buy button is hidden. lock2 shows when this index is the
		// one equipped, and lock1_type shows otherwise, so tapping lock1_type re-equips. An
		// unowned item shows only its buy button.
		if(type == 0 || type == 1){
			if(Prefs.getPrefsBoolean(keyStr) == true)
			{
				item.transform.Find("btnGroup").Find( key ).gameObject.SetActive(false);
				int lookStatus = Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_" + type);
				if(lookStatus == girlNo)
				{
					item.transform.Find("btnGroup").Find("lock1_" + type).gameObject.SetActive(false);
					item.transform.Find("btnGroup").Find("lock2").gameObject.SetActive(true);
				}
				else
				{
					item.transform.Find("btnGroup").Find("lock1_" + type).gameObject.SetActive(true);
					item.transform.Find("btnGroup").Find("lock2").gameObject.SetActive(false);
				}
			}
			else
			{
				item.transform.Find("btnGroup").Find( key ).gameObject.SetActive(true);
				item.transform.Find("btnGroup").Find("lock1_" + type).gameObject.SetActive(false);
				item.transform.Find("btnGroup").Find("lock2").gameObject.SetActive(false);
			}
			
		}else{
			// The answer sheet has no equip state, so lock2 only marks it as owned.
			if(Prefs.getPrefsBoolean(keyStr) == true)
			{
				item.transform.Find("btnGroup").Find(key).gameObject.SetActive(false);		
				item.transform.Find("btnGroup").Find("lock2").gameObject.SetActive(true);
				
			}else{
				item.transform.Find("btnGroup").Find(key).gameObject.SetActive(true);
				item.transform.Find("btnGroup").Find("lock2").gameObject.SetActive(false);
			}
		}
	}
	
	
	public void itemBuy(int type , int girlNo){
		//튜토리얼 중에는 무료로 입혀준다.
		if(HomeScript.tutorialFlag == false)
		{
			// If gold is short, a notice popup opens whose callback is Main.goldFailOpenOfferwall,
			// and nothing is bought.
			if(Prefs.getPrefsGold () < Strings.MEN_ITME_GOLD[ type ][ girlNo ]){
				string str = "골드가 부족합니다.";
				iGoSingleTone<Popup>.Instance.OpenPopUP("notice", str, MonoSingleton<Main>.Instance.goldFailOpenOfferwall, null);
				return;
			}
			
			// setPrefsGold is called with the negated price, then the title bar's gold display is
			// refreshed.
			Prefs.setPrefsGold (- Strings.MEN_ITME_GOLD[ type ][ girlNo ] );
			MonoSingleton<HomeScript>.Instance.titleView.viewGoldUI();
		}
		
		switch(type){
			case 0:
				MonoSingleton<Main>.Instance.playEffect ("e_buy_item");
				break;
				
			case 1:
				MonoSingleton<Main>.Instance.playEffect ("e_buy_item");
				break;
				
			case 2:
				MonoSingleton<Main>.Instance.playEffect ("e_buy_answer");
				break;
		}
		
		string purchasingKey = string.Format("{0}_{1}_{2}", Prefs.MEN_ITEM, type, girlNo);
		Prefs.setPrefsBoolean (purchasingKey, true);
		
		// A look or hair item is equipped at once after purchase. The answer sheet only needs the
		// rows rebuilt.
		if(type != 2)
		{
			lookEquip(type, girlNo, true);
		}
		else
		{
			bindBtnData();
		}

		MonoSingleton<HomeScript>.Instance.setItemPurchase (type,girlNo);
	}

	public void lookEquip(int type, int girlNo, bool buyFlag)
	{
		// A look adds 30 to LOOK_CHARM_SCORE on every call, including re-equips through lock1_0.
		// Hair adds HARI_CHARM_POINT for its level only when buyFlag is true.
		int beforeLookCharmPoint = Prefs.getPrefsInt (Prefs.LOOK_CHARM_SCORE);
		if(type == 0) 
		{
			Prefs.setPrefsInt (Prefs.LOOK_CHARM_SCORE, beforeLookCharmPoint + 30);
		} 
		else if (type == 1) 
		{
			if(buyFlag == true)
			{
				Prefs.setPrefsInt (Prefs.LOOK_CHARM_SCORE, beforeLookCharmPoint + Strings.HARI_CHARM_POINT[ girlNo ]);
			}
		}

		string equipStatus = string.Format("{0}_{1}", Prefs.MEN_ITEM_ON, type);
		
		Prefs.setPrefsInt(equipStatus, girlNo);
		
		// Once the top hair level is owned, equipping hair redraws only the hair row at the
		// browsed level, so the arrow position is kept. Otherwise a full rebind recomputes
		// nowHairItemNo.
		if(hairItemBtnFlag == true)
		{
			if(type == 0)
			{
				bindBtnData();
			}
			else if(type == 1)
			{
				setItemsData(type, nowHairItemNo);
			}
		}
		else
		{
			bindBtnData();
		}

		MonoSingleton<HomeScript>.Instance.charmSetting ();
		MonoSingleton<HomeScript>.Instance.setItem_Wear (type , girlNo, true);
	}
}
