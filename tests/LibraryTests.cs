/*
 * Tests shared helpers one at a time: the cipher, the sprite cache, screen and transform
 * utilities, the time-scale pause, bounded random numbers, click forwarding, camera shake and
 * small UI components. Each test builds only the GameObjects it needs, uses Node and Add for child
 * paths and, where a coroutine runs, advances time with Player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
	[Fact]
	public void AesRoundTripIsStable()
	{
		// The same text encrypts to the same output both times, the output differs from the input
		// and decrypts back, and non-base64 input makes decrypt throw FormatException.
		AES256Cipher cipher = ClassSingleton<AES256Cipher>.Instance;
		string secret = cipher.AES_encrypt("골드 15000");
		Assert.Equal(secret, cipher.AES_encrypt("골드 15000"));
		Assert.NotEqual("골드 15000", secret);
		Assert.Equal("골드 15000", cipher.AES_decrypt(secret));
		Assert.Throws<FormatException>(() => cipher.AES_decrypt("not base64!"));
	}

	[Fact]
	public void ResourceManagerCachesSpritesByName()
	{
		// Removing one cached sprite makes its lookup throw KeyNotFoundException while another
		// from the same atlas still resolves.
		ResourceManager manager = ClassSingleton<ResourceManager>.Instance;
		manager.LoadAtles("TestAtlas");
		Assert.Equal("icon_a", manager.GetAtles("icon_a").name);
		manager.RemoveAtles("icon_a");
		Assert.Throws<KeyNotFoundException>(() => manager.GetAtles("icon_a"));
		Assert.Equal("icon_b", manager.GetAtles("icon_b").name);
	}

	[Fact]
	public void UtilMapsTheScreenAndFindsChildren()
	{
		GameObject go = new GameObject("util");
		Util util = go.AddComponent<Util>();
		// Mouse x 360 maps to 400 and y 1280 to 0. The 100 by 100 box fits an 800 by 480 screen:
		// (800 − 100) / 2 = 350 and (480 − 100) / 2 = 190.
		Input.mousePosition = new Vector3(360, 1280, 0);
		util.UpdateMousePosition();
		Assert.Equal(400f, util.GetMousePosition().x, 3);
		Assert.Equal(0f, util.GetMousePosition().y, 3);
		Assert.Equal(new Rect(350, 190, 100, 100), util.GetCenterScreen(100, 100));
		// Channels are divided by 255, so 51 becomes 0.2.
		Assert.Equal(new Color(1, 0, 51 / 255f, 1), Util.Convert_Color(255, 0, 51));

		Transform t = go.transform;
		Util.SetX(ref t, 1);
		Util.SetY(ref t, 2);
		Util.SetZ(ref t, 3);
		Assert.Equal(new Vector3(1, 2, 3), go.transform.position);

		GameObject hidden = Node(go, "a/b/hidden");
		hidden.SetActive(false);
		// Finds an inactive descendant two levels down and returns null when no child has the
		// name.
		Assert.Same(hidden, Util.FindInChildren(go, "hidden"));
		Assert.Null(Util.FindInChildren(go, "none"));
	}

	[Fact]
	public void SetActiveRecursivelyReachesEveryChild()
	{
		GameObject root = Node(null, "root");
		GameObject leaf = Node(root, "a/leaf");
		Util.SetActiveRecursively(root, false);
		Assert.False(leaf.activeSelf);
		Assert.False(root.transform.Find("a").gameObject.activeSelf);
	}

	[Fact]
	public void TimeEventPauseRestoresTheTimeScale()
	{
		GameObject go = new GameObject("util");
		Util util = go.AddComponent<Util>();
		// Time scale is 0 at 0.25 seconds and back to 1 by 0.75, after the half-second pause.
		util.StartCoroutine(util.TimeEventPause(0f, 0.5f));
		Player.Run(0.25f);
		Assert.Equal(0f, Time.timeScale);
		Player.Run(0.5f);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void IRandomStaysInItsBounds()
	{
		// The upper bound is excluded: every one of 50 draws from 3 to 6 falls in 3 to 5.
		for (int i = 0; i < 50; i++) Assert.InRange(iRandom.Range(3, 6), 3, 5);
	}

	// Records what ClickEventReceiver forwards.
	class Receiver : EventManager
	{
		public readonly List<string> got = new List<string>();
		public override void OnCreate(GameObject gui) { got.Add("create:" + gui.name); }
		public override void OnClick(GameObject gui) { got.Add("click:" + gui.name); }
		public override void OnPress(GameObject gui) { got.Add("press:" + gui.name); }
		public override void OnRelease(GameObject gui) { got.Add("release:" + gui.name); }
	}

	[Fact]
	public void ClickEventReceiverWaitsForItsReceiverAndForwards()
	{
		// The receiver is created only after 0.2 seconds and still gets the create call. Once the
		// button is disabled, a press is no longer forwarded but a click still is.
		GameObject button = Node(null, "btn", typeof(ClickEventReceiver));
		Player.Run(0.2f);
		Receiver receiver = new GameObject("GUI@").AddComponent<Receiver>();
		Player.Run(0.1f);
		Assert.Equal(new[] { "create:btn" }, receiver.got);

		Click(button);
		button.SendMessage("OnPress", true);
		button.SendMessage("OnPress", false);
		button.GetComponent<ClickEventReceiver>().enabled = false;
		button.SendMessage("OnPress", true);
		Click(button);
		Assert.Equal(new[] { "create:btn", "click:btn", "press:btn", "release:btn", "click:btn" }, receiver.got);
	}

	[Fact]
	public void CameraShakeReturnsTheCamera()
	{
		// The shake has moved the camera at one second and has put it back at (0, 0, -10) by 2.5
		// seconds.
		GameObject cam = new GameObject("Camera");
		cam.transform.localPosition = new Vector3(0, 0, -10);
		CameraShake shake = cam.AddComponent<CameraShake>();
		Player.Step();
		shake.PlayCameraShake();
		Player.Run(1f);
		Assert.NotEqual(new Vector3(0, 0, -10), cam.transform.localPosition);
		Player.Run(1.5f);
		Assert.Equal(new Vector3(0, 0, -10), cam.transform.localPosition);
	}

	[Fact]
	public void PrologButtonsScaleTheName()
	{
		// btn_next sets the name's scale to 2 and btn_skip back to 1, both with z 0.
		PrologScript prolog = new GameObject("prolog").AddComponent<PrologScript>();
		prolog.sprite_name = Add<UISprite>(null, "name");
		prolog.click_button(Add<UIButton>(null, "btn_next"));
		Assert.Equal(new Vector3(2, 2, 0), prolog.sprite_name.transform.localScale);
		prolog.click_button(Add<UIButton>(null, "btn_skip"));
		Assert.Equal(new Vector3(1, 1, 0), prolog.sprite_name.transform.localScale);
	}

	[Fact]
	public void TitleViewShowsGoldAndDay()
	{
		// Day 9's weekday comes from the loaded day data; day 99 has no entry, so the parentheses
		// stay empty.
		ClassSingleton<DataPaser>.Instance.getDayData();
		Prefs.setPrefsGold(1234);
		TitleView view = new GameObject("title").AddComponent<TitleView>();
		view.titleTxt = Add<UILabel>(null, "t");
		view.goldTxt = Add<UILabel>(null, "g");
		view.viewGoldTitleUI(9);
		Assert.Equal("1234", view.goldTxt.text);
		Assert.Equal("Day 9(화)", view.titleTxt.text);
		view.viewGoldTitleUI(99);
		Assert.Equal("Day 99()", view.titleTxt.text);
	}

	[Fact]
	public void TutorialDataSettingSetsTheStartingOutfit()
	{
		// Clears ownership of look item 0, sets the worn look to -1 and the worn hair to 0.
		Prefs.setPrefsBoolean(Prefs.MEN_ITEM + "_0_0", true);
		SettingData.tutorial_DataSetting();
		Assert.False(Prefs.getPrefsBoolean(Prefs.MEN_ITEM + "_0_0"));
		Assert.Equal(-1, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_0"));
		Assert.Equal(0, Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_1"));
	}

	[Fact]
	public void MyComponentAppendsItsLine()
	{
		// On its first step the component appends a line with its name and number to the object
		// named GUI Text; MyObject starts with 0 gold.
		GUIText text = Add<GUIText>(null, "GUI Text");
		text.text = "log";
		MyComponent component = new GameObject("c").AddComponent<MyComponent>();
		component.MyName = "demo";
		component.JustSomething = 7;
		Player.Step();
		Assert.Equal("log\nComponent started! demo [7]", text.text);
		Assert.Equal(0, new MyObject().gold);
	}
}
