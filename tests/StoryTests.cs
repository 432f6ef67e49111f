/*
 * Drives the story scene through whole days. Day writes the saved day, step and heroine, and tests
 * set any static Story_Date_Manager flags before calling Play, which loads the tree built by
 * StoryScene. Buttons are pressed through that scene, and Player.Run advances time so fades,
 * timers and delayed panels can finish. Assertions read the labels, sprites and sounds on screen
 * and the prefs saved when the day ends, such as the next day, the charm score and the current
 * scene. Main and the scene registration are made once per test and reused by later Play calls in
 * the same test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
	/// <summary>
	/// The AddScene callback reassigns this on every story load, so after each Play it refers to
	/// the newest build.
	/// </summary>
	StoryScene scene;

	/// <summary>
	/// Marks the prologue as seen and puts the run at the given day, step 1 and heroine (0 is the
	/// first). TalkTests uses step 2 for the chat.
	/// </summary>
	void Day(int day, int girl = 0)
	{
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, day);
		Prefs.setPrefsInt(Prefs.PLAY_STEP, 1);
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, girl);
	}

	// Main with the heroine's bundle and the saved photos, then the story scene loaded afresh
	// after home, as Main loads it. The story scene turns on the story for the flag that its
	// callers set: 1, or 2 for the ending.
	void Play()
	{
		// Setup runs only while main is unset. Later Play calls in one test, as in
		// EachModeLoadsItsStory, reuse Main, the bundle, the photo data and the registration.
		if (main == null)
		{
			StartMain();
			GiveBundle("girl1.bundle");
			ClassSingleton<DataPaser>.Instance.getPhotoData();
			Player.AddScene("scene_story", root => scene = new StoryScene(root));
		}
		main.cur_scene = Main.SCENELIST.scene_home;
		Player.Step();
		// For example, mode 3 of EachModeLoadsItsStory and the ending test set flag 2 before
		// calling Play, so this line leaves the 2 in place.
		if (Story_Date_Manager.flag != 2) Story_Date_Manager.flag = 1;
		main.cur_scene = Main.SCENELIST.scene_story;
		Player.Step();
		Player.Step();
	}

	string Mes { get { return scene.play.label_mes.text; } }

	[Fact]
	public void ASchoolDayShowsLinesCharactersProfileFadeAndChoice()
	{
		Day(1);
		// The gold saved before loading shows as plain text, so 77 reads "77".
		Prefs.setPrefsGold(77);
		Play();
		Assert.Equal("Day 1(월)", scene.play.titleTxt.text);
		Assert.Equal("77", scene.play.goldTxt.text);
		Assert.Equal("bg_school_1", scene.play.object_bg.GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Equal("bgm_school", AudioController.currentMusic);
		Assert.Contains("e_door", AudioController.Playing);
		Assert.Equal("첫 수업 날이다.", Mes);
		Assert.False(scene.play.btn_skip.gameObject.activeSelf);

		// The first next introduces the heroine. The profile box opens, btn_next is disabled, and
		// the rig shows body 1 with face 2 until btn_x closes the box.
		scene.Press("btn_next");
		Assert.Equal("김유미", scene.play.label_name.text);
		Assert.True(scene.play.object_profile_box.activeSelf);
		Assert.False(scene.play.btn_next.enabled);
		Assert.Equal(ClassSingleton<StringDatas>.Instance.CHARACTER_PROFILE[0][0], scene.play.object_profile_box.transform.Find("Label_name").GetComponent<UILabel>().text);
		Assert.True(scene.Rig(0).activeSelf);
		Assert.Equal("g1_b_1", scene.Sprite(scene.Rig(0), "sp_body"));
		Assert.Equal("g1_f_2", scene.Sprite(scene.Rig(0), "sp_face"));
		Player.Run(0.1f);
		scene.Press("btn_x");
		Player.Run(0.5f);
		Assert.False(scene.play.object_profile_box.activeSelf);
		Assert.Equal("선생님", scene.play.label_name.text);
		GameObject center = scene.play.object_character.transform.Find("sp_character_center").gameObject;
		Assert.True(center.activeSelf);
		// The speaker without a rig is drawn on the center sprite from the men's shadow atlas.
		Assert.Same(scene.play.shadow_men, center.GetComponent<UISprite>().atlas);
		Assert.Equal("s_man", center.GetComponent<UISprite>().spriteName);

		// This line fades: the black overlay appears at once, but the background changes only
		// after about 1.05 seconds. The overlay is gone after another 1.2 seconds, when the choice
		// line, the hero and the choice box are showing.
		scene.Press("btn_next");
		Assert.Equal("교실로 들어갔다.", Mes);
		Assert.True(scene.play.object_bg_black.activeSelf);
		Assert.Equal("bg_school_1", scene.play.object_bg.GetComponent<UI2DSprite>().sprite2D.name);
		Player.Run(1.05f);
		Assert.Equal("bg_classroom_1", scene.play.object_bg.GetComponent<UI2DSprite>().sprite2D.name);
		Player.Run(1.2f);
		Assert.False(scene.play.object_bg_black.activeSelf);
		Assert.Equal("어디에 앉지?", Mes);
		Assert.True(scene.play.object_character.transform.Find("sp_character_right").gameObject.activeSelf);
		Assert.True(scene.play.object_choice_box.activeSelf);
		Assert.Equal("창가에 앉는다", scene.play.btn_choice_2.transform.Find("Label_choice_2").GetComponent<UILabel>().text);

		// While the choice box is open, next leaves the line unchanged, so only a choice can move
		// on.
		scene.Press("btn_next");
		Assert.Equal("어디에 앉지?", Mes);
		// Choice 1 is worth 3 points and shows the heart. After 0.5 seconds the box closes and the
		// branch line plays, with the rig on body 4, the hand shown and face 3.
		scene.Choose(1);
		Assert.Equal(3, game_play_script.hsertScore);
		Assert.True(scene.play.heart.activeSelf);
		Player.Run(0.5f);
		Assert.False(scene.play.object_choice_box.activeSelf);
		Assert.Equal("옆자리 괜찮아?", Mes);
		Assert.Equal("g1_b_4", scene.Sprite(scene.Rig(0), "sp_body"));
		Assert.True(scene.Rig(0).transform.Find("sp_hand").gameObject.activeSelf);
		Assert.Equal("g1_f_3", scene.Sprite(scene.Rig(0), "sp_face"));

		// The last next ends the day: day 1 becomes 2, the 3 points are saved as charm, ONEC_PLAY
		// + 0 is set, and the scene returns home.
		scene.Press("btn_next");
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(3, Prefs.getPrefsInt(Prefs.CHARM_SCORE));
		Assert.True(Prefs.getPrefsBoolean(Prefs.ONEC_PLAY + 0));
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
	}

	[Fact]
	public void SkipJumpsToTheChoiceAndASecondSkipEnds()
	{
		Day(1);
		// With ONEC_PLAY + 0 already saved, the skip button is shown, whereas the first test
		// expects it hidden.
		Prefs.setPrefsBoolean(Prefs.ONEC_PLAY + 0, true);
		Play();
		Assert.True(scene.play.btn_skip.gameObject.activeSelf);
		scene.Press("btn_next");
		scene.Press("btn_skip");
		Assert.Equal("어디에 앉지?", Mes);
		// A choice adds to the points gathered before it, as a date's hearts leave them.
		game_play_script.hsertScore = 5;
		scene.Choose(2);
		Assert.Equal(5, game_play_script.hsertScore);
		Assert.False(scene.play.heart.activeSelf);
		Player.Run(0.5f);
		Assert.Equal("창가가 좋겠다.", Mes);
		Assert.Equal("한지우", scene.play.label_name.text);
		// The second skip ends the day at once and saves the gathered 5 as the charm score.
		scene.Press("btn_skip");
		Assert.Equal(5, Prefs.getPrefsInt(Prefs.CHARM_SCORE));
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
	}

	[Fact]
	public void BackDateSkipAndGreeting()
	{
		Day(2);
		Play();
		game_play_script.hsertScore = 4;
		scene.Press("btn_geeting");
		// The greeting plays one of two voice clips, and either one passes.
		Assert.Contains(AudioController.Playing, p => p == "girl1_prol_1" || p == "girl1_prol_2");
		scene.Press("btn_date_skip");
		Assert.Contains("데이트를 건너뛰시겠습니까", Notice());
		// Declining the date skip leaves the day at 2.
		No();
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		scene.Press("btn_back");
		// Going back discards the points gathered so far, taking the 4 down to 0, and returns
		// home.
		Assert.Equal(0, game_play_script.hsertScore);
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);

		// The scene is set back by hand so the next press runs with the story current again, using
		// the same scene objects.
		main.cur_scene = Main.SCENELIST.scene_story;
		scene.Press("btn_date_skip");
		Yes();
		// Accepting the skip moves to day 3, step 1.
		Assert.Equal(3, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.PLAY_STEP));
	}

	[Fact]
	public void ThePrologueCannotBeLeftAndStartsTheFirstGirl()
	{
		// Day is not called, so PROLOGUE is not yet saved, and the static flag alone selects the
		// prologue.
		Story_Date_Manager.prologue = true;
		Play();
		Assert.Equal("프롤로그", scene.play.titleTxt.text);
		Assert.Equal("bg_default", scene.play.object_bg.GetComponent<UI2DSprite>().sprite2D.name);
		Assert.False(scene.play.btn_bikini.activeSelf);
		scene.Press("btn_back");
		// Back is refused during the prologue, so the scene stays on the story.
		Assert.Equal(Main.SCENELIST.scene_story, main.cur_scene);
		for (int i = 0; i < 3; i++) scene.Press("btn_next");

		Assert.True(Prefs.getPrefsBoolean(Prefs.PROLOGUE));
		Assert.False(Story_Date_Manager.prologue);
		// Three nexts finish the prologue: PROLOGUE is saved, the flag is cleared, heroine 0 is
		// current and heroine 1 is queued for the next week.
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.NEXT_WEEK_GIRL_NO));
		Assert.Equal(0, Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER));
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
	}

	[Fact]
	public void EachModeLoadsItsStory()
	{
		// Day 7 with NEXT_WEEK_GIRL_NO 1 plays the Sunday story, whose second line shows rig 1
		// with face 1.
		Day(7);
		Prefs.setPrefsInt(Prefs.NEXT_WEEK_GIRL_NO, 1);
		Play();
		Assert.Equal("일요일 산책.", Mes);
		Assert.False(scene.play.btn_bikini.activeSelf);
		scene.Press("btn_next");
		Assert.True(scene.Rig(1).activeSelf);
		Assert.Equal("g2_f_1", scene.Sprite(scene.Rig(1), "sp_face"));
		// The value saved just before the day ends must be deleted by it, while the queued heroine
		// goes from 1 to 2.
		Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, 9);
		scene.Press("btn_next");
		Assert.Equal(8, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.NEXT_WEEK_GIRL_NO));
		Assert.False(PlayerPrefs.HasKey(Prefs.INIT_CHARM_SCORE));

		string[] firstLines = { "혼자 산책했다.", "수학여행이 끝났습니다.", "잘 가, 건강해.", "계속 함께하자.", "여름 바다." };
		for (int mode = 0; mode < 5; mode++)
		{
			// These static flags outlive a scene load, so each pass clears them before setting
			// only its own mode's flag.
			Story_Date_Manager.eventFlag = Story_Date_Manager.goodBeyFlag = false;
			// Mode 0 is day 35, mode 3 is day 36, and the rest use day 9. For example, mode 2 is a
			// goodbye on day 9 for heroine 3.
			Day(mode == 0 ? 35 : mode == 3 ? 36 : 9);
			if (mode == 1) Story_Date_Manager.eventFlag = true;
			if (mode == 2) { Story_Date_Manager.goodBeyFlag = true; Popup_Transfer_Event.mGrilNo = 3; }
			if (mode == 3) { Story_Date_Manager.flag = 2; Story_Date_Manager.endingFlag = true; }
			if (mode == 4) { Story_Date_Manager.specialDateFlag = true; Story_Date_Manager.specialDateGirlNo = 0; }
			Play();
			if (mode != 1) Assert.Equal(firstLines[mode], Mes);
			else Assert.Equal("수학여행이다!", Mes);
			if (mode == 3) Assert.Equal("엔딩", scene.play.titleTxt.text);
			if (mode == 2)
			{
				Assert.Equal(3, Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER));
				// The goodbye makes mGrilNo 3 the current heroine and marks TRANSFER_WEEK_KEY + 0.
				Assert.True(Prefs.getPrefsBoolean(Prefs.TRANSFER_WEEK_KEY + 0));
			}
			if (mode == 4)
			{
				Assert.Contains("e_wave", AudioController.Playing);
				// The special date plays its wave sound and clears specialDateFlag as it loads.
				Assert.False(Story_Date_Manager.specialDateFlag);
			}
		}
	}

	[Fact]
	public void TheHappyEndingOpensItsIllustrationAndEndsTheRun()
	{
		Day(36);
		// Flag 2 survives Play for the ending. PLAY_TRANSFER and TRANSFER_WEEK_KEY + 4 are saved
		// here so the test can check that the ending removes them.
		Story_Date_Manager.flag = 2;
		Story_Date_Manager.endingFlag = true;
		Prefs.setPrefsBoolean(Prefs.PLAY_TRANSFER, true);
		Prefs.setPrefsBoolean(Prefs.TRANSFER_WEEK_KEY + 4, true);
		Play();
		scene.Press("btn_next");
		scene.Press("btn_next");
		// Two nexts open the ending illustration without any notice popup.
		Assert.False(popup.notice.activeSelf);
		Assert.Equal("illust_ending_1", scene.play.object_illust.GetComponent<UI2DSprite>().sprite2D.name);
		// After 1.6 seconds the title button is shown, while touch1 stays hidden.
		Player.Run(1.6f);
		Assert.True(scene.play.illustTitleBtn.activeSelf);
		Assert.False(scene.play.object_illust.transform.Find("touch1").gameObject.activeSelf);
		scene.Press("illust_end");
		Player.Run(1.7f);
		// The fade-out also reaches the ending's own handler, which reads past the last line.
		Assert.IsType<System.ArgumentOutOfRangeException>(Player.Errors.Single());
		Player.Errors.Clear();

		// Ending the run saves both ending flags, removes the transfer keys, sets the heroine to
		// -1, resets both static flags and goes to the intro main scene.
		Assert.True(Prefs.getPrefsBoolean(Prefs.HAPPY_ENDING_POPUP));
		Assert.True(Prefs.getPrefsBoolean(Prefs.ENDING));
		Assert.False(PlayerPrefs.HasKey(Prefs.PLAY_TRANSFER));
		Assert.False(PlayerPrefs.HasKey(Prefs.TRANSFER_WEEK_KEY + 4));
		Assert.Equal(-1, Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER));
		Assert.Equal(0, Story_Date_Manager.flag);
		Assert.False(Story_Date_Manager.endingFlag);
		Assert.Equal(Main.SCENELIST.scene_intro_main, main.cur_scene);
	}

	[Fact]
	public void ChatDaysMoveToTheChatStepAndTheTripIsMarked()
	{
		Day(3);
		Play();
		// On day 3 the story ends after three nexts by moving to step 2, the chat, with the day
		// unchanged.
		for (int i = 0; i < 3; i++) scene.Press("btn_next");
		Assert.Equal(3, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.PLAY_STEP));

		Day(22);
		// Day 22 with eventFlag set is the trip: two nexts mark TRIP_EVENT + 0 and leave the day
		// at 22.
		Story_Date_Manager.eventFlag = true;
		Play();
		for (int i = 0; i < 2; i++) scene.Press("btn_next");
		Assert.True(Prefs.getPrefsBoolean(Prefs.TRIP_EVENT + 0));
		Assert.Equal(22, Prefs.getPrefsInt(Prefs.PLAY_DAY));
	}

	[Fact]
	public void FridaySkinshipZoomsTouchesAndWaitsForTheVoice()
	{
		Day(5);
		// A weekly charm of 9 is saved before the Friday story, and ONEC_PLAY is unset, so the
		// skip button stays hidden.
		Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, 9);
		Play();
		Assert.False(scene.play.btn_skip.gameObject.activeSelf);
		scene.Press("btn_next");
		scene.Press("btn_next");
		Assert.Contains("스킨십", Notice());
		// The second next asks about skinship, and confirming it opens skinshipObject[0] with the
		// bikini button hidden.
		popup.ClosPopUP(true);
		GameObject skin = scene.play.skinshipObject[0];
		Assert.True(skin.activeSelf);
		Assert.False(scene.play.btn_bikini.activeSelf);
		// Without the bikini the first touch point sits at (-40, 120). After 0.55 seconds the
		// object is zoomed to 1.2 and touch2 appears.
		Assert.Equal(new Vector3(-40, 120, 0), skin.transform.Find("touch1").localPosition);
		Player.Run(0.55f);
		Assert.Equal(new Vector3(1.2f, 1.2f, 1f), skin.transform.localScale);
		Assert.True(skin.transform.Find("touch2").gameObject.activeSelf);

		// With a weekly charm of 9, touch2 scores 2 and plays voice 2_2 with its own line and
		// profile in the small talk box.
		scene.play.skinshipTouch(skin.transform.Find("touch2").gameObject);
		Assert.Equal(2, game_play_script.hsertScore);
		Assert.Contains("girl1_school5_sound_2_2", AudioController.Playing);
		Assert.Equal("조금 부끄럽다...", scene.play.talkBoxSmall.transform.Find("Label_mes").GetComponent<UILabel>().text);
		Assert.Equal("profile_all_1", scene.play.talkBoxSmall.transform.Find("profile").GetComponent<UISprite>().spriteName);
		GameObject next = new GameObject("btn_next");
		// A next pressed while the voice is still running does nothing, so the day stays 5. After
		// 1.05 seconds the same press ends the day: day 6, and the weekly charm becomes 9 + 2 =
		// 11.
		scene.play.skinshipClicked_button(next);
		Assert.Equal(5, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Player.Run(1.05f);
		scene.play.skinshipClicked_button(next);
		Assert.Equal(6, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(11, Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE));
	}

	[Fact]
	public void TouchesScoreByTheWeeksCharmAndTheBikiniTablePlacesThem()
	{
		Day(5);
		// No weekly charm is saved here, and the bikini flag for heroine 0 is on. That moves
		// touch1 to (-30, 110) and the body to g1_b_5.
		Prefs.setPrefsBoolean(Prefs.GIRL_BIKINI_ON + "_0", true);
		Play();
		scene.Press("btn_next");
		scene.Press("btn_next");
		popup.ClosPopUP(true);
		GameObject skin = scene.play.skinshipObject[0];
		Assert.Equal(new Vector3(-30, 110, 0), skin.transform.Find("touch1").localPosition);
		Assert.Equal("g1_b_5", scene.Sprite(scene.Rig(0), "sp_body"));
		Player.Run(0.55f);
		scene.play.skinshipTouch(skin.transform.Find("touch2").gameObject);
		// With no weekly charm the same touch scores 0 and plays the refusing voice 2_1 instead of
		// 2_2.
		Assert.Equal(0, game_play_script.hsertScore);
		Assert.Contains("girl1_school5_sound_2_1", AudioController.Playing);
		Assert.Equal("싫어!", scene.play.talkBoxSmall.transform.Find("Label_mes").GetComponent<UILabel>().text);
	}
}
