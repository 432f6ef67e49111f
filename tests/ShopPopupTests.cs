/*
 * Tests the shop popups that spend gold. The bikini popup buys, wears and removes a bikini and
 * opens a special date. The interim check sells the next hair and the uniform. The transfer popup
 * continues the current girl or confirms a transfer that plays a goodbye story and ends at home.
 * Each helper builds a popup's item buttons by path and sends their clicks to the popup object.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopPopupTests : GameTest
{
	GameObject PopupButton(GameObject popupObject, string path) { return Button(popupObject, path, popupObject); }

	/// <summary>
	/// Builds five items. Each has a story button with its lock, plus buy, equip and release
	/// buttons named with the item index.
	/// </summary>
	Popup_Bikini_Event Bikini()
	{
		Popup_Bikini_Event bikini = popup.bikini.AddComponent<Popup_Bikini_Event>();
		bikini.items = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject item = Node(popup.bikini, "item" + i);
			Button(item, "btn_story_" + i, popup.bikini);
			Node(item, "btn_story_" + i + "/lock");
			foreach (string b in new[] { "buy_", "equip_", "release_" }) Button(item, "btn/" + b + i, popup.bikini);
			bikini.items[i] = item;
		}
		return bikini;
	}

	GameObject Item(Popup_Bikini_Event bikini, int i, string path) { return bikini.items[i].transform.Find(path).gameObject; }

	[Fact]
	public void TheBikiniIsBoughtWornAndTakenOff()
	{
		StartMain();
		// Loads the photo data so the purchase can mark the photo as owned.
		ClassSingleton<DataPaser>.Instance.getPhotoData();
		Prefs.setPrefsGold(10000);
		Popup_Bikini_Event bikini = Bikini();
		popup.OpenPopUP("bikini");
		Assert.True(Item(bikini, 2, "btn/buy_2").activeSelf);
		Assert.True(Item(bikini, 2, "btn_story_2/lock").activeSelf);

		Click(Item(bikini, 2, "btn/buy_2"));
		// The bikini costs 9000, so 10000 leaves 1000. Item 2 is saved as girlNo 3 in photo group
		// 4.
		Assert.Equal(1000, Prefs.getPrefsGold());
		Assert.True(Prefs.getPrefsBoolean(Prefs.GIRL_BIKINI + "_2"));
		Assert.Equal(1, XmlParser.Read<PhotoData>(Path.Combine(dataPath, "PhotoData.xml"), true, false, false).Single(p => p.groupNo == 4 && p.girlNo == 3).have);
		Assert.False(Item(bikini, 2, "btn/buy_2").activeSelf);
		Assert.False(Item(bikini, 2, "btn_story_2/lock").activeSelf);
		Assert.True(Item(bikini, 2, "btn/equip_2").activeSelf);

		// Equip and release flip GIRL_BIKINI_ON_2 and swap which button shows.
		Click(Item(bikini, 2, "btn/equip_2"));
		Assert.True(Prefs.getPrefsBoolean(Prefs.GIRL_BIKINI_ON + "_2"));
		Assert.True(Item(bikini, 2, "btn/release_2").activeSelf);
		Click(Item(bikini, 2, "btn/release_2"));
		Assert.False(Prefs.getPrefsBoolean(Prefs.GIRL_BIKINI_ON + "_2"));
		Assert.True(Item(bikini, 2, "btn/equip_2").activeSelf);

		// With only 1000 left, item 0 is refused. Closing the gold notice brings up a second
		// notice.
		Click(Item(bikini, 0, "btn/buy_0"));
		Assert.Equal("골드가 부족합니다.", Notice());
		Assert.False(Prefs.getPrefsBoolean(Prefs.GIRL_BIKINI + "_0"));
		popup.ClosPopUP(false);
		Assert.Equal("무료충전소로 이동합니다.", Notice());
		popup.ClosPopUP(false);

		// The unlocked story button starts a special date for girl 2 through the asset loader and
		// closes the popup.
		Click(Item(bikini, 2, "btn_story_2"));
		Assert.True(Story_Date_Manager.specialDateFlag);
		Assert.Equal(2, Story_Date_Manager.specialDateGirlNo);
		Assert.Equal(1, Load_Asset.sceneFlagNo);
		Assert.Equal(Main.SCENELIST.scene_load_asset, main.cur_scene);
		Assert.False(popup.bikini.activeSelf);
	}

	[Fact]
	public void WearingTheBikiniRedrawsAnOpenStory()
	{
		Prefs.setPrefsInt(Prefs.PLAY_DAY, 2);
		// Girl 0 owns the bikini, and on day 2 the story's first rig shows g1_b_4 after one next.
		Prefs.setPrefsBoolean(Prefs.GIRL_BIKINI + "_0", true);
		StartMain();
		GiveBundle("girl1.bundle");
		StoryScene scene = null;
		Player.AddScene("scene_story", root => scene = new StoryScene(root));
		Story_Date_Manager.flag = 1;
		main.cur_scene = Main.SCENELIST.scene_story;
		Player.Step();
		Player.Step();
		scene.play.clicked_button(new GameObject("btn_next"));
		Assert.Equal("g1_b_4", scene.Sprite(scene.Rig(0), "sp_body"));

		Popup_Bikini_Event bikini = Bikini();
		popup.OpenPopUP("bikini");
		// Equipping while the story is open switches its body sprite to g1_b_5 at once.
		Click(Item(bikini, 0, "btn/equip_0"));
		Assert.Equal("g1_b_5", scene.Sprite(scene.Rig(0), "sp_body"));
	}

	[Fact]
	public void TheInterimCheckSellsTheNextHairAndTheUniform()
	{
		// Puts character 2 on day 6, past the prologue and the home tutorial, owning hair _1_1 and
		// holding 30000 gold.
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsBoolean(Prefs.TUTORIAL_HOME, true);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, 6);
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, 2);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_1_1", true);
		Prefs.setPrefsGold(30000);
		StartMain();
		GiveBundle("girl1.bundle");
		Popup_InterimCheck_Event check = popup.interimCheck.AddComponent<Popup_InterimCheck_Event>();
		check.items = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject item = Node(popup.interimCheck, "girl" + (i + 1));
			Add<UILabel>(item, "type_1/item_name");
			Add<UISprite>(item, "type_1/item");
			Add<UILabel>(item, "type_1/btn/buy_item_1/price");
			Button(item, "type_1/btn/buy_item_1", popup.interimCheck);
			Node(item, "type_1/btn/lock").SetActive(false);
			Button(item, "type_2/btn/buy_item_2", popup.interimCheck);
			Node(item, "type_2/btn/lock").SetActive(false);
			check.items[i] = item;
		}
		HomeScene scene = null;
		Player.AddScene("scene_home", root => { scene = new HomeScene(root); scene.Show(); });
		main.cur_scene = Main.SCENELIST.scene_home;
		Player.Step();
		// Home opens the interim check, and only the slot at index 1 is shown.
		Assert.True(popup.interimCheck.activeSelf);
		GameObject mine = check.items[1];
		Assert.True(mine.activeSelf);
		Assert.False(check.items[0].activeSelf);
		Assert.Equal("댄디볼륨펌", mine.transform.Find("type_1/item_name").GetComponent<UILabel>().text);
		Assert.Equal("iteam_p4_boy_b2", mine.transform.Find("type_1/item").GetComponent<UISprite>().spriteName);
		// With hair _1_1 owned, the next hair costs 12000.
		Assert.Equal("12000", mine.transform.Find("type_1/btn/buy_item_1/price").GetComponent<UILabel>().text);

		Click(mine.transform.Find("type_1/btn/buy_item_1").gameObject);
		// 30000 − 12000 = 18000. Hair _1_2 is now owned and worn, look charm is 10, and both the
		// popup and home icons advance to b3.
		Assert.Equal(18000, Prefs.getPrefsGold());
		Assert.Equal("18000", scene.title.goldTxt.text);
		Assert.True(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_1_2"));
		Assert.Equal(2, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_1"));
		Assert.Equal(10, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
		Assert.Equal("iteam_p4_boy_b3", mine.transform.Find("type_1/item").GetComponent<UISprite>().spriteName);
		Assert.Equal("iteam_p4_boy_b3", scene.Item("hair", "icon_box/icon").GetComponent<UISprite>().spriteName);

		Click(mine.transform.Find("type_2/btn/buy_item_2").gameObject);
		// The uniform costs 15000, leaving 3000. It adds 30 charm, for 40, and locks its button.
		Assert.Equal(3000, Prefs.getPrefsGold());
		Assert.True(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_0_2"));
		Assert.Equal(40, Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE));
		Assert.True(mine.transform.Find("type_2/btn/lock").gameObject.activeSelf);
		Assert.False(mine.transform.Find("type_2/btn/buy_item_2").gameObject.activeSelf);

		// After 2 s, 3000 is short of the next hair, so that purchase is refused.
		Player.Run(2f);
		Click(mine.transform.Find("type_1/btn/buy_item_1").gameObject);
		Assert.Equal("골드가 부족합니다.", Notice());
		Assert.False(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_1_3"));
	}

	[Fact]
	public void TheTransferPopupContinuesOrConfirmsAndTheGoodbyeEndsAtHome()
	{
		Prefs.setPrefsBoolean(Prefs.PROLOGUE, true);
		Prefs.setPrefsBoolean(Prefs.TUTORIAL_HOME, true);
		Prefs.setPrefsInt(Prefs.PLAY_DAY, 15);
		StartMain();
		GiveBundle("girl1.bundle");
		Popup_Transfer_Event transfer = popup.transfer.AddComponent<Popup_Transfer_Event>();
		transfer.transfers = Enumerable.Range(0, 5).Select(i => PopupButton(popup.transfer, "transfer_" + i)).ToArray();
		transfer.continueBtns = Enumerable.Range(0, 5).Select(i => PopupButton(popup.transfer, "slot" + i + "/continue")).ToArray();
		foreach (GameObject c in transfer.continueBtns) c.SetActive(false);
		popup.OpenPopUP("transfer");
		// Slot 0 shows continue in place of transfer, while slot 3 offers a transfer.
		Assert.False(transfer.transfers[0].activeSelf);
		Assert.True(transfer.continueBtns[0].activeSelf);
		Assert.True(transfer.transfers[3].activeSelf);

		// Continue closes the popup without showing a notice.
		Click(transfer.continueBtns[0]);
		Assert.False(popup.transfer.activeSelf);
		Assert.False(popup.notice.activeSelf);

		popup.OpenPopUP("transfer");
		// Picking girl 3 stores her in mGrilNo and asks to confirm. No leaves PLAY_TRANSFER off.
		Click(transfer.transfers[3]);
		Assert.False(popup.transfer.activeSelf);
		Assert.Equal(3, Popup_Transfer_Event.mGrilNo);
		Assert.Contains("다른 학교로 전학을 가시겠습니까?", Notice());
		No();
		Assert.False(Prefs.getPrefsBoolean(Prefs.PLAY_TRANSFER));

		StoryScene story = null;
		// Registers builders so the transfer can load the loader, story and home scenes.
		Player.AddScene("scene_load_asset", root => LoadingScene(root));
		Player.AddScene("scene_story", root => story = new StoryScene(root));
		Player.AddScene("scene_home", root => new HomeScene(root).Show());
		popup.OpenPopUP("transfer");
		Click(transfer.transfers[4]);
		// Yes stores PLAY_TRANSFER, and the goodbye story plays with character 4.
		Yes();
		Assert.True(Prefs.getPrefsBoolean(Prefs.PLAY_TRANSFER));
		RunUntil(() => story != null && story.play.label_mes.text.Length > 0);
		Assert.Equal("잘 가, 건강해.", story.play.label_mes.text);
		Assert.Equal(4, Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER));
		// Two nexts end the story and go home. One step later the transfer-complete notice is
		// shown.
		story.Press("btn_next");
		story.Press("btn_next");
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
		Player.Step();
		Assert.True(popup.notice.activeSelf);
		Assert.StartsWith("새 학교로의 전학을 완료했습니다.", Notice());
		popup.ClosPopUP(true);
		// Leaving home and coming back does not show the notice again.
		main.cur_scene = Main.SCENELIST.scene_intro_main;
		Player.Step();
		main.cur_scene = Main.SCENELIST.scene_home;
		Player.Step();
		Assert.False(popup.notice.activeSelf);
	}
}
