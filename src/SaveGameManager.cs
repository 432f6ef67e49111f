/*
 * Holds a private texture and saving flag; the class has no method that reads them.
 */
using UnityEngine;

public class SaveGameManager : ClassSingleton<SaveGameManager> {
	private Texture2D mScreenImage; 
	private bool mSaving;
 
		public SaveGameManager(){}

}
