/*
 * Exercises the chat scene and its two popups. Fill builds the tree that Talk_Event and Talk_Heart
 * read and links the two scripts, and OpenTalk saves the day, step 2 and heroine, then loads
 * scene_talk. Tests advance time with Player.Run so lines post on their timers, click controls by
 * their path under UI, and read the chat through Bubbles. Results are checked in the prefs written
 * by choices and by the end of the chat, in PhotoData.xml, in the saved screenshot and in the
 * popups. The last two tests cover the chat list popup and the answer shop.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TalkTests : GameTest
{
	Talk_Event talk;
	Talk_Heart heart;
	GameObject root;

	// The chat scene's objects, with Talk_Event and Talk_Heart on the scene_talk root.
	void Fill(GameObject r)
	{
		root = r;
		GameObject ui = Node(root, "UI");
		talk = root.AddComponent<Talk_Event>();
		heart = root.AddComponent<Talk_Heart>();
		talk.talkHeart = heart;
		// The scene's plain buttons are created with the root, which carries both chat scripts, as
		// the third argument.
		foreach (string b in new[] { "btn_back", "btn_gold", "answer", "illust_save", "illust_end" }) Button(ui, b, root);
		talk.nextTalkBtn = Button(ui, "next_talk", root);
		// next_talk starts hidden. The first test expects it shown once a girl's line waits for
		// the hero's reply.
		talk.nextTalkBtn.SetActive(false);
		// talkBase needs UIPanel because the first test reads its clipOffset, and UIGrid for the
		// rows placed under it.
		talk.talkBase = Node(ui, "talkBase", typeof(UIPanel), typeof(UIGrid));
		GameObject templates = Node(ui, "templates");
		// These templates are cloned into talkBase; the gift test finds a photo row by its clone
		// name "talk_girl_photo(Clone)".
		talk.myTalk = Node(templates, "talk_my");
		Add<UILabel>(talk.myTalk, "txt_bg/txt");
		talk.gifticonTalk = Node(templates, "talk_gifticon");
		Add<UILabel>(talk.gifticonTalk, "txt_bg/txt");
		talk.girlTalk = Node(templates, "talk_girl");
		talk.girlTalkPhoto = Node(templates, "talk_girl_photo");
		foreach (GameObject g in new[] { talk.girlTalk, talk.girlTalkPhoto })
		{
			Add<UISprite>(g, "profile");
			Add<UILabel>(g, "name");
			Add<UILabel>(g, "txt_bg/txt");
		}
		// The photo row's "photo" path gets a sprite and a click receiver; the gift test reads
		// that sprite's name and clicks "photo".
		Add<UISprite>(talk.girlTalkPhoto, "photo");
		Node(talk.girlTalkPhoto, "photo", typeof(ClickEventReceiver));
		Node(talk.girlTalkPhoto, "save_btn", typeof(ClickEventReceiver));
		talk.choiceGroup = Node(ui, "choiceGroup");
		// Choice buttons btn1 to btn3 carry a UIButton because the answer test reads btn1's
		// normalSprite.
		talk.talkBtn = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Button(talk.choiceGroup, "btn" + (i + 1), root);
			b.AddComponent<UISprite>();
			b.AddComponent<UIButton>();
			foreach (string l in new[] { "txt", "point", "tag" }) Add<UILabel>(b, l);
			talk.talkBtn[i] = b;
		}
		talk.choiceGroup.SetActive(false);
		talk.talkEventChoiceGroup = Node(ui, "eventChoice");
		talk.talkEventBtn = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject b = Button(talk.talkEventChoiceGroup, "event_btn" + (i + 1), root);
			foreach (string l in new[] { "txt", "point", "tag" }) Add<UILabel>(b, l);
			talk.talkEventBtn[i] = b;
		}
		talk.talkEventChoiceGroup.SetActive(false);
		talk.blackBackGround = Node(ui, "black", typeof(UIWidget));
		talk.blackBackGround.SetActive(false);
		talk.selfIllust = Node(ui, "self_illust", typeof(UI2DSprite));
		talk.selfIllust.SetActive(false);
		talk.illustBtn = Node(ui, "illust_title");
		talk.illustBtn.SetActive(false);
		talk.heart = Node(ui, "heart");
		Add<UISprite>(talk.heart, "point");
		talk.heart.SetActive(false);
		talk.goldTxt = Add<UILabel>(ui, "gold");
		// Talk_Heart shares the heart, talkBase and title button with Talk_Event and holds a link
		// back to it.
		heart.talkEvent = talk;
		heart.heart = talk.heart;
		heart.talkBase = talk.talkBase;
		heart.talkBtnGroup = Node(ui, "btnGroup");
		heart.illustTitleBtn = talk.illustBtn;
	}

	void OpenTalk(int day, int girl = 0)
	{
		Prefs.setPrefsInt(Prefs.PLAY_DAY, day);
		// Step 2 is the chat step that the story moves to on days such as day 3.
		Prefs.setPrefsInt(Prefs.PLAY_STEP, 2);
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, girl);
		// As in StoryTests, setup runs only once per test, and later OpenTalk calls reuse Main and
		// the registered scene.
		if (main == null)
		{
			StartMain();
			GiveBundle("girl1.bundle");
			ClassSingleton<DataPaser>.Instance.getPhotoData();
			Player.AddScene("scene_talk", Fill);
		}
		main.cur_scene = Main.SCENELIST.scene_talk;
		Player.Step();
		Player.Step();
	}

	GameObject Ui(string path) { return root.transform.Find("UI/" + path).gameObject; }
	void Press(string path) { Click(Ui(path)); }
	/// <summary>
	/// Only labels named "txt" are taken, in hierarchy order, so the name, point and tag labels
	/// never show up as chat lines.
	/// </summary>
	string[] Bubbles() { return talk.talkBase.GetComponentsInChildren<UILabel>().Where(l => l.name == "txt").Select(l => l.text).ToArray(); }

	[Fact]
	public void TheChatPostsLinesWaitsForTheHeroAndFollowsTheChoice()
	{
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 10);
		OpenTalk(3);
		Assert.Equal("bgm_kakao", AudioController.currentMusic);
		Assert.Empty(Bubbles());
		// The first line posts after 1.6 seconds with the message sound. talkBase moves up 135
		// while its clip offset moves down by the same 135.
		Player.Run(1.6f);
		Assert.Equal(new[] { "뭐 해?" }, Bubbles());
		Assert.Contains("e_kakao", AudioController.Playing);
		Assert.True(talk.nextTalkBtn.activeSelf);
		Assert.Equal(new Vector3(0, 135, 0), talk.talkBase.transform.localPosition);
		Assert.Equal(new Vector2(0, -135), talk.talkBase.GetComponent<UIPanel>().clipOffset);

		// The hero's reply posts at once on next_talk, and 1.6 seconds later the three choices
		// appear.
		Press("next_talk");
		Assert.Equal(new[] { "뭐 해?", "그냥 있어." }, Bubbles());
		Player.Run(1.6f);
		Assert.True(talk.choiceGroup.activeSelf);
		Assert.Equal("숙제 있었어?", Ui("choiceGroup/btn3/txt").GetComponent<UILabel>().text);

		Press("answer");
		// Without an answer sheet, answer opens the answer shop popup. Once MEN_ITEM + "_2_0" is
		// saved, answer restyles btn1 as btn_p7_4.
		Assert.True(popup.answer.activeSelf);
		popup.ClosPopUP(false);
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_2_0", true);
		Press("answer");
		Assert.Equal("btn_p7_4", Ui("choiceGroup/btn1").GetComponent<UIButton>().normalSprite);

		// Choosing btn1 shows the heart and saves "5_1_2" as the first choice. Within 3.1 seconds
		// the four branch lines follow.
		Press("choiceGroup/btn1");
		Assert.True(talk.heart.activeSelf);
		Assert.Equal("bg_p4_2_2_2", Ui("heart/point").GetComponent<UISprite>().spriteName);
		Assert.Equal("5_1_2", Prefs.getPrefsString(Prefs.TALK_CHOICE_1_KEY));
		Player.Run(3.1f);
		Assert.Equal(new[] { "뭐 해?", "그냥 있어.", "내일 숙제 했어?", "벌써 했지", "역시!", "주말엔 뭐 해?" }, Bubbles());

		// Back mid-chat returns home, and the scene is set back to the chat by hand.
		Press("btn_back");
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
		main.cur_scene = Main.SCENELIST.scene_talk;

		// The second choice is saved as "17_6_1", and its branch ends without the other branch's
		// line.
		Press("choiceGroup/btn3");
		Assert.Equal("17_6_1", Prefs.getPrefsString(Prefs.TALK_CHOICE_2_KEY));
		Player.Run(3.1f);
		Assert.Equal("잘 자!", Bubbles().Last());
		Assert.DoesNotContain("좋아!", Bubbles());

		Player.Run(2f);
		// The end notice appears 2 seconds later and back is refused while it is open. Confirming
		// adds 3 to the 10 charm, giving 13, and saves the weekly 3. It also moves to day 4, step
		// 1 and deletes both saved choices.
		Assert.Equal("대화가 끝났습니다.\n방으로 이동합니다!", Notice());
		Press("btn_back");
		Assert.Equal(Main.SCENELIST.scene_talk, main.cur_scene);
		popup.ClosPopUP(true);
		Assert.Equal(13, Prefs.getPrefsInt(Prefs.CHARM_SCORE));
		Assert.Equal(3, Prefs.getPrefsInt(Prefs.INIT_CHARM_SCORE));
		Assert.Equal(4, Prefs.getPrefsInt(Prefs.PLAY_DAY));
		Assert.Equal(1, Prefs.getPrefsInt(Prefs.PLAY_STEP));
		Assert.False(PlayerPrefs.HasKey(Prefs.TALK_CHOICE_1_KEY));
		Assert.False(PlayerPrefs.HasKey(Prefs.TALK_CHOICE_2_KEY));
		Assert.Equal(Main.SCENELIST.scene_home, main.cur_scene);
	}

	[Fact]
	public void ReopeningResumesFromTheSavedChoices()
	{
		// Both choices saved before opening make the chat rebuild its history at once instead of
		// replaying it on timers.
		Prefs.setPrefsString(Prefs.TALK_CHOICE_1_KEY, "7_2_1");
		Prefs.setPrefsString(Prefs.TALK_CHOICE_2_KEY, "13_4_3");
		OpenTalk(3);
		// The history shows the shared lines and the last choice's branch.
		Assert.Equal(new[] { "뭐 해?", "그냥 있어.", "내일 숙제 했어?", "주말엔 뭐 해?", "영화 보자" }, Bubbles());
		Player.Run(3.2f);
		Assert.Equal(new[] { "좋아!", "잘 자!" }, Bubbles().Skip(5));
		Player.Run(2f);
		popup.ClosPopUP(true);
		// No starting charm is saved in this test, and finishing the resumed chat leaves the charm
		// at 4.
		Assert.Equal(4, Prefs.getPrefsInt(Prefs.CHARM_SCORE));
	}

	[Fact]
	public void TheGiftEventFollowsTheTwentyFourthDaysChat()
	{
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 30);
		Prefs.setPrefsGold(3500);
		// Day 24 follows its chat with the birthday event, with charm 30 and 3500 gold.
		OpenTalk(24);
		Player.Run(1.6f);
		Press("next_talk");
		Player.Run(1.6f);
		Player.Run(2f);
		// Instead of the end notice, the chat is emptied and a black screen shows for about 2.2
		// seconds before the event line and its two choices.
		Assert.False(popup.notice.activeSelf);
		Assert.Empty(Bubbles());
		Assert.True(talk.blackBackGround.activeSelf);
		Player.Run(2.2f);
		Assert.False(talk.blackBackGround.activeSelf);
		Player.Run(1.6f);
		Assert.Equal(new[] { "있잖아, 나 오늘 생일이야." }, Bubbles());
		Assert.True(talk.talkEventChoiceGroup.activeSelf);
		Assert.Equal("기프티콘을 보낸다", Ui("eventChoice/event_btn2/txt").GetComponent<UILabel>().text);

		Press("eventChoice/event_btn2");
		// Sending the gift asks to spend 3000G; confirming leaves 500 gold and marks the self
		// photo for group 1, girl 1 as owned in PhotoData.xml.
		Assert.Contains("3000G가 필요합니다", Notice());
		popup.ClosPopUP(true);
		Assert.Equal(500, Prefs.getPrefsGold());
		Assert.Equal("500", talk.goldTxt.text);
		PhotoData self = XmlParser.Read<PhotoData>(Path.Combine(dataPath, "PhotoData.xml"), true, false, false).Single(p => p.groupNo == 1 && p.girlNo == 1);
		Assert.Equal(1, self.have);
		Player.Run(1.6f);
		Assert.Contains("[기프티콘] 케이크", Bubbles());
		// The gift reply arrives as a photo row, the last child of talkBase, whose sprite names
		// the self photo.
		Transform photoRow = talk.talkBase.transform.Cast<Transform>().Last();
		Assert.Equal("talk_girl_photo(Clone)", photoRow.name);
		Assert.Equal("bg_p16_4_self_1", photoRow.Find("photo").GetComponent<UISprite>().spriteName);
		Player.Run(2f);
		// The chat pauses at the photo: its next line does not post until the illustration has
		// been opened and closed.
		Assert.DoesNotContain("마음에 들어?", Bubbles());

		// Clicking the photo opens the self illustration. After 1.7 seconds talkBase is hidden and
		// the title button is shown.
		Click(photoRow.Find("photo").gameObject);
		Assert.Equal("illust_self_1", talk.selfIllust.GetComponent<UI2DSprite>().sprite2D.name);
		Player.Run(1.7f);
		Assert.False(talk.talkBase.activeSelf);
		Assert.True(talk.illustBtn.activeSelf);
		// Saving writes illust_self_1.png under Screenshots in dataPath and shows a toast.
		Press("illust_save");
		Assert.True(File.Exists(Path.Combine(dataPath, "Screenshots", "illust_self_1.png")));
		Assert.Equal("자신의 일러스트가 저장되었습니다.", AndroidToast.shown.Last());
		// Closing the illustration brings talkBase back, and the last two lines and the end notice
		// follow on their timers.
		Press("illust_end");
		Player.Run(1.7f);
		Assert.True(talk.talkBase.activeSelf);
		Player.Run(3.1f);
		Assert.Equal(new[] { "마음에 들어?", "다음에 또 이야기하자." }, Bubbles().Skip(Bubbles().Length - 2));
		Player.Run(2f);
		Assert.Equal("대화가 끝났습니다.\n방으로 이동합니다!", Notice());
	}

	[Fact]
	public void NoGiftOrTooLittleGold()
	{
		Prefs.setPrefsInt(Prefs.CHARM_SCORE, 40);
		OpenTalk(24);
		Player.Run(3.2f);
		Press("next_talk");
		// The timings are merged here: 3.2 seconds to the reply, then 7.5 seconds through the end
		// of the chat and the black screen up to the event choices.
		Player.Run(7.5f);
		Assert.True(talk.talkEventChoiceGroup.activeSelf);
		Press("btn_back");
		// Back is refused while the event choice is open.
		Assert.Equal(Main.SCENELIST.scene_talk, main.cur_scene);

		Press("eventChoice/event_btn2");
		// With no gold saved, confirming the 3000G gift shows the shortage notice, and both popups
		// are closed.
		popup.ClosPopUP(true);
		Assert.Equal("골드가 부족합니다.", Notice());
		popup.ClosPopUP(false);
		popup.ClosPopUP(false);
		Press("eventChoice/event_btn1");
		// Declining the gift also asks for confirmation, then posts the thanks lines and leaves
		// the photo unowned.
		Assert.Contains("정말 선물하지 않으시겠습니까", Notice());
		popup.ClosPopUP(true);
		Player.Run(1.6f);
		Assert.Equal(new[] { "축하해!", "고마워." }, Bubbles().Skip(1).Take(2));
		Assert.Equal(0, XmlParser.Read<PhotoData>(Path.Combine(dataPath, "PhotoData.xml"), true, false, false).Single(p => p.groupNo == 1 && p.girlNo == 1).have);
	}

	[Fact]
	public void TheChatPopupOpensOnlyTheCurrentHeroine()
	{
		StartMain();
		// Heroine 1 is current, so only list slot 1 opens; slot 3 shows "???" with its lock.
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, 1);
		Talk_Popup_Event chat = popup.talk.AddComponent<Talk_Popup_Event>();
		chat.errorMessage = Button(popup.talk, "error_message", popup.talk);
		chat.talkList = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = Node(popup.talk, "item" + (i + 1));
			Add<UISprite>(slot, "profile");
			Node(slot, "profile/lock");
			Add<UILabel>(slot, "name");
			// Each slot's "shdow" is a button whose click on a locked slot shows errorMessage.
			Button(slot, "shdow", popup.talk);
			Add<UILabel>(slot, "balloon/txt");
			chat.talkList[i] = slot;
		}
		popup.OpenPopUP("talk");
		Transform open = chat.talkList[1].transform;
		Assert.Equal("profile_all_2", open.Find("profile").GetComponent<UISprite>().spriteName);
		Assert.Equal("서다은", open.Find("name").GetComponent<UILabel>().text);
		Assert.Contains(open.Find("balloon/txt").GetComponent<UILabel>().text, ClassSingleton<StringDatas>.Instance.TALK_STATE_MESSAGE_POSSIBLE[1]);
		Assert.False(open.Find("shdow").gameObject.activeSelf);
		Transform locked = chat.talkList[3].transform;
		Assert.Equal("???", locked.Find("name").GetComponent<UILabel>().text);
		Assert.True(locked.Find("profile/lock").gameObject.activeSelf);

		Click(locked.Find("shdow").gameObject);
		Assert.True(chat.errorMessage.activeSelf);
		Click(chat.errorMessage);
		Assert.False(chat.errorMessage.activeSelf);

		// Opening slot 1 closes the popup, sets the load flag to 2 and switches to the asset
		// loading scene.
		chat.OnClick(chat.talkList[1]);
		Assert.False(popup.talk.activeSelf);
		Assert.Equal(2, Load_Asset.sceneFlagNo);
		Assert.Equal(Main.SCENELIST.scene_load_asset, main.cur_scene);
	}

	[Fact]
	public void TheAnswerShopSellsEachHeroinesSheet()
	{
		Prefs.setPrefsGold(10000);
		OpenTalk(3);
		Popup_Shop_Answer shop = popup.answer.AddComponent<Popup_Shop_Answer>();
		shop.lockObject = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			shop.lockObject[i] = Node(popup.answer, "lock" + i);
			shop.lockObject[i].SetActive(false);
			Button(popup.answer, "price_btn_" + i, popup.answer);
		}
		popup.OpenPopUP("answer");
		Click(popup.answer.transform.Find("price_btn_3").gameObject);
		// Sheet 3 costs 9000 of the 10000 gold. The purchase saves MEN_ITEM + "_2_3", shows its
		// lock, plays the buy sound and updates the chat's gold label.
		Assert.Equal(1000, Prefs.getPrefsGold());
		Assert.Equal("1000", talk.goldTxt.text);
		Assert.True(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_2_3"));
		Assert.True(shop.lockObject[3].activeSelf);
		Assert.Contains("e_buy_answer", AudioController.Playing);

		Click(popup.answer.transform.Find("price_btn_1").gameObject);
		// Sheet 1 costs more than the 1000 left, so the shortage notice appears and its lock stays
		// hidden.
		Assert.Equal("골드가 부족합니다.", Notice());
		Assert.False(shop.lockObject[1].activeSelf);

		Press("btn_gold");
		Assert.True(popup.buyGold.activeSelf);
	}
}
