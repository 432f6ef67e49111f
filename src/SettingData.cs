/*
 * Static setup that writes starting item ownership and equipped-item values into PlayerPrefs
 * through Prefs.
 */
using UnityEngine;

public class SettingData : MonoBehaviour {

	public static void tutorial_DataSetting(){
		// 보유한 독서실 문서 셋팅
		string openTemp = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}",Prefs.MEN_ITEM,0,0).ToString();
		Prefs.setPrefsBoolean(openTemp, false);
		
		//착용한 아이템
		string offTemp = Strings.sbBuilder().AppendFormat("{0}_{1}",Prefs.MEN_ITEM_ON,0).ToString();
		// Keys join a prefix and indexes, e.g. MEN_ITEM_ON and 0 give men_item_on_0, set here to
		// -1.
		Prefs.setPrefsInt(offTemp, -1);
		
		string offTemp2 = Strings.sbBuilder().AppendFormat("{0}_{1}",Prefs.MEN_ITEM_ON,1).ToString();
		Prefs.setPrefsInt(offTemp2, 0);
	}
	
	
	public static void start_DataSetting(){
		
	}
	
	
	public static void end_DataReset(){
		
	}
}
