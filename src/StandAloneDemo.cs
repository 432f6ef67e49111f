/*
 * Holds a sample component that appends its name and number to a scene text object. It also holds
 * a data class that keeps gold and cash as strings behind int properties, and a demo behaviour
 * whose Start only builds three file paths in the temporary folder.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;

public class MyComponent : MonoBehaviour {
	public int JustSomething;
	public string MyName;

	// Use this for initialization
	void Start () {
		GUIText GUIDisplay = GameObject.Find("GUI Text").GetComponent<GUIText>();
		string CurrentText = GUIDisplay.text;
		GUIDisplay.text = CurrentText + "\nComponent started! " + MyName + " [" + JustSomething + "]";
	}
}

public class MyObject
{

	public int gold
	{
		get
		{
			// int.Parse throws if the stored string is not a number; the field starts as "0", so
			// an unset value reads as 0.
			return int.Parse(mGold);
		}
		
		set
		{
			mGold = value.ToString();
		}
	}
	
	
	
	public int cash
	{
		get
		{
			return int.Parse(mCash);
		}
		
		set
		{
			mCash = value.ToString();
		}
	}

	public List<int> puzzles
	{
		get
		{
			return mPuzzles;
		}
		
		set
		{
			// The setter copies into a new list, so later changes to the passed list don't reach
			// this object; passing null throws.
			mPuzzles = new List<int>();

			for(int i=0; i<value.Count; ++i)
			{
				Debug.Log(value[i].ToString());

				mPuzzles.Add(value[i]);
			}

		}
	}

	private List<int> mPuzzles;

	private string mGold = "0";
	private string mCash = "0";
}

public class StandAloneDemo : MonoBehaviour {

	void Start () {
		StandaloneReaderDemo();
		WritingDemo();
	}
	
	//==============================================================
	
	public void StandaloneReaderDemo(){

	}
	
	//==============================================================
	
	void StandaloneUrlDemo(){

	}
	
	//==============================================================
	
	void ShowMyDownloadedObjects(List<MyObject> myObjects){

	}
	
	//==============================================================
	
	void WritingDemo()
	{
		string userStatusFile = Path.GetTempPath() + "xUserStatus.xml";
		string userPuzzleFile = Path.GetTempPath() + "xUserPuzzle.xml";
		string userCharacterFile = Path.GetTempPath() + "xUserCharacter.xml";
	}
};
