// The host's part: start the game's server stand-in, point the settings at it, create the object
// that the game's main scene holds, run the engine for the seconds given (default 5) and print
// Main's server time and scene. The game's own log is printed as it runs.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;

		using (GameServer server = new GameServer())
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
			Environment.SetEnvironmentVariable("ASSET_SERVER_URL", server.Url);
			Console.WriteLine("Game server stand-in at " + server.Url);
			Console.WriteLine("Saved data in " + Application.persistentDataPath);

			GameObject main = new GameObject("Main");
			main.SetActive(false);
			Popup popup = main.AddComponent<Popup>();
			main.AddComponent<TwitterManager>();
			global::Main game = main.AddComponent<global::Main>();
			game.popup = popup;
			main.SetActive(true);

			for (int second = 1; second <= Math.Ceiling(seconds); second++)
			{
				Player.Run(Math.Min(1f, seconds - second + 1));
				Console.WriteLine("Server time after " + second + " s: " + global::Main.serverTime);
			}

			foreach (string file in System.IO.Directory.GetFiles(Application.persistentDataPath))
				Console.WriteLine("Data file: " + file);
			Console.WriteLine("Scene: " + game.cur_scene + (GameObject.Find(game.cur_scene.ToString()) != null ? " (loaded)" : ""));
		}
		return 0;
	}
}
