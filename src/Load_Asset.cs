/*
 * Loads the asset bundle needed by the next scene, then switches to that scene. The static
 * sceneFlagNo is set before this scene opens and picks the bundle: 0 uses the photo bundle, and 1
 * or 2 use the current girl's bundle (or the special-date girl's). If that version is not cached,
 * a popup asks the player first and assetDownLoad carries on. A cached bundle goes straight to
 * assetVersionCheck. DownloadAB waits on AssetBundleManager, stores the bundle and its asset names
 * on Main, then LodingBar fills the bar and goNextScene sets Main's cur_scene.
 */
using UnityEngine;
using System.Collections;

public class Load_Asset : MonoBehaviour {

	/// <summary>
	/// Read in Start to choose the bundle table and in goNextScene to choose the target (0 photo
	/// album, 1 story, 2 talk); any other value leaves url empty and version 0.
	/// </summary>
	public static int sceneFlagNo;

	/// <summary>
	/// setTitleText indexes this with 0 to 2, so it needs at least three sprites.
	/// </summary>
	public Sprite[] bagkgrounds;

	public GameObject progressBarObj;
	UISlider progressBar;
	public UILabel title;

	public GameObject imgBg;	//하나의 배경
	public GameObject blackBg;	//검은배경(3개의 텍스트랜덤)
	/// <summary>
	/// changeBg turns on one of indexes 0 to 2 at random, so it needs at least three entries.
	/// </summary>
	public GameObject[] blackBgObj;
	// Use this for initialization
	void Start () {
		Day7ADLib.Instance.HideADMainIcon();
		progressBar = progressBarObj.GetComponent<UISlider> ();

		string url = string.Empty; // url
		int version = 0;	// version

		if(sceneFlagNo == 0){
			// Each bundle row holds a file name at [0] and a version string at [1]; int.Parse
			// throws if that string is not an integer.
			url = ClassSingleton<AssetBundleDatas>.Instance.ASSET_DOWN_URL+ClassSingleton<AssetBundleDatas>.Instance.PHOTO_ASSET_BUNDLE_DATA[0][0];
			version = int.Parse(ClassSingleton<AssetBundleDatas>.Instance.PHOTO_ASSET_BUNDLE_DATA[0][1]);
		}else if(sceneFlagNo == 1 || sceneFlagNo == 2){
			int girlNo = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
			// The special-date flag, set by the bikini popup's story button, overrides the saved
			// character number.
			if(Story_Date_Manager.specialDateFlag){
				girlNo = Story_Date_Manager.specialDateGirlNo;
			}

			url = ClassSingleton<AssetBundleDatas>.Instance.ASSET_DOWN_URL+ClassSingleton<AssetBundleDatas>.Instance.GIRL_ASSET_BUNDLE_DATA[girlNo][0];
			version = int.Parse(ClassSingleton<AssetBundleDatas>.Instance.GIRL_ASSET_BUNDLE_DATA[girlNo][1]);
		}

		//버전업 체크
		if(!Caching.IsVersionCached (url, version)){
			imgBg.SetActive(true);
			System.Collections.Hashtable hash = new System.Collections.Hashtable();
			hash.Add("url",url);
			hash.Add("version",version);

			string mgs = "스토리 진행을 위한 추가 리소스를 다운받습니다.(약 18mb)\n캐릭터당 최초 1회만 진행됩니다.";
			iGoSingleTone<Popup>.Instance.OpenPopUP("notice", mgs, new Popup.CALLBACK(assetDownLoad), hash, true);
		}else{
			assetVersionCheck (url, version, true);
		}
	}
	
	void Awake(){
	}

	void versionCheck(string url, int version){
	}
	
	/// <summary>
	/// caller is the hashtable built in Start, and version unboxes as int because it was stored as
	/// int; declining quits the application.
	/// </summary>
	void assetDownLoad(bool bOK, object caller){
		if(bOK){
			System.Collections.Hashtable hash = caller as System.Collections.Hashtable;
			string url = (string)hash["url"];
			int version = (int)hash["version"];
			
			assetVersionCheck(url, version, false);
		}else{
			Application.Quit();
		}
	}

	void assetVersionCheck(string url, int version, bool cached){
		// Sets the background before the download starts, so the downloading or cached look shows
		// during the wait.
		changeBg(cached);
		// AssetBundleManager 관리 클래스 초기화
		AssetBundleManager.initManager (progressBar);
		
		// 해당 Url 정보를 가진 앱에셋을 다운 ( Assetbundle manager 를 거쳐서 )
		// 필요한 컨텐츠는 AssetbundleManager로부터 얻어온다.
		StartCoroutine(DownloadAB (url, version));
	}
	
	void setTitleText(int stepNo){

		imgBg.GetComponent<UI2DSprite>().sprite2D = bagkgrounds[stepNo];

		// DownloadAB passes a random 0 to 2; each value pairs one background sprite with one
		// caption.
		switch(stepNo){
		case 0:
			title.text = "[000000]데이트 장소 검색중...[-]";
			break;
		case 1:
			title.text = "[000000]그녀 옷 고르는중...[-]";
			break;
		case 2:
			title.text = "[000000]그녀와의 데이트 준비중...[-]";
			break;
		}
	}
	
	IEnumerator DownloadAB(string url, int version) {
		
		// Next's upper bound is exclusive, so this yields 0, 1 or 2.
		int tempSu = Main.random.Next(0,3);
		setTitleText(tempSu);
		
		while (!Caching.ready)
			yield return null;
		
		// Yielding on the nested coroutine resumes only when the download finishes, so
		// getAssetBundle below reads the finished bundle.
		yield return StartCoroutine(AssetBundleManager.downloadAssetBundle(url, version));
		
		AssetBundle bundle = AssetBundleManager.getAssetBundle(url, version);
		MonoSingleton<Main>.Instance.mBundle = bundle;
		MonoSingleton<Main>.Instance.mBundleNames = bundle.GetAllAssetNames();
		
		StartCoroutine(LodingBar());
	}
	
	void changeBg(bool cached){
		if(cached){
			imgBg.SetActive(false);
			blackBg.SetActive(true);
			progressBarObj.SetActive(false);
			
			int randSu = Main.random.Next(0,3);
			blackBgObj[randSu].SetActive(true);
		}else{
			imgBg.SetActive(true);
			blackBg.SetActive(false);
			progressBarObj.SetActive(true);
		}
	}
	
	IEnumerator LodingBar()
	{
		title.text = "[000000]로딩중...[-]";
		// Each pass adds 0.6 × deltaTime, so the bar reaches 1 after about 1/0.6 ≈ 1.7 seconds of
		// frame time from 0.
		float fillSpeed = 0.6f;
		progressBar.value = 0.0f;
		while (true) {
			float bar = progressBar.value;
			bar += fillSpeed * Time.deltaTime;
			bar = (bar >= 1.0f) ? 1.0f : bar;
			
			// At 1 the scene changes right away, without setting the bar to the clamped value.
			if(bar >= 1.0f){
				goNextScene();
				yield break;
			}
			
			progressBar.value = bar;
			yield return new WaitForSeconds(0.01f);
		}
	}

	void goNextScene(){
		// Any sceneFlagNo other than 0 to 2 leaves cur_scene unchanged.
		switch(sceneFlagNo){
		case 0:
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_photo_album;
			break;
		case 1:
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_story;
			break;
		case 2:
			MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_talk;
			break;
		}
	}
}
