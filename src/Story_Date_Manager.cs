using UnityEngine;

/// <summary>
/// Singleton whose static flags carry state between scenes. On Start it hides the ad icon and
/// activates one of two objects chosen by flag.
/// </summary>
public class Story_Date_Manager : MonoSingleton<Story_Date_Manager> {
	public int mClick_number = 0;

	public bool dateFlag = false;
	public static bool prologue = false;
	public static int flag = 0;
	public static bool goodBeyFlag = false;
	public static bool eventFlag = false;
	public static bool endingFlag = false;
	public static bool specialDateFlag = false;
	public static int specialDateGirlNo = 0;

	//UI_Play_Background
	public UI2DSprite playBg;

	//{"0- 프롤로그", "1- 그외 동작"}
	public GameObject[] objects;
	
	void Start()
	{
		Day7ADLib.Instance.HideADMainIcon();
		// flag 0 or 1 activates objects[flag] and then resets flag to 0. flag 2 activates
		// objects[1] and keeps the flag. Values above 2 activate nothing.
		if (flag < 2) {
			objects [flag].SetActive (true);
			flag = 0;
		} else if (flag == 2) {
			objects[1].SetActive ( true);
		}
	}
}
