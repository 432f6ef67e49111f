/*
 * Pays a one-time 1000 gold for opening an outside page. A click on "yes" raises kakaoYellowFlag
 * and opens the page, and the next resume from the background clears the flag and runs
 * DelayGivePopup. Once KAKAO_YELLOW_KEY is stored, checkBtn shows gObjBlck.
 */
using UnityEngine;
using System.Collections;
using System;

/**
  * @class KakaoYellow_Event
  * 이벤트를 처리합니다
  */
public class KakaoYellow_Event : EventManager{
	public GameObject gObjBlck;

	bool kakaoYellowFlag = false;

	private void OnApplicationPause(bool pause){
		if (pause) {
		} else {
			if(kakaoYellowFlag){
				kakaoYellowFlag = false;
			    StartCoroutine(DelayGivePopup());
			}
		}
	}

	IEnumerator DelayGivePopup(){
		yield return new WaitForSeconds(.2f);
		Prefs.setPrefsGold(1000);
		Prefs.setPrefsBoolean(Prefs.KAKAO_YELLOW_KEY, true);
		checkBtn();

		string tempStr = "골드 1000 을 받았습니다.";
		AndroidToast.ShowToastNotification(tempStr);

		if (HomeScript.Instance != null) {
			HomeScript.Instance.titleView.viewGoldUI();
		}
		
	}

	/**
	 * @function: OnEnable
	 * 활성화 될때 호출합니다.
	 */
	private void OnEnable() {
		checkBtn();
	}
	
	/**
	 * @function: checkBtn
	 * 버튼 활성화 처리
	 */
	public void checkBtn() {
		if(Prefs.getPrefsBoolean(Prefs.KAKAO_YELLOW_KEY)){
			// gObjBlck is only ever switched on here, never off.
			gObjBlck.SetActive(true);
		}
	}
	
	/**
	 * @function: onClick
	 * 버튼이 클릭될때 호출 됩니다.
	 */
	public override void OnClick(GameObject gui){
		if("yes".Equals(gui.name)){
			// The flag is raised without checking KAKAO_YELLOW_KEY, so each "yes" click followed
			// by a resume pays again.
			kakaoYellowFlag = true;
			Application.OpenURL("http://plus.kakao.com/home/@examplegames");
		}
	}
}
