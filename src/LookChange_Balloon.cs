/*
 * Shows a speech balloon and a short change of expression on the "girl2" child after a look gift.
 * onBalloon acts only while LookChange_Event.smileFlag is set. The coroutine sets an alternate
 * face for girls 1 to 5 with that girl's script, waits two seconds and restores the first face. It
 * then hides the balloon and clears smileFlag, so later calls do nothing until another gift sets
 * the flag.
 */
using UnityEngine;
using System.Collections;

public class LookChange_Balloon : MonoBehaviour {

	public GameObject scene_look_change;

	public void onBalloon(int girlNo)
	{
		if (scene_look_change.GetComponent<LookChange_Event>().smileFlag == true) 
		{
			StartCoroutine (OpenSmaile (girlNo));
		}
			
	}
	
	IEnumerator OpenSmaile(int girlNo)
	{
		gameObject.transform.Find ("balloon").gameObject.SetActive (true);

		// Each girl number 1 to 5 reads a different script component on "girl2". Any other value
		// skips the wait and hides the balloon at once.
		switch(girlNo)
		{
		case 1:
			gameObject.transform.Find("girl2").GetComponent<Yumi_script>().characterSetting (1, "g1_f_2", true, false);
			yield return new WaitForSeconds(2.0f);
			gameObject.transform.Find("girl2").GetComponent<Yumi_script>().characterSetting (1, "g1_f_1", true, false);
			break;
			
		case 2:
			gameObject.transform.Find("girl2").GetComponent<Daeun_script>().characterSetting (1, "g2_f_3", true, false);
			yield return new WaitForSeconds(2.0f);
			gameObject.transform.Find("girl2").GetComponent<Daeun_script>().characterSetting (1, "g2_f_1", true, false);
			break;
			
		case 3:
			gameObject.transform.Find("girl2").GetComponent<Danbi_script>().characterSetting (1, "g3_f_2", true, false);
			yield return new WaitForSeconds(2.0f);
			gameObject.transform.Find("girl2").GetComponent<Danbi_script>().characterSetting (1, "g3_f_1", true, false);
			break;
			
		case 4:
			gameObject.transform.Find("girl2").GetComponent<Huiyeon_script>().characterSetting (1, "g4_f_2", true, false);
			yield return new WaitForSeconds(2.0f);
			gameObject.transform.Find("girl2").GetComponent<Huiyeon_script>().characterSetting (1, "g4_f_1", true, false);
			break;
			
		case 5:
			gameObject.transform.Find("girl2").GetComponent<sujeong_script>().characterSetting (1, "g5_f_2", true, false);
			yield return new WaitForSeconds(2.0f);
			gameObject.transform.Find("girl2").GetComponent<sujeong_script>().characterSetting (1, "g5_f_1", true, false);
			break;
		}
		
		gameObject.transform.Find ("balloon").gameObject.SetActive (false);
		scene_look_change.GetComponent<LookChange_Event>().smileFlag = false;

	}
}
