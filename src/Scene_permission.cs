/*
 * Consent screen. The agreement toggle enables the start button, and NextScene requests
 * permissions, waits 0.5 seconds and then sets Main.cur_scene, which Main.Update turns into a
 * scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using SA.Common.Pattern;

public class Scene_permission : MonoBehaviour
{
	[SerializeField]
	public GameObject agreementObj;
	public UIButton mGoStartBtn;

	public void OpenPopup(){
		agreementObj.SetActive(true);
	}

	private void OpenPopupCallBack(bool bOK, object caller){
		if(bOK)
		{
			NextScene();
		}
	}
 	
 	public void NextScene()
 	{
		StartCoroutine(DelayNextScene());
 	}

	private IEnumerator DelayNextScene(){
		Day7AdPlugin.AndroidInterface.requestPermission();

		yield return new WaitForSeconds(0.5f);

		// The scene change only takes effect on Main's next Update, when cur_scene and old_scene
		// differ.
		MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_intro_main;
	}

	public void CheckAgree(UIToggle toggle) {
		mGoStartBtn.isEnabled = toggle.value;
	}
}
