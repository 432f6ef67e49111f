/*
 * Covers Main's boot and loop: the server time fetch and its per-second tick, data file creation,
 * the first scene load, scene swaps when cur_scene changes, back-key handling, and pausing and
 * resuming the clock. The server stub's message code and the server URL environment variable steer
 * each time-fetch path.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainTests : GameTest
{
	[Fact]
	public void BootFetchesAndTicksTheTimeCreatesTheDataAndLoadsTheIntro()
	{
		StartMain();
		// The fetched time must be within 5 s of the local clock and must then advance about 3 s
		// over a 3 s run.
		RunUntil(() => Main.serverTime.Length > 0);
		DateTime fetched = DateTime.Parse(Main.serverTime);
		Assert.InRange((fetched - DateTime.Now).TotalSeconds, -5, 5);

		Player.Run(3f);
		Assert.InRange((DateTime.Parse(Main.serverTime) - fetched).TotalSeconds, 2, 4);
		// Boot writes both XML files to dataPath, loads 36 day entries, sets a 40 fps target and
		// initialises the ad library.
		Assert.True(File.Exists(Path.Combine(dataPath, "GirlData.xml")));
		Assert.True(File.Exists(Path.Combine(dataPath, "PhotoData.xml")));
		Assert.Equal(36, ClassSingleton<DataInfo>.Instance.getDayDataList().Count);
		Assert.NotNull(GameObject.Find("scene_intro"));
		Assert.Equal(40, Application.targetFrameRate);
		Assert.True(Day7ADLib.Instance.isInitSuccess);
	}

	[Fact]
	public void AFailedReplyLeavesTheTimeAlone()
	{
		// A reply with this message code is not applied, so serverTime stays empty.
		server.MsgCode = "20000";
		StartMain();
		Player.Run(2f);
		Assert.Equal(string.Empty, Main.serverTime);
	}

	[Fact]
	public void AnUnreachableServerNeverCallsBack()
	{
		// Port 9 on loopback gives no reply, so the callback never sets the time.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9/");
		StartMain();
		Player.Run(2f);
		Assert.Equal(string.Empty, Main.serverTime);
	}

	[Fact]
	public void ANewSceneLoadsAndTheOldOneIsUnloaded()
	{
		StartMain();
		Player.Run(0.1f);
		Assert.NotNull(GameObject.Find("scene_intro"));

		main.cur_scene = Main.SCENELIST.scene_home;
		Player.Run(0.1f);

		Assert.NotNull(GameObject.Find("scene_home"));
		Assert.Null(GameObject.Find("scene_intro"));
	}

	[Fact]
	public void BackClosesThePopupOrEndsOnTheMainMenu()
	{
		StartMain();
		popup.OpenPopUP("notice", "hi");
		// Escape with a popup open only closes the popup. Backspace outside the main menu keeps
		// the TNK key. Escape on the main menu shows the "end" ad once and deletes that key.
		Player.PressKey(KeyCode.Escape);
		Player.Step();
		Assert.False(popup.notice.activeSelf);

		int ends = Day7ADLib.Instance.shown.Count(s => s == "end");
		Prefs.setPrefsBoolean(Prefs.TNK_OPEN_KEY, true);
		Player.PressKey(KeyCode.Backspace);
		Player.Step();
		Assert.True(PlayerPrefs.HasKey(Prefs.TNK_OPEN_KEY));

		main.cur_scene = Main.SCENELIST.scene_intro_main;
		Player.PressKey(KeyCode.Escape);
		Player.Step();
		Assert.Equal(ends + 1, Day7ADLib.Instance.shown.Count(s => s == "end"));
		Assert.False(PlayerPrefs.HasKey(Prefs.TNK_OPEN_KEY));
	}

	[Fact]
	public void PauseStopsTheClockAndResumeFetchesTheTimeAgain()
	{
		// A pause and resume before the first reply: both replies arrive, one clock ticks.
		StartMain(false);
		Player.Pause(true);
		Player.Pause(false);
		Player.Step();
		DateTime fetched = DateTime.Parse(Main.serverTime);
		Player.Run(3f);
		Assert.InRange((DateTime.Parse(Main.serverTime) - fetched).TotalSeconds, 2, 4);
		// While paused the time string stays fixed for 3 s. Resuming sends exactly one more time
		// request, and the clock moves again.
		int requests = server.TimeRequests;

		Player.Pause(true);
		string paused = Main.serverTime;
		Player.Run(3f);
		Assert.Equal(paused, Main.serverTime);

		Player.Pause(false);
		Player.Run(2f);
		Assert.Equal(requests + 1, server.TimeRequests);
		Assert.NotEqual(paused, Main.serverTime);
	}
}
