using System;

/// <summary>
/// Where the asset bundles are downloaded from: the photo bundle and one bundle for each heroine,
/// in character order, each a {file name, version} row.
/// </summary>
public class AssetBundleDatas : ClassSingleton<AssetBundleDatas> {

	public string ASSET_DOWN_URL = Environment.GetEnvironmentVariable("ASSET_SERVER_URL") ?? "http://assets.server.example/";

	public string[][] PHOTO_ASSET_BUNDLE_DATA = new string[][]{
		new string[]{"photo.bundle", "1"}
	};

	public string[][] GIRL_ASSET_BUNDLE_DATA = new string[][]{
		new string[]{"girl1.bundle", "1"},
		new string[]{"girl2.bundle", "1"},
		new string[]{"girl3.bundle", "1"},
		new string[]{"girl4.bundle", "1"},
		new string[]{"girl5.bundle", "1"}
	};
}
