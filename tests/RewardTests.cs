/*
 * Covers the paths that earn gold: the gold shop's product requests and purchase rewards,
 * offerwall and video payouts with the daily video limit, free-gold links paid on resume, the
 * Twitter share reward, and the channel-add reward. Scripts are added to popups the main scene
 * already has. The ad, store and Twitter stubs record calls and raise the success events.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
	// A popup's own buttons, clicked into its script as the popup wires them.
	GameObject PopupButton(GameObject popupObject, string path) { return Button(popupObject, path, popupObject); }

	[Fact]
	public void TheGoldShopAsksTheStoreAndAPurchaseAddsCashAndBonus()
	{
		StartMain();
		RunUntil(() => Main.serverTime.Length > 0);
		Buy_Gold_Event shop = popup.buyGold.AddComponent<Buy_Gold_Event>();
		shop.freeGroup = Node(popup.buyGold, "freeGroup");
		shop.freeText = Node(popup.buyGold, "freeText");
		GameObject[] buy = Enumerable.Range(1, 3).Select(i => PopupButton(popup.buyGold, "item" + i + "/buy_btn")).ToArray();
		// With the ad reset time an hour ahead, opening the shop keeps the count at 10. With that
		// time an hour past, opening deletes the count.
		Prefs.setPrefsInt(Prefs.UNITY_AD_COUNT, 10);
		Prefs.setPrefsString(Prefs.UNITY_AD_TIME, DateTime.Parse(Main.serverTime).AddHours(1).ToString("yyyy-MM-dd HH:mm:ss"));
		popup.OpenPopUP("buyGold");
		Assert.Equal(10, Prefs.getPrefsInt(Prefs.UNITY_AD_COUNT));
		popup.ClosPopUP(false);
		Prefs.setPrefsString(Prefs.UNITY_AD_TIME, DateTime.Parse(Main.serverTime).AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss"));
		popup.OpenPopUP("buyGold");
		Assert.False(PlayerPrefs.HasKey(Prefs.UNITY_AD_COUNT));

		var store = Day7InappManager.Instance;
		int asked = store.requested.Count;
		// The three buy buttons request each product id in list order and set clickItem. Gold only
		// changes when the store raises success.
		foreach (GameObject b in buy) Click(b);
		Assert.Equal(store.ProductList.Select(p => p.product_id), store.requested.Skip(asked));
		Assert.True(HomeSceneManager.clickItem);
		Assert.Equal(0, Prefs.getPrefsGold());
		int walls1 = Day7OfferwallAds.Instance.opened1, walls2 = Day7OfferwallAds.Instance.opened2;
		Click(PopupButton(popup.buyGold, "free1"));
		Click(PopupButton(popup.buyGold, "free2"));
		Assert.Equal(walls1 + 1, Day7OfferwallAds.Instance.opened1);
		Assert.Equal(walls2 + 1, Day7OfferwallAds.Instance.opened2);

		// Product 0 adds 10000. Product 2 adds 60000 (10000 to 70000) and turns on ad-free.
		Day7InappManager.RaisePurchaseSucceed(store.ProductList[0]);
		Assert.Equal(10000, Prefs.getPrefsGold());
		Assert.False(Day7ADLib.Instance.isAdFree);
		Day7InappManager.RaisePurchaseSucceed(store.ProductList[2]);
		Assert.Equal(70000, Prefs.getPrefsGold());
		Assert.True(Day7ADLib.Instance.isAdFree);
	}

	[Fact]
	public void OfferwallsAndVideosPayGoldAndTheTenthVideoSetsTheLimit()
	{
		StartMain();
		RunUntil(() => Main.serverTime.Length > 0);
		// The screen gets only the fields the reward code touches and no tabs. Its gold label is
		// checked after the tenth video.
		GameObject screen = new GameObject("scene_look_change");
		screen.SetActive(false);
		LookChange_Event look = screen.AddComponent<LookChange_Event>();
		look.titleTxt = Add<UILabel>(screen, "title");
		look.goldTxt = Add<UILabel>(screen, "gold");
		look.giftBtn = Node(screen, "gift");
		look.lookChangeBtn = Node(screen, "look_change");
		look.tabs = new GameObject[0];
		screen.SetActive(true);

		Day7OfferwallAds.RaiseOfferwallSuccess(300);
		Assert.Equal(300, Prefs.getPrefsGold());
		Assert.Equal("300 골드를 받았습니다.", AndroidToast.shown.Last());

		// Each video pays 500: 300 + 9 × 500 = 4800, with no limit time stored yet. The tenth
		// makes 5300, refreshes the screen's gold label and sets the limit to midnight after the
		// server date.
		for (int i = 0; i < 9; i++) Day7VideoAdManager.Instance.RaiseVideoAdFinished();
		Assert.Equal(4800, Prefs.getPrefsGold());
		Assert.False(PlayerPrefs.HasKey(Prefs.UNITY_AD_TIME));
		Day7VideoAdManager.Instance.RaiseVideoAdFinished();
		Assert.Equal(5300, Prefs.getPrefsGold());
		Assert.Equal("5300", look.goldTxt.text);
		Assert.Equal(DateTime.Parse(Main.serverTime).Date.AddDays(1), DateTime.Parse(Prefs.getPrefsString(Prefs.UNITY_AD_TIME)));
	}

	GoldEvent_Event FreeGold()
	{
		GoldEvent_Event gold = popup.goldEvent.AddComponent<GoldEvent_Event>();
		// Seven items, each with a gold marker, a hidden lock and a give button whose clicks go to
		// the popup.
		gold.items = Enumerable.Range(1, 7).Select(i => Node(popup.goldEvent, "item" + i)).ToArray();
		foreach (GameObject item in gold.items)
		{
			Node(item, "gold");
			Node(item, "lock").SetActive(false);
			PopupButton(item, "give_btn").GetComponent<ClickEventReceiver>().Reciver = popup.goldEvent;
		}
		main.goldEventScript = gold;
		return gold;
	}

	[Fact]
	public void EachLinkGivesGoldOnceAfterTheAppResumes()
	{
		StartMain();
		GoldEvent_Event gold = FreeGold();
		popup.OpenPopUP("goldEvent");
		// The click only opens the link. The 1000 is paid after pause, resume and 0.25 s, and then
		// GOLD_EVENT 2 is stored and its gold marker hidden.
		Click(gold.items[2].transform.Find("give_btn").gameObject);
		Assert.Equal("https://story.kakao.com/ch/examplegames", Application.OpenedUrls.Last());
		Player.Pause(true);
		Player.Pause(false);
		Player.Run(0.25f);
		Assert.Equal(1000, Prefs.getPrefsGold());
		Assert.True(Prefs.getPrefsBoolean(Prefs.GOLD_EVENT + 2));
		Assert.False(gold.items[2].transform.Find("gold").gameObject.activeSelf);
		Assert.Equal("골드 1000 을 받았습니다.", AndroidToast.shown.Last());

		// A second click on an item already paid pays nothing.
		Click(gold.items[2].transform.Find("give_btn").gameObject);
		Player.Pause(false);
		Player.Run(0.25f);
		Assert.Equal(1000, Prefs.getPrefsGold());

		// Four unpaid items pay 1000 each after a single resume: 1000 + 4000 = 5000.
		foreach (int i in new[] { 1, 4, 5, 6 }) Click(gold.items[i].transform.Find("give_btn").gameObject);
		Player.Pause(false);
		Player.Run(0.25f);
		Assert.Equal(5000, Prefs.getPrefsGold());
		Assert.False(gold.items[6].transform.Find("gold").gameObject.activeSelf);

		int walls = Day7OfferwallAds.Instance.opened2;
		Click(PopupButton(popup.goldEvent, "free2"));
		Assert.Equal(walls + 1, Day7OfferwallAds.Instance.opened2);
	}

	[Fact]
	public void ATwitterShareSignsInPaysEachPostAndLocksItsSlot()
	{
		StartMain();
		GoldEvent_Event gold = FreeGold();
		TwitterManager twitter = main.GetComponent<TwitterManager>();
		SPTwitter sp = SA.Common.Pattern.Singleton<SPTwitter>.Instance;
		int posts = sp.posts.Count;
		bool? heard = null;
		twitter.OnTwitterPostSuccess += ok => heard = ok;

		// The first compose signs in and posts the text. It raises OnTwitterPostSuccess with true,
		// pays 1000 and locks slot 3 under GOLD_EVENT 3.
		twitter.OnCompose("공유합니다", null);
		Player.Run(0.05f);
		Assert.True(sp.IsAuthed);
		Assert.Equal("공유합니다", sp.posts.Last());
		Assert.True(heard);
		Assert.Equal(1000, Prefs.getPrefsGold());
		Assert.True(Prefs.getPrefsBoolean(Prefs.GOLD_EVENT + 3));
		Assert.True(gold.items[3].transform.Find("lock").gameObject.activeSelf);

		twitter.OnCompose("", new Texture2D(4, 4));
		twitter.OnCompose("second", null);
		Player.Run(0.05f);
		// The two later calls add only one post, which carries the first text, and 1000 more gold.
		Assert.Equal(new[] { "공유합니다", "공유합니다" }, sp.posts.Skip(posts));
		Assert.Equal(2000, Prefs.getPrefsGold());
	}

	[Fact]
	public void KakaoYellowPaysAfterResumeAndThenBlocks()
	{
		StartMain();
		KakaoYellow_Event kakao = popup.kakaoYellow.AddComponent<KakaoYellow_Event>();
		kakao.gObjBlck = Node(popup.kakaoYellow, "blocker");
		kakao.gObjBlck.SetActive(false);
		popup.OpenPopUP("kakaoYellow");
		// A resume before the yes button is clicked pays nothing.
		Player.Pause(false);
		Player.Run(0.25f);
		Assert.Equal(0, Prefs.getPrefsGold());

		Click(PopupButton(popup.kakaoYellow, "boxGroup/yes"));
		Assert.Equal("http://plus.kakao.com/home/@examplegames", Application.OpenedUrls.Last());
		Player.Pause(false);
		Player.Run(0.25f);
		// After the click and a resume, 1000 is paid and the blocker is shown. Reopening the popup
		// shows the blocker again.
		Assert.Equal(1000, Prefs.getPrefsGold());
		Assert.True(kakao.gObjBlck.activeSelf);
		popup.ClosPopUP(false);
		kakao.gObjBlck.SetActive(false);
		popup.OpenPopUP("kakaoYellow");
		Assert.True(kakao.gObjBlck.activeSelf);
	}
}
