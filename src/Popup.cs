/*
 * Keeps a stack of open popups for the whole game. OpenPopUP maps a name to one of the assigned
 * popup objects, fills its labels from the text or caller, and restarts its opening tweens. It
 * then pushes a record of object, callback and caller and shows the popup. A yes or close click
 * reaches OnClick, and ClosPopUP pops the most recent record, hides that object and calls its
 * callback with the OK flag and the same caller. Popups therefore close in reverse order of
 * opening. The caller object serves both as display data for some popups and as the value handed
 * back to the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Popup : EventManagerSingleTone<Popup>
{

    public GameObject attend;                                      // 출석 팝업
    public GameObject buyItem;                                      // 구매 팝업
    public GameObject talk;                                             // Talk 팝업
    public GameObject answer;                                        // 정답 팝업
    public GameObject date;                                          // 데이트 팝업	
    public GameObject preview;                                     // 미리보기 팝업
    public GameObject review;                                       // 복기 팝업
    public GameObject buyGold;                                      // 골드 구매 팝업
    public GameObject goldEvent;                               // 이벤트 골드 팝업	
    public GameObject notice;                                       // 알림 팝업
    public GameObject sound;		                                // 사운드 팝업
	public GameObject transfer;										// 트렌스퍼 팝업
	public GameObject interimCheck;									// 중간 확인 팝업
	public GameObject bikini;										// 비키니 팝업


    public GameObject kakaoYellow; //카카오톡 (노란색) 팝업창   
    public GameObject agreement; //이용 방침 팝업창
	//--
	public GameObject checkGameobject;



    /// <summary>
    /// Each entry is a Hashtable with the keys gameObject, callback and caller, written in
    /// OpenPopUP and read in ClosPopUP.
    /// </summary>
    private Stack<Hashtable> stack = new Stack<Hashtable>();


    /// <summary>
    /// Every popup callback must match this signature; bOK is true for the yes button and false for
    /// close.
    /// </summary>
    public delegate void CALLBACK(bool bOK, object caller);   

    // Use this for initialization
    void Start()
    {
        
    }

   
    /************** Function Info **************
	 팝업창 오브젝트 관리 이벤트 호출 
	**********************************************/
    public override void OnClick(GameObject gui)
    {
        // The two name checks run independently, and a button with any other name is ignored.
        if (gui.name.Equals("yes"))
        {
            ClosPopUP(true);
        }

        if (gui.name.Equals("close"))
        {
            ClosPopUP(false);
        }
    }

    public void ClosPopUP(bool bOK)
    {
        // On an empty stack nothing is hidden or called back; only checkGameobject is cleared.
        if (stack.Count > 0)
        {
            Hashtable item = stack.Pop();
            GameObject gameObj = item["gameObject"] as GameObject;
            gameObj.SetActive(false);
            CALLBACK callback = item["callback"] as CALLBACK;

            if (callback != null)
            {
                object caller = item["caller"];

                // The callback runs after the popup is hidden, so it may open a new popup that
                // lands on top of the stack.
                callback(bOK, caller);
            }
        }

		checkGameobject = null;
    }
        
		
    /************** Function Info **************
	 팝업창 오픈
	**********************************************/
    public void OpenPopUP(string objName, string text = null, CALLBACK callback = null, object caller = null, bool twoBtn = false)
    {
		 // An unknown name gives null, and the method returns before anything is pushed, so no
		 // callback ever fires for that request.
		 checkGameobject = checkGameObject(objName);

        if (checkGameobject == null)
        {
            return;
        }

        // 팝업창 텍스트 출력
        if (checkGameobject.name.Equals("notice"))
        {
            if (text != null)
            {
				checkGameobject.transform.Find("boxGroup").transform.Find("comment").GetComponent<UILabel>().text = text;
            }
            // The notice has a one-button group and a two-button group, and exactly one is made
            // active. Callers that need a yes or no answer must pass twoBtn as true.
            if (twoBtn)
            {
				checkGameobject.transform.Find ("boxGroup").Find ("btnGroup").Find ("one").gameObject.SetActive (false);
                checkGameobject.transform.Find("boxGroup").Find("btnGroup").Find("two").gameObject.SetActive(true);
            }
            else
            {
                checkGameobject.transform.Find ("boxGroup").Find ("btnGroup").Find ("one").gameObject.SetActive (true);
                checkGameobject.transform.Find("boxGroup").Find("btnGroup").Find("two").gameObject.SetActive(false);
            }
        }
        else if (checkGameobject.name.Equals("date"))
        {
            // For the date popup the caller must be a string; it is shown in the icon and inserted
            // into the question text.
            string tempText = (string)caller;

            checkGameobject.transform.Find("boxGroup").Find("date_icon").Find("txt").GetComponent<UILabel>().text = tempText;
            string txt = string.Format("[{0}]으로\n선택하시겠습니까?", tempText);
            checkGameobject.transform.Find("boxGroup").Find("comment").GetComponent<UILabel>().text = txt;
        }
        else if (checkGameobject.name.Equals("preview"))
        {
            // For the preview popup the caller must be a Hashtable holding string values for
            // girlSpriteName, balloonTxt, age and comment. A missing key gives null labels, and a
            // non-string value throws on the cast.
            Hashtable tbl = caller as Hashtable;

            string girlSpriteName = (string)tbl["girlSpriteName"];
            string balloonTxt = (string)tbl["balloonTxt"];
            string age = (string)tbl["age"];
            string comment = (string)tbl["comment"];

            checkGameobject.transform.Find("boxGroup").Find("girl").Find("Sprite1").GetComponent<UISprite>().spriteName = girlSpriteName;
            checkGameobject.transform.Find("boxGroup").Find("comment").Find("balloon").Find("txt").GetComponent<UILabel>().text = balloonTxt;
            checkGameobject.transform.Find("boxGroup").Find("comment").Find("state").Find("age").GetComponent<UILabel>().text = age;
            checkGameobject.transform.Find("boxGroup").Find("comment").Find("state").Find("comment").GetComponent<UILabel>().text = comment;
        }

        // Both tweens are reset before playing, so a popup reopened mid-animation starts again
        // from its first frame.
        TweenColor tweenColor = checkGameobject.transform.Find("bg").GetComponent<TweenColor>();
        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();

        TweenScale tweenScale = checkGameobject.transform.Find("boxGroup").GetComponent<TweenScale>();
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();

        Hashtable item = new Hashtable();
        item.Add("gameObject", checkGameobject);
        item.Add("callback", callback);
        item.Add("caller", caller);

        // Opening the same popup twice pushes two records for one object; the first close hides it
        // while a record for it stays on the stack.
        stack.Push(item);

        checkGameobject.SetActive(true);
    }

    /************** Function Info **************
		오브젝트 있는지 체크
	**********************************************/
    private GameObject checkGameObject(string objName)
    {

        // This is a plain, case-sensitive string comparison, so the name passed to OpenPopUP must
        // match one of these exactly.
        if (objName.Equals("attend"))
        {
            return attend;
        }
        else if (objName.Equals("buyItem"))
        {
            return buyItem;
        }
        else if (objName.Equals("talk"))
        {
            return talk;
        }
        else if (objName.Equals("answer"))
        {
            return answer;
        }
        else if (objName.Equals("date"))
        {
            return date;
        }
        else if (objName.Equals("preview"))
        {
            return preview;
        }
        else if (objName.Equals("review"))
        {
            return review;
        }
        else if (objName.Equals("buyGold"))
        {
            return buyGold;
        }
		else if (objName.Equals("goldEvent"))
		{
			return goldEvent;
		}
        else if (objName.Equals("notice"))
        {
            return notice;
        }
        else if (objName.Equals("sound"))
        {
            return sound;
        }
		else if (objName.Equals("transfer"))
		{
			return transfer;
		}
		else if (objName.Equals("interimCheck"))
		{
			return interimCheck;
		}
		else if (objName.Equals("bikini"))
		{
			return bikini;
		}
		else if (objName.Equals("kakaoYellow"))
		{
			return kakaoYellow;
		}
        else if (objName.Equals("agreement"))
        {
            return agreement;
        }
        return null;
    }

		
}
