/*
 * Shows the home panel or the transfer panel, as chosen by the static sceneType when the scene
 * starts, and routes button clicks. Back sets Main's current scene. Gold opens a popup whose
 * callback either clears the static clickItem flag or opens a notice that leads on to the
 * offerwall. Clicks are ignored while HomeScript.tutorialFlag is set.
 */
using UnityEngine;

public class HomeSceneManager : EventManager
{
	/// <summary>
	/// Static so it can be set before this scene loads. It is read only in Start, and a value other
	/// than 0 or 1 leaves both panels as authored.
	/// </summary>
	public static int sceneType =0;
	public GameObject home;
	public GameObject transfer;
	public static bool clickItem = false;

	void Start(){
		panelChange (sceneType);
	}

	public void panelChange(int type){
		if (type == 0) {
			home.SetActive(true);
			transfer.SetActive(false);
		} else if (type == 1) {
			home.SetActive(false);
			transfer.SetActive (true);
		}
	}
	
	public override void OnClick (GameObject gui)
	{
		if (HomeScript.tutorialFlag)  return;

		if (gui.name.Equals ("btn_back")) {
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_intro_main;
		}else if(gui.name.Equals("btn_gold")){
			iGoSingleTone<Popup>.Instance.OpenPopUP ("buyGold", null, new Popup.CALLBACK(buyGoldCallback), null, false);
		}
		
	}

	private void buyGoldCallback(bool bOK, object caller){
		// A true clickItem skips the offerwall notice once and is reset, so the next callback
		// shows the notice again.
		if(clickItem == true){
			clickItem = false;
		} else {
			string msg = "무료충전소로 이동합니다.";
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice",msg, new Popup.CALLBACK(GoOpenOfferwall), null, true);
		}
	}


	private void GoOpenOfferwall(bool bOK, object caller){
		// The offerwall opens only when the notice is confirmed.
		if (bOK == true) {
			Day7OfferwallAds.Instance.ShowOfferwall1 ();
		}

	}
}
