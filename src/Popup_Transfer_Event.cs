/*
 * Offers a school transfer for one character, or lets the player continue with the character saved
 * in prefs. A transfer click only records the index and closes the popup. The confirmation notice
 * opens from OnDisable, after that close. Confirming saves the transfer in prefs, sets the story
 * flags and switches to the asset-loading scene with sceneFlagNo 1.
 */
using UnityEngine;

public class Popup_Transfer_Event : EventManager
{
	public GameObject[] transfers;
	public GameObject[] continueBtns;

	public static int mGrilNo;

	private bool clickFlag =false;

	void OnEnable ()
	{
		checkOpenBtn ();
	}
	
	void OnDisable()
	{
		// Consuming the flag here means only a transfer click, not continue or any other close,
		// leads to the notice.
		if (clickFlag ==true) {
			clickFlag = false;
			string msg = "다른 학교로 전학을 갈 경우,\n현재 만나고 있는 캐릭터와의\n이야기는 중단되고\n새로운 캐릭터를 만나게 됩니다.\n다른 학교로 전학을 가시겠습니까?";
			iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", msg, new Popup.CALLBACK(goGoodbyeStory), null, true);
		}
	}

	private void goGoodbyeStory(bool bOK, object caller){
		if (bOK == true) {
			Prefs.setPrefsBoolean(Prefs.PLAY_TRANSFER, true);
			Story_Date_Manager.flag = 1;
			Story_Date_Manager.goodBeyFlag = true;

			Load_Asset.sceneFlagNo = 1;
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_load_asset;
		}
	}

	void checkOpenBtn()
	{
		int playNo = Prefs.getPrefsInt (Prefs.PLAY_CHARACTER_NUMBER);

		// The loop is bounded by continueBtns, so transfers needs at least as many entries. A
		// saved number outside that range leaves every button as authored.
		for (int i=0; i<continueBtns.Length; i++) {
			if(playNo == i)
			{
				transfers[i].SetActive(false);
				continueBtns[i].SetActive(true);
				break;
			}
		}
	}


	public override void OnClick(GameObject gui){
		if (gui.name.IndexOf ("transfer_") >= 0) {
			// For example, "transfer_2" splits into "transfer" and "2", giving 2. A name whose
			// second part is not an integer makes int.Parse throw.
			int girlNo = int.Parse(gui.name.Split('_')[1]);
			mGrilNo = girlNo;

			clickFlag = true;

			iGoSingleTone<Popup>.Instance.ClosPopUP(false);


		} else if(gui.name.Equals("continue")){
			iGoSingleTone<Popup>.Instance.ClosPopUP(false);
		}
	}
}
