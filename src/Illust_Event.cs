/*
 * Handles taps on the illustration screen. Taps on a child of an object named "touch1" to "touch5"
 * play a voice effect for that girl, chosen at random from three. The save button writes the
 * texture of the shown illustration through ScreenshotManager and shows a toast. While the
 * component is enabled it subscribes ImageSaved, an empty handler, to
 * ScreenshotManager.OnImageSaved, and it unsubscribes on disable.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Illust_Event : EventManager
{
	public GameObject object_illust;
	public GameObject playScript;

	private bool soundPlayFlag = false;

	void OnEnable() 
	{ 
		ScreenshotManager.OnImageSaved += ImageSaved;
	}
	void OnDisable()
	{
		ScreenshotManager.OnImageSaved -= ImageSaved;
	}

	public override void OnClick(GameObject gui)
	{
		if ("touch1".Equals (gui.transform.parent.name) || "touch2".Equals (gui.transform.parent.name) || "touch3".Equals (gui.transform.parent.name) || "touch4".Equals (gui.transform.parent.name) || "touch5".Equals (gui.transform.parent.name)) 
		{
			// Touch taps are ignored while soundPlayFlag is set, and only delayPlaySound changes
			// that flag.
			if(soundPlayFlag == true)
			{
				return;
			}
			//girlNo, touchNo
			int girlNo = int.Parse(gui.transform.parent.name.Substring(gui.transform.parent.name.Length - 1,1));
			soundPlay(girlNo, gui.name);
		} 
		else if (gui.name.Equals ("illust_save")) 
		{
			string bgname = object_illust.GetComponent<UI2DSprite>().sprite2D.name;

			ScreenshotManager.SaveImage (MonoSingleton<Main>.Instance.getPhotoSprite(bgname).texture , bgname, "png", "jpg");

			string txt = "일러스트가 저장되었습니다.";

			AndroidToast.ShowToastNotification(txt);

			if (MonoSingleton<HomeScript>.Instance != null)
			{
				MonoSingleton<HomeScript>.Instance.titleView.viewGoldUI();
			}
		}
			


	}

	void ImageSaved(string path)
	{
	}

	private void soundPlay(int girlNo, string touchPoint)
	{
		// Next(1,4) returns 1, 2 or 3, so a key looks like "girl3_date_<touch>_sound_2".
		int numberRandom = Main.random.Next (1,4);

		string soundKey = string.Format("girl{0}_date_{1}_sound_{2}", girlNo, touchPoint, numberRandom);
		MonoSingleton<Main>.Instance.playEffect(soundKey);
	}

	private IEnumerator delayPlaySound(float delay){
		soundPlayFlag = true;
		yield return new WaitForSeconds (delay);
		soundPlayFlag = false;
	}
}
