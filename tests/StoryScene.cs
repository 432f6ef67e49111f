/*
 * Builds, under a given scene root, the object tree that the story scene's scripts find by name,
 * and exposes the play and date components to the tests. All of it goes under a "UI Root" holder
 * that stays inactive until the last line of the constructor, so no script on it starts against a
 * half-built tree. Rig makes the five heroine rigs from two parallel tables. The instance helpers
 * read sprites from those rigs and feed button and choice objects to game_play_script, so tests
 * can drive a day without real input.
 */
using System;
using UnityEngine;

// The story scene's objects that Story_Date_Manager, game_play_script, the heroine rigs,
// characterMenScript and dateStageScript look up, by the names in their code.
public class StoryScene
{
	/// <summary>
	/// root is the scene root passed in. dateObject and playObject are handed to the manager's
	/// objects array in that order, date first.
	/// </summary>
	public GameObject root, playObject, dateObject;
	public Story_Date_Manager manager;
	public game_play_script play;
	public dateStageScript date;

	/// <summary>
	/// These forward to GameTest's static helpers, so this class can build paths the same way even
	/// though it is not a GameTest.
	/// </summary>
	static GameObject Node(GameObject parent, string path, params Type[] types) { return GameTest.Node(parent, path, types); }
	static T Add<T>(GameObject parent, string path) where T : Component { return GameTest.Add<T>(parent, path); }

	/// <summary>
	/// rigs and rigTypes are parallel, and the girl index picks from both, so it must be 0 to 4.
	/// For example, girl 2 builds "danbi_character" with a Danbi_script on it.
	/// </summary>
	static readonly string[] rigs = { "yumi_character", "daeun_character", "danbi_character", "huiyeon_character", "sujeong_character" };
	static readonly Type[] rigTypes = { typeof(Yumi_script), typeof(Daeun_script), typeof(Danbi_script), typeof(Huiyeon_script), typeof(sujeong_script) };

	// One heroine rig with its body, face, hand (and Yumi's cap) sprites.
	public static GameObject Rig(GameObject parent, int girl)
	{
		GameObject rig = Node(parent, rigs[girl], rigTypes[girl]);
		GameObject body = Node(rig, "body");
		foreach (string part in new[] { "sp_body", "sp_face", "sp_hand", "sp_cap" }) Add<UISprite>(body, part);
		// The five rig scripts have unrelated types, so object_character is found by field name on
		// whichever type the girl index selects and pointed at the body.
		rig.GetComponent(rigTypes[girl]).GetType().GetField("object_character").SetValue(rig.GetComponent(rigTypes[girl]), body);
		// The body starts hidden. StoryTests expects it active once the story shows that heroine.
		body.SetActive(false);
		return rig;
	}

	public StoryScene(GameObject sceneRoot)
	{
		root = sceneRoot;
		GameObject holder = Node(root, "UI Root");
		// Holding the root inactive defers start-up of every component added below until the final
		// SetActive(true).
		holder.SetActive(false);
		manager = holder.AddComponent<Story_Date_Manager>();
		dateObject = Node(holder, "date_stage");
		dateObject.SetActive(false);
		playObject = Node(holder, "play");
		playObject.SetActive(false);
		// The manager gets the date stage at index 0 and the play stage at index 1.
		manager.objects = new[] { dateObject, playObject };

		play = playObject.AddComponent<game_play_script>();
		play.object_bg = Node(playObject, "bg", typeof(UI2DSprite));
		// Backgrounds are compared only by name, so a named Sprite is enough; the prologue test
		// expects "bg_default" to remain.
		play.background = new Sprite { name = "bg_default" };
		play.object_illust = Node(playObject, "sp_illust_page", typeof(UI2DSprite));
		// These are touch points touch1 to touch5, each with a face child, all hidden. The ending
		// test expects touch1 to stay hidden after the illustration opens.
		for (int i = 1; i <= 5; i++)
		{
			GameObject touch = Node(play.object_illust, "touch" + i);
			Node(touch, "face");
			touch.SetActive(false);
		}
		play.object_illust.SetActive(false);
		play.object_character = Node(playObject, "character");
		GameObject left = Node(play.object_character, "sp_character_left");
		// All five rigs sit under the left slot in index order, which the instance Rig(int) relies
		// on when it rebuilds the path.
		for (int i = 0; i < 5; i++) Rig(left, i);
		HomeScene.Hero(play.object_character, "sp_character_right/prefab_character_men");
		Add<UISprite>(play.object_character, "sp_character_center");
		play.object_profile_box = Node(playObject, "sp_profile_box");
		Add<UILabel>(play.object_profile_box, "Label_name");
		Add<UILabel>(play.object_profile_box, "Label_ex");
		play.object_profile_box.SetActive(false);
		play.object_choice_box = Node(playObject, "sp_choice_box");
		play.btn_choice_1 = Add<UISprite>(play.object_choice_box, "btn_choice_1");
		play.btn_choice_2 = Add<UISprite>(play.object_choice_box, "btn_choice_2");
		Add<UILabel>(play.btn_choice_1.gameObject, "Label_choice_1");
		Add<UILabel>(play.btn_choice_2.gameObject, "Label_choice_2");
		play.object_choice_box.SetActive(false);
		play.object_bg_black = Node(playObject, "object_bg_black");
		play.object_bg_black.SetActive(false);
		play.label_name = Add<UILabel>(playObject, "talk/name");
		play.label_mes = Add<UILabel>(playObject, "talk/mes");
		play.btn_skip = Add<UIButton>(playObject, "btn_skip");
		play.btn_skip.gameObject.SetActive(false);
		play.btn_next = Add<UIButton>(playObject, "btn_next");
		play.titleTxt = Add<UILabel>(playObject, "title");
		play.goldTxt = Add<UILabel>(playObject, "gold");
		play.sp_character = Node(playObject, "sp_character");
		play.character_men = HomeScene.Hero(playObject, "character_men");
		play.heart = Node(playObject, "heart");
		Add<UISprite>(play.heart, "Sprite");
		play.heart.SetActive(false);
		play.talkBox = Node(playObject, "talkBox", typeof(UIWidget));
		play.talkBoxSmall = Node(playObject, "talkBoxSmall");
		Add<UISprite>(play.talkBoxSmall, "profile");
		Add<UILabel>(play.talkBoxSmall, "Label_mes");
		play.talkBoxSmall.SetActive(false);
		// skinship1 to skinship5 are stored at indices 0 to 4. The Friday tests read index 0 for
		// the first heroine, with touch1 and touch2 inside it.
		play.skinshipObject = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject skin = Node(playObject, "skinship" + (i + 1));
			Node(skin, "touch1").SetActive(false);
			Node(skin, "touch2").SetActive(false);
			skin.SetActive(false);
			play.skinshipObject[i] = skin;
		}
		play.skinshipEx = Node(playObject, "skinshipEx");
		play.skinshipEx.SetActive(false);
		play.illustTitleBtn = Node(playObject, "illust_title");
		play.illustTitleBtn.SetActive(false);
		play.btn_bikini = Node(playObject, "btn_bikini");
		play.shadow_men = Add<UIAtlas>(playObject, "atlas_men");
		play.shadow_women = Add<UIAtlas>(playObject, "atlas_women");

