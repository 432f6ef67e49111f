/*
 * Downloads asset bundles as coroutines and keeps each under its url with the version appended, so
 * "girl1.bundle" at version 1 is stored as "girl1.bundle1". getAssetBundle gives null until
 * downloadAssetBundle has stored that pair. Before initManager is called, progress values are
 * dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloads asset bundles through the cache and keeps each one by url and version; the slider
/// shows the download's progress.
/// </summary>
public static class AssetBundleManager {

	private static UISlider progressBar;
	private static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

	public static void initManager(UISlider slider) {
		progressBar = slider;
	}

	public static AssetBundle getAssetBundle(string url, int version) {
		AssetBundle bundle;
		bundles.TryGetValue(url + version, out bundle);
		return bundle;
	}

	public static IEnumerator downloadAssetBundle(string url, int version) {
		string key = url + version;
		// A stored null bundle counts as missing and is downloaded again, and a failed download
		// stores nothing, so a later call retries.
		if (bundles.ContainsKey(key) && bundles[key] != null) {
			yield break;
		}

		WWW www = WWW.LoadFromCacheOrDownload(url, version);
		setProgress(www.progress);
		yield return www;
		setProgress(www.progress);

		if (www.error != null) {
			Debug.LogError("AssetBundle download failed: " + url + " " + www.error);
			yield break;
		}
		bundles[key] = www.assetBundle;
	}

	private static void setProgress(float value) {
		if (progressBar != null) {
			progressBar.value = value;
		}
	}
}
