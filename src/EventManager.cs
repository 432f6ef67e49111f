/*
 * Empty virtual handlers matching ClickEventReceiver's message names; subclasses override them to
 * react and receive the sending object.
 */
using UnityEngine;

public class EventManager : MonoBehaviour{
	
	public virtual void OnCreate(GameObject gui){}
	public virtual void OnClick(GameObject gui){}
	public virtual void OnPress(GameObject gui){}
	public virtual void OnRelease(GameObject gui){}
	public virtual void OnActivate(GameObject gui){}
}
