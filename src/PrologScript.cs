/*
 * Handles taps on the dialog buttons by button name. Back and gold only log, while skip and next
 * switch the name sprite between normal and double scale.
 */
using UnityEngine;

public class PrologScript : MonoBehaviour {

    public GameObject name_Sprit1;
    public UISprite sprite_name;
	
	// Use this for initialization
	void Start () {
		
		
	}
		
	//==============================================================

    /************** Function Info **************
	다이얼 로그 클릭 버튼
	**********************************************/
	public void click_button(UIButton uiBtn)
	{
		if (uiBtn.name == "btn_back")
		{
			Debug.Log("1");
		}
		else if(uiBtn.name == "btn_gold")
		{
			Debug.Log("2");
		}
		else if(uiBtn.name == "btn_skip")
		{
			Debug.Log("3");
			// The two-argument Vector3 constructor sets z to 0.
			sprite_name.transform.localScale = new Vector3(1,1);
		}
		else if(uiBtn.name == "btn_next")
		{
			Debug.Log("4");
			sprite_name.transform.localScale = new Vector3(2f,2f);
		}
	}
	
	//==============================================================
	
    /************** Function Info **************
	튜토리얼 버튼
	**********************************************/
	public void click_btn()
	{
		
	}
}
