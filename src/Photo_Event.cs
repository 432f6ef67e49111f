/*
 * Photo album with four folders, groups 1 to 4, shown as self, date, happy ending and bikini. Each
 * folder holds one photo per girl, 1 to 5. Start hides the ad icon, loads photo data and reveals
 * owned photos with their counts. A folder tap slides the arrow to that folder's height with
 * MoveStart and then shows that folder's contents. A photo tap opens a full view, and the save
 * button writes the shown image.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Photo_Event : EventManager
{
	public GameObject arrow;
	public GameObject[] toggleContents;

	public UILabel titleTxt;
	public UILabel[] photoCountTxt;

	public GameObject[] folderPhoto;
	public GameObject[] selfPhoto;
	public GameObject[] datePhoto;
	public GameObject[] endingPhoto;
	public GameObject[] bikiniPhoto;

	public GameObject fullPhoto;
	public GameObject titleBtn;

	private bool clickFlag = false;

	private int selfFolderPhotoNo = 0;
	private int dateFolderPhotoNo = 0;
	private int endingFolderPhotoNo = 0;
	private int bikiniFolderPhotoNo = 0;

	void Start(){
		Day7ADLib.Instance.HideADMainIcon();
		ClassSingleton<DataPaser>.Instance.getPhotoData();
		bindUIPhotoData();
	}
	
	public override void OnClick(GameObject gui)
	{
		if (gui.name.Equals ("back_btn")) 
		{
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_intro_main;
		} 
		else if (gui.name.IndexOf ("folder") >= 0) 
		{
			// clickFlag is set for the whole arrow slide, so folder taps during a slide are
			// dropped.
			if (clickFlag == true) 
			{
				return;
			}
			string title = string.Empty;
			int contentNo = 0;
			float distance = 0;
			
			// A name that contains "folder" but is not folder1 to folder4 keeps y 0, content 0 and
			// an empty title.
			if (gui.name.Equals ("folder1")) 
			{
				//셀카
				title = "셀카 모음";
				contentNo = 0;
				distance = 265.0f;
			} 
			else if (gui.name.Equals ("folder2")) 
			{
				//데이트
				title = "데이트";
				contentNo = 1;
				distance = 80.0f;
			} 
			else if (gui.name.Equals ("folder3")) 
			{
				//해피엔딩
				title = "해피엔딩";
				contentNo = 2;
				distance = -100.0f;
			}
			else if (gui.name.Equals ("folder4")) 
			{
				//비키니
				title = "바캉스";
				contentNo = 3;
				distance = -280.0f;
			}
				
			// Only the arrow's y changes, and x stays at -102.
			Vector3 vec = new Vector3(-102.0f,distance,0.0f);
			StartCoroutine(MoveStart(vec,  contentNo, title));
			
		} 
		else if (gui.name.IndexOf ("self_") >= 0 || gui.name.IndexOf ("date_") >= 0 || gui.name.IndexOf ("ending_") >= 0 || gui.name.IndexOf ("bikini_") >= 0) 
		{
			// The photo item's name doubles as the key for Main.getPhotoSprite.
			fullPhoto.transform.Find ("photo").GetComponent<UI2DSprite>().sprite2D = MonoSingleton<Main>.Instance.getPhotoSprite (gui.name);
			fullPhoto.SetActive (true);
		} 
		else if (gui.name.Equals("photo")) 
		{
			// Tapping the full photo closes it and hides the title button.
			fullPhoto.SetActive (false);
			titleBtn.SetActive (false);
		} 
		else if (gui.name.Equals ("illust_save")) 
		{
			string bgname = fullPhoto.transform.Find ("photo").GetComponent<UI2DSprite>().sprite2D.name;
			
			ScreenshotManager.SaveImage (MonoSingleton<Main>.Instance.getPhotoSprite(bgname).texture , bgname, "png", "jpg");

			string txt = "일러스트가 저장되었습니다.";
			
			AndroidToast.ShowToastNotification(txt);

			if (MonoSingleton<HomeScript>.Instance != null)
			{
				MonoSingleton<HomeScript>.Instance.titleView.viewGoldUI();
			}
		}
	}
			
	public void bindUIPhotoData()
	{
		List < PhotoData > dataList = ClassSingleton<DataInfo>.Instance.getPhotoDataList();

		int selfCnt = 0;
		int dateCnt = 0;
		int endingCnt = 0;
		int bikiniCnt = 0;

		foreach(PhotoData data in dataList)
		{
			if(data.groupNo == 1 && data.have == 1)
			{
				// The first owned photo of each group in list order becomes the folder cover. The
				// field is never reset, so later binds keep that cover.
				if(selfFolderPhotoNo == 0)
				{
					selfFolderPhotoNo = data.girlNo;
					folderPhoto[0].GetComponent<UISprite>().spriteName = "bg_p16_4_self_" + selfFolderPhotoNo;
				}
				openPhoto(data.groupNo, data.girlNo);
				selfCnt++;
			}
			else if(data.groupNo == 2 && data.have == 1)
			{
				if(dateFolderPhotoNo == 0)
				{
					dateFolderPhotoNo = data.girlNo;
					folderPhoto[1].GetComponent<UISprite>().spriteName = "bg_p16_4_date_" + dateFolderPhotoNo;
				}
				openPhoto(data.groupNo, data.girlNo);
				dateCnt++;
			}
			else if(data.groupNo == 3 && data.have == 1)
			{
				if(endingFolderPhotoNo == 0)
				{
					endingFolderPhotoNo = data.girlNo;
					folderPhoto[2].GetComponent<UISprite>().spriteName = "bg_p16_4_happy_" + endingFolderPhotoNo;
				}
				openPhoto(data.groupNo, data.girlNo);
				endingCnt++;
			}
			else if(data.groupNo == 4 && data.have == 1)
			{
				if(bikiniFolderPhotoNo == 0)
				{
					bikiniFolderPhotoNo = data.girlNo;
					folderPhoto[3].GetComponent<UISprite>().spriteName = "bg_p16_4_vacance_" + bikiniFolderPhotoNo;
				}
				openPhoto(data.groupNo, data.girlNo);
				bikiniCnt++;
			}
		}
		
		// The denominator is fixed at 5, one photo per girl.
		photoCountTxt[0].text = "(" + selfCnt.ToString() + "/5)";
		photoCountTxt[1].text = "(" + dateCnt.ToString() + "/5)";
		photoCountTxt[2].text = "(" + endingCnt.ToString() + "/5)";
		photoCountTxt[3].text = "(" + bikiniCnt.ToString() + "/5)";
	}

	private void openPhoto(int groupNo, int girlNo)
	{
		// girlNo is 1-based and indexes each array at girlNo - 1. The code hides the "default"
		// placeholder and shows the illustration child.
		switch(groupNo){
			case 1:
				//셀카
				selfPhoto[girlNo - 1].transform.Find("default").gameObject.SetActive(false);
				selfPhoto[girlNo - 1].transform.Find("illust_self_" + girlNo).gameObject.SetActive(true);
				break;

			case 2:
				//데이트
				datePhoto[girlNo - 1].transform.Find("default").gameObject.SetActive(false);
				datePhoto[girlNo - 1].transform.Find("illust_date_" + girlNo).gameObject.SetActive(true);
				break;

			case 3:
				//해피엔딩
				endingPhoto[girlNo - 1].transform.Find("default").gameObject.SetActive(false);
				endingPhoto[girlNo - 1].transform.Find("illust_ending_" + girlNo).gameObject.SetActive(true);
				break;

			case 4:
				//비키니
				bikiniPhoto[girlNo - 1].transform.Find("default").gameObject.SetActive(false);
				bikiniPhoto[girlNo - 1].transform.Find("illust_bikini_" + girlNo).gameObject.SetActive(true);
				break;
		}

	}
	
	public IEnumerator MoveStart(Vector3 vec , int contentNo, string title)
	{
		clickFlag = true;

		Vector3 startVec = arrow.transform.localPosition;
		float progress = 0.0f;
		
		while(true)
		{
			// At 5 units per second the slide takes about 0.2 s. At 60 fps progress grows by about
			// 0.083 a frame, so about 12 or 13 steps.
			progress += 5.0f * Time.deltaTime;
			
			// The loop ends on an exact match, or on the step after Lerp reached progress 1, since
			// start + (target - start) can miss the target by a rounding step.
			if(arrow.transform.localPosition.y == vec.y || progress > 1.0f)
			{
				clickFlag = false;
				titleTxt.text = title;
				changeContents(contentNo);
				progress = 0.0f;
				yield break;
			}

			arrow.transform.localPosition = Vector3.Lerp(startVec, vec, progress );

			// A 0.001 s wait resumes about one frame later, so each step follows a frame.
			yield return new WaitForSeconds (0.001f);
		}
	}

	private void changeContents(int contentNo){
		for(int i=0;i<toggleContents.Length;i++){
			if(i == contentNo){
				toggleContents[i].SetActive(true);
			}else{
				toggleContents[i].SetActive(false);
			}
			
		}
	}
}
