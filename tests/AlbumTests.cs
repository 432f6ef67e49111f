using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AlbumTests : GameTest
{
	Photo_Event album;
	Illust_Event illust;
	GameObject root;

	static readonly string[] groups = { "self", "date", "ending", "bikini" };

	void OpenAlbum()
	{
		StartMain();
		GiveBundle("photo.bundle");
		Player.AddScene("scene_photo_album", r =>
		{
			root = r;
			GameObject ui = Node(root, "UI");
			ui.SetActive(false);
			album = ui.AddComponent<Photo_Event>();
			album.arrow = Node(ui, "arrow");
			album.arrow.transform.localPosition = new Vector3(-102, 265, 0);
			album.toggleContents = groups.Select(g => Node(ui, "contents_" + g)).ToArray();
			album.titleTxt = Add<UILabel>(ui, "title");
			album.photoCountTxt = groups.Select(g => Add<UILabel>(ui, "count_" + g)).ToArray();
			album.folderPhoto = Enumerable.Range(1, 4).Select(i => Button(ui, "folder" + i, ui)).ToArray();
			foreach (GameObject f in album.folderPhoto) f.AddComponent<UISprite>();
			GameObject[][] photos = new GameObject[4][];
			for (int g = 0; g < 4; g++)
			{
				photos[g] = new GameObject[5];
				for (int n = 1; n <= 5; n++)
				{
					GameObject slot = Node(album.toggleContents[g], "slot" + n);
					Node(slot, "default");
					Button(slot, "illust_" + groups[g] + "_" + n, ui).SetActive(false);
					photos[g][n - 1] = slot;
				}
			}
			album.selfPhoto = photos[0];
			album.datePhoto = photos[1];
			album.endingPhoto = photos[2];
			album.bikiniPhoto = photos[3];
			album.fullPhoto = Node(ui, "full");
			Add<UI2DSprite>(album.fullPhoto, "photo");
			Button(album.fullPhoto, "photo", ui);
			album.fullPhoto.SetActive(false);
			album.titleBtn = Node(ui, "titleBtn");
			Button(ui, "back_btn", ui);
			Button(ui, "illust_save", ui);

			illust = Add<Illust_Event>(ui, "illust_page");
			illust.object_illust = Node(illust.gameObject, "picture", typeof(UI2DSprite));
			Button(illust.gameObject, "touch2/face", illust.gameObject);
			Button(illust.gameObject, "illust_save", illust.gameObject);
			ui.SetActive(true);
		});
		main.cur_scene = Main.SCENELIST.scene_photo_album;
		Player.Run(0.05f);
	}

	GameObject Ui(string path) { return root.transform.Find("UI/" + path).gameObject; }

	void Own(int group, int girl)
	{
		ClassSingleton<DataPaser>.Instance.getPhotoData();
		ClassSingleton<DataPaser>.Instance.setPhotoData(new PhotoData { groupNo = group, girlNo = girl, have = 1 });
	}

	[Fact]
	public void CountsCoversAndOwnedPhotosComeFromTheSavedData()
	{
		ClassSingleton<DataPaser>.Instance.createPhotoData();
		Own(1, 3);
		Own(1, 2);
		Own(2, 5);
		OpenAlbum();
		Assert.Equal("(2/5)", album.photoCountTxt[0].text);
		Assert.Equal("(1/5)", album.photoCountTxt[1].text);
		Assert.Equal("(0/5)", album.photoCountTxt[3].text);
		Assert.Equal("bg_p16_4_self_2", album.folderPhoto[0].GetComponent<UISprite>().spriteName);
		Assert.Equal("bg_p16_4_date_5", album.folderPhoto[1].GetComponent<UISprite>().spriteName);
		Assert.False(album.selfPhoto[2].transform.Find("default").gameObject.activeSelf);
		Assert.True(album.selfPhoto[2].transform.Find("illust_self_3").gameObject.activeSelf);
		Assert.True(album.selfPhoto[0].transform.Find("default").gameObject.activeSelf);
	}

	[Fact]
	public void AFolderMovesTheArrowThenSwitchesTheContents()
	{
		OpenAlbum();
		// From this start the last step of the move lands a rounding step off -100.
		album.arrow.transform.localPosition = new Vector3(-102, 100.1f, 0);
		Click(Ui("folder3"));
		Player.Run(0.1f);
		Assert.InRange(album.arrow.transform.localPosition.y, -100f, 100f);
		Click(Ui("folder1"));
		Player.Run(0.3f);
		Assert.Equal(-100f, album.arrow.transform.localPosition.y, 3);
		Assert.Equal("해피엔딩", album.titleTxt.text);
		Assert.True(album.toggleContents[2].activeSelf);
		Assert.False(album.toggleContents[0].activeSelf);
		Click(Ui("folder2"));
		Player.Run(0.3f);
		Assert.Equal("데이트", album.titleTxt.text);
	}

	[Fact]
	public void APhotoOpensFullSizeSavesAndCloses()
	{
		ClassSingleton<DataPaser>.Instance.createPhotoData();
		Own(4, 1);
		OpenAlbum();
		Click(Ui("contents_bikini/slot1/illust_bikini_1"));
		Assert.True(album.fullPhoto.activeSelf);
		Assert.Equal("illust_bikini_1", Ui("full/photo").GetComponent<UI2DSprite>().sprite2D.name);
		Click(Ui("illust_save"));
		Assert.True(File.Exists(Path.Combine(dataPath, "Screenshots", "illust_bikini_1.png")));
		Assert.Equal("일러스트가 저장되었습니다.", AndroidToast.shown.Single());
		Click(Ui("full/photo"));
		Assert.False(album.fullPhoto.activeSelf);
		Assert.False(album.titleBtn.activeSelf);

		Click(Ui("back_btn"));
		Assert.Equal(Main.SCENELIST.scene_intro_main, main.cur_scene);
	}

	[Fact]
	public void IllustrationTouchesPlayAVoiceAndSave()
	{
		OpenAlbum();
		Click(Ui("illust_page/touch2/face"));
		Assert.Contains(AudioController.Playing, p => p.StartsWith("girl2_date_face_sound_"));
		illust.object_illust.GetComponent<UI2DSprite>().sprite2D = main.getPhotoSprite("illust_date_2");
		Click(Ui("illust_page/illust_save"));
		Assert.True(File.Exists(Path.Combine(dataPath, "Screenshots", "illust_date_2.png")));

		Photo_Save save = Add<Photo_Save>(root, "save");
		save.titleBtn = Node(root, "title_btn");
		save.titleBtn.SetActive(false);
		save.showBtn();
		Assert.True(save.titleBtn.activeSelf);
	}
}
