/*
 * Runs the asset loader scene under different scene flags and checks its download prompt, progress
 * display, loaded bundle names and the scene it hands over to. StartLoading sets
 * Load_Asset.sceneFlagNo before building the loader and steps once, so the loader reads the flag
 * as it starts.
 */
using UnityEngine;
using Xunit;

public class LoadAssetTests : GameTest
{
	Load_Asset loader;

	void StartLoading(int flag)
	{
		Load_Asset.sceneFlagNo = flag;
		loader = LoadingScene(new GameObject("scene_load_asset"));
		Player.Step();
	}

	[Fact]
	public void ThePhotoBundleDownloadsAfterAskingThenTheAlbumOpens()
	{
		StartMain();
		StartLoading(0);
		Assert.True(popup.notice.activeSelf);
		Assert.Contains("추가 리소스", Notice());

		Yes();
		Player.Step();
		Assert.True(loader.progressBarObj.activeSelf);
		Assert.Equal("[000000]로딩중...[-]", loader.title.text);
		Assert.Contains("assets/bundle/picture/illust_self_1.png", main.mBundleNames);
		Assert.Contains(loader.imgBg.GetComponent<UI2DSprite>().sprite2D, loader.bagkgrounds);

		Player.Run(1f);
		Assert.Equal(Main.SCENELIST.scene_intro, main.cur_scene);
		Assert.InRange(loader.progressBarObj.GetComponent<UISlider>().value, 0.3f, 0.99f);
		Player.Run(1f);
		Assert.Equal(Main.SCENELIST.scene_photo_album, main.cur_scene);
		Assert.True(Caching.IsVersionCached(server.Url + "photo.bundle", 1));
	}

	[Fact]
	public void CancellingTheDownloadQuits()
	{
		StartMain();
		StartLoading(1);
		// Declining the prompt quits and leaves no bundle loaded.
		No();
		Assert.True(Player.HasQuit);
		Assert.Null(main.mBundle);
	}

	[Fact]
	public void ACachedGirlBundleShowsTheBlackBackgroundAndOpensTheStoryOrTalk()
	{
		StartMain();
		// Heroine 2 loads girl3 assets, one above the index. A second load under flag 2 skips the
		// prompt, shows the black background and opens the talk scene.
		Prefs.setPrefsInt(Prefs.PLAY_CHARACTER_NUMBER, 2);
		StartLoading(1);
		Yes();
		Player.Run(2f);
		Assert.Equal(Main.SCENELIST.scene_story, main.cur_scene);
		Assert.Contains("assets/bundle/sound/girl3_date.mp3", main.mBundleNames);

		StartLoading(2);
		Assert.False(popup.notice.activeSelf);
		Assert.True(loader.blackBg.activeSelf);
		Assert.False(loader.progressBarObj.activeSelf);
		Player.Run(2f);
		Assert.Equal(Main.SCENELIST.scene_talk, main.cur_scene);
	}

	[Fact]
	public void TheSpecialDateChoosesTheHeroine()
	{
		StartMain();
		// The special date overrides the current heroine: girl number 4 loads girl5's sounds.
		Story_Date_Manager.specialDateFlag = true;
		Story_Date_Manager.specialDateGirlNo = 4;
		StartLoading(1);
		Yes();
		Player.Run(2f);
		Assert.Contains("assets/bundle/sound/girl5_date.mp3", main.mBundleNames);
	}
}
