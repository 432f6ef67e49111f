/*
 * Drives the look-change screen through the game's main loop. OpenLookChange builds the scene's UI
 * by hand inside a registered scene factory, and the fields keep that one screen so the helper and
 * every test share it. The tests click tabs, the gift and look buttons, the balloon and the back
 * and gold buttons, then check prefs, labels, played animations and the saved girl data.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LookChangeTests : GameTest
{
	LookChange_Event look;
	LookChange_Balloon balloon;
	GameObject root;

	/// <summary>
	/// Sets the heroine and day before StartMain and registers the builder. It then switches
	/// cur_scene and runs 0.05 s so the builder and the screen's startup both run.
	/// </summary>
	void OpenLookChange(int girl)
	{
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, girl);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, 4);
		StartMain();
		Player.AddScene("scene_look_change", r =>
		{
			root = r;
			GameObject ui = Node(root, "UI");
			// The UI node stays inactive while the fields are wired. Unity defers a component's
			// Awake until its object is active, so the screen only starts at SetActive(true), once
			// every field is set.
			ui.SetActive(false);
			look = ui.AddComponent<LookChange_Event>();
			look.giftBtn = Button(ui, "gift", ui);
			look.lookChangeBtn = Button(ui, "look_change", ui);
			Button(ui, "btn_back", ui);
			Button(ui, "btn_gold", ui);
			look.tabs = Enumerable.Range(1, 5).Select(i => Node(ui, "Tab" + i, typeof(UIToggle), typeof(BoxCollider2D), typeof(ClickEventReceiver))).ToArray();
			// Each tab forwards its clicks to the UI node, where LookChange_Event receives them.
			foreach (GameObject t in look.tabs) t.GetComponent<ClickEventReceiver>().Reciver = ui;
			look.talkBalloon = new[] { Node(ui, "balloon1") };
			look.girls = Enumerable.Range(1, 5).Select(i => Add<Animation>(ui, "girl" + i)).ToArray();
			look.titleTxt = Add<UILabel>(ui, "title");
			look.goldTxt = Add<UILabel>(ui, "gold");
			balloon = Add<LookChange_Balloon>(ui, "balloon_box");
			balloon.scene_look_change = ui;
			Node(balloon.gameObject, "balloon").SetActive(false);
			// The rig is renamed girl2 because the balloon checks look up girl2/body/sp_face.
			StoryScene.Rig(balloon.gameObject, girl).name = "girl2";
			ui.SetActive(true);
		});
		main.cur_scene = Main.SCENELIST.scene_look_change;
		Player.Run(0.05f);
	}

	GameObject Ui(string name) { return root.transform.Find("UI/" + name).gameObject; }

	[Fact]
	public void OnlyOpenedTabsTakeClicksAndTheCurrentHeroinesIsOn()
	{
		// Tabs 0 and 2 are opened and heroine 2 is current, so tab 2 starts on and tab 1's
		// collider is disabled.
		Prefs.setPrefsBoolean(Prefs.TRANSFER_OPEN + 0, true);
		Prefs.setPrefsBoolean(Prefs.TRANSFER_OPEN + 2, true);
		OpenLookChange(2);
		// The title is built from PLAY_DAY 4.
		Assert.Equal("Day 4(목)", look.titleTxt.text);
		Assert.True(look.tabs[0].GetComponent<BoxCollider2D>().enabled);
		Assert.False(look.tabs[1].GetComponent<BoxCollider2D>().enabled);
		Assert.True(look.tabs[2].GetComponent<UIToggle>().value);
		Assert.False(look.tabs[0].GetComponent<UIToggle>().value);
		Assert.True(look.giftBtn.activeSelf);
		Assert.False(look.lookChangeBtn.activeSelf);

		// Another heroine's tab shows neither button until her look is bought.
		Click(look.tabs[0]);
		Assert.False(look.giftBtn.activeSelf);
		// Marking girlNo 1 (tab 0) as bought makes the second click on her tab show the
		// look-change button.
		ClassSingleton<DataPaser>.Instance.setGirlData(new GirlData { girlNo = 1, buyLook = 1, lookChange = 1 });
		Click(look.tabs[0]);
		Assert.True(look.lookChangeBtn.activeSelf);
	}

	[Fact]
	public void AGiftBuysTheLookWearsItAndSmiles()
	{
		Prefs.setPrefsGold(10000);
		OpenLookChange(2);
		Click(look.giftBtn);
		// The gift costs 9000, so after Yes the 10000 gold falls to 1000.
		Assert.Contains("9,000G", Notice());
		Yes();
		Assert.Equal(1000, Prefs.getPrefsGold());
		Assert.Equal("1000", look.goldTxt.text);
		GirlData data = ClassSingleton<DataInfo>.Instance.getGirlDataList().Single(g => g.girlNo == 3);
		Assert.Equal(1, data.buyLook);
		Assert.Equal(1, data.lookChange);
		// Tab index 2 is girlNo 3, so the clip and sprite names end in 3.
		Assert.Equal("look_change3", look.girls[2].lastPlayed);
		Assert.True(look.lookChangeBtn.activeSelf);

		balloon.onBalloon(3);
		Assert.True(balloon.transform.Find("balloon").gameObject.activeSelf);
		Assert.Equal("g3_f_2", balloon.transform.Find("girl2/body/sp_face").GetComponent<UISprite>().spriteName);
		// After 2 s the face is back to g3_f_1 and the balloon is hidden. A second onBalloon call
		// then leaves it hidden.
		Player.Run(2.05f);
		Assert.Equal("g3_f_1", balloon.transform.Find("girl2/body/sp_face").GetComponent<UISprite>().spriteName);
		Assert.False(balloon.transform.Find("balloon").gameObject.activeSelf);
		Assert.False(look.smileFlag);
		balloon.onBalloon(3);
		Assert.False(balloon.transform.Find("balloon").gameObject.activeSelf);

		// Each click alternates between take-off and change, and the last state is written to
		// GirlData.xml.
		Click(look.lookChangeBtn);
		Assert.Equal("look_takeoff3", look.girls[2].lastPlayed);
		Assert.Equal(0, ClassSingleton<DataInfo>.Instance.getGirlDataList().Single(g => g.girlNo == 3).lookChange);
		Click(look.lookChangeBtn);
		Assert.Equal("look_change3", look.girls[2].lastPlayed);
		Assert.Equal(1, XmlParser.Read<GirlData>(dataPath + "/GirlData.xml", true, false, false).Single(g => g.girlNo == 3).lookChange);
	}

	[Fact]
	public void TooLittleGoldBackAndGoldShop()
	{
		OpenLookChange(0);
		Click(look.giftBtn);
		Yes();
		Assert.Equal("골드가 부족합니다.", Notice());
		// Two closes: one for the gold notice and one for the popup beneath it.
		popup.ClosPopUP(false);
		popup.ClosPopUP(false);

		Click(Ui("btn_gold"));
		Assert.True(popup.buyGold.activeSelf);

		// With sceneFlag 1, back goes to the asset loader with flag 1 and resets sceneFlag to 0.
		// With 0, back goes home.
		LookChange_Event.sceneFlag = 1;
		Click(Ui("btn_back"));
		Assert.Equal(0, LookChange_Event.sceneFlag);
		Assert.Equal(1, Load_Asset.sceneFlagNo);
		Assert.Equal(Main.SCENELIST.scene_load_asset, main.cur_scene);
		Click(Ui("btn_back"));
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
	}
}
