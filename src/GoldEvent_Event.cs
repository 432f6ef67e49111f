/*
 * Rewards visits to outside pages. A click on a give_btn opens the page for its parent item and,
 * if that reward is still unclaimed, raises a flag. When the app comes back from the background,
 * each raised flag is cleared and DelayGivePopup credits 1000 gold and stores the claim. checkBtn
 * reads the claim keys to update each item's gold marker. Item objects are named "itemN", and item
 * N uses claim index N-1 in both checkBtn and OnClick.
 */
using UnityEngine;
using System.Collections;

/**
  * @class GoldEvent_Event
  * 이벤트를 처리합니다
  */
public class GoldEvent_Event : EventManager {
	public GameObject[] items;
	
	public Texture2D shareImage;
	
	/// <summary>
	/// OnClick sets these flags and the next resume consumes them. Claim indexes are facebookFlag
	/// 1, kakaoStoryFlag 2, twitterFlag 4, youtubeFlag 5 and instagramFlag 6.
	/// </summary>
	private bool facebookFlag = false;
	private bool kakaoStoryFlag = false;
	private bool twitterFlag = false;
	private bool youtubeFlag = false;
	private bool instagramFlag = false;

	private void OnEnable() {
		checkBtn();
	}
	
	private void OnApplicationPause (bool pause) {
		if (pause) {
		} else {
			// Each flag is cleared before its coroutine starts, so a later resume cannot pay the
			// same reward again. Several raised flags would each pay on one resume.
			if(kakaoStoryFlag){	//# 카카오 스토리 체크
				kakaoStoryFlag = false;
				StartCoroutine(DelayGivePopup(2));
			}
			if(twitterFlag){	//# 트위터 체크
				twitterFlag = false;
				StartCoroutine(DelayGivePopup(4));
			}
			if(facebookFlag){	//# 페북 체크
				facebookFlag = false;
				StartCoroutine(DelayGivePopup(1));
			}
			if(youtubeFlag){	//# 유튜브 체크
				youtubeFlag = false;
				StartCoroutine(DelayGivePopup(5));
			}
			if(instagramFlag){	//# 인스타 체크
				instagramFlag = false;
				StartCoroutine(DelayGivePopup(6));
			}
		}
	}

	/**
	 * @function: checkBtn
	 * 버튼을 활성화시킵니다.
	 */
	public void checkBtn() {
		//# 버튼처리
		for(int i = 0; i < items.Length; i++) {
			// Strips the "item" prefix and makes the number zero-based: "item5" becomes "5" and
			// then 4, the same index OnClick checks for item5. A name with no number after the
			// prefix makes int.Parse throw.
			int itemNum = int.Parse(items[i].name.Remove(0, "item".Length))-1;
			// Main.OnTwitterPost sets claim index 3. Once it is claimed, this item shows a lock
			// overlay instead of hiding its gold marker.
			if(itemNum == 3){
				if(Prefs.getPrefsBoolean(Prefs.GOLD_EVENT+itemNum)){
					items[i].transform.Find("lock").gameObject.SetActive(true);
				}
			}else{
				if(Prefs.getPrefsBoolean(Prefs.GOLD_EVENT+itemNum)) {
					items[i].transform.Find("gold").gameObject.SetActive(false);
				}
			}		
		}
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
		if(gui.name.Equals("give_btn"))	//# 골다주기 버턴
		{
			string tempFatherStr = gui.transform.parent.name;
			if("item1".Equals(tempFatherStr))
			{
				//튜토리얼
			}else if("item2".Equals(tempFatherStr)){ //# 페북 좋아요 체크
				// The page opens either way, but only an unclaimed reward arms the payout on
				// resume.
				if(!Prefs.getPrefsBoolean(Prefs.GOLD_EVENT+1)){
					facebookFlag = true;
				}
				
				Application.OpenURL("https://www.facebook.com/examplegames/");
			}else if("item3".Equals(tempFatherStr)){ //#카카오 스토리 주소
				if(!Prefs.getPrefsBoolean(Prefs.GOLD_EVENT+2)){
					kakaoStoryFlag = true;
				}
				
				Application.OpenURL("https://story.kakao.com/ch/examplegames");
			}
			else if("item5".Equals(tempFatherStr)){ //# 트위터 체크
				if(!Prefs.getPrefsBoolean(Prefs.GOLD_EVENT+4)){
					twitterFlag = true;
				}
				
				Application.OpenURL("https://twitter.com/examplegames");
			}else if("item6".Equals(tempFatherStr)){ //#유튜브 주소
				if(!Prefs.getPrefsBoolean(Prefs.GOLD_EVENT+5)){
					youtubeFlag = true;
				}
				
				Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID/featured?view_as=subscriber");
			}else if("item7".Equals(tempFatherStr)){ //#인스타그램 주소
				if(!Prefs.getPrefsBoolean(Prefs.GOLD_EVENT+6)){
					instagramFlag = true;
				}
				
				Application.OpenURL("https://www.instagram.com/examplegames/");
			}
		}else if(gui.name.Equals("free1")){	//# 무료충전소
			Day7OfferwallAds.Instance.ShowOfferwall1();

		}else if(gui.name.Equals("free2")){	//# TAPJOY
			Day7OfferwallAds.Instance.ShowOfferwall2();
		}
	}

	/**
	 * @function: DelayGivePopup
	 * 골드를 지급하고 팝업을 보여줍니다.
	 * 
	 * @param keyNo
	 * 	저장될 key 입니다.
	 */
	private IEnumerator DelayGivePopup(int keyNo) {
		// After the 0.2 second wait, the gold is credited and the claim stored before checkBtn
		// runs again, so the claimed item's marker updates in the same pass.
		yield return new WaitForSeconds(.2f);
		Prefs.setPrefsGold(1000);
		Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + keyNo, true);
		checkBtn();

		string tempStr = "골드 1000 을 받았습니다.";
		AndroidToast.ShowToastNotification(tempStr);

		if (HomeScript.Instance != null) {
			HomeScript.Instance.titleView.viewGoldUI();
		}
	}

	public void GoProvision(){
		Application.OpenURL("http://admin.provision.example/provision/provision.php?lang=ko");
	}
}
