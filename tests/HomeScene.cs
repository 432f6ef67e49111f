using System;
using UnityEngine;

// The home scene's objects that HomeScript, HomeSceneManager, Item_Event, TitleView and
// TransferScript look up, under scene_home/UI Root/Camera as the game's scene holds them.
public class HomeScene
{
	public GameObject root, camera, objectHome, objectTransfer;
	public HomeScript home;
	public HomeSceneManager manager;
	public Item_Event items;
	public TitleView title;
	public TransferScript transfer;
	public characterMenScript men;

	static GameObject Node(GameObject parent, string path, params Type[] types) { return GameTest.Node(parent, path, types); }
	static T Add<T>(GameObject parent, string path) where T : Component { return GameTest.Add<T>(parent, path); }

	/// <summary>
	/// Builds a hero with one body node holding the sprites sp_body, sp_face, sp_clothes and
	/// sp_hair. object_character points at that body, and the hero's sprites are looked up under
	/// it.
	/// </summary>
	public static GameObject Hero(GameObject parent, string path)
	{
		GameObject men = Node(parent, path, typeof(characterMenScript));
		GameObject body = Node(men, "body");
		foreach (string part in new[] { "sp_body", "sp_face", "sp_clothes", "sp_hair" }) Add<UISprite>(body, part);
		men.GetComponent<characterMenScript>().object_character = body;
		return men;
	}

	public HomeScene(GameObject sceneRoot)
	{
		root = sceneRoot;
		camera = Node(root, "UI Root/Camera", typeof(HomeSceneManager));
		// Children added under the camera from here on stay asleep until Show, so every field
		// wired below is set before any of their scripts run.
		camera.SetActive(false);
		manager = camera.GetComponent<HomeSceneManager>();
		title = Add<TitleView>(camera, "title");
		title.titleTxt = Add<UILabel>(title.gameObject, "titleTxt");
		title.goldTxt = Add<UILabel>(title.gameObject, "goldTxt");

		objectHome = Node(camera, "object_home", typeof(HomeScript), typeof(Item_Event));
		home = objectHome.GetComponent<HomeScript>();
		items = objectHome.GetComponent<Item_Event>();
		home.titleView = title;
		home.item_event = items;
		home.object_background = Add<UI2DSprite>(objectHome, "bg");
		home.bgSprites = new[] { new Sprite { name = "bg_image1_2" }, new Sprite { name = "bg_image1_3" } };

		home.object_ment_box = Node(objectHome, "sp_ment_box", typeof(TweenScale));
		GameTest.OnClick(Node(home.object_ment_box, "btn_tutorial_next", typeof(UIButton), typeof(TweenAlpha)), home, "clickedButton_Right");
		Add<UILabel>(home.object_ment_box, "Label_ment");
		home.object_character = Node(objectHome, "character");
		home.object_right_btn = Node(objectHome, "right_btn");
		// The order only matters for the next step: the first three (btn_katalk, btn_play,
		// btn_transfer) also get sp_title and sp_icon. Each lock sprite is named after its button
		// plus "_lock", which is what Locked looks for.
		string[] right = { "btn_katalk", "btn_play", "btn_transfer", "btn_shop", "btn_bikini" };
		for (int i = 0; i < right.Length; i++)
		{
			GameObject b = Node(home.object_right_btn, "Grid_right_btn/" + right[i], typeof(UISprite), typeof(UIButton));
			GameTest.OnClick(b, home, "clickedButton_Right");
			Add<UISprite>(b, right[i] + "_lock");
			if (i < 3) { Add<UISprite>(b, "sp_title"); Add<UISprite>(b, "sp_icon"); }
			// The buttons start hidden, and the tests expect them to be shown about a second after
			// the scene opens.
			b.SetActive(false);
		}
		// Grid_right_btn is the parent path the loop already used; this gives that node its
		// UIGrid.
		Node(home.object_right_btn, "Grid_right_btn", typeof(UIGrid));
		home.object_right_btn.SetActive(false);
		home.object_item = Node(objectHome, "item");
		home.object_arrow = Node(objectHome, "arrow");
		home.object_arrow.SetActive(false);
		home.object_charm_box = Node(objectHome, "sp_charm_box");
		home.object_charm_box.SetActive(false);
		home.sp_bottom_item_list = Node(objectHome, "sp_bottom_item_list");
		home.sp_bottom_tirp_box = Node(objectHome, "sp_bottom_tirp_box");
		home.sp_bottom_tirp_box.SetActive(false);
		home.object_tip_box = Node(objectHome, "tip_box");
		home.object_tip_box.SetActive(false);
		home.object_tip_txt = Add<UILabel>(objectHome, "tip_box/txt");
		home.object_prograssBar = Node(objectHome, "progress", typeof(UISlider));
		home.label_charm_persent = Add<UILabel>(objectHome, "charm_percent");
		home.character_men = Hero(objectHome, "character_men");
		men = home.character_men.GetComponent<characterMenScript>();
		home.object_trip_btn = Node(objectHome, "trip_btn", typeof(UIGrid));
		foreach (string trip in new[] { "btn_home", "btn_trip" })
		{
			GameObject b = Node(home.object_trip_btn, trip, typeof(UISprite), typeof(UIButton));
			GameTest.OnClick(b, home, "clicked_button_trip");
			b.SetActive(false);
		}
		// The go button and both trip buttons all report to the same clicked_button_trip handler.
		GameTest.OnClick(Node(home.sp_bottom_tirp_box, "btn_trip_go", typeof(UIButton)), home, "clicked_button_trip");
		home.object_trip_btn.SetActive(false);
		home.black_shodow = Node(objectHome, "black_shdow");
		home.mParticle_clothes_puchase = Add<ParticleSystem>(objectHome, "p1");
		home.mParticle_clothes_change = Add<ParticleSystem>(objectHome, "p2");
		home.mParticle_hair_puchase = Add<ParticleSystem>(objectHome, "p3");
		home.mParticle_hair_change = Add<ParticleSystem>(objectHome, "p4");

		// The second argument is the row's type number, which becomes the btn_buy_ suffix: look is
		// 0, hair is 1, answer is 2.
		items.lookObject = ItemRow("look", 0);
		items.hairObject = ItemRow("hair", 1);
		items.answerObject = ItemRow("answer", 2);
		items.arrowGroup = Node(objectHome, "arrowGroup");
		// The arrow clicks go to objectHome, where HomeScript and Item_Event sit.
		GameTest.Button(items.arrowGroup, "arrow_left", objectHome);
		GameTest.Button(items.arrowGroup, "arrow_right", objectHome);
		items.arrowGroup.SetActive(false);

		objectTransfer = Node(camera, "object_transfer");
		// objectTransfer is hidden before TransferScript is added, so that script stays asleep
		// even after Show, until the manager turns the panel on.
		objectTransfer.SetActive(false);
		transfer = objectTransfer.AddComponent<TransferScript>();
		transfer.titleView = title;
		transfer.homeSceneManager = manager;
		transfer.sp_transfer_box = Node(objectTransfer, "box");
		// The buttons are numbered 1 to 5, as the transfer tests look them up.
		for (int i = 1; i <= 5; i++)
		{
			GameObject b = Node(transfer.sp_transfer_box, "btn_transfer_" + i, typeof(UIButton));
			GameTest.OnClick(b, transfer, "onClicked_button");
			Add<UISprite>(b, "sp_name");
			Add<UILabel>(b, "sp_gold/Label_gold");
			// sp_gold is the node Label_gold already sits under; this gives it its sprite, whose
			// active state marks a school still for sale.
			Node(b, "sp_gold", typeof(UISprite));
		}
		GameTest.Button(camera, "btn_back", camera);
		GameTest.Button(camera, "btn_gold", camera);
		// The manager switches between these two panels by sceneType.
		manager.home = objectHome;
		manager.transfer = objectTransfer;
	}

