/*
 * On first launch it stores defaults: it sets the first-start flag and sets both volumes to 1.0.
 * After three seconds it switches Main to the permission scene if the Android permission check
 * fails, or otherwise to the intro main scene.
 */
using UnityEngine;
using System.Collections;

public class Intro_Notice : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		if (! Prefs.getPrefsBoolean(Prefs.FIRST_START_KEY)) {
			//첫 실행할때 최초 한번 셋팅
			Prefs.setPrefsBoolean(Prefs.FIRST_START_KEY, true);
			Prefs.setPrefsFloat(Prefs.BGM_VOLUME_KEY, 1.0f);
			Prefs.setPrefsFloat(Prefs.EFFECT_VOLUME_KEY, 1.0f);

		}


		StartCoroutine(DelayGoHome());
	}

	IEnumerator DelayGoHome(){
		
		yield return new WaitForSeconds(3.0f);

		if(! Day7AdPlugin.AndroidInterface.checkPermission()){
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_permission;
		}else{
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_intro_main;
		}
	}
}
