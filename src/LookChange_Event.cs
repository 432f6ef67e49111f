/*
 * Wardrobe scene with one tab for each girl, 1 to 5, each usable only if its TRANSFER_OPEN flag is
 * set. It can gift a look to the playing girl for gold and switch between the worn and taken-off
 * animations. mGirlNo is 0-based, while tab names and GirlData.girlNo are 1-based, hence the +1
 * conversions. Awake reads the playing character, fills the gold and title and sets the tabs;
 * Start then loads girl data and binds the playing girl.
 */
using UnityEngine;
using System.Collections.Generic;

public class LookChange_Event : EventManager
{	
	public GameObject giftBtn;
	public GameObject lookChangeBtn;
	public GameObject[] tabs;
	public GameObject[] talkBalloon;
	public Animation[] girls;

	public UILabel titleTxt;
	public UILabel goldTxt;

	private int mGirlNo = 0;
	public bool smileFlag = false;

	//{"0- 홈화면", "1- 다이어리"}
	public static int sceneFlag = 0;

	void Start()
	{
		ClassSingleton<DataPaser>.Instance.getGirlData();
		bindGirlData(mGirlNo + 1);
	}

	/// <summary>
	/// Awake runs before Start, so mGirlNo is already read when Start binds mGirlNo + 1.
	/// </summary>
	void Awake(){
		mGirlNo = Prefs.getPrefsInt (Prefs.PLAY_CHARACTER_NUMBER);
		viewGoldTitleUI ();
		toggleChcange ();

		for(int i=0;i<tabs.Length;i++){
			string key = string.Format("{0}{1}", Prefs.TRANSFER_OPEN, i);
			if(Prefs.getPrefsBoolean(key)){
				tabs[i].GetComponent<BoxCollider2D>().enabled = true;
			}else{
				tabs[i].GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}

	void toggleChcange(){
		for(int i=0;i<tabs.Length;i++){
			if(i == mGirlNo){
				tabs[i].GetComponent<UIToggle>().value = true;
			}else{
				tabs[i].GetComponent<UIToggle>().value = false;
			}
		}
	}
	
	public override void OnClick(GameObject gui)
	{
		if(gui.name.Equals("btn_back"))
		{
			if(sceneFlag == 0){
				//홈화면으로 돌아간다.
				sceneFlag = 0;
				MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_home;
			}else if(sceneFlag == 1){
				
				//바로 MAIN으로 가면 다이어리에서 만들어진 FOLDER블럭에서 멈추지 않고 바로 MAIN으로 가버린다.
				//바로 화면 전환 시키지 않고 다이어리로 넘어갔다가 마지막에 다이어리 MAIN으로 전환 시켜줌.
				sceneFlag = 0;
				Story_Date_Manager.flag = 0;
				Load_Asset.sceneFlagNo = 1;
				
				MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_load_asset;
			}

		}

		else if (gui.name.Equals ("Tab1") || gui.name.Equals ("Tab2") || gui.name.Equals ("Tab3") || gui.name.Equals ("Tab4") || gui.name.Equals ("Tab5")) {
			smileFlag = false;
			// "Tab3" gives the substring "3", a 1-based girl number.
			string substr = gui.name.Substring(3,1);
			
			int girlNo = int.Parse(substr);
			
			bindGirlData (girlNo);
		}
		else if(gui.name.Equals ("gift"))
		{
			string key = "옷을 선물하시겠습니까?\n9,000G가 필요합니다.";
			// giftLook receives the popup result, and only a confirmed popup (bOK true) spends
			// gold.
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", key, giftLook, null, true);
		}
		else if(gui.name.Equals ("look_change"))
		{
			lookChangeData();
		}
		else if(gui.name.Equals ("btn_gold"))
		{
			iGoSingleTone<Popup>.Instance.OpenPopUP("buyGold", null, null, null);
		}
	}
	
	public void viewGoldUI(){
		int gold = PlayerPrefs.GetInt (Prefs.PREFS_GOLD);
		goldTxt.text = gold.ToString ();
	}

	public void viewGoldTitleUI(){
		viewGoldUI ();
		
		int numDay = Prefs.getPrefsInt (Prefs.PLAY_DAY);
		string dateStr = string.Empty;

		List<DayData> dataList = ClassSingleton<DataInfo>.Instance.getDayDataList();
		// Finds the date text for the current day. If no day matches, dateStr stays empty and the
		// title reads like "Day 4()".
		for(int i=0; i<dataList.Count; i++)
		{
			if(dataList[i].day_no == numDay)
			{
				dateStr = dataList[i].day;
				break;
			}
		}

		titleTxt.text = "Day " + numDay + "(" + dateStr + ")";
	}

	private void bindGirlData(int girlNo){
		List < GirlData > dataList = ClassSingleton<DataInfo>.Instance.getGirlDataList();
		
		foreach(GirlData data in dataList)
		{
			if(data.girlNo == girlNo)
			{
				//GIRLNO가 구매했었던 옷을 입고 있는 유저의 GIFT버튼을 USER PLAY중 CHARARCTER GIRLNO+ 1 상황때만 표시해야함.
				if(data.buyLook == 0)
				{
					// With no look bought, the gift button shows only on the playing girl's tab.
					// With a look bought, the change button shows instead, and a stored lookChange
					// of 1 plays the wear clip from time 1.
					if(mGirlNo+1 == girlNo)
					{
						giftBtn.SetActive(true);
					}
					else
					{
						giftBtn.SetActive(false);
					}
					
					lookChangeBtn.SetActive(false);
				}
				else
				{
					//구매한 옷을 보여주는건 GIRLNO 와 연결시켜줘야 한다.
					giftBtn.SetActive(false);
					lookChangeBtn.SetActive(true);
					
					if(data.lookChange == 1)
					{
						animationPlayer(true, true);
					}
				}
				break;
			}
		}
	}
	
	private void giftLook(bool bOK, object caller)
	{
		if (bOK)
		{
			// GIRL_LOOK is indexed by the 0-based mGirlNo.
			if(Prefs.getPrefsGold () < Strings.GIRL_LOOK[mGirlNo]){
				string str = "골드가 부족합니다.";
				iGoSingleTone<Popup>.Instance.OpenPopUP("notice", str, MonoSingleton<Main>.Instance.goldFailOpenOfferwall, null);
				return;
			}
			Prefs.setPrefsGold (- Strings.GIRL_LOOK[mGirlNo] );
			viewGoldUI();

			smileFlag = true;

			// A fresh record marks the look as bought and worn, and it is saved through DataPaser.
			GirlData data = new GirlData();
			data.girlNo = mGirlNo + 1;
			data.buyLook = 1;
			data.lookChange = 1;
			ClassSingleton<DataPaser>.Instance.setGirlData(data);

			string key = string.Empty;

			switch(mGirlNo)
			{
			case 0:
				key = "유미룩변";
				break;
			case 1:
				key = "다은룩변";
				break;
			case 2:
				key = "단비룩변";
				break;
			case 3:
				key = "희연룩변";
				break;
			case 4:
				key = "수정룩변";
				break;
				
			};
			bindGirlData(mGirlNo + 1);//룩변션 상황이라고 알려줌

			// After the rebind, the look_change clip is reset to time 0 and played, so a purchase
			// shows the whole change from the start.
			girls[mGirlNo ]["look_change" + (mGirlNo + 1)].time = 0.0f;
			girls[mGirlNo ].Play("look_change" + (mGirlNo + 1));
		};
		
	}

	private void lookChangeData(){
		List < GirlData > dataList = ClassSingleton<DataInfo>.Instance.getGirlDataList();
		
		foreach(GirlData data in dataList)
		{
			//text file 상에 이미 제품 구매한 girlNo 만 나온다.
			if(data.girlNo == mGirlNo + 1)
			{
				//입고
				if(data.lookChange == 1)
				{
					// Toggles the stored state: worn (1) becomes 0 and plays the take-off clip,
					// and 0 becomes 1 and plays the wear clip from its current time. The record is
					// then saved.
					data.lookChange = 0;

					animationPlayer(false, false);
				}
				//탈의
				else
				{
					data.lookChange = 1;
					animationPlayer(true, false);
				}
				ClassSingleton<DataPaser>.Instance.setGirlData(data);
				break;
			}

		}
	}

	private void animationPlayer(bool changeFlag, bool timeFlag)
	{
		//입는 애니메이션
		if (changeFlag == true) 
		{
			//timeFlag => false : IDLE 이후 애니메이션
			//timeFlag => true : 확인 버튼 이후 애니메이션
			if(timeFlag == true)
			{
				// Starting at time 1 skips the clip's first second when a girl who is already
				// wearing the look is shown.
				girls[mGirlNo].GetComponent<Animation>()["look_change" + (mGirlNo + 1)].time = 1;
			}
			girls[mGirlNo].GetComponent<Animation>().Play("look_change" + (mGirlNo + 1));
		
		//옷 벗기는 애니메이션
		} 
		else 
		{
			girls[mGirlNo].GetComponent<Animation>().Play("look_takeoff" + (mGirlNo + 1));	
		}
	}

	public void offBalloon(){
		for(int i=0;i<talkBalloon.Length;i++){
			talkBalloon[i].SetActive(false);
		}
	}
}