	/// <summary>
	/// Only the look and hair rows (type below 2) get a lock1_ wear button; the answer row has
	/// none.
	/// </summary>
	GameObject ItemRow(string name, int type)
	{
		GameObject row = Node(objectHome, "items/" + name);
		Add<UILabel>(row, "name");
		Add<UISprite>(row, "icon_box/icon");
		Add<UILabel>(row, "icon_box/item_ex");
		Add<UILabel>(row, "btnGroup/btn_buy_" + type + "/Label_item_gold");
		GameTest.Button(row, "btnGroup/btn_buy_" + type, objectHome);
		if (type < 2) GameTest.Button(row, "btnGroup/lock1_" + type, objectHome);
		Node(row, "btnGroup/lock2");
		return row;
	}

	/// <summary>
	/// Throws if the name is missing, since Find returns null.
	/// </summary>
	public GameObject Right(string name) { return home.object_right_btn.transform.Find("Grid_right_btn/" + name).gameObject; }
	public bool Locked(string name) { return Right(name).transform.Find(name + "_lock").gameObject.activeSelf; }
	/// <summary>
	/// Any name other than "look" or "hair" reads the answer row.
	/// </summary>
	public GameObject Item(string name, string path) { return (name == "look" ? items.lookObject : name == "hair" ? items.hairObject : items.answerObject).transform.Find(path).gameObject; }

	public void Show() { camera.SetActive(true); }
}
