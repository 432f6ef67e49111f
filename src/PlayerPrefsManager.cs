/*
 * Has no members beyond its constructor; it only offers the shared Instance.
 */
using UnityEngine;

public class PlayerPrefsManager : ClassSingleton<PlayerPrefsManager>
{	
	public PlayerPrefsManager(){}
	



}
