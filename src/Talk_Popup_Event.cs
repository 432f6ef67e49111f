/*
 * Each time the popup is enabled, it fills every talk entry. The entry whose index matches the
 * saved character number shows its profile, name and a random greeting, and every other entry is
 * shown locked. Clicking an item sets clickFlag and closes the popup. OnDisable then loads the
 * asset scene with sceneFlagNo 2. Clicking a shadow shows the error message, and clicking the
 * message or closing the popup hides it.
 */
using UnityEngine;

public class Talk_Popup_Event : EventManager
{
	public GameObject[] talkList;	
	public GameObject errorMessage;
	
	private bool clickFlag =false;

	void OnEnable ()
	{
		bindData ();
	}

	void OnDisable(){
		// The error message is hidden on every close, so it never reappears when the popup is
		// reopened.
		errorMessage.SetActive (false);
		if (clickFlag ==true) {
			clickFlag = false;
			Load_Asset.sceneFlagNo = 2;
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_load_asset;
		}
	}
	
	public override void OnClick (GameObject gui)
	{
		if (gui.name.Equals ("error_message")) {
			errorMessage.SetActive(false);
		} else if (gui.name.Equals ("shdow")) {
			errorMessage.SetActive(true);
		} else if(gui.name.IndexOf("item") >=0){
			clickFlag =true;
			iGoSingleTone<Popup>.Instance.ClosPopUP(false);
		} else if (gui.name.Equals ("close")) {
			iGoSingleTone<Popup>.Instance.ClosPopUP (false);
		}
	}
	
	private void bindData ()
	{
		// A saved number outside the range of talkList leaves every entry locked.
		int playNo = Prefs.getPrefsInt (Prefs.PLAY_CHARACTER_NUMBER);
		
		for (int i=0; i<talkList.Length; i++) {
			if (i == playNo) {
				openObject (i, false);
			} else {
				openObject (i, true);		
			}
		}
	}
	
	private void openObject (int girlNo, bool lockFlag)
	{
		string talkMessage = string.Empty;
		
		// Upper bound is exclusive, so messageNo is 0, 1 or 2; each greeting list must hold at least
		// three entries.
		int messageNo = Main.random.Next (0, 3);

		if (lockFlag) {
			// Each entry needs children named profile, lock, name, shdow, balloon and txt, because
			// Transform.Find returns null when a child is missing and the chained call then
			// throws.
			talkList [girlNo].transform.Find ("profile").GetComponent<UISprite> ().spriteName = "profile_all_1_lock";
			talkList [girlNo].transform.Find ("profile").Find ("lock").gameObject.SetActive (true);
			talkList [girlNo].transform.Find ("name").GetComponent<UILabel> ().text = "???";
			talkList [girlNo].transform.Find ("shdow").gameObject.SetActive (true);
			talkList [girlNo].transform.Find ("balloon").Find ("txt").GetComponent<UILabel> ().text = "...";

		} else {
			// Sprite names are 1-based, so index 0 uses "profile_all_1".
			talkList [girlNo].transform.Find ("profile").GetComponent<UISprite> ().spriteName = "profile_all_" + (girlNo + 1);
			talkList [girlNo].transform.Find ("profile").Find ("lock").gameObject.SetActive (false);
			// The name and message tables are indexed by the same index as talkList, so they need
			// an entry for each unlocked index.
			talkList [girlNo].transform.Find ("name").GetComponent<UILabel> ().text = ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[girlNo];
			talkMessage = ClassSingleton<StringDatas>.Instance.TALK_STATE_MESSAGE_POSSIBLE[girlNo][messageNo];
			talkList [girlNo].transform.Find ("shdow").gameObject.SetActive (false);
			talkList [girlNo].transform.Find ("balloon").Find ("txt").GetComponent<UILabel> ().text = talkMessage;
		}
	}
}
