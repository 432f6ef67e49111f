// Stand-in for the device plug-ins: AndroidToast (prints), ScreenshotManager (writes the file
// under persistentDataPath and raises OnImageSaved), TnkAd.Plugin (interstitial ads) and the time
// event service (TimeEventManager, DataServerEvent), whose events happen only when a test raises
// them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class AndroidToast
{
	public static readonly List<string> shown = new List<string>();
	public static void ShowToastNotification(string text)
	{
		shown.Add(text);
		Console.WriteLine("[Toast] " + text);
	}
}

public static class ScreenshotManager
{
	public static event Action<string> OnImageSaved;

	public static void SaveImage(Texture2D texture, string fileName, string fileType = "png", string saveType = "png")
	{
		string folder = Path.Combine(Application.persistentDataPath, "Screenshots");
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, fileName + "." + fileType);
		File.WriteAllBytes(path, texture.EncodeToPNG());
		OnImageSaved?.Invoke(path);
	}
}

namespace TnkAd
{
	public class Plugin : Day7SDK.Singleton<Plugin>
	{
		public int shown;
		public void prepareInterstitialAdForCPC() { }
		public void showInterstitialAd() { shown++; }
	}
}

public class DataServerEvent
{
	public class Reward
	{
		public int compIdx;
		public int compCnt;
	}
	public string evtName;
	public Reward[] compList;
}

public class TimeEventManager : SA.Common.Pattern.Singleton<TimeEventManager>
{
	public event Action<DataServerEvent> OnHasEvent;
	// The service is asked; its events come only through RaiseEvent.
	public void CheckEvent() { }

	// Test side: the service reports an event.
	public void RaiseEvent(DataServerEvent eventData) { OnHasEvent?.Invoke(eventData); }
}
