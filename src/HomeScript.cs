/*
 * Runs the home screen. On enable it reads the chosen character and day from Prefs, picks the
 * background, fades out a black overlay, builds the right-side buttons, and then either runs the
 * first-run tutorial or animates the normal UI in. Finished tweens call animationEnd, which acts
 * on the finished object's name: the speech box ends the tutorial, the charm box starts the charm
 * bar, and the overlay hides itself. Button handlers open popups or set Story_Date_Manager and
 * Load_Asset flags before switching Main.cur_scene. A purchase sets CHANGE_CLICK_OFF, which blocks
 * right-button clicks until homeStart deletes that key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeScript :  MonoSingleton<HomeScript> {



	public UI2DSprite object_background;
	/// <summary>
	/// Searched by name in setBackground; the names must match the "bg_image1_N" pattern built
	/// there.
	/// </summary>
	public Sprite[] bgSprites;
	
	public GameObject object_ment_box;
	public GameObject object_character;
	public GameObject object_right_btn;
	public GameObject object_item;
	public GameObject object_arrow;
	public GameObject object_charm_box;

	public GameObject sp_bottom_item_list;
	public GameObject sp_bottom_tirp_box;
	
	public GameObject object_tip_box;
	public UILabel object_tip_txt;
	public GameObject object_prograssBar;
	public UILabel label_charm_persent;
	public GameObject character_men;

	public GameObject object_trip_btn;

	public GameObject black_shodow;

	public Item_Event item_event;
	private UIButton btn_tutorial_next;

	/// <summary>
	/// Filled by BtnSetting in the order katalk, play, transfer, shop, bikini, so indices 0 to 4
	/// always mean those buttons.
	/// </summary>
	private List<GameObject> array_Object_button;
	/// <summary>
	/// Holds only three entries (katalk, play, transfer) because BtnSetting skips shop and bikini;
	/// the same holds for array_sprite_icon.
	/// </summary>
	private List<UISprite> array_sprite_title;
	private List<UISprite> array_sprite_icon;
	private List<UISprite> array_sprite_lock;
	
	//튜토리얼
	private List<DialogTable> list_tutorial;
	private DialogTable tutorial_data;
	
	public ParticleSystem mParticle_clothes_puchase;
	public ParticleSystem mParticle_clothes_change;
	public ParticleSystem mParticle_hair_puchase;
	public ParticleSystem mParticle_hair_change;
	
	// 타이틀에 표시될 타입 셋팅
	private int mItemTpye;
	
	public TitleView titleView;
	private int mPlayDay;									// 현재 진행중인 날짜
	/// <summary>
	/// Index into list_tutorial; it is raised by the next button and by the end of the charm bar
	/// fill.
	/// </summary>
	private int mTutorial_index;
	
	/// <summary>
	/// The next right button the reveal coroutine shows; startAnimation resets it to 0.
	/// </summary>
	private int mRight_btn_AniIndex;
	/// <summary>
	/// The event_no of the DayData row for the current day; it keeps its old value when no row
	/// matches.
	/// </summary>
	public int homeEventNo;
	public int stepNo;
	private int girlNo;
	/// <summary>
	/// Target fill for the charm bar in the range 0 to 1, set by charmSetting before
	/// progressBarPlus starts.
	/// </summary>
	private float charmSlider;
	/// <summary>
	/// Set on day 22 when this girl's TRIP_EVENT flag is unset; it swaps the normal right buttons
	/// for the trip choice.
	/// </summary>
	private bool trip_event;

	/// <summary>
	/// Set when the review page is opened, and consumed on the next resume.
	/// </summary>
	private bool reviewRewardFlag;
	
	public static bool tutorialFlag = false;
	public static bool tutorialLockFlag = false;
	
	public void particleOnOff(bool flag){
		mParticle_clothes_puchase.transform.gameObject.SetActive(flag);
		mParticle_clothes_change.transform.gameObject.SetActive(flag);
		mParticle_hair_puchase.transform.gameObject.SetActive(flag);
		mParticle_hair_change.transform.gameObject.SetActive(flag);
	}

	/// <summary>
	/// girlNo must be read first, because setBackground and homeStart both index by it.
	/// </summary>
	private void OnEnable() {

		Day7ADLib.Instance.HideADMainIcon();
		girlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
		setBackground();

		blackShdowOn();
		homeStart();
	}

	/// <summary>
	/// Girl 0 keeps the scene's default background. Otherwise the name is built from girlNo + 1, so
	/// girlNo 2 looks for "bg_image1_3". If nothing matches, the sprite is set to null.
	/// </summary>
	private void setBackground() {
		if(girlNo > 0) {

			string spriteName = Strings.sbBuilder().AppendFormat("bg_image1_{0}", girlNo + 1).ToString();
			Sprite bg = null;
			for(int i = 0; i < bgSprites.Length; i++) {
				if(bgSprites[i].name.Equals(spriteName)) {
					bg = bgSprites[i];
					break;
				}
			}

			object_background.sprite2D = bg;
		}
	}

	private void OnDisable() {
		particleOnOff (false);
	}

	/// <summary>
	/// Only the resume branch acts, and only once per review request, because the flag is cleared
	/// before the coroutine starts.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if(pause) {
			// 모바일에서 멈출때 들어온다.
		} else {
			// 모바일에서 실행 했을 경우 들어온다.
			if(reviewRewardFlag) {
				reviewRewardFlag = false;
				StartCoroutine(DelayReviewReward());
			}
		}
	}

	/// <summary>
	/// Waits one second after resume before setting REVIEW_KEY.
	/// </summary>
	IEnumerator DelayReviewReward() {
		yield return new WaitForSeconds(1.0f);
		Prefs.setPrefsBoolean(Prefs.REVIEW_KEY, true);
	}

	private void blackShdowOn() {
		black_shodow.SetActive(true);
		TweenAlpha tween = ClassSingleton<TweenScript>.Instance.setTweenAlpha(black_shodow, 0.0f , 2f, 1.0f, 0.0f);
		// The callback is named by a string, so animationEnd must keep its name. The overlay must
		// be named "black_shdow" for animationEnd to hide it.
		EventDelegate eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(black_shodow, gameObject.GetComponent<HomeScript>(), "animationEnd");
		EventDelegate.Add(tween.onFinished, eventDelegate);
	}

	public void homeStart() {
		MonoSingleton<Main>.Instance.playBgm("bgm_myroom");
		particleOnOff (true);
		// Clearing this key lets clickedButton_Right react again after a purchase locked it.
		PlayerPrefs.DeleteKey (Prefs.CHANGE_CLICK_OFF);
		mPlayDay = Prefs.getPrefsInt(Prefs.PLAY_DAY);
		stepNo = Prefs.getPrefsInt(Prefs.PLAY_STEP);
		
		// On the last day, the combined charm is compared with this girl's ending threshold, and
		// the scene switches to asset loading with story flag 2. The rest of homeStart still runs
		// on this day.
		if(mPlayDay == 36) {
			int totalCharm = Prefs.getPrefsInt(Prefs.CHARM_SCORE) + Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE);
			if(totalCharm >= Strings.HAPPY_ENDING_POINT[girlNo]) {
				Story_Date_Manager.endingFlag = true;
			}
			titleView.viewGoldUI();	
			Story_Date_Manager.flag = 2;
			Load_Asset.sceneFlagNo = 1;
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_load_asset;
		}else {
			titleView.viewGoldTitleUI(mPlayDay);
		}

		// At most one notice is shown per start. The transfer notice takes priority over the
		// trip-ended notice, which goEvent arranges by setting eventFlag.
		if(Story_Date_Manager.goodBeyFlag) {
			Story_Date_Manager.goodBeyFlag = false;
			string temp = "새 학교로의 전학을 완료했습니다.\n\n업그레이드된 패션으로 새로운 그녀에게\n좋은 첫인상을 심어 주세요!";
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", temp);
		}else if(Story_Date_Manager.eventFlag) {
			Story_Date_Manager.eventFlag = false;
			
			string temp = "수학여행이 끝났습니다.";
			iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", temp);
		}

		// The first day-12 visit shows an interstitial ad and records TNK_OPEN_KEY; later visits
		// show the mid ad instead.
		if (mPlayDay == 12) {
			if (!Prefs.getPrefsBoolean (Prefs.TNK_OPEN_KEY)) {
				Prefs.setPrefsBoolean (Prefs.TNK_OPEN_KEY, true);
				TnkAd.Plugin.Instance.prepareInterstitialAdForCPC ();
				TnkAd.Plugin.Instance.showInterstitialAd ();

			} else {
				Day7ADLib.Instance.ShowADMid(Day7ADLib.AniType.none);
			}
		} else if (mPlayDay == 22) {
			// The trip choice appears only while this girl's TRIP_EVENT flag is false.
			if(!Prefs.getPrefsBoolean(Prefs.TRIP_EVENT + girlNo)){
				trip_event = true;
			}
		}
		// On days in SATURDAY_LIST the interim check opens, unless this girl's uniform (MEN_ITEM
		// type 0) and the hair of the same number (type 1) are both owned. Girl 0 never gets it.
		if(girlNo > 0 && findSaturday() && !checkSaveItem()) {
			iGoSingleTone<Popup>.Instance.OpenPopUP("interimCheck", null);
		}
		
		// A linear scan where the first row with a matching day wins.
		List<DayData> dayData = ClassSingleton<DataInfo>.Instance.getDayDataList();
		for(int i = 0; i < dayData.Count; i++) {
			if(dayData[i].day_no == mPlayDay) {
				homeEventNo = dayData[i].event_no;
				break;
			}
		}

		// BtnSetting must run before rightBtnRefresh, because it fills the lists that
		// rightBtnRefresh indexes.
		BtnSetting();
		
		rightBtnRefresh();
		// TUTORIAL_HOME stays false until animationEnd receives the speech box at the end of the
		// tutorial.
		if(!Prefs.getPrefsBoolean(Prefs.TUTORIAL_HOME)){
			tutorialSetting();
			//체인지 복장 구입 유도를 위해 0주차에 전학 열기
			Prefs.setPrefsBoolean(Prefs.TRANSFER_OPEN + 0, true);
		}else {
			character_men.GetComponent<characterMenScript>().characterSetting(null, false);
			// In a trip, startAnimation is put off until the player picks home or trip in
			// clicked_button_trip.
			if(trip_event) {
				object_tip_box.SetActive(false);
				sp_bottom_item_list.SetActive(false);
				sp_bottom_tirp_box.SetActive(true);
			}else {
				object_ment_box.SetActive(false);
				startAnimation();
			}
		}		
	}

	/// <summary>
	/// Checks the keys "{MEN_ITEM}_0_{girlNo}" (uniform) and "{MEN_ITEM}_1_{girlNo}" (hair). It is
	/// true only when both are set.
	/// </summary>
	private bool checkSaveItem() {
		bool showFlag = false;
		string clothesName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 0, girlNo).ToString();
		string hairName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 1, girlNo).ToString();
		if(Prefs.getPrefsBoolean(hairName) && Prefs.getPrefsBoolean(clothesName)) {
			showFlag = true;
		}

		return showFlag;
	}

	/// <summary>
	/// True when the current day appears anywhere in SATURDAY_LIST.
	/// </summary>
	private bool findSaturday() {
		for(int i = 0; i < Strings.SATURDAY_LIST.Length; i++) {
			if(Strings.SATURDAY_LIST[i] == mPlayDay) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Only a confirmed answer arms the resume reward.
	/// </summary>
	private void goReview(bool bOK, object caller) {
		if(bOK) {
			reviewRewardFlag = true;
			Application.OpenURL("market://details?id=com.welnebex.changeschoolnew");
		}
	}

	/// <summary> 튜토리얼 화면 처리 </summary>
	public void tutorialSetting() {
		// The static flags are set here and cleared in tutorialEnd.
		tutorialFlag = true;
		SettingData.tutorial_DataSetting ();

		item_event.bindBtnData();
		titleView.viewGoldTitleUI(mPlayDay);
		
		// 말풍선 표시
		object_ment_box.SetActive(true);
		object_ment_box.GetComponent<TweenScale>().ResetToBeginning();
		object_ment_box.GetComponent<TweenScale>().PlayForward();
		
		list_tutorial = ClassSingleton<DataPaser>.Instance.loadStory("home_tutorial");
		// The next button sits under the speech box, and tutorialPlay and tutorialEnd use this
		// reference.
		btn_tutorial_next = object_ment_box.transform.Find("btn_tutorial_next").GetComponent<UIButton>();
		tutorialPlay();
	}

	/// <summary> 튜토리얼 진행 </summary>
	public void tutorialPlay() {
		// A row with end 10 finishes the tutorial. A row with style_change "true" hides the next
		// button and shows the arrow, so the step only moves on through setItem_Wear: the charm
		// box appears, animationEnd calls charmSetting, and the bar fill raises the index and
		// calls back here.
		tutorial_data = list_tutorial[mTutorial_index];
		
		if(tutorial_data.end == 10) {
			tutorialEnd();
		}else {
			if(tutorial_data.style_change == "true") {
				btn_tutorial_next.enabled = false;
				btn_tutorial_next.gameObject.SetActive(false);
				object_arrow.SetActive(true);
				tutorialLockFlag = true;
			}else {
				btn_tutorial_next.enabled = true;
				btn_tutorial_next.gameObject.SetActive(true);

				// Only normal rows change the speech text, so a style-change row leaves the
				// previous line showing.
				UILabel label = object_ment_box.transform.Find("Label_ment").GetComponent<UILabel>();
				label.text = tutorial_data.ment;
			}
		}
	}

	/// <summary> 튜토리얼 종료 </summary>
	public void tutorialEnd() {
		// Shrinks the speech box from scale 1 to 0 and moves the charm box to (401, -50) while it
		// fades.
		btn_tutorial_next.GetComponent<TweenAlpha>().enabled = false;
		btn_tutorial_next.enabled = false;
		// 물망 UI 처리
		object_ment_box.GetComponent<TweenScale>().from = new Vector3(1, 1, 1);
		object_ment_box.GetComponent<TweenScale>().to = new Vector3(0, 0, 0);
		object_ment_box.GetComponent<TweenScale>().ResetToBeginning();
		object_ment_box.GetComponent<TweenScale>().PlayForward();

		Vector3 to_position = new Vector3(401, -50, 0);
		TweenPosition tween = TweenPosition.Begin(object_charm_box, 0.5f, to_position);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_charm_box, 0.0f, 0.4f, 1.0f, 0.0f);
		// The delegate carries the speech box but hangs on the charm box's move tween. When the
		// move ends, animationEnd gets "sp_ment_box", marks the tutorial done and starts the
		// normal animation.
		EventDelegate eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_ment_box, gameObject.GetComponent<HomeScript>(), "animationEnd");
		EventDelegate.Add(tween.onFinished, eventDelegate);
		
		tutorialFlag = false;
		tutorialLockFlag = false;
	}

	/// <summary>
	/// Shows tip entries 0, 1 and 2 in turn, five seconds apart, for as long as the coroutine runs.
	/// </summary>
	public IEnumerator StartRollingTipText() {
		int i = 0;
		while (true) {
			object_tip_txt.text = ClassSingleton<StringDatas>.Instance.TIP_MESSAGE [i];
			i++;
			if(i >= 3) {
				i = 0;
			}
			yield return new WaitForSeconds(5f);
		}
	}

	public void startAnimation() {
		mRight_btn_AniIndex = 0;
		
		// Tip 텍스트 박스
		object_tip_box.SetActive(true);
		// Each call starts another rolling coroutine.
		StartCoroutine(StartRollingTipText());

		Vector3 beginPosition = new Vector3(-340, -130, 0);
		Vector3 endPosition = new Vector3(-340, -150, 0);
		ClassSingleton<TweenScript>.Instance.setTweenPosition(object_tip_box, 0, 1f, beginPosition, endPosition);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_tip_box, 0f, 0.7f, 0, 1.0f);

		object_charm_box.SetActive(true);

		object_prograssBar.GetComponent<UISlider>().value = 0f;
		label_charm_persent.text = "0";

		// The charm box starts at (201, 404) and scales up. When that finishes, animationEnd gets
		// "sp_charm_box" and runs charmSetting.
		object_charm_box.transform.localPosition = new Vector3(201, 404, 0);
		TweenScale tween = ClassSingleton<TweenScript>.Instance.setTweenScaleUp(object_charm_box, 0f, 0.5f);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_charm_box, 0f, 0.5f, 0, 1.0f);
		EventDelegate eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_charm_box, gameObject.GetComponent<HomeScript>(), "animationEnd");
		EventDelegate.Add(tween.onFinished, eventDelegate);
		
		// 오른쪽 버튼 오브젝트 점차 활성화
		object_right_btn.SetActive(true);
		StartCoroutine(startAnimation_IEnumerator());
	}
	
	/// <summary>
	/// Fades the trip box, slides the item list from y -700 up to -371.4, and then runs the normal
	/// animation.
	/// </summary>
	public void tripAnimation() {
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(sp_bottom_tirp_box, 0f, 0.6f, 1.0f, 0.0f);
		Vector3 begin = new Vector3(0, -700, 0);
		Vector3 end = new Vector3(0, -371.4f, 0);
		sp_bottom_item_list.SetActive(true);
		ClassSingleton<TweenScript>.Instance.setTweenPosition(sp_bottom_item_list, 0f, 0.8f, begin, end);
		startAnimation();
	}

	/// <summary>
	/// Four reveals, 0.25 s apart. In a trip, index 0 shows btn_home, index 1 shows btn_trip, and
	/// steps 2 and 3 show nothing. Otherwise the index jumps to 3 at step 2, so the order is
	/// katalk, play, shop, bikini. On day 15 without PLAY_TRANSFER it does not jump, so the order
	/// is katalk, play, transfer, shop, and bikini is not revealed.
	/// </summary>
	private IEnumerator startAnimation_IEnumerator() {
		for(int i = 0; i < 4; i++) {
			yield return new WaitForSeconds(0.25f);
			if(trip_event) {
				UIGrid tempGrid = object_trip_btn.GetComponent<UIGrid>();
				tempGrid.gameObject.SetActive(true);
				if(mRight_btn_AniIndex == 0) {
					GameObject tempBox = tempGrid.transform.Find("btn_home").GetComponent<UISprite>().gameObject;
					tempBox.SetActive(true);
					float formY = tempBox.transform.localPosition.y;
					btnAnimation(tempBox, formY);
				}else if( mRight_btn_AniIndex == 1) {
					GameObject tempBox = tempGrid.transform.Find("btn_trip").GetComponent<UISprite>().gameObject;
					tempBox.SetActive(true);
					float formY = tempBox.transform.localPosition.y;
					btnAnimation(tempBox, formY);
				}
			}else {
				//새로운 학교 버튼 한번만 보여주기 위한 것
				if(mPlayDay == 15) {
					if(Prefs.getPrefsBoolean(Prefs.PLAY_TRANSFER) && i == 2) {
						mRight_btn_AniIndex = 3;
					}
				}else {
					if(i == 2) {
						mRight_btn_AniIndex = 3;
					}
				}

				array_Object_button [mRight_btn_AniIndex].SetActive(true);
				float formY =  array_Object_button[mRight_btn_AniIndex].transform.localPosition.y;
				btnAnimation(array_Object_button [mRight_btn_AniIndex], formY);
			}

			mRight_btn_AniIndex++;
		}
	}

	/// <summary>
	/// Slides the button in from x 200 to x 0 at its current y while fading it in.
	/// </summary>
	public void btnAnimation(GameObject _gameObject, float formY) { 
		Vector3 From_Position = new Vector3(200, formY, 0);
		Vector3 to_position = new Vector3(0, formY, 0);
		
		ClassSingleton<TweenScript>.Instance.setTweenPosition(_gameObject, 0f, 0.4f, From_Position, to_position);
		ClassSingleton<TweenScript>.Instance.setTweenAlpha(_gameObject, 0f, 0.4f, 0, 1.0f);
	}

	/// <summary> 매력도 표시변경 </summary>
	public void charmSetting() {
		// 매력도 퍼센트 구하기
		int charmScore = Prefs.getPrefsInt(Prefs.CHARM_SCORE) + Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE);
		// 200 points map to 100 percent, so 150 points give 75, a slider target of 0.75 and the
		// label "75". An odd total gives a decimal, such as 75 points giving "37.5". Totals above
		// 200 exceed 100 percent.
		float charmPercent = charmScore/200f * 100;
		charmSlider = charmPercent/100f;
		label_charm_persent.text = Strings.sbBuilder().AppendFormat("{0}", charmPercent).ToString();
		StartCoroutine(progressBarPlus());
	}

	/// <summary>
	/// After a 0.5 s first wait, the bar grows by 0.01 every 0.01 s, for at most 100 steps.
	/// </summary>
	private IEnumerator progressBarPlus() {
		int sec_ = 1;
		float time = 0.5f;
		
		for(int i = 0; i < sec_ * 100; i++) {
			yield return new WaitForSeconds(time);
			
			time = 0.01f;
			object_prograssBar.GetComponent<UISlider>().value = (i + 1) * 0.01f;
			
			// Stops at the first step that reaches the target, so 0.75 stops after 75 steps and a
			// zero charm stops after one. A target above 1 never matches, so the tutorial is not
			// advanced.
			if(charmSlider <= (i + 1) * 0.01f) {
				if(!Prefs.getPrefsBoolean(Prefs.TUTORIAL_HOME)) {
					mTutorial_index++;
					tutorialPlay();
				}
				break;
			}
		}
	}
	
// 버튼 처리 -------------------------------------------------------------------------------------------------------------------
	
	public void BtnSetting(){
		// Rebuilds all four lists on every call.
		array_Object_button = new List<GameObject>();
		array_sprite_title = new List<UISprite>();
		array_sprite_icon = new List<UISprite>();
		array_sprite_lock = new List<UISprite>();
		
		UIGrid grid_right_btn = object_right_btn.transform.Find ("Grid_right_btn").GetComponent<UIGrid>();

		int objectCount = grid_right_btn.transform.childCount;


		// The loop count comes from the grid, but names come from the fixed five-entry array, one
		// per expected child.
		for (int i = 0; i < objectCount; i++) {
			string[] tempBtnStr = new string[]{"btn_katalk","btn_play", "btn_transfer", "btn_shop", "btn_bikini"};
			string titleStr = "sp_title";
			string iconStr = "sp_icon";

			GameObject tempButton = grid_right_btn.transform.Find (tempBtnStr [i]).gameObject;
			array_Object_button.Add (tempButton);

			UISprite tempSpriteLock = tempButton.transform.Find (tempBtnStr [i] + "_lock").GetComponent<UISprite> ();
			array_sprite_lock.Add(tempSpriteLock);

			// Shop and bikini get only their lock sprite, which keeps the title and icon lists at
			// three entries.
			if (i == 3 || i == 4) {
				continue;
			}

			UISprite tempSpriteTitle = tempButton.transform.Find(titleStr).gameObject.GetComponent<UISprite>();
			UISprite tempSpriteIcon = tempButton.transform.Find(iconStr).gameObject.GetComponent<UISprite>();

			array_sprite_title.Add(tempSpriteTitle);
			array_sprite_icon.Add(tempSpriteIcon);
		}
	}
	
	/// <summary>
	/// The play button is reset to its default sprites first, so the event branches below can
	/// override it.
	/// </summary>
	public void rightBtnRefresh(){
		// 게임실행 버튼 초기화
		array_Object_button[1].GetComponent<UISprite>().spriteName = "btn_b0_3";
		array_Object_button[1].GetComponent<UIButton>().normalSprite = "btn_b0_3";
		array_sprite_title[1].spriteName = "btn_b0_3_txt_p4_2";
		array_sprite_icon[1].spriteName = "btn_b0_3_icon_p4_2";

		// On day 15, until PLAY_TRANSFER is set, the choice notice shows and the transfer icon
		// rotates.
		if (mPlayDay == 15 && !Prefs.getPrefsBoolean (Prefs.PLAY_TRANSFER)) {

			string temp = "새로운 학교에는 잘 적응하고 계신가요?\n오늘은 선택의 날입니다.\n오늘 단 하루, 당신은 다른 학교 중 한 곳으로 전학을 갈 수 있습니다.\n선택은 단 한 번! 신중하게 골라주세요!";
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", temp);

			UISprite tempSprite = array_Object_button[2].transform.Find("sp_icon").GetComponent<UISprite>();
			ClassSingleton<TweenScript>.Instance.setTweenRotation(tempSprite.gameObject, 0.0f, 1.5f);
		}

		// Event 1 locks katalk on step 1 and locks play on any other step. Events 2 and 3 lock
		// katalk, reskin play and pulse its icon. Other event numbers leave the locks as they are.
		if (homeEventNo == 1) {
			if(stepNo == 1) {
				array_sprite_lock[0].gameObject.SetActive(true);
				array_sprite_lock[1].gameObject.SetActive(false);
			}else {
				array_sprite_lock[0].gameObject.SetActive(false);
				array_sprite_lock[1].gameObject.SetActive(true);
			}
		}else if (homeEventNo == 2) {
			array_sprite_lock[0].gameObject.SetActive(true);
			array_Object_button[1].GetComponent<UISprite>().spriteName = "btn_b0_5";
			array_Object_button[1].GetComponent<UIButton>().normalSprite = "btn_b0_5";
			array_sprite_title[1].spriteName = "btn_b0_5_txt_p4_1";
			array_sprite_icon[1].spriteName = "btn_b0_5_icon_p4_1";
			ClassSingleton<TweenScript>.Instance.setTweenScalePingPong(array_sprite_icon[1].gameObject, 0.0f, 1.1f);
		}else if (homeEventNo == 3) {
			array_sprite_lock[0].gameObject.SetActive(true);
			array_Object_button[1].GetComponent<UISprite>().spriteName = "btn_b0_4";
			array_Object_button[1].GetComponent<UIButton>().normalSprite = "btn_b0_4";
			array_sprite_title[1].spriteName = "btn_b0_4_txt_p4_2";
			array_sprite_icon[1].spriteName = "btn_b0_4_icon_p4_2";
			ClassSingleton<TweenScript>.Instance.setTweenScalePingPong(array_sprite_icon[1].gameObject, 0.0f, 1.1f);
		}
	}
	
	/// <summary>
	/// Acts on the button name; btn_home and a ready btn_trip each ask for confirmation first.
	/// </summary>
	public void clicked_button_trip(GameObject _button) {
		if("btn_trip_go".Equals(_button.name)) {
			tripAnimation();
		}else if("btn_home".Equals(_button.name)) {
			string temp = "집에서 쉴 경우, 그녀와의 은밀한\n추억을 쌓을 수  없게 됩니다.\n정말로 수학여행을 안 가시겠습니까?";
			iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", temp, endEvent, null, true);
		}else if("btn_trip".Equals(_button.name)) {
			// The trip needs this girl's uniform, type 0 in the MEN_ITEM key.
			string temp = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 0, girlNo).ToString();
			if(Prefs.getPrefsBoolean(temp)) {
				string temp2 = "이대로 출발하시겠습니까?";
				iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", temp2, goEvent, null, true);
			}else {
				string temp2 = "해당 학교의 교복을 입고 수학 여행을 떠나 보세요!";
				iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", temp2);
			}
		}
	}
	
	/// <summary>
	/// Setting eventFlag makes the next homeStart show the trip-ended notice.
	/// </summary>
	private void goEvent(bool bOK, object caller) {
		if(bOK) {
			Story_Date_Manager.eventFlag = true;
			Story_Date_Manager.flag = 1;
			Load_Asset.sceneFlagNo = 1;
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_load_asset;
		}
	}
	
	/// <summary>
	/// Staying home drops the trip buttons and runs the normal reveal.
	/// </summary>
	private void endEvent(bool bOK, object caller) {
		if(bOK) {
			trip_event = false;
			object_trip_btn.SetActive (false);
			startAnimation ();
		}
	}
	
	/// <summary>
	/// All clicks are ignored while CHANGE_CLICK_OFF is set by setItemPurchase.
	/// </summary>
	public void clickedButton_Right(GameObject button){
		if (Prefs.getPrefsBoolean (Prefs.CHANGE_CLICK_OFF)) {
			return;
		}

		if("btn_katalk".Equals(button.name)){
			iGoSingleTone<Popup>.Instance.OpenPopUP("talk");
		}else if(button.name == "btn_play"){			
			switch(homeEventNo) {
				// 단어배틀, 보상연구
				case 1: case 3:
					Story_Date_Manager.flag = 1;
					Load_Asset.sceneFlagNo = 1;
					MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_load_asset;
					break;
				// 스토리 진행
				case 2:
					Story_Date_Manager.flag = 0;
					Load_Asset.sceneFlagNo = 1;
					MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_load_asset;
					break;
			}
		}else if(button.name == "btn_transfer"){			
			iGoSingleTone<Popup>.Instance.OpenPopUP("transfer");
		}else if("btn_shop".Equals(button.name)){
			LookChange_Event.sceneFlag = 0;
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_look_change;
		}//EOIF 거울
		else if("btn_tutorial_start".Equals(button.name)){}
		else if("btn_tutorial_next".Equals(button.name)){
			mTutorial_index++;
			tutorialPlay();
		}else if("btn_bikini".Equals(button.name)) {
			iGoSingleTone<Popup>.Instance.OpenPopUP ("bikini");
		}
	}
	

	
// 아이템 옷 입히기 ------------------------------------------------------------------------------------------------------------------
	
	public void setItem_Wear(int itemType, int itemIndex, bool click_wear){
		// 튜토리얼 일 경우
		if(!Prefs.getPrefsBoolean(Prefs.TUTORIAL_HOME)) {
			// During the tutorial, any wear shows the charm box at (201, -50), starting hidden at
			// scale 0 and growing after 1.5 s. Its finish triggers charmSetting, which moves the
			// tutorial on.
			object_arrow.SetActive(false);
			object_charm_box.SetActive(true);
			object_charm_box.transform.localPosition = new Vector3(201, -50, 0);
			ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_charm_box, 0.0f, 0.0f, 0, 0);

			Vector3 beginValue = new Vector3(0, 0, 0);
			Vector3 to_value = new Vector3(1, 1, 1);
			TweenScale tempTweenScale = TweenScale.Begin(object_charm_box, 0.5f, to_value);
			tempTweenScale.from = beginValue;
			tempTweenScale.delay = 1.5f;

			ClassSingleton<TweenScript>.Instance.setTweenAlpha(object_charm_box, 2.0f, 0.4f, 0, 1.0f);
			EventDelegate eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate(object_charm_box, gameObject.GetComponent<HomeScript>(), "animationEnd");
			EventDelegate.Add(tempTweenScale.onFinished, eventDelegate);
		}else {
			// Outside the tutorial, only a click wear acts. Type 0 plays the clothes effect and
			// type 1 the hair effect, and the style change uses mode 1, while a purchase uses 0.
			if (click_wear) {
				if (itemType == 0) {
					mParticle_clothes_change.Play ();
				} else if (itemType == 1) {
					mParticle_hair_change.Play ();
				}

				character_men.GetComponent<characterMenScript>().characterStyleChange(itemType, itemIndex, 1);
			}
			
		}
	}
	
	//아이템 구매후 옷 입히기
	public void setItemPurchase(int itemType, int itemIndex){
		// Type 2 is ignored and does not lock the buttons.
		if(itemType == 2) {
			return;
		}

		// Stays set until homeStart deletes the key.
		Prefs.setPrefsBoolean (Prefs.CHANGE_CLICK_OFF, true);

		if (itemType == 0) {
			mParticle_clothes_puchase.Play ();
		} else if (itemType == 1) {
			mParticle_hair_puchase.Play ();
		}
		
		character_men.GetComponent<characterMenScript>().characterStyleChange(itemType, itemIndex, 0);
	}
	
	/// <summary>
	/// Acts on the finished object's name, and any other name is ignored.
	/// </summary>
	public void animationEnd(GameObject _gameObject) {
		if("sp_ment_box".Equals(_gameObject.name)) {
			Prefs.setPrefsBoolean(Prefs.TUTORIAL_HOME, true);
			startAnimation();
		}else if("sp_charm_box".Equals(_gameObject.name)) {
			charmSetting();
		}else if("black_shdow".Equals(_gameObject.name)) {
			black_shodow.SetActive(false);
		}
	}
}
