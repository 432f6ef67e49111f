/*
 * Exercises the screens before play: the intro notice's first-run setup and timed advance, the
 * permission screen's agreement gate, MainScript's attendance reward, ending notices and menu
 * buttons, and a server time event. StartMenu builds a fresh menu object and steps one frame so
 * its startup runs. MenuReady pushes the attendance date far ahead, so the attend popup stays shut
 * and the button tests start clean.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void IntroSetsTheFirstVolumesOnceAndMovesOnAfterThreeSeconds()
	{
		StartMain();
		new GameObject("intro").AddComponent<Intro_Notice>();
		Player.Step();
		// On first start both volumes are set to 1 and the first-start flag is stored.
		Assert.True(Prefs.getPrefsBoolean(Prefs.FIRST_START_KEY));
		Assert.Equal(1f, Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY));
		Assert.Equal(1f, Prefs.getPrefsFloat(Prefs.EFFECT_VOLUME_KEY));
		// After 2.9 s the scene is unchanged. By 3.1 s it has moved on, to the permission scene
		// while permission is not granted.
		Player.Run(2.9f);
		Assert.Equal(Main.SCENELIST.scene_intro, main.cur_scene);
		Player.Run(0.2f);
		Assert.Equal(Main.SCENELIST.scene_permission, main.cur_scene);

		Prefs.setPrefsFloat(Prefs.BGM_VOLUME_KEY, 0.3f);
		// With permission granted, a second intro keeps the stored 0.3 volume and goes to the main
		// menu instead.
		Day7AdPlugin.AndroidInterface.requestPermission();
		new GameObject("intro").AddComponent<Intro_Notice>();
		Player.Run(3.1f);
		Assert.Equal(0.3f, Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY));
		Assert.Equal(Main.SCENELIST.scene_intro_main, main.cur_scene);
	}

	[Fact]
	public void PermissionScreenStartsOnlyAfterTheAgreement()
	{
		StartMain();
		GameObject go = new GameObject("scene_permission");
		go.SetActive(false);
		Scene_permission screen = go.AddComponent<Scene_permission>();
		screen.agreementObj = Node(go, "agreement");
		screen.agreementObj.SetActive(false);
		screen.mGoStartBtn = Add<UIButton>(go, "btn_start");
		OnClick(screen.mGoStartBtn.gameObject, screen, "NextScene");
		UIToggle toggle = Add<UIToggle>(go, "toggle");
		// The toggle's onChange passes the toggle itself to CheckAgree as its single parameter.
		EventDelegate.Add(toggle.onChange, new EventDelegate(screen, "CheckAgree") { parameters = { [0] = new EventDelegate.Parameter(toggle, null) } });
		go.SetActive(true);
		Player.Step();
		// Until the user agrees, start is disabled. A click does nothing, so 0.6 s later
		// permission is still off and the scene is unchanged.
		Assert.False(screen.mGoStartBtn.isEnabled);
		Click(screen.mGoStartBtn.gameObject);
		Player.Run(0.6f);
		Assert.False(Day7AdPlugin.AndroidInterface.checkPermission());
		Assert.Equal(Main.SCENELIST.scene_intro, main.cur_scene);

		screen.OpenPopup();
		Assert.True(screen.agreementObj.activeSelf);
		Click(toggle.gameObject);
		Assert.True(screen.mGoStartBtn.isEnabled);
		Click(screen.mGoStartBtn.gameObject);
		Assert.True(Day7AdPlugin.AndroidInterface.checkPermission());
		// After the agreement the click grants permission, and the scene changes between 0.45 s
		// and 0.55 s later.
		Player.Run(0.45f);
		Assert.Equal(Main.SCENELIST.scene_intro, main.cur_scene);
		Player.Run(0.1f);
		Assert.Equal(Main.SCENELIST.scene_intro_main, main.cur_scene);
	}

	MainScript menu;

	void StartMenu()
	{
		// Each call makes a new menu object and steps once; earlier menu objects are left in
		// place.
		GameObject go = new GameObject("scene_intro_main");
		menu = go.AddComponent<MainScript>();
		Player.Step();
	}

	GameObject Menu(string name) { return Button(menu.gameObject, name, menu.gameObject); }

	[Fact]
	public void AttendanceGivesGoldOncePerDay()
	{
		StartMain();
		RunUntil(() => Main.serverTime.Length > 0);
		StartMenu();
		// With no stored attendance date the attend popup opens. Closing it pays 1000 gold and
		// stores the next attendance time as midnight after the server date.
		Assert.True(popup.attend.activeSelf);

		popup.ClosPopUP(false);
		Assert.Equal(1000, Prefs.getPrefsGold());
		DateTime next = DateTime.Parse(Prefs.getPrefsString(Prefs.ATTEND_KEY));
		Assert.Equal(DateTime.Parse(Main.serverTime).Date.AddDays(1), next);

		StartMenu();
		Assert.False(popup.attend.activeSelf);

		// One second past that stored time, a new menu opens the attend popup again.
		Main.serverTime = next.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss");
		StartMenu();
		Assert.True(popup.attend.activeSelf);
	}

	[Fact]
	public void AnEndingNoticeShowsOnce()
	{
		// A far-future attendance date keeps the attend popup closed, so only the ending notices
		// show.
		Prefs.setPrefsString(Prefs.ATTEND_KEY, "2999-01-01 00:00:00");
		Prefs.setPrefsBoolean(Prefs.HAPPY_ENDING_POPUP, true);
		Prefs.setPrefsBoolean(Prefs.NORMAL_ENDING_POPUP, true);
		StartMain();
		RunUntil(() => Main.serverTime.Length > 0);
		StartMenu();
		// The happy-ending notice comes first and deletes its key. The next menu then shows the
		// normal-ending notice, and the third shows none.
		Assert.StartsWith("<해피엔딩>", Notice());
		Assert.False(PlayerPrefs.HasKey(Prefs.HAPPY_ENDING_POPUP));
		popup.ClosPopUP(true);

		StartMenu();
		Assert.StartsWith("<노멀엔딩>", Notice());
		popup.ClosPopUP(true);
		StartMenu();
		Assert.False(popup.notice.activeSelf);
	}

	void MenuReady()
	{
		Prefs.setPrefsString(Prefs.ATTEND_KEY, "2999-01-01 00:00:00");
		StartMain();
		RunUntil(() => Main.serverTime.Length > 0);
		StartMenu();
	}

	[Fact]
	public void StartGoesToThePrologueThenAsksThenGoesHome()
	{
		MenuReady();
		Click(Menu("btn_start"));
		// Without PROLOGUE, start plays the prologue story with flag 1.
		Assert.True(Story_Date_Manager.prologue);
		Assert.Equal(1, Story_Date_Manager.flag);
		Assert.Equal(Main.SCENELIST.scene_story, main.cur_scene);

		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, 3);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, 20);
		main.cur_scene = Main.SCENELIST.scene_intro_main;
		Click(Menu("btn_start"));
		// Existing progress asks before restarting. Yes sets the day to 1, keeps character 3 and
		// goes home with sceneType 0.
		Assert.Contains("새로 시작", Notice());
		Yes();
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(3, Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER));
		Assert.Equal(0, HomeSceneManager.sceneType);
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);

		// With ENDING set, start goes home at once with sceneType 1.
		Prefs.setPrefsBoolean(Prefs.ENDING, true);
		main.cur_scene = Main.SCENELIST.scene_intro_main;
		Click(Menu("btn_start"));
		Assert.Equal(1, HomeSceneManager.sceneType);
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
	}

	[Fact]
	public void ContinueOffersANewStartTheTransferOrHome()
	{
		MenuReady();
		Click(Menu("btn_recall"));
		// With no saved data, Yes on the notice starts the prologue story.
		Assert.Contains("저장되어있는 데이터가 없습니다", Notice());
		Yes();
		Assert.True(Story_Date_Manager.prologue);
		Assert.Equal(Main.SCENELIST.scene_story, main.cur_scene);

		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		// A character number of -1 shows the cleared-ending notice, and Yes goes home with
		// sceneType 1.
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, -1);
		Click(Menu("btn_recall"));
		Assert.Contains("이미 엔딩을 클리어", Notice());
		Yes();
		Assert.Equal(1, HomeSceneManager.sceneType);
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);

		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, 2);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, 9);
		main.cur_scene = Main.SCENELIST.scene_intro_main;
		// A valid character and day go straight home with sceneType 0, and day 9 is kept.
		Click(Menu("btn_recall"));
		Assert.Equal(0, HomeSceneManager.sceneType);
		Assert.Equal(9, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
	}

	[Fact]
	public void TransferAlbumAndPopupButtons()
	{
		MenuReady();
		Click(Menu("btn_trasfer"));
		// Without PROLOGUE, transfer shows the tutorial notice and leaves the scene unchanged.
		Assert.Contains("튜토리얼", Notice());
		Assert.Equal(Main.SCENELIST.scene_intro, main.cur_scene);
		popup.ClosPopUP(true);

		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Click(Menu("btn_trasfer"));
		Assert.Equal(1, HomeSceneManager.sceneType);
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);

		// The album button clears sceneFlagNo from 2 to 0 before going to the asset loader.
		Load_Asset.sceneFlagNo = 2;
		Click(Menu("btn_album"));
		Assert.Equal(0, Load_Asset.sceneFlagNo);
		Assert.Equal(Main.SCENELIST.scene_load_asset, main.cur_scene);

		Click(Menu("btn_gold_free"));
		Assert.True(popup.goldEvent.activeSelf);
		Click(Menu("btn_kakaoYellow"));
		Assert.True(popup.kakaoYellow.activeSelf);
	}

	[Fact]
	public void TheSoundPopupSavesTheVolumesOnClose()
	{
		MenuReady();
		SoundOption option = popup.sound.AddComponent<SoundOption>();
		option.mBgmSlider = Add<UISlider>(popup.sound, "bgm");
		option.mEffectSlider = Add<UISlider>(popup.sound, "effect");
		Click(Menu("btn_sound"));
		Assert.True(popup.sound.activeSelf);
		// Only the BGM slider moves, so the close saves 0.4 and leaves the effect volume at 1.
		option.bgmVolume(0.4f);
		popup.ClosPopUP(false);
		Assert.Equal(0.4f, Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY));
		Assert.Equal(1f, Prefs.getPrefsFloat(Prefs.EFFECT_VOLUME_KEY));
	}

	[Fact]
	public void ATimeEventGivesGoldOnlyForRewardIndexOne()
	{
		StartMain();
		TimeEventManager.Instance.RaiseEvent(new DataServerEvent
		{
			evtName = "주말",
			compList = new[] { new DataServerEvent.Reward { compIdx = 1, compCnt = 700 }, new DataServerEvent.Reward { compIdx = 2, compCnt = 5 } }
		});
		// Only the reward with compIdx 1 pays gold: 700 here, while the compIdx 2 reward adds
		// none.
		Assert.Equal(700, Prefs.getPrefsGold());
		Assert.Equal("주말 보상으로\n700골드를 받았습니다.", AndroidToast.shown.Single());
	}
}
