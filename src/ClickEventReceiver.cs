/*
 * Relays a UI object's create, click, press and release events by message name to a receiver
 * object, passing itself as the argument; when no receiver is assigned, Start finds one by name
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClickEventReceiver : MonoBehaviour{
    public GameObject Reciver;							//클릭시 통지 받을 GameObject
	private string	RootName= string.Empty;

	void _SendMessage( string messageName)
	{
		if(Reciver == null)
		{
			Debug.LogWarning("Not Find Reciver:"+this.gameObject.name);
			return;
		}
		Reciver.SendMessage(messageName,this.gameObject);
	}
	
	void Awake()
	{
	}

	IEnumerator Start ()
	{
		if( Reciver == null )
		{
			// Retries every Util.yieldTime seconds, so OnCreate is sent only once the receiver
			// exists.
			while(true)
			{
				Reciver = GameObject.Find("GUI@"+RootName); 				//"GUI@" 라는 게임 오브젝트 안에 모든 컨트롤의 ClickEvent 함수가 모여 있습니다.
				if( Reciver != null)
					break;
                yield return new WaitForSeconds(Util.yieldTime);
			}
		}
		_SendMessage( "OnCreate");
	}
	
	void OnClick()
	{
		_SendMessage("OnClick");
	}

	void OnPress( bool isPressed )
	{
		if( this.enabled == true )
		{
			if( isPressed == true ) 
				_SendMessage("OnPress");
			else
				_SendMessage("OnRelease");
		}
	}

	void OnActivate()
	{
	}
}
