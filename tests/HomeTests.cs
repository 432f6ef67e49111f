/*
 * Drives the home scene through the shared test harness. Each test seeds saved preferences with
 * Played or direct Prefs calls, opens the home with OpenHome, then clicks buttons or advances the
 * player clock. It then asserts on scene widgets, saved preferences and the static flags of the
 * game's managers. OpenHome loads Main and the heroine bundle only on its first call; later calls
 * leave and re-enter the home, so a test can change preferences mid-way and reopen to see the new
 * state. The scene field, filled by the scene_home hook, is what every helper and assertion reads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
	/// <summary>
	/// Replaced by the scene_home hook each time Main loads the home, so after every OpenHome it
	/// points at the new root and earlier lookups through it are stale.
	/// </summary>
	HomeScene scene;

	/// <summary>
	/// Marks the prologue and home tutorial as done so the scene opens in normal play rather than
	/// the tutorial that TheFirstVisitRunsTheTutorial runs by leaving TUTORIAL_HOME unset. Step
	/// defaults to 1 and the heroine index to 0.
	/// </summary>
	void Played(int day, int step = 1, int girl = 0)
	{
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsBoolean(Prefs.TUTORIAL_HOME, true);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, day);
		Prefs.setPrefsInt(Prefs.PLAY_STEP, step);
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, girl);
	}

	// Main, a heroine's bundle, and the home scene loaded as Main loads scenes.
	void OpenHome()
	{
		// The first call starts Main, hands it the girl1 bundle and registers the hook; later
		// calls switch to the intro scene for one step first, so that setting scene_home below is
		// a change of scene again.
		if (main == null)
		{
			StartMain();
			GiveBundle("girl1.bundle");
			// Each home root Main loads is wrapped and shown here, replacing the scene field.
			Player.AddScene("scene_home", root => { scene = new HomeScene(root); scene.Show(); });
		}
		else
		{
			main.cur_scene = Main.SCENELIST.scene_intro_main;
			Player.Step();
		}
		// One step after setting cur_scene lets Main act on it; assertions made straight after
		// OpenHome rely on that step.
		main.cur_scene = Main.SCENELIST.scene_home;
		Player.Step();
	}

	/// <summary>
	/// Reads a right-side button's activeSelf; every test calls Player.Run(1.1f) after opening
	/// before using it, since the buttons are not out at first.
	/// </summary>
	bool Shown(string name) { return scene.Right(name).activeSelf; }

	[Fact]
	public void HomeStartShowsTheDayAndUnlocksTheChatAfterTheStory()
	{
		// Day 3 step 1 locks chat and opens play; reopening at step 2 at the end reverses both
		// locks.
		Played(3);
		Prefs.setPrefsGold(500);
		// These two scores give the 65 asserted later: (60 + 70) / 2 = 65, and the progress bar
		// reads 0.65.
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 60);
		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 70);
		OpenHome();

		Assert.Equal("bgm_myroom", AudioController.currentMusic);
		Assert.Equal("Day 3(수)", scene.title.titleTxt.text);
		Assert.Equal("500", scene.title.goldTxt.text);
		Assert.Equal(1, scene.home.homeEventNo);
		Assert.True(scene.Locked("btn_katalk"));
		Assert.False(scene.Locked("btn_play"));
		Assert.Equal(ClassSingleton<StringDatas>.Instance.TIP_MESSAGE[0], scene.home.object_tip_txt.text);

		// At 1.1 seconds the four main right buttons are out while transfer stays hidden on this
		// day.
		Player.Run(1.1f);
		Assert.True(Shown("btn_katalk") && Shown("btn_play") && Shown("btn_shop") && Shown("btn_bikini"));
		Assert.False(Shown("btn_transfer"));
		// At 2.7 seconds in all the charm label has reached 65.
		Player.Run(1.6f);
		Assert.Equal("65", scene.home.label_charm_persent.text);
		Assert.Equal(0.65f, scene.home.object_prograssBar.GetComponent<UISlider>().value, 3);
		// At 5.7 seconds in all the tip has moved to the second message and the dark overlay is
		// off.
		Player.Run(3f);
		Assert.Equal(ClassSingleton<StringDatas>.Instance.TIP_MESSAGE[1], scene.home.object_tip_txt.text);
		Assert.False(scene.home.black_shodow.activeSelf);

		// Only the step changes; OpenHome must run again for the scene to read it.
		Prefs.setPrefsInt(Prefs.PLAY_STEP, 2);
		OpenHome();
		Assert.False(scene.Locked("btn_katalk"));
		Assert.True(scene.Locked("btn_play"));
	}

	[Fact]
	public void StoryAndDateDaysSetThePlayButton()
	{
		// Day 13 gives home event 2, keeps chat locked and swaps the play button's normal sprite,
		// unlike a story day such as day 2 below.
		Played(13);
		OpenHome();
		Assert.Equal(2, scene.home.homeEventNo);
		Assert.True(scene.Locked("btn_katalk"));
		Assert.Equal("btn_b0_5", scene.Right("btn_play").GetComponent<UIButton>().normalSprite);

		// Reopening with day 2 shows the story-day play sprite and its icon, both read from the
		// reloaded scene.
		Played(2, 1, 0);
		OpenHome();
		Assert.Equal("btn_b0_4", scene.Right("btn_play").GetComponent<UISprite>().spriteName);
		Assert.Equal("btn_b0_4_icon_p4_2", scene.Right("btn_play").transform.Find("sp_icon").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void DayFifteenOffersTheTransferButtonUntilOneIsMade()
	{
		// Day 15 raises a notice on opening and, once the buttons are out, shows transfer where
		// bikini would be.
		Played(15);
		OpenHome();
		Assert.Contains("오늘은 선택의 날입니다", Notice());
		Player.Run(1.1f);
		Assert.True(Shown("btn_transfer"));
		Assert.False(Shown("btn_bikini"));
	}

	[Fact]
	public void OnlyOneLeftoverNoticeShows()
	{
		// Both leftover flags are set, but the first open shows only the goodbye notice and clears
		// only goodBeyFlag; eventFlag survives, so the next open shows the trip notice and clears
		// it in turn.
		Played(4);
		Story_Date_Manager.goodBeyFlag = true;
		Story_Date_Manager.eventFlag = true;
		OpenHome();
		Assert.Contains("새 학교로의 전학을 완료했습니다", Notice());
		Assert.False(Story_Date_Manager.goodBeyFlag);
		Assert.True(Story_Date_Manager.eventFlag);

		// The first notice is closed before reopening so that Notice() then reports the second
		// one.
		popup.ClosPopUP(true);
		OpenHome();
		Assert.Equal("수학여행이 끝났습니다.", Notice());
		Assert.False(Story_Date_Manager.eventFlag);
	}

	[Fact]
	public void DayTwelveShowsTheInterstitialOnceThenTheMidAd()
	{
		// Counters are read as baselines so the asserts hold whatever earlier tests left in them.
		// The first open on day 12 shows one interstitial and saves TNK_OPEN_KEY; with that key
		// saved, the second open shows no interstitial and one mid ad instead.
		Played(12);
		int shown = TnkAd.Plugin.Instance.shown;
		int mids = Day7ADLib.Instance.shown.Count(s => s == "mid");
		OpenHome();
		Assert.Equal(shown + 1, TnkAd.Plugin.Instance.shown);
		Assert.True(Prefs.getPrefsBoolean(Prefs.TNK_OPEN_KEY));

		OpenHome();
		Assert.Equal(shown + 1, TnkAd.Plugin.Instance.shown);
		Assert.Equal(mids + 1, Day7ADLib.Instance.shown.Count(s => s == "mid"));
	}

	[Fact]
	public void SaturdaysOpenTheInterimCheckUntilTheItemsAreOwned()
	{
		// Heroine 2 on day 6 gets the interim check; owning look item 2 and hair item 2, the keys
		// being slot then item index, makes the next open skip it.
		Played(6, 1, 2);
		OpenHome();
		Assert.True(popup.interimCheck.activeSelf);
		popup.ClosPopUP(false);

		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_0_2", true);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_1_2", true);
		OpenHome();
		Assert.False(popup.interimCheck.activeSelf);
	}

	[Fact]
	public void DayThirtySixGoesToTheEnding()
	{
		// With heroine 1 and scores 50 and 29 endingFlag stays false, flag becomes 2 and Main
		// heads to the asset loader with flag 1; raising look charm by one to 30 sets endingFlag
		// on the next open.
		Played(36, 1, 1);
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 50);
		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 29);
		OpenHome();
		Assert.False(Story_Date_Manager.endingFlag);
		Assert.Equal(2, Story_Date_Manager.flag);
		Assert.Equal(1, Load_Asset.sceneFlagNo);
		Assert.Equal(Main.SCENELIST.scene_load_asset, main.cur_scene);

		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 30);
		OpenHome();
		Assert.True(Story_Date_Manager.endingFlag);
	}

	[Fact]
	public void TheFirstVisitRunsTheTutorial()
	{
		// Played is not used because it would mark the home tutorial done. Look slot 2 is set
		// beforehand to show the tutorial resetting it to -1, and it also opens transfer for
		// heroine 0.
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, 1);
		Prefs.setPrefsInt(Prefs.MEN_ITEM_ON + "_0", 2);
		OpenHome();
		// Looked up once; the same label and button serve every tutorial step below.
		UILabel ment = scene.home.object_ment_box.transform.Find("Label_ment").GetComponent<UILabel>();
		GameObject next = scene.home.object_ment_box.transform.Find("btn_tutorial_next").gameObject;
		Assert.True(HomeScript.tutorialFlag);
		Assert.Equal(-1, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_0"));
		Assert.True(Prefs.getPrefsBoolean(Prefs.TRANSFER_OPEN + 0));
		Assert.Equal("여기는 내 방이다.", ment.text);
		// During the tutorial the look row's price label shows a caption in place of a gold
		// amount.
		Assert.Equal("입어보기", scene.Item("look", "btnGroup/btn_buy_0/Label_item_gold").GetComponent<UILabel>().text);

		// Buying is closed until the style-change step.
		Click(scene.Item("look", "btnGroup/btn_buy_0"));
		Assert.False(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_0_0"));
		// Three clicks on next reach the step where next hides, the arrow appears and
		// tutorialLockFlag is set; even then only look item 0 can be bought, not hair item 1.
		Click(next);
		Click(next);
		Click(next);
		Assert.False(next.activeSelf);
		Assert.True(scene.home.object_arrow.activeSelf);
		Assert.True(HomeScript.tutorialLockFlag);
		Click(scene.Item("hair", "btnGroup/btn_buy_1"));
		Assert.False(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_1_1"));

		// The tutorial buy of look item 0 leaves gold at 0, raises look charm to 30 and hides the
		// arrow.
		Click(scene.Item("look", "btnGroup/btn_buy_0"));
		Assert.True(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_0_0"));
		Assert.Equal(0, Prefs.getPrefsGold());
		Assert.Equal(30, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
		Assert.False(scene.home.object_arrow.activeSelf);
		// The charm line shows after one second, but TUTORIAL_HOME is saved only three seconds
		// later, together with the tutorial flag clearing and the right buttons returning.
		Player.Run(1f);
		Assert.Equal("매력이 올랐다!", ment.text);
		Assert.False(Prefs.getPrefsBoolean(Prefs.TUTORIAL_HOME));

		Player.Run(3f);
		Assert.True(Prefs.getPrefsBoolean(Prefs.TUTORIAL_HOME));
		Assert.False(HomeScript.tutorialFlag);
		Assert.True(scene.home.object_right_btn.activeSelf);
		// With charm never set in this test and look charm 30, the readout is (0 + 30) / 2 = 15.
		Assert.Equal(15f, float.Parse(scene.home.label_charm_persent.text), 3);
	}

	[Fact]
	public void RightButtonsRouteByTheDaysEvent()
	{
		// Each right button opens its own popup; transfer is forced active because day 2 keeps it
		// hidden.
		Played(2);
		OpenHome();
		Player.Run(1.1f);
		Click(scene.Right("btn_katalk"));
		Assert.True(popup.talk.activeSelf);
		scene.Right("btn_transfer").SetActive(true);
		Click(scene.Right("btn_transfer"));
		Assert.True(popup.transfer.activeSelf);
		Click(scene.Right("btn_bikini"));
		Assert.True(popup.bikini.activeSelf);

		// With CHANGE_CLICK_OFF set, play leaves Main on the home scene; the key is deleted before
		// the shop click.
		Prefs.setPrefsBoolean(Prefs.CHANGE_CLICK_OFF, true);
		Click(scene.Right("btn_play"));
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
		PlayerPrefs.DeleteKey(Prefs.CHANGE_CLICK_OFF);

		// sceneFlag is set to 1 first so the assert shows the shop click resetting it to 0 on the
		// way to the look-change scene.
		LookChange_Event.sceneFlag = 1;
		Click(scene.Right("btn_shop"));
		Assert.Equal(0, LookChange_Event.sceneFlag);
		Assert.Equal(Main.SCENELIST.scene_look_change, main.cur_scene);
	}

	[Fact]
	public void PlayOpensTheStoryOnASchoolDayAndTheDateChoiceOnASaturday()
	{
		// The loader and story hooks are added after OpenHome, so the play click runs through the
		// asset loader into the story. RunUntil waits for the first message, and a school day
		// leaves the date panel hidden with flag 0.
		Played(1);
		StoryScene story = null;
		OpenHome();
		ClassSingleton<DataPaser>.Instance.getPhotoData();
		Player.AddScene("scene_load_asset", root => LoadingScene(root));
		Player.AddScene("scene_story", root => story = new StoryScene(root));
		Player.Run(1.1f);
		Click(scene.Right("btn_play"));
		RunUntil(() => story != null && story.play.label_mes.text.Length > 0);
		Assert.Equal("첫 수업 날이다.", story.play.label_mes.text);
		Assert.False(story.dateObject.activeSelf);
		Assert.Equal(0, Story_Date_Manager.flag);

		// Day 6 with 1500 gold leads to the date choice, where all five date buttons have titles;
		// picking the second and confirming starts the date, hides the choice box and shows the
		// date message 1.3 seconds later.
		Played(6);
		Prefs.setPrefsGold(1500);
		OpenHome();
		Player.Run(1.1f);
		Click(scene.Right("btn_play"));
		RunUntil(() => story != null && story.dateObject.activeSelf);
		Assert.False(story.playObject.activeSelf);
		for (int i = 1; i <= 5; i++) Assert.NotEmpty(story.date.sp_date_box.transform.Find("btn_date_" + i + "/Label_title").GetComponent<UILabel>().text);
		Click(story.date.sp_date_box.transform.Find("btn_date_2").gameObject);
		popup.ClosPopUP(true);
		Player.Run(1.3f);
		Assert.True(Story_Date_Manager.Instance.dateFlag);
		Assert.False(story.date.sp_date_box.activeSelf);
		Assert.Equal("데이트 날이다.", story.play.label_mes.text);
	}

	[Fact]
	public void TripDayGoesStaysHomeOrLeavesInUniform()
	{
		// Day 22 with heroine 1 shows the trip box in place of the item list; going opens the list
		// and, after 0.6 seconds, both the stay and leave buttons.
		Played(22, 1, 1);
		OpenHome();
		Assert.True(scene.home.sp_bottom_tirp_box.activeSelf);
		Assert.False(scene.home.sp_bottom_item_list.activeSelf);

		Click(scene.home.sp_bottom_tirp_box.transform.Find("btn_trip_go").gameObject);
		Assert.True(scene.home.sp_bottom_item_list.activeSelf);
		Player.Run(0.6f);
		GameObject stay = scene.home.object_trip_btn.transform.Find("btn_home").gameObject;
		GameObject leave = scene.home.object_trip_btn.transform.Find("btn_trip").gameObject;
		Assert.True(stay.activeSelf && leave.activeSelf);

		// Leaving without look item 1, the heroine's uniform, only gives a notice. Once it is
		// owned and confirmed, eventFlag and flag 1 are set and Main heads to the loader.
		Click(leave);
		Assert.Equal("해당 학교의 교복을 입고 수학 여행을 떠나 보세요!", Notice());
		popup.ClosPopUP(true);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_0_1", true);
		Click(leave);
		Yes();
		Assert.True(Story_Date_Manager.eventFlag);
		Assert.Equal(1, Story_Date_Manager.flag);
		Assert.Equal(Main.SCENELIST.scene_load_asset, main.cur_scene);

		// Staying home after confirming hides the trip buttons and brings the right buttons back;
		// with TRIP_EVENT saved for heroine 1, the next open shows no trip box.
		OpenHome();
		Click(scene.home.sp_bottom_tirp_box.transform.Find("btn_trip_go").gameObject);
		Player.Run(1.1f);
		Click(scene.home.object_trip_btn.transform.Find("btn_home").gameObject);
		Yes();
		Assert.False(scene.home.object_trip_btn.activeSelf);
		Player.Run(1.1f);
		Assert.True(Shown("btn_katalk"));

		Prefs.setPrefsBoolean(Prefs.TRIP_EVENT + 1, true);
		OpenHome();
		Assert.False(scene.home.sp_bottom_tirp_box.activeSelf);
	}

	[Fact]
	public void HeroItemsBuyWearAndBrowse()
	{
		// Heroine 1 with no look item worn and 20000 gold. Buying hair item 1 for 7000 leaves
		// 13000, saves and wears it, sets look charm to 10, and holds CHANGE_CLICK_OFF until the
		// hero redraws 0.7 seconds later.
		Played(2, 1, 1);
		Prefs.setPrefsInt(Prefs.MEN_ITEM_ON + "_0", -1);
		Prefs.setPrefsGold(20000);
		OpenHome();
		Assert.Equal("다은학교 교복", scene.Item("look", "name").GetComponent<UILabel>().text);
		Assert.Equal("iteam_p4_boy_b1", scene.Item("hair", "icon_box/icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("7000", scene.Item("hair", "btnGroup/btn_buy_1/Label_item_gold").GetComponent<UILabel>().text);
		Assert.Equal("호감도 5% UP", scene.Item("hair", "icon_box/item_ex").GetComponent<UILabel>().text);

		Click(scene.Item("hair", "btnGroup/btn_buy_1"));
		Assert.Equal(13000, Prefs.getPrefsGold());
		Assert.Equal("13000", scene.title.goldTxt.text);
		Assert.True(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_1_1"));
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_1"));
		Assert.Equal(10, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
		Assert.True(Prefs.getPrefsBoolean(Prefs.CHANGE_CLICK_OFF));
		Assert.True(scene.home.mParticle_hair_puchase.isPlaying);
		Assert.Contains("e_buy_item", AudioController.Playing);
		// The next hair is offered after the one just bought.
		Assert.Equal("iteam_p4_boy_b2", scene.Item("hair", "icon_box/icon").GetComponent<UISprite>().spriteName);
		Player.Run(0.7f);
		Assert.Equal("b_b_2", scene.home.character_men.GetComponent<characterMenScript>().object_character.transform.Find("sp_hair").GetComponent<UISprite>().spriteName);
		Assert.False(Prefs.getPrefsBoolean(Prefs.CHANGE_CLICK_OFF));

		// At 13000 gold the look item is refused with a shortage notice; closing it offers the
		// free charge, and confirming raises the offerwall counter by one.
		Click(scene.Item("look", "btnGroup/btn_buy_0"));
		Assert.Equal("골드가 부족합니다.", Notice());
		popup.ClosPopUP(true);
		Assert.Equal("무료충전소로 이동합니다.", Notice());
		int walls = Day7OfferwallAds.Instance.opened1;
		Yes();
		Assert.Equal(walls + 1, Day7OfferwallAds.Instance.opened1);

		// Rebinding after saving ownership shows the wear lock for item 1; clicking it wears the
		// item, raising look charm from 10 to 40, and shows lock2.
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_0_1", true);
		scene.items.bindBtnData();
		Assert.True(scene.Item("look", "btnGroup/lock1_0").activeSelf);
		Click(scene.Item("look", "btnGroup/lock1_0"));
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_0"));
		Assert.Equal(40, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
		Assert.True(scene.Item("look", "btnGroup/lock2").activeSelf);
		Assert.True(scene.home.mParticle_clothes_change.isPlaying);

		// Browsing clamps at both ends: from hair 2, four right clicks stop at hair 4, and six
		// left clicks from there stop at hair 0.
		scene.items.arrowGroup.SetActive(true);
		for (int i = 0; i < 4; i++) Click(scene.items.arrowGroup.transform.Find("arrow_right").gameObject);
		Assert.Equal("iteam_p4_boy_b4", scene.Item("hair", "icon_box/icon").GetComponent<UISprite>().spriteName);
		for (int i = 0; i < 6; i++) Click(scene.items.arrowGroup.transform.Find("arrow_left").gameObject);
		Assert.Equal("iteam_p4_boy_b0", scene.Item("hair", "icon_box/icon").GetComponent<UISprite>().spriteName);
	}

	// One shop row as the shop's scene holds it.
	itemScript ShopRow(string name)
	{
		// Builds, under the home object, the child paths itemScript looks up. After setItemData
		// the buy button is found under the item index, for example sp_item_box/2 after
		// setItemData(0, 2).
		itemScript row = Add<itemScript>(scene.objectHome, name);
		row.object_item = Node(row.gameObject, "item");
		row.btn_lock = Add<UISprite>(row.gameObject, "lock");
		Add<UILabel>(row.object_item, "sp_item_box/Label_item_name");
		Add<UISprite>(row.object_item, "sp_item_box/sp_item_icon_box/sp_item_icon");
		Add<UILabel>(row.object_item, "sp_item_box/sp_item_icon_box/Label_item_ex");
		Add<UISprite>(row.object_item, "sp_item_box/btn_buy/sp_gold");
		Add<UILabel>(row.object_item, "sp_item_box/btn_buy/Label_item_gold");
		Add<UIButton>(row.object_item, "sp_item_box/btn_buy");
		Add<UISprite>(row.object_item, "sp_item_box");
		return row;
	}

	/// <summary>
	/// Reads the effect caption under the row's icon.
	/// </summary>
	static string Ex(itemScript row) { return row.object_item.transform.Find("sp_item_box/sp_item_icon_box/Label_item_ex").GetComponent<UILabel>().text; }

	[Fact]
	public void ItemScriptRowsBuyOrWear()
	{
		// Heroine 1 wears look item 1 with look charm 30 and 16000 gold; buying look item 2 for
		// 15000 asks first and, after yes, leaves 1000 gold and wears it.
		Played(2, 1, 1);
		Prefs.setPrefsGold(16000);
		Prefs.setPrefsInt(Prefs.MEN_ITEM_ON + "_0", 1);
		Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, 30);
		OpenHome();
		itemScript row = ShopRow("row2");
		row.setItemData(0, 2);
		// setItemData also links the row to the scene's title view.
		Assert.Same(scene.title, row.titleView);
		Assert.False(row.btn_lock.gameObject.activeSelf);
		Assert.Equal("단비학교 교복", row.object_item.transform.Find("sp_item_box/Label_item_name").GetComponent<UILabel>().text);
		Assert.Equal("15000", row.object_item.transform.Find("sp_item_box/2/Label_item_gold").GetComponent<UILabel>().text);
		Assert.Equal("호감도 0% UP", Ex(row));
		GameObject buy = row.object_item.transform.Find("sp_item_box/2").gameObject;

		Click(buy);
		Assert.Equal("구입하시겠습니까?", Notice());
		Yes();
		Assert.Equal(1000, Prefs.getPrefsGold());
		Assert.True(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_0_2"));
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_0"));
		// Leaving the girl's own uniform takes its charm away.
		Assert.Equal(0, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));

		// With item 1 owned, the first click on its row leaves item 2 worn; after 1.9 seconds the
		// same click wears item 1 and restores look charm to 30.
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_0_1", true);
		row = ShopRow("row1");
		row.setItemData(0, 1);
		// The girl's own uniform is the highlighted row; hair rows show their charm points.
		Assert.Equal("호감도 15% UP", Ex(row));
		Assert.Equal("bg_item_p4_2", row.object_item.transform.Find("sp_item_box").GetComponent<UISprite>().spriteName);
		itemScript hair = ShopRow("hair1");
		hair.setItemData(1, 1);
		Assert.Equal("호감도 10% UP", Ex(hair));
		Click(row.object_item.transform.Find("sp_item_box/1").gameObject);
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_0"));
		Player.Run(1.9f);
		Click(row.object_item.transform.Find("sp_item_box/1").gameObject);
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_0"));
		Assert.Equal(30, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
	}

	[Fact]
	public void TheHeroDrawsWhatIsWorn()
	{
		// Hero builds a standalone hero. With the look slot at -1, the clothes sprite keeps its
		// old name, while hair 3 draws b_b_4 and the face stays b_a_1.
		GameObject go = HomeScene.Hero(null, "men");
		characterMenScript men = go.GetComponent<characterMenScript>();
		Transform body = men.object_character.transform;
		body.Find("sp_clothes").GetComponent<UISprite>().spriteName = "old";
		Prefs.setPrefsInt(Prefs.MEN_ITEM_ON + "_0", -1);
		Prefs.setPrefsInt(Prefs.MEN_ITEM_ON + "_1", 3);
		men.characterSetting("", false);
		Assert.Equal("old", body.Find("sp_clothes").GetComponent<UISprite>().spriteName);
		Assert.Equal("b_b_4", body.Find("sp_hair").GetComponent<UISprite>().spriteName);
		Assert.Equal("b_a_1", body.Find("sp_face").GetComponent<UISprite>().spriteName);

		Prefs.setPrefsInt(Prefs.MEN_ITEM_ON + "_0", 2);
		men.characterSetting(null, true);
		Assert.Equal("b_c_6", body.Find("sp_clothes").GetComponent<UISprite>().spriteName);
		Assert.Equal("b_a_1", body.Find("sp_face").GetComponent<UISprite>().spriteName);

		// With CHANGE_CLICK_OFF set, the old clothes stay through 1.7 seconds and are swapped by
		// 1.9, when the flag is cleared.
		Prefs.setPrefsBoolean(Prefs.CHANGE_CLICK_OFF, true);
		men.characterStyleChange(0, 4, 0);
		Player.Run(1.7f);
		Assert.Equal("b_c_6", body.Find("sp_clothes").GetComponent<UISprite>().spriteName);
		Player.Run(0.2f);
		Assert.Equal("b_c_5", body.Find("sp_clothes").GetComponent<UISprite>().spriteName);
		Assert.False(Prefs.getPrefsBoolean(Prefs.CHANGE_CLICK_OFF));
	}

	[Fact]
	public void PanelsBackAndGoldShop()
	{
		Played(2);
		// sceneType 1 opens on the transfer panel after one more step; back is ignored while
		// tutorialFlag is set.
		HomeSceneManager.sceneType = 1;
		OpenHome();
		Player.Step();
		Assert.False(scene.objectHome.activeSelf);
		Assert.True(scene.objectTransfer.activeSelf);

		HomeScript.tutorialFlag = true;
		Click(scene.camera.transform.Find("btn_back").gameObject);
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
		HomeScript.tutorialFlag = false;

		// Closing the gold popup offers the free charge; with clickItem set, closing it raises no
		// notice and clickItem is cleared.
		Click(scene.camera.transform.Find("btn_gold").gameObject);
		Assert.True(popup.buyGold.activeSelf);
		popup.ClosPopUP(false);
		Assert.Equal("무료충전소로 이동합니다.", Notice());
		popup.ClosPopUP(false);
		HomeSceneManager.clickItem = true;
		Click(scene.camera.transform.Find("btn_gold").gameObject);
		popup.ClosPopUP(false);
		Assert.False(popup.notice.activeSelf);
		Assert.False(HomeSceneManager.clickItem);

		// With the tutorial off, back from the transfer panel returns to the intro main scene.
		Click(scene.camera.transform.Find("btn_back").gameObject);
		Assert.Equal(Main.SCENELIST.scene_intro_main, main.cur_scene);
	}

	[Fact]
	public void TransferScreenListsSchoolsAndAPickStartsThatGirl()
	{
		// Day 20 with heroine 0, transfer slot 3 open and PLAY_TRANSFER set. School 1 shows 3000,
		// school 4 shows no price but a profile sprite, and school 2 keeps its price.
		Played(20, 1, 0);
		Prefs.setPrefsBoolean(Prefs.TRANSFER_OPEN + 3, true);
		Prefs.setPrefsBoolean(Prefs.PLAY_TRANSFER, true);
		HomeSceneManager.sceneType = 1;
		OpenHome();
		Player.Step();
		Transform box = scene.transfer.sp_transfer_box.transform;
		Assert.Equal("3000", box.Find("btn_transfer_1/sp_gold/Label_gold").GetComponent<UILabel>().text);
		Assert.False(box.Find("btn_transfer_4/sp_gold").gameObject.activeSelf);
		Assert.Equal("profile_all_4", box.Find("btn_transfer_4/sp_name").GetComponent<UISprite>().spriteName);
		Assert.True(box.Find("btn_transfer_2/sp_gold").gameObject.activeSelf);
		Assert.Equal("bgm_open", AudioController.currentMusic);

		// Buttons are numbered from 1, so btn_transfer_4 makes heroine 3 current from day 1,
		// deletes PLAY_TRANSFER and returns to the home panel with sceneType 0.
		Click(box.Find("btn_transfer_4").gameObject);
		Assert.Equal(3, Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER));
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.False(PlayerPrefs.HasKey(Prefs.PLAY_TRANSFER));
		Assert.Equal(0, HomeSceneManager.sceneType);
		Assert.True(scene.objectHome.activeSelf);
		Assert.False(scene.objectTransfer.activeSelf);
	}
}
