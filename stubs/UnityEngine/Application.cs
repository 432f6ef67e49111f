// Stand-in for the Unity engine's host-facing classes: Application, Debug, Screen, Input,
// QualitySettings, SleepTimeout, GUIUtility, attributes and enums.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage { Korean, English, Japanese, Unknown }
	public enum KeyCode { None, Escape, Backspace }

	public static class Application
	{
		internal static readonly List<string> openedUrls = new List<string>();
		public static IList<string> OpenedUrls { get { return openedUrls; } }

		// The folder named by the setting PERSISTENT_DATA_PATH, else a folder under the user's home.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				return path;
			}
		}
		/// <summary>
		/// Unity reports the device's language through a read-only property; here it is a settable
		/// field that starts as Korean.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.Korean;
		public static int targetFrameRate = -1;
		public static bool runInBackground;

		public static void OpenURL(string url)
		{
			openedUrls.Add(url);
			Console.WriteLine("[OpenURL] " + url);
		}
		public static void Quit()
		{
			Player.HasQuit = true;
			Console.WriteLine("[Quit]");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Unity gives the real screen size through read-only properties; here the size is fixed at
		/// 720 by 1280 unless the host assigns other values.
		/// </summary>
		public static int width = 720;
		public static int height = 1280;
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return Player.keysDown.Contains(key); }
	}

	public static class GUIUtility
	{
		// Nothing is drawn, so there is no GUI matrix to scale.
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
