/*
 * Runs one story scene of the game from dialog-table rows. Unity calls Awake before Start: Awake
 * reads the character and day from prefs, asks the data parser to load one story (summer special
 * date, date, prologue, walk, goodbye, event, ending or school, with the first matching mode
 * winning) and sets the title. Start sets up the skip and bikini buttons, takes the loaded dialog
 * list and calls playData. Button handlers, popup callbacks and tween-finished delegates all lead
 * to playNext, which advances index, while btnClick_off locks input during animations and choices.
 * storyEnd writes progress and the static hsertScore to prefs for the mode that ran, then changes
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 게임플레이 스토리 switch 하기
public class game_play_script : MonoSingleton<game_play_script> 
{
	/// <summary>
	/// Holds the background; Start shows the inspector sprite and the first row with a background
	/// replaces it.
	/// </summary>
	public GameObject object_bg;
	public Sprite background;

	/// <summary>
	/// Its object name must be "sp_illust_page" for animationEnd and animationEnd2 to recognise its
	/// tweens, and it needs a child "touch{n}" for each character, with n being character_number +
	/// 1.
	/// </summary>
	public GameObject object_illust;

	public GameObject object_character;
	public GameObject object_profile_box;
	/// <summary>
	/// Named "sp_choice_box" so animationEnd hides it after the scale-down tween.
	/// </summary>
	public GameObject object_choice_box;

	/// <summary>
	/// Overlay faded from 0 to 1 and back to 0 around each background change after the first;
	/// animationEnd matches it by the name "object_bg_black".
	/// </summary>
	public GameObject object_bg_black;

	public UISprite btn_choice_1;
	public UISprite btn_choice_2;

	public UILabel label_name;
	public UILabel label_mes;
	public UIButton btn_skip;
	public UIButton btn_next;

	public UILabel titleTxt;
	public UILabel goldTxt;

	/// <summary>
	/// Start places it at (310, 64, 0) before the first row plays.
	/// </summary>
	public GameObject sp_character;
	public GameObject character_men;
	/// <summary>
	/// Raised 30 units and faded out whenever a choice or touch earns points.
	/// </summary>
	public GameObject heart;
	/// <summary>
	/// Large talk box, faded out once the skinship touch points appear.
	/// </summary>
	public GameObject talkBox;
	/// <summary>
	/// Small talk box used during skinship, with a "profile" sprite and a "Label_mes" label.
	/// </summary>
	public GameObject talkBoxSmall;
	/// <summary>
	/// Indexed by character_number; each entry needs children "touch1" and "touch2".
	/// </summary>
	public GameObject[] skinshipObject;
	public GameObject skinshipEx;

	public GameObject illustTitleBtn;

	public GameObject btn_bikini;

	/// <summary>
	/// Rows of the loaded story, walked by index. A row with end == 10 leads to storyEnd, so the
	/// list must reach such a row before index runs past its last element.
	/// </summary>
	private List<DialogTable> list_story;
	private DialogTable story_data;

	public UIAtlas shadow_men;
	public UIAtlas shadow_women;

	/// <summary>
	/// Current row in list_story; playNext adds one per step and the skip button jumps it forward.
	/// </summary>
	private int index;
	private int character_number;
	/// <summary>
	/// 0 reads a row's base name, line, character and face columns; 1 or 2 reads the columns of the
	/// choice the player picked.
	/// </summary>
	private int choice_number;
	/// <summary>
	/// True until the first row that names a background: that row swaps the sprite directly, and
	/// later ones go through the black fade.
	/// </summary>
	private bool basic_background = true;
	/// <summary>
	/// While true, finishing the illustration fade shows its touch zone and title button instead of
	/// moving on; illust_end sets it false so the fade-out then advances.
	/// </summary>
	public bool illust_ani = true;
	/// <summary>
	/// Tells the first half of the black fade (swap the sprite, fade back out) from the second half
	/// (hide the overlay, advance).
	/// </summary>
	private bool BG_ani = true;
	/// <summary>
	/// When true, clicked_button ignores every press, while clicked_choice only acts when it is
	/// true.
	/// </summary>
	private bool btnClick_off;
	private int dayNo;
    /// <summary>
    /// Static total of points from choices and skinship touches. It survives scene loads, is added
    /// to the charm scores in storyEnd's date and school paths and then zeroed, and btn_back also
    /// zeroes it.
    /// </summary>
    public static int hsertScore;

	/// <summary>
	/// Set by the first skip press, so a second press ends the story at once.
	/// </summary>
	private bool skipFlag;
	/// <summary>
	/// Passed to each girl's characterSetting; set for the special date or when the girl's bought
	/// look is switched on.
	/// </summary>
	private bool styleOn;
	/// <summary>
	/// True when the clicked date is this character's entry in DATE_SPECIAL_LIST; it hides the
	/// bikini button and makes checkBikiniFlag return false.
	/// </summary>
	private bool specialDateFlag;
	private bool walkFlag;
	/// <summary>
	/// Marks the goodbye story, so storyEnd skips the day and score updates once.
	/// </summary>
	private bool storyCheckFlag;

	/// <summary>
	/// Once true, playNext sends every further row to playSkinshipData instead of playData.
	/// </summary>
	private bool skinshipFlag;
	/// <summary>
	/// Blocks skinshipClicked_button until the reaction voice clip has had time to play.
	/// </summary>
	private bool skinshipBtnFlag;
	private bool skipDateEnd;

	/// <summary>
	/// Copied from the static Story_Date_Manager.specialDateFlag in Awake; it forces bikini sprites
	/// and makes storyEnd save no progress.
	/// </summary>
	private bool bikiniSpecialDateFlag;

	/// <summary>
	/// Set only when a skinship button row matches this girl and day.
	/// </summary>
	private GameObject touch1;
	private GameObject touch2;

	/// <summary>
	/// Set when skinship starts for character 0; girlCharacterSpriteChange then always sets up the
	/// first girl, whatever the row's character name.
	/// </summary>
	private bool yumiBikiniFlag;
	/// <summary>
	/// 0 for touch1, 1 for touch2 with low charm, 2 for touch2 with high charm; it picks
	/// choice_face_1..3 and choice_tag_1..3.
	/// </summary>
	private int skinshipChoice_number;

	/// <summary>
	/// Sets up buttons and layout using the flags Awake has already set, then starts playback at
	/// index 0.
	/// </summary>
	void Start()
	{

		object_bg.GetComponent<UI2DSprite>().sprite2D = background;


		// Skip appears only after storyEnd has stored ONEC_PLAY for this character, which it does
		// at the end of a school story.
		if (Prefs.getPrefsBoolean(Prefs.ONEC_PLAY + character_number))
			btn_skip.gameObject.SetActive(true);

		// Fridays hide skip again even when it was just shown.
		for(int i=0; i<Strings.FRIDAY_LIST.Length; i++)
		{
			if(Strings.FRIDAY_LIST[i] == dayNo)
			{
				btn_skip.gameObject.SetActive(false);
				break;
			}
		}

		// Walk, date, goodbye, event, ending and prologue scenes never offer skip.
		if(walkFlag || Story_Date_Manager.Instance.dateFlag || storyCheckFlag || Story_Date_Manager.eventFlag || Story_Date_Manager.flag == 2 
			|| Story_Date_Manager.prologue)
		{
			btn_skip.gameObject.SetActive(false);
		}

		if(walkFlag || Story_Date_Manager.flag == 2 || Story_Date_Manager.prologue || bikiniSpecialDateFlag || specialDateFlag)
			btn_bikini.SetActive(false);
		else
			btn_bikini.SetActive(true);


		sp_character.transform.localPosition = new Vector3(310, 64, 0);
		// Clears the male character sprite with a null face before any row is shown.
		character_men.GetComponent<characterMenScript>().characterSetting(null, false);

		// Awake has already asked the parser to load the story, so this list holds that story's
		// rows.
		list_story = ClassSingleton<DataInfo>.Instance.getDialogTableList();
		playData();
	}

	/// <summary>
	/// Picks the story for this scene from prefs and static flags. Only the first matching branch
	/// of the chain runs, so, for example, a date that falls on a walk day loads the date story,
	/// not the walk story.
	/// </summary>
	private void Awake()
	{
		character_number = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
		dayNo = Prefs.getPrefsInt(Prefs.PLAY_DAY);

		// walkFlag is true only when dayNo appears in WALK_DAY_LIST.
		for(int i=0; i<Strings.WALK_DAY_LIST.Length; i++)
		{
			if(Strings.WALK_DAY_LIST[i] == dayNo)
			{
				walkFlag = true;
				break;
			}
		}

		// On Fridays both skinship button tables are loaded for skinshipStart to read.
		for(int i=0; i<Strings.FRIDAY_LIST.Length; i++)
		{
			if(Strings.FRIDAY_LIST[i] == dayNo)
			{
				ClassSingleton<DataPaser>.Instance.getSkinshipBtnData();
                ClassSingleton<DataPaser>.Instance.getBikiniSkinshipBtnData();
				break;
			}
		}


		if(Story_Date_Manager.specialDateFlag)
		{
			// Clears the static flag and girl number at once so the next scene load doesn't repeat
			// the special date; the girl number is passed plus one, like every parser call here.
			Story_Date_Manager.specialDateFlag = false;
			bikiniSpecialDateFlag = true;
			ClassSingleton<DataPaser>.Instance.getSummerDateStory(Story_Date_Manager.specialDateGirlNo + 1);

			Story_Date_Manager.specialDateGirlNo = 0;
		}
		else if (Story_Date_Manager.Instance.dateFlag)
		{
			// The file name comes from the character's row of DATE_LIST_FILE_NAME at the index of
			// the clicked date.
			ClassSingleton<DataPaser>.Instance.getDateStory (character_number + 1, ClassSingleton<StringDatas>.Instance.DATE_LIST_FILE_NAME[character_number][Story_Date_Manager.Instance.mClick_number]);

			if (Story_Date_Manager.Instance.mClick_number == Strings.DATE_SPECIAL_LIST [character_number]) {
					specialDateFlag = true;
					styleOn = true;
			} else {
					specialDateFlag = false;

					// For an ordinary date, styleOn is set only if the girl row whose girlNo
					// equals character_number + 1 has both buyLook and lookChange equal to 1.
					List<GirlData> list = ClassSingleton<DataInfo>.Instance.getGirlDataList();
					for (int i = 0; i < list.Count; i++) {
						if (character_number + 1 == list [i].girlNo) {
							if (list [i].buyLook == 1 && list [i].lookChange == 1) {
								styleOn = true;
							}
						}
					}
			}
		}
		else if(Story_Date_Manager.prologue)
		{
			ClassSingleton<DataPaser>.Instance.getPrologueStory();
		}
		else if(walkFlag)
		{
			// weekNo is 2 when TRANSFER_WEEK_KEY is stored for the next-week girl, else 1.
			int weekNo = 1;
			int girlNo = Prefs.getPrefsInt(Prefs.NEXT_WEEK_GIRL_NO);

			if(Prefs.getPrefsBoolean(Prefs.TRANSFER_WEEK_KEY + girlNo))
				weekNo = 2;

			bool badEndFlag = false;
			if(dayNo == 35) // 한지우 친밀도 wlf 10번째 날 배드엔딩
				badEndFlag = true;

			ClassSingleton<DataPaser>.Instance.getWalkStory(girlNo + 1, weekNo, badEndFlag);
		}
		else if(Story_Date_Manager.goodBeyFlag)
		{
			storyCheckFlag = true;

			// goodBeyFlag stays set: HomeScript clears it once it has shown the transfer notice.
			// The transfer key is set before the goodbye story loads, and the stored data for
			// mGrilNo is reset.
			Prefs.setPrefsBoolean(Prefs.TRANSFER_WEEK_KEY + character_number, true);
			Prefs.dataReset(Popup_Transfer_Event.mGrilNo);
			Popup_Transfer_Event.mGrilNo = 0;

			ClassSingleton<DataPaser>.Instance.getGoodbyeStory(character_number + 1);
		}
		else if(Story_Date_Manager.eventFlag)
		{
			ClassSingleton<DataPaser>.Instance.getEventStory(character_number + 1);
		}
		else if(Story_Date_Manager.flag == 2)
		{
			ClassSingleton<DataPaser>.Instance.getEndingStory(character_number + 1);
		}
		else
		{
			ClassSingleton<DataPaser>.Instance.getSchoolStory(character_number + 1, dayNo);
		}


		// Day 36 and the prologue get fixed titles with gold only; every other day gets the "Day
		// N(label)" title.
		if(dayNo == 36) // 한지우 엔딩
		{
			titleTxt.text = "엔딩";
			viewGoldUI();
		}
		else if(Story_Date_Manager.prologue)
		{
			titleTxt.text = "프롤로그";
			viewGoldUI();
		}
		else
			viewGoldTitleUI(dayNo);
	}

	public void viewGoldUI()
	{
		// Reads gold straight from PlayerPrefs under PREFS_GOLD, so the label shows 0 when nothing
		// is stored.
		int goldCount = PlayerPrefs.GetInt(Prefs.PREFS_GOLD);
		goldTxt.text = goldCount.ToString();
	}

	/// <summary>
	/// Shows gold and builds the title from the first day row whose day_no matches; with no match
	/// the label is empty, giving for example "Day 12()".
	/// </summary>
	public void viewGoldTitleUI(int dayNo)
	{
		viewGoldUI();
		string day = string.Empty;
		List<DayData> list = ClassSingleton<DataInfo>.Instance.getDayDataList();
		for(int i=0; i<list.Count; i++)
		{
			if(list[i].day_no == dayNo)
			{
				day = list[i].day;
				break;
			}
		}
		titleTxt.text = "Day " + dayNo + "(" + day + ")";
	}
	
	
	/// <summary>
	/// Shows the row at index. A background change, an illustration or a skinship row each hand
	/// control to an animation or popup and return, and ordinary rows set the character and text
	/// and wait for a click.
	/// </summary>
	public void playData()
	{
		story_data = list_story[index];

		// A row with end equal to 10 ends the scene without showing anything.
		if(story_data.end == 10) // 스토리 끝
		{
			storyEnd();
			return;
		}

		// Sound starts before any visual branch, so it also plays for rows that return early.
		soundPlay();


		if(! string.Empty.Equals(story_data.background))
		{
			if(! basic_background)
			{
				// The row's text is shown but characterSetting is not run, and no click is needed:
				// when the fade-out finishes, animationEnd calls playNext by itself.
				PlayStoryMent();
				btnClick_off = true;
				BG_ani = true;
				object_bg_black.SetActive(true);
				TweenAlpha _tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_bg_black , 0f, 1f , 0f , 1f);
				EventDelegate _eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_bg_black , gameObject.GetComponent<game_play_script>() , "animationEnd");
				EventDelegate.Add(_tweenAlpha.onFinished , _eventDelegate);
				return;
			}
			else
			{
				// The first background is swapped without a fade and the same call goes on to the
				// checks below; in the prologue the sprite from Start stays.
				basic_background = false;
				if(! Story_Date_Manager.prologue)
				{
					object_bg.GetComponent<UI2DSprite>().sprite2D = Main.Instance.getBackgroundSprite(story_data.background);
				}
			}
		}

		if(story_data.illust.Length != 0)
		{
			// In ending mode the ending illustration opens at once; otherwise a notice popup comes
			// first and its callback opens the date illustration.
			if(Story_Date_Manager.endingFlag)
			{
				openIllust(true);
			}
			else
			{
				string msgPopup = "그녀를 터치해 보세요!\n터치하는 곳에 따라 달라지는\n그녀의 다양한 반응을\n들을 수 있습니다.";
				iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", msgPopup, popupOpenIllust, null, false);
			}

			// Illustration rows show no text; the illustration tweens and the illust_end button
			// drive what follows.
			return;
		}
		else if(story_data.skinship.Length != 0)
		{
			string msgPopup = "이번주의  호감도에 따라, 스킨십에 대한 그녀의 반응이 달라집니다.\n\n현재 호감도와 맞지 않는 스킨십을 고를 경우,\n그녀가 싫어할 수도 있습니다.";
			// Nothing else happens for this row: skinshipStart runs when the popup calls back.
			iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", msgPopup,skinshipStart, null, false);
		}
		else
		{
			if(story_data.profile_popup.Length != 0)
			{
				// Next stays disabled until the profile box is closed with btn_x; playNext enables
				// it again.
				btn_next.enabled = false;
				object_profile_box.SetActive(true);
				UILabel label_name = object_profile_box.transform.Find("Label_name").GetComponent<UILabel>();
				UILabel label_profile = object_profile_box.transform.Find("Label_ex").GetComponent<UILabel>();
				
				label_name.text = ClassSingleton<StringDatas>.Instance.CHARACTER_PROFILE[0][character_number];
				label_profile.text = ClassSingleton<StringDatas>.Instance.CHARACTER_PROFILE[1][character_number];
				
				TweenScale _tweenScale = ClassSingleton<TweenScript>.Instance.setTweenScaleUp(object_profile_box , 0f , 0.3f);
			}
			
			characterSetting();
			PlayStoryMent();
		}
	}

	/// <summary>
	/// Popup callback; it ignores bOK and always opens the date illustration.
	/// </summary>
	void popupOpenIllust(bool bOK, object caller)
	{
		illust_ani = true;
		btnClick_off = true;
		openIllust(false);
	}

	/// <summary>
	/// Fades the illustration in from 0 to 1 over 1.5 s and sets its sprite. Ending mode finishes
	/// in animationEnd2 and date mode in animationEnd. The sprite name, for example "illust_date_3"
	/// for character_number 2, is split by illust_end to record the photo.
	/// </summary>
	void openIllust(bool ending)
	{
		if(ending)
		{
			TweenAlpha _tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_illust , 0f, 1.5f , 0f , 1f);
			EventDelegate _eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_illust , gameObject.GetComponent<game_play_script>() , "animationEnd2");
			EventDelegate.Add(_tweenAlpha.onFinished , _eventDelegate);
			object_illust.SetActive(true);	
			
			string spriteName = Strings.sbBuilder().AppendFormat("illust_ending_{0}" , character_number + 1).ToString();
			object_illust.GetComponent<UI2DSprite>().sprite2D = Main.Instance.getPhotoSprite(spriteName);
		}
		else
		{
			TweenAlpha _tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_illust , 0f, 1.5f , 0f , 1f);
			EventDelegate _eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_illust , gameObject.GetComponent<game_play_script>() , "animationEnd");
			EventDelegate.Add(_tweenAlpha.onFinished , _eventDelegate);
			object_illust.SetActive(true);	
			
			string spriteName = Strings.sbBuilder().AppendFormat("illust_date_{0}" , character_number + 1).ToString();
			object_illust.GetComponent<UI2DSprite>().sprite2D = Main.Instance.getPhotoSprite(spriteName);
			
		}
	}
	
	/// <summary>
	/// Skinship version of playData: after the end check it only sets the girl's face and the small
	/// talk box, with no background, sound or choice handling.
	/// </summary>
	public void playSkinshipData()
	{
		story_data = list_story[index];
		if(story_data.end == 10) // 스토리 끝
		{
			storyEnd();
			return;
		}

		skinshipCharacterSetting();
		skinshipStoryMent();
	}

	/// <summary>
	/// Popup callback that switches the scene into skinship mode whatever bOK is: it shows this
	/// girl's view, places the touch points from the button table and zooms the view in.
	/// </summary>
	void skinshipStart(bool bOK, object caller)
	{
		skinshipFlag = true;
		btnClick_off = true;

        if (character_number == 0)
            yumiBikiniFlag = true;

		skinshipCharacterSetting();
		btn_bikini.SetActive(false);

		GameObject skinshipViewObj = skinshipObject[character_number];

		object_character.transform.Find("sp_character_left").gameObject.SetActive(true);
		object_character.transform.Find("sp_character_right").gameObject.SetActive(false);
		skinshipViewObj.SetActive(true);
		skinshipEx.SetActive(true);
		
		// Uses the bikini button table whenever the bikini look applies to this girl.
		List<SkinshipBtnData> list = ClassSingleton<DataInfo>.Instance.getSkinshipBtnDataList();

		if(checkBikiniFlag(character_number))
			list = ClassSingleton<DataInfo>.Instance.getBikiniSkinshipBtnDataList();

		// Only rows for this girl (girlNo = character_number + 1) and this day move a touch point.
		// For example, a row with girlNo 2, day 5 and btnNo 1 places touch1 at its x and y for
		// character 1 on day 5.
		for(int i=0; i<list.Count; i++)
		{
			if(list[i].girlNo == character_number + 1)
			{
				if(list[i].day == dayNo)
				{
					if(list[i].btnNo == 1)
					{
						skinshipViewObj.transform.Find("touch1").transform.localPosition = new Vector3(list[i].x, list[i].y, 0);
						touch1 = skinshipViewObj.transform.Find("touch1").gameObject;
					}
					else if(list[i].btnNo == 2)
					{
						skinshipViewObj.transform.Find("touch2").transform.localPosition = new Vector3(list[i].x, list[i].y, 0);
						touch2 = skinshipViewObj.transform.Find("touch2").gameObject;
					}
				}
			}
		}
		
		// The view moves to (145, -120) and scales from 1 to 1.2 over 0.5 s; the end of the scale
		// tween calls skinshipAnimationEnd.
		Vector3 start_postion = skinshipViewObj.transform.localPosition;
		//상반신 일때..
		Vector3 end_postion = new Vector3(145, -120, 0);
		
		Vector3 start_scale = new Vector3(1f, 1f, 1f);
		Vector3 end_scale = new Vector3(1.2f, 1.2f, 1f);
		
		TweenScale _tweenScale = ClassSingleton<TweenScript>.Instance.setTweenScaleUp2(skinshipViewObj , 0f , 0.5f, start_scale, end_scale);
		
		ClassSingleton<TweenScript>.Instance.setTweenPosition(skinshipViewObj, 0, 0.5f, start_postion, end_postion);

		EventDelegate _eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(skinshipViewObj , gameObject.GetComponent<game_play_script>() , "skinshipAnimationEnd");
		EventDelegate.Add(_tweenScale.onFinished , _eventDelegate);
	}

	/// <summary>
	/// Tween callback that fades out the large talk box and shows both touch points pulsing, ready
	/// for skinshipTouch.
	/// </summary>
	public void skinshipAnimationEnd(GameObject _gameObject)
	{
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(talkBox, 0f, 0.8f, 1f, 0f);
		
		touch1.SetActive(true);
		touch2.SetActive(true);
		ClassSingleton<TweenScript>.Instance.setTweenScalePingPong(touch1, 0f, 0.5f);
		ClassSingleton<TweenScript>.Instance.setTweenScalePingPong(touch2, 0f, 0.5f);
	}

	/// <summary>
	/// Handles a touch point: it scores the touch, plays the voice and advances at once to the
	/// reaction row, which reads skinshipChoice_number.
	/// </summary>
	public void skinshipTouch(GameObject button)
	{
		talkBoxSmall.SetActive(true);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(talkBoxSmall, 0f, 0.8f, 0.6f, 1f);
		touch1.SetActive(false);
		touch2.SetActive(false);

		string voiceKeyStr = string.Empty;
		if("touch1".Equals(button.name))
		{
			skinshipChoice_number = 0;
			game_play_script.hsertScore += 1;
			skinshipHeart("bg_p4_2_2_1");
			voiceKeyStr = Strings.sbBuilder().AppendFormat("girl{0}_school{1}_sound_1_1" , character_number + 1, dayNo).ToString();
		}
		else if("touch2".Equals(button.name))
		{
			// touch2 depends on INIT_CHARM_SCORE: at 8 it gives no points and reaction 1, and at 9
			// or more it gives 2 points, a heart and reaction 2.
			int charmScore = Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE);

			if(charmScore < 9)
			{
				skinshipChoice_number = 1;
				voiceKeyStr = Strings.sbBuilder().AppendFormat("girl{0}_school{1}_sound_2_1" , character_number + 1, dayNo).ToString();
			}
			else
			{
				skinshipChoice_number = 2;
				game_play_script.hsertScore += 2;
				skinshipHeart("bg_p4_2_2_2");
				voiceKeyStr = Strings.sbBuilder().AppendFormat("girl{0}_school{1}_sound_2_2" , character_number + 1, dayNo).ToString();
			}
		}

		Main.Instance.playEffect(voiceKeyStr,false , 0 , 0);

		skinshipBtnFlag = true;
		// The audio item for the key must exist, since the delay is read from the length of its
		// first sub-item's clip.
		StartCoroutine(delaySkinshipNext(AudioController.GetAudioItem(voiceKeyStr).subItems[0].Clip.length));
		playNext();
	}

	/// <summary>
	/// Clears skinshipBtnFlag after delayTime seconds, so next presses work again once the voice
	/// has played.
	/// </summary>
	public IEnumerator delaySkinshipNext(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		skinshipBtnFlag = false;
	}

	/// <summary>
	/// Sets the heart sprite, raises it 30 units over 1 s and fades it from 1 to 0 over 1.2 s.
	/// </summary>
	void skinshipHeart(string spriteName)
	{
		heart.transform.Find("Sprite").GetComponent<UISprite>().spriteName = spriteName;
		heart.SetActive(true);
		Vector3 start_position = heart.transform.localPosition;
		Vector3 end_position = new Vector3(heart.transform.localPosition.x , heart.transform.localPosition.y + 30, 0);
		ClassSingleton<TweenScript>.Instance.setTweenPosition(heart, 0, 1.0f, start_position, end_position);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(heart , 0f , 1.2f , 1f , 0f);
	}

	/// <summary>
	/// Plays the row's voice segment, effect and BGM, each only when its column is non-empty.
	/// </summary>
	public void soundPlay()
	{
		if(! string.Empty.Equals(story_data.voice_start))
		{
			double startTime;
			// Times are parsed as TimeSpan text and turned into seconds; "00:00:03.5" becomes 3500
			// ms, then 3.5. When voice_start is set, voice_end must parse too.
			System.TimeSpan item = System.TimeSpan.Parse (story_data.voice_start);
			startTime = item.TotalMilliseconds * 0.001;
			double endTime = System.TimeSpan.Parse (story_data.voice_end).TotalMilliseconds * 0.001;

			string voiceKeyStr = Strings.sbBuilder ().AppendFormat ("girl{0}_date", (character_number + 1)).ToString ();
			Main.Instance.playEffect (voiceKeyStr, true, (float)startTime, (float)endTime);
		}


		if(story_data.sound_effect.Length != 0)
		{
			Main.Instance.playEffect(story_data.sound_effect, false, 0, 0);
		}

		if(story_data.bgm.Length != 0)
		{
			Main.Instance.playBgm(story_data.bgm);
		}
	}
	
	
	/// <summary>
	/// Puts the row's speaker in one of three slots: girls on the left, the male lead on the right,
	/// and shadow figures in the center from the men's or women's atlas; any other name hides all
	/// three.
	/// </summary>
	public void characterSetting()
	{
		GameObject characterLeftObject = object_character.transform.Find("sp_character_left").gameObject;
		GameObject characterRightObject = object_character.transform.Find("sp_character_right").gameObject;
		GameObject characterCenterObject = object_character.transform.Find("sp_character_center").gameObject;
		
		string face = string.Empty;
		string character = string.Empty;
		
		// Uses the same choice_number columns as PlayStoryMent, so the face and text match the
		// picked branch.
		if(choice_number == 0)
		{
			character = story_data.character;
			face = story_data.face;
		}
		else if(choice_number == 1)
		{
			character = story_data.character_1;
			face = story_data.choice_face_1;
		}
		else if(choice_number == 2)
		{
			character = story_data.character_2;
			face = story_data.choice_face_2;
		}
		
		characterCenterObject.SetActive(false);
		characterRightObject.SetActive(false);
		characterLeftObject.SetActive(true);
		
		// Matching uses Contains, so a name with any suffix, such as a style digit, still matches,
		// and the girl check comes before all other branches.
		if(character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[0])
		   || character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[1])
		   || character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[2])
		   || character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[3])
		   || character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[4])
		   )
		{
			girlCharacterSpriteChange(characterLeftObject, character, face);
			
		}
		else if(character.Contains("한지우"))
		{
			characterLeftObject.SetActive(false);
			characterRightObject.SetActive(true);
			characterRightObject.transform.Find("prefab_character_men").GetComponent<characterMenScript>().characterSetting(face, 
		                                                                                                                bikiniSpecialDateFlag);
		}
		else if("s_b_s".Equals(character) || "s_b1".Equals(character)
			|| "s_b2".Equals(character) || "s_fa".Equals(character)
			|| "s_man".Equals(character))
		{
			characterLeftObject.SetActive(false);
			characterCenterObject.SetActive(true);
			characterCenterObject.transform.localPosition = new Vector3(-1, 24, 0);
			characterCenterObject.GetComponent<UISprite>().atlas = shadow_men;
			characterCenterObject.GetComponent<UISprite>().spriteName = character;
			characterCenterObject.GetComponent<UISprite>().MakePixelPerfect();
		}
		else if("s_g_s".Equals(character) || "s_ma".Equals(character)
			|| "s_w1".Equals(character) || "s_w2".Equals(character)
			|| "s_woman".Equals(character))
		{
			characterLeftObject.SetActive(false);
			characterCenterObject.SetActive(true);
			characterCenterObject.transform.localPosition = new Vector3(33, 100, 0);
			characterCenterObject.GetComponent<UISprite>().atlas = shadow_women;
			characterCenterObject.GetComponent<UISprite>().spriteName = character;
			characterCenterObject.GetComponent<UISprite>().MakePixelPerfect();
		}
		else  // 캐릭터가 null
		{
			characterLeftObject.SetActive(false);
			characterRightObject.SetActive(false);
			characterCenterObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Whatever the branches below look like, face is empty when they are checked, so the character
	/// comes from the character column and the face from choice_face_1, 2 or 3 by
	/// skinshipChoice_number.
	/// </summary>
	public void skinshipCharacterSetting()
	{
		GameObject characterLeftObject = object_character.transform.Find("sp_character_left").gameObject;
		
		string face = string.Empty;
		string character = string.Empty;
		
		if(string.Empty.Equals(face))
		{
			character = story_data.character;
		}
		
		if(string.Empty.Equals (face))
		{
			if(skinshipChoice_number == 0)
				face = story_data.choice_face_1;
			else if(skinshipChoice_number == 1)
				face = story_data.choice_face_2;
			else if(skinshipChoice_number == 2)
				face = story_data.choice_face_3;
			
		}
		else if(! string.Empty.Equals(story_data.choice_face_1))
		{
			if(skinshipChoice_number == 0)
			{
				face = story_data.choice_face_1;
			}
			else if(skinshipChoice_number == 1)
			{
				face = story_data.choice_face_2;
			}
			else if(skinshipChoice_number == 2)
			{
				face = story_data.choice_face_3;
			}
		}
		

		characterLeftObject.SetActive(true);

		girlCharacterSpriteChange(characterLeftObject, character, face);
	}
	
	/// <summary>
	/// Turns off all five girl rigs, then sets up the one whose name the character contains. The
	/// style number is the last character when it is 1 or 2, so a name ending in "2" gives style 2
	/// and any other ending gives 0.
	/// </summary>
	void girlCharacterSpriteChange(GameObject characterLeft, string character, string faceName)
	{
		int styleNo = 0;
		
		characterLeft.transform.Find("yumi_character").GetComponent<Yumi_script>().characterEnabled(false);
		characterLeft.transform.Find("daeun_character").GetComponent<Daeun_script>().characterEnabled(false);
		characterLeft.transform.Find("danbi_character").GetComponent<Danbi_script>().characterEnabled(false);
		characterLeft.transform.Find("huiyeon_character").GetComponent<Huiyeon_script>().characterEnabled(false);
		characterLeft.transform.Find("sujeong_character").GetComponent<sujeong_script>().characterEnabled(false);
		
		// The empty check keeps Substring from running on an empty name.
		if(! string.Empty.Equals(character))
		{
			if(character.Substring(character.Length - 1, 1).Contains("1")
			   || character.Substring(character.Length - 1, 1).Contains("2"))
			{
				styleNo = int.Parse(character.Substring(character.Length - 1, 1));
			}
		}
		
		if(character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[0]) || yumiBikiniFlag)
		{
			characterLeft.transform.Find("yumi_character").GetComponent<Yumi_script>().characterSetting(styleNo, 
			                                                                                             faceName,
			                                                                                             styleOn,
			                                                                                             checkBikiniFlag(0));
		}
		else if(character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[1]))
		{          
			characterLeft.transform.Find("daeun_character").GetComponent<Daeun_script>().characterSetting(styleNo, 
			                                                                                              faceName,
			                                                                                              styleOn,
			                                                                                              checkBikiniFlag(1));
		}
		else if(character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[2]))
		{
			characterLeft.transform.Find("danbi_character").GetComponent<Danbi_script>().characterSetting(styleNo, 
			                                                                                              faceName,
			                                                                                              styleOn,
			                                                                                              checkBikiniFlag(2));
		}
		else if(character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[3]))
		{
			characterLeft.transform.Find("huiyeon_character").GetComponent<Huiyeon_script>().characterSetting(styleNo, 
			                                                                                                  faceName,
			                                                                                                  styleOn,
			                                                                                                  checkBikiniFlag(3));
		}
		else if(character.Contains(ClassSingleton<StringDatas>.Instance.GIRL_CHARACTER_NAME[4]))
		{
			characterLeft.transform.Find("sujeong_character").GetComponent<sujeong_script>().characterSetting(styleNo, 
			                                                                                                  faceName,
			                                                                                                  styleOn,
			                                                                                                  checkBikiniFlag(4));
		}
	}

	/// <summary>
	/// Returns true during the summer special date; otherwise it reads the pref
	/// "{GIRL_BIKINI_ON}_{girlNo}" with a 0-based girlNo. A special date always turns the result
	/// back to false.
	/// </summary>
	bool checkBikiniFlag(int girlNo)
	{
		bool bikiniOn = false;

		if(bikiniSpecialDateFlag)
		{
			bikiniOn = true;
		}
		else
		{
			string key = Strings.sbBuilder().AppendFormat ("{0}_{1}", Prefs.GIRL_BIKINI_ON, girlNo).ToString ();
			
			if (Prefs.getPrefsBoolean (key)) {
				bikiniOn = true;
			} else {
				bikiniOn = false;
			}
		}
		
		if(bikiniOn && specialDateFlag)
		{
			bikiniOn = false;
		}
		
		return bikiniOn;
	}
	
	/// <summary>
	/// Maps the six speaker names to SKINSHIP_PROFILE_ICON entries 0 to 5; any other name gives an
	/// empty sprite name.
	/// </summary>
	string getProfileName(string name)
	{
		string spriteName = string.Empty;
		
		if("한지우".Equals(name))
			spriteName = ImgDatas.SKINSHIP_PROFILE_ICON[0];
		else if("김유미".Equals(name))
			spriteName = ImgDatas.SKINSHIP_PROFILE_ICON[1];
		else if("서다은".Equals(name))
			spriteName = ImgDatas.SKINSHIP_PROFILE_ICON[2];
		else if("정단비".Equals(name))
			spriteName = ImgDatas.SKINSHIP_PROFILE_ICON[3];
		else if("채희연".Equals(name))
			spriteName = ImgDatas.SKINSHIP_PROFILE_ICON[4];
		else if("문수정".Equals(name))
			spriteName = ImgDatas.SKINSHIP_PROFILE_ICON[5];
		
		return spriteName;
	}
	
	/// <summary>
	/// Shows the speaker and line for the current choice_number, then opens the choice box when the
	/// row offers a choice.
	/// </summary>
	public void PlayStoryMent()
	{
		
		if(choice_number == 0)
		{
			label_name.text = story_data.name;
			label_mes.text = story_data.ment;
		}
		else if(choice_number == 1)
		{
			label_name.text = story_data.name_1;
			label_mes.text = story_data.choice_tag_1;
		}
		else if(choice_number == 2)
		{
			label_name.text = story_data.name_2;
			label_mes.text = story_data.choice_tag_2;
		}
		
		if(story_data.choice_ment_1.Length != 0)
		{
			choicePopup();
		}
	}
	
	/// <summary>
	/// Fills the small talk box: the profile icon from the speaker name, and the line from
	/// choice_tag_1..3 by skinshipChoice_number when choice_tag_1 is set.
	/// </summary>
	public void skinshipStoryMent()
	{
		UISprite profile = talkBoxSmall.transform.Find("profile").GetComponent<UISprite>();
		UILabel skinship_ment = talkBoxSmall.transform.Find("Label_mes").GetComponent<UILabel>();

		string spriteName = getProfileName(story_data.name);
		
		profile.spriteName = spriteName;
		if(story_data.choice_tag_1.Length != 0)
		{
			if(skinshipChoice_number == 0)
			{
				skinship_ment.text = story_data.choice_tag_1;
			}
			else if(skinshipChoice_number == 1)
			{
				skinship_ment.text = story_data.choice_tag_2;
			}
			else if(skinshipChoice_number == 2)
			{
				skinship_ment.text = story_data.choice_tag_3;
			}

		}
		
		if(story_data.choice_tag_1.Length != 0)
		{
			// This lock affects only clicked_button; skinship rows advance through
			// skinshipClicked_button, which checks skinshipBtnFlag instead.
			btnClick_off = true;
		}
	}
	
	public void choicePopup()
	{
		// The lock stops next and skip from passing the choice, and it is also the state
		// clicked_choice needs before it accepts a pick.
		btnClick_off = true;

		object_choice_box.SetActive(true);
		ClassSingleton<TweenScript>.Instance.setTweenScaleUp(object_choice_box , 0f , 0.3f);

		UILabel choice_label_0 = btn_choice_1.transform.Find("Label_choice_1").GetComponent<UILabel>();
		UILabel choice_label_1 = btn_choice_2.transform.Find("Label_choice_2").GetComponent<UILabel>();
		
		choice_label_0.text = story_data.choice_ment_1;
		choice_label_1.text = story_data.choice_ment_2;
	}
	/// <summary>
	/// Holds the text of the last picked choice.
	/// </summary>
	string choice_ment = string.Empty;
	/// <summary>
	/// Only next is handled in skinship mode, and only after the reaction voice has had time to
	/// play.
	/// </summary>
	public void skinshipClicked_button(GameObject button)
	{
		if(skinshipBtnFlag)
			return;
		
		if("btn_next".Equals(button.name))
		{
			playNext();
		}
	}
	
	/// <summary>
	/// Sends each button press on by its GameObject name; nothing happens while btnClick_off is
	/// set.
	/// </summary>
	public void clicked_button(GameObject button) 
	{
		if(btnClick_off)
			return;

		if(button.name == "btn_skip")
		{
			if(skipFlag)
			{
				storyEnd();
				return;
			}
			
			// Skip moves index forward once per entry, counting from the current entry, up to
			// and including the next entry that offers a choice. With index 0 and the first
			// choice at entry 4, index becomes 5; the decrement below brings it back to 4, so
			// playData lands on the choice itself. If no entry has a choice, index ends at the
			// list length minus one.
			for(int i = index; i < list_story.Count; i++)
			{
				index++;
				
				if(! string.Empty.Equals(list_story[i].choice_ment_1))
					break;
			}
			
			skipFlag = true;
			
			index--;
			
			playData();
		}
		else if(button.name == "btn_date_skip")
		{
			string msgPopup = "그녀와의 해피엔딩을\n볼 수 있는 절호의 기회, 데이트!\n정말로 데이트를 건너뛰시겠습니까?";
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", msgPopup, goSkipDate, null ,true);
		}
		else if(button.name == "btn_back")
		{
			if(Story_Date_Manager.prologue)
				return;

            // Leaves for home without calling storyEnd, so the points are dropped and no progress
            // is saved.
            hsertScore = 0;
			Story_Date_Manager.specialDateGirlNo = 0;
			Main.Instance.cur_scene = Main.SCENELIST.scene_home;
		}
		else if(button.name == "btn_next")
		{
			playNext();
		}
        else if (button.name == "btn_geeting")
        {        
            // Random.Next has an exclusive upper bound, so play_number is 1 or 2.
            int play_number = Main.random.Next(1 , 3);
            string play_key_str = Strings.sbBuilder().AppendFormat("girl{0}_prol_{1}", character_number + 1, play_number).ToString();
            Main.Instance.playEffect(play_key_str,false , 0 , 0);
        }
		else if(button.name == "btn_x")
		{
			btnClick_off = true;
			// The box scales down after 0.1 s over 0.3 s; animationEnd then hides it and advances.
			TweenScale _tweenScale = ClassSingleton<TweenScript>.Instance.setTweenScaleDown(object_profile_box , 0.1f , 0.3f);
			EventDelegate _eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_profile_box , 
			                                                                                     gameObject.GetComponent<game_play_script>() , 
			                                                                                     "animationEnd");
			EventDelegate.Add(_tweenScale.onFinished , _eventDelegate);
		}
		else if(button.name == "illust_end")
		{
			btnClick_off = true;
			illust_ani = false;
			illustTitleBtn.SetActive(false);
			
			// A name such as "illust_date_3" splits into "illust", "date" and "3", giving group 2
			// and girl 3, saved as owned.
			string spriteName = object_illust.GetComponent<UI2DSprite>().sprite2D.name;

			string[] arrayText = spriteName.Split('_');


			PhotoData photoData = new PhotoData();

			photoData.groupNo = findPhotoGroup(arrayText[1]); // date or ending or self
			photoData.girlNo = int.Parse(arrayText[2]);
			photoData.have = 1;
			ClassSingleton<DataPaser>.Instance.setPhotoData(photoData);

			// With illust_ani false, the end of this fade-out makes animationEnd hide the
			// illustration and call playNext.
			TweenAlpha _tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_illust , 0.1f, 1.5f , 1f , 0f);
			EventDelegate _eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_illust , gameObject.GetComponent<game_play_script>() , "animationEnd");
			EventDelegate.Add(_tweenAlpha.onFinished , _eventDelegate);
		}
		else if("btn_gold".Equals(button.name))
		{
			iGoSingleTone<Popup>.Instance.OpenPopUP ("buyGold", null, null, null, false);
		}
		else if("btn_bikini".Equals(button.name))
		{
			iGoSingleTone<Popup>.Instance.OpenPopUP ("bikini", null, null, null, false);
		}
	}

	/// <summary>
	/// Ends the story only when the player confirms. storyEnd checks dateFlag before skipDateEnd,
	/// so while dateFlag is set the date branch runs instead.
	/// </summary>
	void goSkipDate(bool bOK, object caller)
	{
		if(bOK)
		{
			skipDateEnd = true;
			storyEnd();
		}
	}

	/// <summary>
	/// Maps "self" to 1, "date" to 2 and "ending" to 3, and anything else to 0.
	/// </summary>
	int findPhotoGroup(string title)
	{
		int groupNo = 0;
		
		if("self".Equals(title))
			groupNo = 1;
		else if("date".Equals(title))
			groupNo = 2;
		else if("ending".Equals(title))
			groupNo = 3;

		return groupNo;
	}

	/// <summary>
	/// Records the picked choice and its points and closes the box; after the close tween,
	/// animationEnd calls playNext, so the next row is read with the new choice_number.
	/// </summary>
	public void clicked_choice(GameObject button)
	{
		if(! btnClick_off)
			return;
		
		
		// Clearing the lock at once means a second tap during the close tween is ignored, so a
		// choice can't be scored twice.
		btnClick_off = false;

		if (button.name == "btn_choice_1")
        {
			choice_number = 1;
            // The choice score adds to hsertScore, as skinship touches and date hearts do, and the
            // static total is only written to prefs and cleared in storyEnd.
            hsertScore += story_data.choice_score_1;
			choice_ment = story_data.choice_ment_1;
        }
        else if (button.name == "btn_choice_2")
        {     
			choice_number = 2;
            hsertScore += story_data.choice_score_2;
			choice_ment = story_data.choice_ment_2;
        }
        
        // The heart shows only when the picked choice is worth more than 0 points.
        if((choice_number == 1 ? story_data.choice_score_1 : story_data.choice_score_2) > 0)
        {
            heart.SetActive(true);
            Vector3 start_position = heart.transform.localPosition;
            Vector3 end_position = new Vector3(heart.transform.localPosition.x , heart.transform.localPosition.y + 30, 0);
            ClassSingleton<TweenScript>.Instance.setTweenPosition(heart, 0, 1.0f, start_position, end_position);
            ClassSingleton<TweenScript>.Instance.setTweenAlpha(heart , 0f , 1.2f , 1f , 0f);
        }
  
		TweenScale _tweenScale = ClassSingleton<TweenScript>.Instance.setTweenScaleDown(object_choice_box , 0.1f , 0.3f);
		EventDelegate _eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_choice_box , 
		                                                                                     gameObject.GetComponent<game_play_script>() , 
		                                                                                     "animationEnd");
		EventDelegate.Add(_tweenScale.onFinished , _eventDelegate);
	}

	/// <summary>
	/// Single advance point for every path: it unlocks input, enables next again after a profile
	/// popup, and plays the next row in the current mode.
	/// </summary>
	public void playNext()
	{
		btnClick_off = false;
		btn_next.enabled = true;
		
		index ++;

		if(skinshipFlag)
			playSkinshipData();
		else
			playData();

	}
	/// <summary>
	/// Shared tween-finished handler, told apart by object name. It locks input first; branches
	/// that start another phase return with their own state, and the rest reach playNext, which
	/// unlocks again.
	/// </summary>
	public void animationEnd(GameObject _gameObject)
	{
		btnClick_off = true;
		if("sp_choice_box".Equals(_gameObject.name))
		{
			object_choice_box.SetActive(false);
		}
		else if("sp_profile_box".Equals(_gameObject.name))
		{
			object_profile_box.SetActive(false);
		}
		else if("sp_illust_page".Equals(_gameObject.name))
		{
			if(illust_ani)
			{
				// After the fade-in, the touch zone and title button appear and input unlocks; the
				// scene waits for illust_end.
				object_illust.transform.Find("touch" + (character_number + 1)).gameObject.SetActive(true);
				illustTitleBtn.SetActive(true);
				illust_ani = false;
				btnClick_off = false;
				return;
			}
			object_illust.SetActive(false);
		}
		else if("object_bg_black".Equals(_gameObject.name))
		{
			if(BG_ani)
			{
				BG_ani = false;
				object_bg.GetComponent<UI2DSprite>().sprite2D = Main.Instance.getBackgroundSprite(story_data.background);
				TweenAlpha _tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_bg_black , 0.1f, 1f , 1f , 0f);
				EventDelegate _eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_bg_black , gameObject.GetComponent<game_play_script>() , "animationEnd");
				EventDelegate.Add(_tweenAlpha.onFinished , _eventDelegate);
				return;
			}
			object_bg_black.SetActive(false);
		}

		playNext();
	}

	/// <summary>
	/// Finish handler for the ending illustration: unlike animationEnd it shows no touch zone and
	/// doesn't lock input before its checks.
	/// </summary>
	public void animationEnd2(GameObject _gameObject)
	{
		if("sp_illust_page".Equals(_gameObject.name))
		{
			if(illust_ani)
			{
				illustTitleBtn.SetActive(true);
				illust_ani = false;
				btnClick_off = false;
				return;
			}
			object_illust.SetActive(false);
		}

		playNext();
	}



	/// <summary>
	/// Saves progress for the mode that ran and returns to home, or to the intro scene after an
	/// ending. The summer special date saves nothing, and in the skip, walk, prologue and event
	/// branches hsertScore is left as it is.
	/// </summary>
	public void storyEnd()
	{
		btnClick_off = true;

		if(bikiniSpecialDateFlag)
		{
			bikiniSpecialDateFlag = false;
		}
		else
		{

			if(Story_Date_Manager.Instance.dateFlag)
			{
				Prefs.setPrefsInt(Prefs.PLAY_STEP, 1);
				Prefs.setPrefsInt(Prefs.PLAY_DAY, dayNo + 1);
				// Marks the clicked date cleared and deletes its DATE_STEP key, after moving to
				// the next day at step 1.
				Prefs.setPrefsBoolean(Prefs.DATE_CLEAR + Story_Date_Manager.Instance.mClick_number, true);
				
				int charmScore = Prefs.getPrefsInt(Prefs.CHARM_SCORE);
				Prefs.setPrefsInt(Prefs.CHARM_SCORE, charmScore + hsertScore);
				int initCharmScore = Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE);
				Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, initCharmScore + hsertScore);
				
                hsertScore = 0;
				
				PlayerPrefs.DeleteKey(Prefs.DATE_STEP + Story_Date_Manager.Instance.mClick_number);
			}
			else if(skipDateEnd)
			{
				Prefs.setPrefsInt(Prefs.PLAY_STEP, 1);
				Prefs.setPrefsInt(Prefs.PLAY_DAY, Prefs.getPrefsInt(Prefs.PLAY_DAY) + 1);
			}
			else if(walkFlag)
			{
				Prefs.setPrefsInt(Prefs.PLAY_DAY, dayNo + 1);
				Prefs.setPrefsInt(Prefs.PLAY_STEP, 1);
				
				// The next-week girl number wraps from 4 to 0, so 2 becomes 3 and 4 becomes 0.
				int weekNo = Prefs.getPrefsInt(Prefs.NEXT_WEEK_GIRL_NO);
				int changeWeekNo = 0;
				if(weekNo == 4)
				{
					changeWeekNo = 0;
				}
				else
				{
					changeWeekNo = weekNo + 1;
				}
				
				Prefs.setPrefsInt(Prefs.NEXT_WEEK_GIRL_NO, changeWeekNo);
				
				// Deleting INIT_CHARM_SCORE means the next week's charm total starts from an empty
				// key.
				PlayerPrefs.DeleteKey(Prefs.INIT_CHARM_SCORE);
			}
			else if(Story_Date_Manager.prologue)
			{
				Prefs.dataReset(0);
			}
			else if(Story_Date_Manager.eventFlag)
			{
				Prefs.setPrefsBoolean(Prefs.TRIP_EVENT + character_number, true);
			}
			else
			{
				
				// After an ending, all transfer keys 0 to 4 and the played character are reset,
				// and the method returns before the prologue check and the home scene.
				if(Story_Date_Manager.flag == 2)
				{
					Story_Date_Manager.flag = 0;
					if(Story_Date_Manager.endingFlag)
					{
						Prefs.setPrefsBoolean(Prefs.HAPPY_ENDING_POPUP, true);
					}
					else
					{
						Prefs.setPrefsBoolean(Prefs.NORMAL_ENDING_POPUP, true);
					}
					
					Story_Date_Manager.endingFlag = false;
					Prefs.setPrefsBoolean(Prefs.ENDING, true);
					
					PlayerPrefs.DeleteKey(Prefs.PLAY_TRANSFER);
					for(int i=0; i<5; i++)
						PlayerPrefs.DeleteKey(Prefs.TRANSFER_WEEK_KEY + i);
					Prefs.setPrefsInt (Prefs.PLAY_CHARACTER_NUMBER, -1);

					Main.Instance.checkEndStoryAdbrix(character_number + 1, dayNo, true);
					
					Main.Instance.cur_scene = Main.SCENELIST.scene_intro_main;
					return;
				}
				
				if(storyCheckFlag == true)
				{
					storyCheckFlag = false;
				}
				else
				{
					bool kakaoFlag = false;
					for(int i=0; i<Strings.KAKAO_TALK_DAY.Length; i++)
					{
						if(Strings.KAKAO_TALK_DAY[i] == dayNo)
						{
							kakaoFlag = true;
							break;
						}
						
					}
					// On KAKAO_TALK_DAY days the step moves to 2 and the day stays the same; on
					// other days the day moves forward.
					if(kakaoFlag)
					{
						Prefs.setPrefsInt(Prefs.PLAY_STEP, 2);
					} 
					else
					{
						Prefs.setPrefsInt(Prefs.PLAY_DAY, dayNo + 1);
					}
					
					int charmScore = Prefs.getPrefsInt(Prefs.CHARM_SCORE);
					Prefs.setPrefsInt(Prefs.CHARM_SCORE, charmScore + hsertScore);
					
					int initCharmScore = Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE);
					Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, initCharmScore + hsertScore);
					
					// This flag is what lets Start show the skip button on a later play of this
					// character.
					Prefs.setPrefsBoolean(Prefs.ONEC_PLAY + character_number, true);
					hsertScore = 0;
				}
			}
			
			// Finishing the prologue clears the static flag and stores PROLOGUE; every other story
			// stops the playing effect.
			if(Story_Date_Manager.prologue)
			{
				Story_Date_Manager.prologue = false;
				Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
			}
			else
				Main.Instance.endPlayEffect();

			Main.Instance.checkEndStoryAdbrix(character_number + 1, dayNo, false);
		}

		Main.Instance.cur_scene = Main.SCENELIST.scene_home;
	}
}
