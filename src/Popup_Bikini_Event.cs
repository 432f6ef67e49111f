/*
 * Runs the bikini shop popup. Each row in items shows buy and lock buttons or equip and release
 * buttons, based on two saved flags per index: owned and equipped. OnClick reads the index from
 * the clicked button's name. Buying takes gold, records a photo, marks the item owned and
 * refreshes the buttons. Equip and release set the equipped flag. The story button sets static
 * flags on Story_Date_Manager and Load_Asset, then switches to the asset loading scene.
 */
using UnityEngine;

public class Popup_Bikini_Event : EventManager {
	/// <summary>
	/// Row i must contain children named btn_story_i, buy_i, equip_i and release_i, since
	/// checkOpenBtn finds them by those names.
	/// </summary>
	public GameObject[] items;

	void OnEnable(){
		// Runs on every enable, and again after each buy or equip, so the buttons always match the
		// saved flags.
		checkOpenBtn();
	}

	void checkOpenBtn(){
		for(int i=0; i < items.Length; i++){
			// The key is the GIRL_BIKINI name plus "_" and the row index, e.g. row 0 gives
			// GIRL_BIKINI value then "_0".
			string temp = Strings.sbBuilder().AppendFormat("{0}_{1}", Prefs.GIRL_BIKINI, i).ToString();
			if(Prefs.getPrefsBoolean(temp)){
				items[i].transform.Find("btn_story_"+i).Find("lock").gameObject.SetActive(false);
				items[i].transform.Find("btn").Find("buy_"+i).gameObject.SetActive(false);
				string temp2 = Strings.sbBuilder().AppendFormat("{0}_{1}", Prefs.GIRL_BIKINI_ON, i).ToString();
				// Owned and equipped shows release only; owned and not equipped shows equip only.
				// Not owned shows buy and lock and leaves equip and release as they were.
				if(Prefs.getPrefsBoolean(temp2)){
					items[i].transform.Find("btn").Find("equip_"+i).gameObject.SetActive(false);
					items[i].transform.Find("btn").Find("release_"+i).gameObject.SetActive(true);
				}else{
					items[i].transform.Find("btn").Find("equip_"+i).gameObject.SetActive(true);
					items[i].transform.Find("btn").Find("release_"+i).gameObject.SetActive(false);
				}
			}else{
				items[i].transform.Find("btn").Find("buy_"+i).gameObject.SetActive(true);
				items[i].transform.Find("btn_story_"+i).Find("lock").gameObject.SetActive(true);
			}
		}
	}

	public override void OnClick(GameObject gui){
		if(gui.name.IndexOf("buy_") >= 0){
			// Splitting "buy_2" on '_' gives index 2; "btn_story_3" splits into three parts, so
			// its number is at [2].
			int girlNo = int.Parse(gui.name.Split ('_')[1]);
			buyBikini(girlNo);
		}
		if(gui.name.IndexOf("equip_") >= 0){
			int girlNo = int.Parse(gui.name.Split ('_')[1]);
			bikiniEquipAndRelease(girlNo, true);
		}
		// Only this check has an else, so the story branch runs only when the name lacks
		// "release_".
		if(gui.name.IndexOf("release_") >= 0){
			int girlNo = int.Parse(gui.name.Split ('_')[1]);
			bikiniEquipAndRelease(girlNo, false);
		}else if(gui.name.IndexOf("btn_story_") >= 0){
			int girlNo = int.Parse(gui.name.Split ('_')[2]);
			
			// Load_Asset.Start reads these: specialDateFlag makes it load specialDateGirlNo's
			// bundle, and sceneFlagNo 1 sends it on to the story scene.
			Story_Date_Manager.specialDateFlag = true;
			Story_Date_Manager.specialDateGirlNo = girlNo;
			Story_Date_Manager.flag = 1;
			Load_Asset.sceneFlagNo = 1;
			
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_load_asset;
			iGoSingleTone<Popup>.Instance.ClosPopUP(false);
		}
	}

	private void buyBikini(int girlNo){
		string mgs;
		// With too little gold, a notice offers the offerwall callback and nothing is charged or
		// granted.
		if(Prefs.getPrefsGold() < Strings.GIRL_BIKINI_GOLD){
			mgs = "골드가 부족합니다.";
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", mgs, new Popup.CALLBACK(MonoSingleton<Main>.Instance.goldFailOpenOfferwall), null, false);
			return;
		}
		// setPrefsGold is passed a negative amount to subtract the price.
		Prefs.setPrefsGold(-Strings.GIRL_BIKINI_GOLD);	//골드 차감
		
		PhotoData photo = new PhotoData();
		photo.groupNo = 4;
		// The photo record counts girls from 1, so row 0 is saved as girlNo 1 in group 4.
		photo.girlNo = girlNo+1;
		photo.have = 1;
		ClassSingleton<DataPaser>.Instance.setPhotoData(photo);

		string txt = string.Empty;

		switch(girlNo){
		case 0:
			txt = "유미수영복";
			break;
		case 1:
			txt = "다은수영복";
			break;
		case 2:
			txt = "단비수영복";
			break;
		case 3:
			txt = "희연수영복";
			break;
		case 4:
			txt = "수정수영복";
			break;
		}	

		// Refreshes the gold display on whichever screen, home or gameplay, is present.
		if(MonoSingleton<HomeScript>.Instance != null){
			MonoSingleton<HomeScript>.Instance.titleView.viewGoldUI();
		}else if(MonoSingleton<game_play_script>.Instance != null){
			MonoSingleton<game_play_script>.Instance.viewGoldUI();
		}

		string temp = Strings.sbBuilder().AppendFormat("{0}_{1}", Prefs.GIRL_BIKINI, girlNo).ToString();
		// Marks the item owned, then checkOpenBtn swaps buy for the equip button.
		Prefs.setPrefsBoolean(temp, true);
		checkOpenBtn();
	}

	private void bikiniEquipAndRelease(int girlNo, bool equip){
		string temp = Strings.sbBuilder().AppendFormat("{0}_{1}", Prefs.GIRL_BIKINI_ON, girlNo).ToString();
		Prefs.setPrefsBoolean(temp, equip);
		checkOpenBtn();
		// During gameplay, characterSetting reapplies the character after the equip state changes.
		if(MonoSingleton<game_play_script>.Instance != null)
			MonoSingleton<game_play_script>.Instance.characterSetting();
	}
}
