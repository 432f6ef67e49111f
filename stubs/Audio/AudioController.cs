// Stand-in for the audio toolkit (AudioController, AudioCategory, AudioItem, AudioSubItem): keeps
// categories, items, volumes and what is playing; no sound device.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AudioSubItem
{
	public AudioClip Clip;
	public float ClipStartTime;
	public float ClipStopTime;
	public float FadeOut;
	public float Volume = 1f;
}

public class AudioItem
{
	public enum LoopMode { DoNotLoop, LoopSubitem, LoopSequence }
	public string Name;
	public LoopMode Loop = LoopMode.DoNotLoop;
	public AudioSubItem[] subItems;
}

public class AudioCategory
{
	public string Name;
	public float Volume = 1f;
	// Null until the first item is added, as the game's code expects.
	public AudioItem[] AudioItems;
}

public static class AudioController
{
	static readonly List<AudioCategory> categories = new List<AudioCategory>();
	static readonly List<string> playing = new List<string>();

	public static string currentMusic { get; private set; }
	public static IList<string> Playing { get { return playing; } }

	public static AudioCategory GetCategory(string name)
	{
		// An unknown name creates and registers an empty category here, where the toolkit's
		// GetCategory returns null.
		AudioCategory category = categories.FirstOrDefault(c => c.Name == name);
		if (category == null)
		{
			category = new AudioCategory { Name = name };
			categories.Add(category);
		}
		return category;
	}

	public static void AddToCategory(AudioCategory category, AudioItem item)
	{
		List<AudioItem> items = category.AudioItems == null ? new List<AudioItem>() : category.AudioItems.ToList();
		items.Add(item);
		category.AudioItems = items.ToArray();
	}

	public static AudioItem GetAudioItem(string name)
	{
		foreach (AudioCategory c in categories)
			if (c.AudioItems != null)
				foreach (AudioItem item in c.AudioItems)
					if (item.Name == name) return item;
		return null;
	}

	public static void Play(string name)
	{
		if (GetAudioItem(name) == null) { Debug.LogWarning("Audio item not found: " + name); return; }
		// Only the name is recorded and nothing is returned, where the toolkit's Play returns the
		// AudioObject it starts.
		playing.Add(name);
	}

	public static void Stop(string name) { playing.RemoveAll(p => p == name); }

	public static void PlayMusic(string name)
	{
		StopMusic();
		currentMusic = name;
		Play(name);
	}

	public static void StopMusic()
	{
		if (currentMusic != null) Stop(currentMusic);
		currentMusic = null;
	}

	public static void StopAll()
	{
		playing.Clear();
		currentMusic = null;
	}

	public static void SetCategoryVolume(string name, float volume) { GetCategory(name).Volume = volume; }
	public static float GetCategoryVolume(string name) { return GetCategory(name).Volume; }

	// Drops every category and playing item (host side, between runs).
	public static void Clear()
	{
		categories.Clear();
		playing.Clear();
		currentMusic = null;
	}
}
