/*
 * Exposes showBtn, which turns titleBtn back on after Photo_Event hides it when the full photo
 * closes.
 */
using UnityEngine;

public class Photo_Save : MonoBehaviour {

	public GameObject titleBtn;

	public void showBtn(){
		titleBtn.SetActive (true);
	}
}
