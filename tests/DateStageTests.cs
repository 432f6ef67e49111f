using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DateStageTests : GameTest
{
	StoryScene scene;

	// The date choice on a Saturday: the story scene turns it on for flag 0, as home's play
	// button and the look change screen set it.
	void OpenDateStage(int girl = 0, int day = 6)
	{
		Prefs.setPrefsInt(Prefs.PLAY_DAY, day);
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, girl);
		StartMain();
		GiveBundle("girl1.bundle");
		ClassSingleton<DataPaser>.Instance.getPhotoData();
		Story_Date_Manager.flag = 0;
		Player.AddScene("scene_story", root => scene = new StoryScene(root));
		main.cur_scene = Main.SCENELIST.scene_story;
		Player.Run(0.05f);
	}

	string Mes { get { return scene.play.label_mes.text; } }
	Transform Place(int n) { return scene.date.sp_date_box.transform.Find("btn_date_" + n); }
	bool Active(int n, string path) { return Place(n).Find(path).gameObject.activeSelf; }

	[Fact]
	public void PlacesShowTheirNamesPricesAndStates()
	{
		Prefs.setPrefsBoolean(Prefs.DATE_OPEN + "_0_1", true);
		Prefs.setPrefsBoolean(Prefs.DATE_CLEAR + 3, true);
		Prefs.setPrefsBoolean(Prefs.DATE_STEP + 4, true);
		OpenDateStage();
		Assert.True(scene.dateObject.activeSelf);
		Assert.Equal("bgm_datechoice", AudioController.currentMusic);
		Assert.Equal("Day 6(토)", scene.date.titleTxt.text);
		Assert.Equal("야구장", Place(1).Find("Label_title").GetComponent<UILabel>().text);
		Assert.Equal("1000", Place(1).Find("sp_gold/Label_gold").GetComponent<UILabel>().text);
		Assert.True(Active(1, "sp_gold"));
		Assert.False(Active(2, "sp_gold"));
		Assert.False(Active(4, "sp_gold"));
		Assert.True(Active(4, "lock"));
		Assert.False(Active(5, "sp_gold"));
		Assert.False(Active(5, "lock"));
		// Heroine 1's special place is the cinema, locked until her look is bought.
		Assert.Equal("btn_p9_2", Place(3).GetComponent<UISprite>().spriteName);
		Assert.True(Active(3, "lock"));
		Assert.False(Active(3, "special"));
	}

	[Fact]
	public void TheSpecialPlaceShowsOnceTheLookIsBoughtAndOtherwiseLeadsToTheShop()
	{
		OpenDateStage();
		Click(Place(3).Find("lock").gameObject);
		Assert.Contains("예쁜 옷을 선물하면", Notice());
		Yes();
		Assert.Equal(1, LookChange_Event.sceneFlag);
		Assert.Equal(Main.SCENELIST.scene_look_change, main.cur_scene);

		ClassSingleton<DataPaser>.Instance.setGirlData(new GirlData { girlNo = 1, buyLook = 1, lookChange = 0 });
		scene.date.buttonSetting();
		Assert.True(Active(3, "special"));

		scene.date.onClicked_shop();
		No();
		Assert.Equal(Main.SCENELIST.scene_look_change, main.cur_scene);

		// Once the special date is cleared, its lock opens that place again.
		Prefs.setPrefsBoolean(Prefs.DATE_CLEAR + 2, true);
		scene.date.buttonSetting();
		Click(Place(3).Find("lock").gameObject);
		Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_STEP + 2));
	}

	[Fact]
	public void BuyingAPlaceCostsGoldAndThePreferredPlaceGivesTenHearts()
	{
		Prefs.setPrefsGold(1500);
		OpenDateStage();
		// Heroine 1 prefers place 1 (datePoint 1) on day 6.
		Click(Place(2).gameObject);
		Assert.True(popup.date.activeSelf);
		popup.ClosPopUP(true);
		Assert.Equal(500, Prefs.getPrefsGold());
		Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_OPEN + "_0_1"));
		Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_STEP + 1));
		Assert.Equal(10, game_play_script.hsertScore);
		Assert.True(scene.date.hearts[1].activeSelf);
		Assert.Equal(1, Story_Date_Manager.Instance.mClick_number);
	}

	[Fact]
	public void OneDateAtATimeAndTooLittleGoldLeadsToTheOfferwall()
	{
		OpenDateStage();
		Click(Place(1).gameObject);
		popup.ClosPopUP(true);
		Assert.Equal("골드가 부족합니다.", Notice());
		popup.ClosPopUP(true);
		Assert.Equal("무료충전소로 이동합니다.", Notice());
		popup.ClosPopUP(false);
		Assert.False(Prefs.getPrefsBoolean(Prefs.DATE_STEP + 0));

		Prefs.setPrefsBoolean(Prefs.DATE_STEP + 4, true);
		Click(Place(1).gameObject);
		Assert.Contains("진행중인 데이트가 있습니다", Notice());
		popup.ClosPopUP(true);

		// Going back into the date in progress starts it again, with 5 hearts for a place that
		// is not preferred.
		Click(Place(5).gameObject);
		Assert.Equal(5, game_play_script.hsertScore);
		Assert.True(scene.playObject.activeSelf);
	}

	[Fact]
	public void TheOpenSpecialPlaceSkipsThePriceAndItsDateTrimsTheVoiceAndSavesTheIllustration()
	{
		OpenDateStage();
		ClassSingleton<DataPaser>.Instance.setGirlData(new GirlData { girlNo = 1, buyLook = 1, lookChange = 0 });
		Click(Place(3).gameObject);
		Assert.False(popup.date.activeSelf);
		Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_STEP + 2));
		Assert.True(scene.date.hearts[0].activeSelf);
		Player.Run(1.3f);
		Assert.Equal("데이트 날이다.", Mes);
		scene.Press("btn_next");
		AudioSubItem voice = AudioController.GetAudioItem("girl1_date").subItems[0];
		Assert.Equal(1.5f, voice.ClipStartTime);
		Assert.Equal(3f, voice.ClipStopTime);
		Assert.Contains("girl1_date", AudioController.Playing);

		scene.Press("btn_next");
		Assert.Contains("그녀를 터치해 보세요", Notice());
		Assert.False(scene.play.object_illust.activeSelf);
		popup.ClosPopUP(true);
		Assert.True(scene.play.object_illust.activeSelf);
		Assert.Equal("illust_date_1", scene.play.object_illust.GetComponent<UI2DSprite>().sprite2D.name);
		Player.Run(1.6f);
		Assert.True(scene.play.object_illust.transform.Find("touch1").gameObject.activeSelf);
		Assert.True(scene.play.illustTitleBtn.activeSelf);

		scene.Press("illust_end");
		Assert.Equal(1, XmlParser.Read<PhotoData>(Path.Combine(dataPath, "PhotoData.xml"), true, false, false).Single(p => p.groupNo == 2 && p.girlNo == 1).have);
		Player.Run(1.7f);
		Assert.False(scene.play.object_illust.activeSelf);
		Assert.Equal("오늘 즐거웠어.", Mes);

		game_play_script.hsertScore = 10;
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 5);
		Prefs.setPrefsBoolean(Prefs.DATE_STEP + 2, true);
		scene.Press("btn_next");
		Assert.Equal(7, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.True(Prefs.getPrefsBoolean(Prefs.DATE_CLEAR + 2));
		Assert.Equal(15, Prefs.getPrefsInt(Prefs.CHARM_SCORE));
		Assert.Equal(10, Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE));
		Assert.False(PlayerPrefs.HasKey(Prefs.DATE_STEP + 2));
		Assert.DoesNotContain("girl1_date", AudioController.Playing);
	}
}