		date = dateObject.AddComponent<dateStageScript>();
		date.object_bg = Node(dateObject, "bg", typeof(UI2DSprite));
		date.background = new Sprite { name = "bg_date_stage" };
		date.sp_date_box = Node(dateObject, "sp_date_box");
		for (int i = 1; i <= 5; i++)
		{
			// Each date button, and separately its lock button, is wired to onClicked_stage, so a
			// press on either one reaches the same handler.
			GameObject b = Node(date.sp_date_box, "btn_date_" + i, typeof(UISprite));
			GameTest.OnClick(b, date, "onClicked_stage");
			Add<UILabel>(b, "Label_title");
			Add<UILabel>(b, "sp_gold/Label_gold");
			Node(b, "sp_gold", typeof(UISprite));
			GameObject lockObj = Node(b, "lock", typeof(UIButton));
			GameTest.OnClick(lockObj, date, "onClicked_stage");
			lockObj.SetActive(false);
			Node(b, "special").SetActive(false);
		}
		// There are two heart widgets, "heart5" and "heart10", and both start hidden.
		date.hearts = new[] { Node(dateObject, "heart5", typeof(UIWidget)), Node(dateObject, "heart10", typeof(UIWidget)) };
		foreach (GameObject h in date.hearts) h.SetActive(false);
		date.sp_tip_box = Node(dateObject, "sp_tip_box");
		date.btn_shop = Node(dateObject, "btn_shop");
		date.btn_next = Node(dateObject, "btn_next");
		date.btn_date_skip = Node(dateObject, "btn_date_skip");
		date.sp_character = Node(dateObject, "sp_character");
		date.Label_mes = Add<UILabel>(dateObject, "Label_mes");
		date.titleTxt = Add<UILabel>(dateObject, "title");
		date.goldTxt = Add<UILabel>(dateObject, "gold");
		date.character_men = HomeScene.Hero(dateObject, "character_men");
		// playScript receives the play stage's GameObject, not its game_play_script component.
		date.playScript = playObject;
		date.btn_bikini = Node(dateObject, "btn_bikini");

		holder.SetActive(true);
	}

	/// <summary>
	/// Returns the body object that the rig's object_character points to. The path must match the
	/// names used in Rig and in the constructor.
	/// </summary>
	public GameObject Rig(int girl) { return play.object_character.transform.Find("sp_character_left/" + rigs[girl] + "/body").gameObject; }
	/// <summary>
	/// Transform.Find returns null for a missing path, so a wrong path fails here with a
	/// NullReferenceException rather than returning an empty name.
	/// </summary>
	public string Sprite(GameObject go, string path) { return go.transform.Find(path).GetComponent<UISprite>().spriteName; }

	// Clicks the story's own button, as its UIButton calls clicked_button.
	public void Press(string name) { play.clicked_button(Node(playObject, "buttons/" + name)); }
	/// <summary>
	/// A fresh object named btn_choice_1 or btn_choice_2 is enough, because only its name carries
	/// the choice.
	/// </summary>
	public void Choose(int n) { play.clicked_choice(new GameObject("btn_choice_" + n)); }
}
