// Stand-in for the Unity engine's assets and their loading: Resources (the game's Resources folder
// next to the built game), TextAsset, blank placeholder Sprite/Texture2D/AudioClip, AssetBundle
// (a plain text file, one asset path a line) and Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { RGB24, RGBA32, ARGB32 }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}

	// A blank picture: only its size is kept.
	public class Texture2D : Object
	{
		public int width, height;
		public TextureFormat format;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height; this.format = format;
		}
		/// <summary>
		/// ReadPixels and Apply do nothing here and EncodeToPNG returns an empty array, whereas
		/// Unity copies screen pixels and encodes real PNG data.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		internal static Sprite Blank(string name)
		{
			return new Sprite { name = name, texture = new Texture2D(1, 1) { name = name } };
		}
	}

	// A silent clip; its length is what a placeholder says (one second).
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public static class Resources
	{
		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		static readonly string[] pictures = { ".png", ".jpg" };

		static Object LoadFile(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(file);
			if (pictures.Contains(ext)) return Sprite.Blank(name);
			if (ext == ".mp3" || ext == ".wav" || ext == ".ogg") return new AudioClip { name = name };
			return new TextAsset { name = name, text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
		}

		public static Object Load(string path)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault();
			return file == null ? null : LoadFile(file);
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f).Select(LoadFile).ToArray();
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path).OfType<T>().ToArray(); }
	}

	// A bundle stand-in file is plain text, one asset path a line.
	public class AssetBundle : Object
	{
		readonly string[] names;
		internal AssetBundle(string text)
		{
			names = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
		}
		public string[] GetAllAssetNames() { return (string[])names.Clone(); }
		public Object LoadAsset(string name, Type type)
		{
			// Any type other than AudioClip or Texture2D yields a blank Sprite here, where Unity
			// would give an asset of the type asked for.
			if (!names.Contains(name)) return null;
			string shortName = Path.GetFileNameWithoutExtension(name);
			if (type == typeof(AudioClip)) return new AudioClip { name = shortName };
			if (type == typeof(Texture2D)) return new Texture2D(1, 1) { name = shortName };
			return Sprite.Blank(shortName);
		}
		/// <summary>
		/// The argument is ignored and only the bundle is marked destroyed, while Unity with true
		/// also destroys the assets loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }
		internal static string Folder { get { return Path.Combine(Application.persistentDataPath, "Cache"); } }
		internal static string FileFor(string url, int version)
		{
			string key = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(url)));
			return Path.Combine(Folder, key + "_" + version);
		}
		public static bool IsVersionCached(string url, int version) { return File.Exists(FileFor(url, version)); }
	}
}
