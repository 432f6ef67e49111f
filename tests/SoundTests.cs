/*
 * Checks Main's music and effect calls and the SoundOption volume sliders against the
 * AudioController categories. Each test starts Main and gives it the girl1 bundle before it
 * expects clips to exist. The volume test builds a SoundOption by hand and wires its sliders with
 * EventDelegate. It then clears the audio state and loads MainScript again, so the saved volumes
 * must be applied a second time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	[Fact]
	public void MusicIsAddedOnceAndLoops()
	{
		StartMain();
		GiveBundle("girl1.bundle");

		main.playBgm("bgm_myroom");
		// Playing the same title twice must not add a second item; Single() below throws if there
		// are two.
		main.playBgm("bgm_myroom");

		AudioItem item = AudioController.GetCategory("Bgm").AudioItems.Single();
		Assert.Equal("bgm_myroom", item.Name);
		Assert.Equal(AudioItem.LoopMode.LoopSubitem, item.Loop);
		Assert.Equal("bgm_myroom", AudioController.currentMusic);

		// A new title adds a second item beside the first, and only the newest one remains in
		// Playing.
		main.playBgm("bgm_kakao");
		Assert.Equal(2, AudioController.GetCategory("Bgm").AudioItems.Length);
		Assert.Equal(new[] { "bgm_kakao" }, AudioController.Playing);
	}

	[Fact]
	public void OneEffectAtATimeAndDateVoicesAreTrimmed()
	{
		StartMain();
		main.playEffect("e_kakao");
		// Before any bundle is given, the effect category has no item array at all, so the test
		// expects null rather than an empty array.
		Assert.Null(AudioController.GetCategory("Effect").AudioItems);

		GiveBundle("girl1.bundle");
		main.playEffect("e_kakao");
		// The trimmed voice replaces the earlier effect in Playing, and its 1.5 and 3 become the
		// sub-item's clip start and stop times.
		main.playEffect("girl1_date", true, 1.5f, 3f);

		Assert.Equal(new[] { "girl1_date" }, AudioController.Playing);
		AudioSubItem sub = AudioController.GetAudioItem("girl1_date").subItems[0];
		Assert.Equal(1.5f, sub.ClipStartTime);
		Assert.Equal(3f, sub.ClipStopTime);
		Assert.Equal(0.01f, sub.FadeOut);
		Assert.Equal(AudioItem.LoopMode.DoNotLoop, AudioController.GetAudioItem("e_kakao").Loop);

		main.endPlayEffect();
		Assert.Empty(AudioController.Playing);
	}

	[Fact]
	public void SlidersSetAndSaveTheVolumes()
	{
		Prefs.setPrefsFloat(Prefs.BGM_VOLUME_KEY, 0.5f);
		Prefs.setPrefsFloat(Prefs.EFFECT_VOLUME_KEY, 0.25f);
		GameObject go = new GameObject("sound");
		// The object stays inactive until both sliders and their delegates exist, so SoundOption's
		// start-up only runs against the finished setup.
		go.SetActive(false);
		SoundOption option = go.AddComponent<SoundOption>();
		option.mBgmSlider = Add<UISlider>(go, "bgm");
		option.mEffectSlider = Add<UISlider>(go, "effect");
		Wire(option.mBgmSlider, option, "bgmVolume");
		Wire(option.mEffectSlider, option, "effectVolume");
		go.SetActive(true);
		Player.Step();
		Assert.Equal(0.5f, AudioController.GetCategoryVolume("Bgm"));
		Assert.Equal(0.25f, AudioController.GetCategoryVolume("Effect"));

		option.mBgmSlider.value = 0.75f;
		// Only the Bgm slider moved. After saving, Bgm reads 0.75 and the effect key still holds
		// the 0.25 written above.
		option.saveVolumeData();
		Assert.Equal(0.75f, AudioController.GetCategoryVolume("Bgm"));
		Assert.Equal(0.75f, Prefs.getPrefsFloat(Prefs.BGM_VOLUME_KEY));
		Assert.Equal(0.25f, Prefs.getPrefsFloat(Prefs.EFFECT_VOLUME_KEY));

		// A restart: the main menu sets both categories from the saved volumes.
		AudioController.Clear();
		StartMain();
		new GameObject("scene_intro_main").AddComponent<MainScript>();
		Player.Step();
		Assert.Equal(0.75f, AudioController.GetCategoryVolume("Bgm"));
		Assert.Equal(0.25f, AudioController.GetCategoryVolume("Effect"));
	}

	// The slider hands its value to the method, as the sound popup wires it.
	static void Wire(UISlider slider, MonoBehaviour target, string method)
	{
		EventDelegate del = new EventDelegate(target, method);
		// Parameter 0 is bound to the slider's value property, so each change passes the slider's
		// current value into the named method.
		del.parameters[0] = new EventDelegate.Parameter(slider, "value");
		EventDelegate.Add(slider.onChange, del);
	}
}
