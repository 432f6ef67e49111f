/*
 * The same five empty click handlers as EventManager, on the scene singleton base iGoSingleTone
 * instead of a plain component.
 */
using UnityEngine;

public class EventManagerSingleTone<T> : iGoSingleTone<T> where T : iGoSingleTone<T>{
	
	public virtual void OnCreate(GameObject gui){}
	public virtual void OnClick(GameObject gui){}
	public virtual void OnPress(GameObject gui){}
	public virtual void OnRelease(GameObject gui){}
	public virtual void OnActivate(GameObject gui){}
}
