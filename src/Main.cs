/*
 * Runs for the whole app as a singleton. It switches scenes, keeps a ticking server clock, plays
 * audio loaded from an asset bundle and credits gold for purchases, offerwalls, video ads, time
 * events and posts. A scene change is requested by assigning cur_scene: Update sees it differ from
 * old_scene, and StartLoad loads the new scene additively and then unloads the old one. Reward
 * handlers are attached in OnEnable and detached in OnDisable, and each adds gold through Prefs
 * and refreshes whichever gold labels exist.
 */
using UnityEngine;
using System.Collections;
using SA.Common.Pattern;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

public class Main : MonoSingleton<Main>
{
	public enum SCENELIST
	{
		none,
		scene_intro,
		scene_permission,
		scene_load_asset,
		scene_intro_main,
		scene_home,
		scene_story,
		scene_talk,
		scene_look_change,
		scene_photo_album
	};
	/// <summary>
	/// old_scene starts at the enum default, none, so the first Update after Start sets scene_intro
	/// triggers the first load.
	/// </summary>
	public SCENELIST old_scene;
	public SCENELIST cur_scene;

	public static System.Random  random		= new System.Random();

	public Popup popup;
	public AssetBundle mBundle;
	public string[] mBundleNames;
	public GoldEvent_Event goldEventScript;

	/// <summary>
	/// Name of the music now playing. playBgm compares against it to avoid restarting the same
	/// track.
	/// </summary>
	public string mBgmName = string.Empty;
	/// <summary>
	/// Last effect started by playEffect, stopped before the next one so only one effect plays at a
	/// time.
	/// </summary>
	public string mEffectName = string.Empty;

	/// <summary>
	/// Filled from the server reply and then advanced by serverTimeClock in "yyyy-MM-dd HH:mm:ss"
	/// form. Event_VideoAdFinished parses it.
	/// </summary>
	public static string serverTime = string.Empty;
	/// <summary>
	/// Static guard so only one server time request is started. It persists across instances and is
	/// cleared on pause.
	/// </summary>
	public static bool serverTimeFlag = false;

	void OnEnable()
	{
		// Each subscription here has a matching removal in OnDisable, so a disabled instance
		// receives no rewards.
		Day7InappManager.PurchaseSucceedEvent += PurchaseSucceed;
		Day7OfferwallAds.Event_OfferwallSuccess += OfferwallSuccess;
		Day7VideoAdManager.Instance.Day7VideoAdFinished += Event_VideoAdFinished;
		TimeEventManager.Instance.OnHasEvent += TimeEventReward;
		if (TwitterManager.Instance != null) {
			TwitterManager.Instance.OnTwitterPostSuccess += OnTwitterPost;
		}
	}

	void OnDisable()
	{
		Day7InappManager.PurchaseSucceedEvent -= PurchaseSucceed;
		Day7OfferwallAds.Event_OfferwallSuccess -= OfferwallSuccess;
		Day7VideoAdManager.Instance.Day7VideoAdFinished -= Event_VideoAdFinished;
		TimeEventManager.Instance.OnHasEvent -= TimeEventReward;
		if (TwitterManager.Instance != null) {
			TwitterManager.Instance.OnTwitterPostSuccess -= OnTwitterPost;
		}
	}
	
	// Use this for initialization
	void Start () {
		Day7ADLib.Instance.Init(
			Day7ADLib.Brand._ALSAVIO,Day7ADLib.Orientation.Portrait,new Vector2(720,1280),Application.systemLanguage
		);
		Day7InappManager.Instance.Init();
		cur_scene = SCENELIST.scene_intro;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		QualitySettings.vSyncCount = 0;
		// vSyncCount is set to 0 first because Unity ignores targetFrameRate while vsync is on.
		Application.targetFrameRate=40;
		cur_scene = SCENELIST.scene_intro;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace)) {
    		// A back key press first closes the tracked popup if it is showing and returns,
    		// skipping the scene check for that frame. The quit path runs only when no popup is
    		// tracked and the current scene is scene_intro_main.
    		if (popup.checkGameobject != null) {
    			if (popup.checkGameobject.activeSelf) {
					Debug.LogWarning("PopUp BackPress");
					popup.ClosPopUP(false);
					popup.checkGameobject = null;
					return;
				}				
			} else {			
    			Debug.Log(cur_scene);
    			
    			if(Main.SCENELIST.scene_intro_main == cur_scene)
    			{
					Debug.Log("게임 종료");
					PlayerPrefs.DeleteKey(Prefs.TNK_OPEN_KEY);
		    		Day7ADLib.Instance.ShowADEnd();
		    	
    			}	
			}    		
    	}

		//# SceneLoad
		if(old_scene != cur_scene)
		{
			// old_scene is updated at once, so one change starts exactly one load even though the
			// load takes several frames.
			StartCoroutine(StartLoad(cur_scene, old_scene));
			old_scene = cur_scene;

		}		
	}

	void Awake (){
		// Because serverTimeFlag is static, a second Main instance does not start a second
		// request.
		if(!serverTimeFlag)
		{
			serverTimeFlag = true;
			StartCoroutine(WWWNetwork.Instance.getServerTime(bindServerTime));
		}

		DataPaser.Instance.createGirlData();
		DataPaser.Instance.createPhotoData();
		DataPaser.Instance.getDayData();
	}

	void OnApplicationPause(bool pause) {
		if (pause) {
			// Pausing stops the clock. serverTime keeps its last value until the request made on
			// resume is answered.
			serverTimeFlag = false;
			CancelInvoke("serverTimeClock");
		}else{
			if(!serverTimeFlag)
			{
				serverTimeFlag = true;
				StartCoroutine(WWWNetwork.Instance.getServerTime(bindServerTime));
			}
		}
	}

	public void GoPrivacy(){
		Application.OpenURL("http://admin.provision.example/provision/provision.php?lang="+Day7ADLib.Instance.GetLanguageCode(Application.systemLanguage));
	}

	private void TimeEventReward(DataServerEvent eventData)
	{
		DataServerEvent.Reward[] rewards = eventData.compList;
		for (int i = 0; i < rewards.Length; i++)
		{
			// Only compIdx 1 is handled, as gold. Rewards with any other index are ignored.
			switch(rewards[i].compIdx)
			{
				case 1:
					Prefs.setPrefsGold(rewards[i].compCnt);
					string tempStr = string.Format("{0} 보상으로\n{1}골드를 받았습니다.", eventData.evtName, rewards[i].compCnt);
					AndroidToast.ShowToastNotification(tempStr);
					break;
			}
		}
	}
	private void initAdComplete(bool flag){
	}
	private void EventSucceed_FaceBook(string response){
		Debug.LogError("[B21Plugin] 페이스북 보상");
		Prefs.setPrefsGold(1000);
		Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + 0, true);
		goldEventScript.checkBtn();
	}

	private void PurchaseSucceed(Day7InappManager.Product product){
		int giveGold = 0;

		// With product_give_cash 1000 and product_bonus 200, the player gets 1200. A zero or
		// negative bonus adds nothing.
		if (product.product_bonus > 0) {
			giveGold = product.product_give_cash + product.product_bonus;
		} else {
			giveGold = product.product_give_cash;
		}

		Prefs.setPrefsGold(giveGold);
		if (HomeScript.Instance != null) {
			HomeScript.Instance.titleView.viewGoldUI();
		}
		
		// Buying the product at index 2 of ProductList also turns ads off.
		if(Day7InappManager.Instance.ProductList[2].product_id.Equals(product.product_id))
		{
			Day7ADLib.Instance.SetAdFree();

		}
	}

	private void OnTwitterPost(bool isSuccess){
		Debug.Log("OnTwitterPost : "+isSuccess);
		if(isSuccess){
			Debug.LogError("[B21Plugin] 트위터 보상");
			Prefs.setPrefsGold(1000);
			// Sets claim index 3, the item that GoldEvent_Event.checkBtn shows as locked.
			Prefs.setPrefsBoolean(Prefs.GOLD_EVENT + 3, true);
			goldEventScript.checkBtn();
		}
	}

	void OfferwallSuccess(int point){
		Prefs.setPrefsGold(point);

		string tempStr = string.Format("{0} 골드를 받았습니다.", point);
		AndroidToast.ShowToastNotification(tempStr);

		if (HomeScript.Instance != null) {
			HomeScript.Instance.titleView.viewGoldUI();
		}
	}

	void Event_VideoAdFinished()
	{
		Debug.Log("[B21Plugin] 유니티 애드 동영상광고 보고 나옴");
		Prefs.setPrefsGold(500);
		

		string tempStr = "500골드를 받았습니다.";
		AndroidToast.ShowToastNotification(tempStr);

		if (HomeScript.Instance != null) {
			HomeScript.Instance.titleView.viewGoldUI();
		}


		// The count is kept across sessions and is not reset here. From the tenth view on,
		// UNITY_AD_TIME is set to midnight of the next server day: a serverTime of 23:10:05
		// becomes 00:00:00 of the following date, because only the yyyy-MM-dd part is parsed back.
		int unityAdCount = Prefs.getPrefsInt(Prefs.UNITY_AD_COUNT);
		unityAdCount++;
		Prefs.setPrefsInt(Prefs.UNITY_AD_COUNT, unityAdCount);
		
		if (unityAdCount >= 10) {
			System.DateTime tempDateTime = System.DateTime.Parse(serverTime);
			
			tempDateTime = tempDateTime.AddDays(1);
			
			System.DateTime transDateTime = System.DateTime.Parse(tempDateTime.ToString("yyyy-MM-dd"));		                			
			
			Prefs.setPrefsString(Prefs.UNITY_AD_TIME, transDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
		}

		if (HomeScript.Instance != null) {
			HomeScript.Instance.titleView.viewGoldUI();
		}

		// Each open scene keeps its own gold label, so every script found in the loaded scenes is
		// refreshed.
		if (FindObjectOfType<TransferScript>()) {
			FindObjectOfType<TransferScript>().titleView.viewGoldUI();
		}

		if (FindObjectOfType<Talk_Event>()) {
			FindObjectOfType<Talk_Event>().viewGoldUI();
		}

		if (FindObjectOfType<game_play_script>()) {
			FindObjectOfType<game_play_script>().viewGoldUI();
		}

		if (FindObjectOfType<dateStageScript>()) {
			FindObjectOfType<dateStageScript>().viewGoldUI();
		}

		if (FindObjectOfType<LookChange_Event>()) {
			FindObjectOfType<LookChange_Event>().viewGoldUI();
		}
	}

	public void gameEnd(bool bOK, object caller)
	{
		if(bOK){
			Application.Quit();
		}
	}
	
	/// <summary>
	/// The parameters shadow the fields and keep the values from the moment the load started. Scene
	/// names must equal the enum names. The old scene is found through an object tagged SCENE whose
	/// name equals the old scene's enum name, so on the first load, with old_scene none, nothing is
	/// unloaded.
	/// </summary>
	IEnumerator StartLoad(SCENELIST cur_scene, SCENELIST old_scene){
		AsyncOperation async = SceneManager.LoadSceneAsync(cur_scene.ToString(), LoadSceneMode.Additive);
		
		yield return async;	// Wait until it is loaded
		
		if(async.isDone)
		{
			
			//로딩이 끝나면 이전 Scene을 Unloading
			GameObject[] m_oldScene = GameObject.FindGameObjectsWithTag("SCENE");
			foreach (GameObject oScene in m_oldScene)
			{
				if(oScene.name.Equals(old_scene.ToString()))
				{
					SceneManager.UnloadScene(oScene.name);
				}	  
			}
			GC.Collect();		
		}
	}

	public void bindServerTime(string packet){
 		JSONObject json = new JSONObject(packet);
        
        if(json == null){
			Debug.LogError("Failed Result:" + packet);
			return;
		}

        // Item[0] is read before the message code is checked.
        JSONObject jsonItem = json["Item"][0];
        
        WWWNetwork.Instance.MsgCode 			= int.Parse(WWWNetwork.Instance.GetJsonField(json,"msgcode"));
		WWWNetwork.Instance.Msg 				= WWWNetwork.Instance.GetJsonField(json,"msg");

        // successed is the only success code; any other code leaves serverTime and the clock
        // unchanged.
        if(WWWNetwork.Instance.MsgCode != (int)WWWNetwork.MSGCODE.successed){
			return;
		}

		// The clock restart below depends on this value being set first, because serverTimeClock
		// parses it on its first tick at time 0.
		serverTime = jsonItem["servertime"].str;

		// Ticks once a second and adds one second to serverTime by parsing and reformatting, so
		// the string keeps the same format. A clock from an earlier reply stops first, so two
		// replies never tick twice a second.
		CancelInvoke("serverTimeClock");
		InvokeRepeating("serverTimeClock", 0f, 1.0f);

 	}

 	public void serverTimeClock(){
		// Parsing and reformatting keeps the same string form: 12:59:59 becomes 13:00:00.
		System.DateTime tempDateTime = System.DateTime.Parse(serverTime).AddSeconds(1);

		serverTime = tempDateTime.ToString("yyyy-MM-dd HH:mm:ss");
	}

	/**
     * @function: playBgm
     * Bgm 을 실행시킵니다.
     * 
     * @param bgmName
     * 	Bgm 의 이름입니다. 
     */
	public void playBgm(string bgmName) {
		// Asking again for the track already playing does nothing, so it does not restart from the
		// beginning.
		if (!mBgmName.Equals(bgmName)) {
			mBgmName = bgmName;
			AudioController.StopMusic();
			setAudioClip("Bgm", bgmName);
			AudioController.PlayMusic(bgmName);
		}
	}

	/**
	 * @function: playEffect
	 * Effect 음악을 실행 시킵니다.
	 * 
	 * @param effectName
	 * 	Effect 음악 이름입니다. 
	 */
	public void playEffect(string effectName, bool dateFlag = false, float startTime = 0, float endTime = 0) {
		if (!string.Empty.Equals(mEffectName)) {
			AudioController.Stop(mEffectName);
		}
		mEffectName = effectName;
		setAudioClip("Effect", effectName);
		if (dateFlag) {
			// These start and stop times are written to the registered audio item itself, so they
			// stay in effect for later plays of the same effect.
			AudioController.GetAudioItem(effectName).subItems[0].ClipStartTime = startTime;
			AudioController.GetAudioItem(effectName).subItems[0].ClipStopTime = endTime;
		}
		AudioController.Play (effectName);
	}

	/**
     * @function: setAudioClip
     * 사운드 클립을 설정합니다.
     * 
     * @param categoryName
     * 	카테고리 이름입니다.
     * 
     * @param audioClipName
     * 	오디오 클립 이름입니다.
     */
	public void setAudioClip(string categoryName, string audioClipName) {
		// Clips are only registered when a bundle is loaded. Each clip name is added to a category
		// once, and later calls find it through findSoundName.
		if (mBundle != null) {
			AudioClip audioClip = getAudioClip(audioClipName);
			AudioCategory category = AudioController.GetCategory(categoryName);
			if (category.AudioItems == null) {
				addAudioClip(audioClip, category);
			} else if (!findSoundName(category, audioClipName)) {
				addAudioClip(audioClip, category);
			}
		}
	}

	/**
	 * @function: findSoundName
	 * AudioCategory 에 오디오 클립 이름이 있는지 확인합니다.
	 * 
	 * @param category
	 * 	오디오 카테고리 입니다.
	 * 
	 * @param audioClipName
	 * 	오디오 클립 이름입니다.
	 */
	private bool findSoundName(AudioCategory category, string audioClipName) {
		for (int i = 0; i < category.AudioItems.Length; i++) {
			// Matches on the item name, which addAudioClip sets from the clip asset's name. A
			// requested name that differs from the asset's own name is therefore never found.
			if (category.AudioItems[i].Name.Equals(audioClipName)) {
				return true;
			}
		}

		return false;
	}

	/**
	 * @function: addAudioClip
	 * 사운드 클립을 카테고리에 추가합니다.
	 * 
	 * @param audioClip
	 * 	오디오 사운드 클립입니다.
	 * 
	 * @param category
	 * 	오디오 카테고리 입니다.
	 */
	private void addAudioClip(AudioClip audioClip, AudioCategory category) {
		AudioItem audioItem = new AudioItem();
		audioItem.Name = audioClip.name;
		// Music items loop their single sub-item. Clips whose names contain "_date" get a 0.01
		// second fade-out.
		if ("Bgm".Equals(category.Name)) {
			audioItem.Loop = AudioItem.LoopMode.LoopSubitem;
		}
		
		audioItem.subItems = new AudioSubItem[1];
		
		AudioSubItem audioSubItem = new AudioSubItem();
		
		audioSubItem.Clip = audioClip;
		if (audioClip.name.Contains("_date")) {
			audioSubItem.FadeOut = 0.01f;
		}
		audioItem.subItems[0] = audioSubItem;
		
		AudioController.AddToCategory(category, audioItem);
	}

	/**
	 * @function: endPlayEffect
	 * 이펙트 음악 종료시키기.
	 */
	public void endPlayEffect() {
		AudioController.StopAll();
	}


	public void goldFailOpenOfferwall(bool bOK, object caller){
		string temp = "무료충전소로 이동합니다.";
		// The notice popup calls GoOpenOfferwall when closed, and the offerwall opens only if the
		// player confirmed.
		iGoSingleTone<Popup>.Instance.OpenPopUP("notice", 
			temp,
			new Popup.CALLBACK(this.GoOpenOfferwall), null, true);
	}

	private void GoOpenOfferwall(bool bOK, object caller){
		if(bOK){
			Day7OfferwallAds.Instance.ShowOfferwall1();
		}
	}
	/**
	 * @function: checkEndStoryAdbrix
	 * 클리어시 adbrix 로그 문자열을 만듭니다
	 * 
	 * @param girlNo
	 * 	소녀의 번호입니다
	 * 	dayNo
	 *  날짜
	 */
	public void checkEndStoryAdbrix(int girlNo, int dayNo, bool endingFalg){
		string adbrixStr = string.Empty;
		bool returnFlag = false;

		if(endingFalg){
			returnFlag = true;
			adbrixStr = Strings.sbBuilder().AppendFormat("{0}번 캐릭터 엔딩클리어", girlNo).ToString();
		}else{
			int weekCheck = 0;
			// Only days 7, 14, 21 and 28 set a week (1 to 4): day 14 gives "2주차". Other days keep
			// weekCheck 0 and returnFlag false.
			switch(dayNo){
				case 7:
					returnFlag = true;
					weekCheck = 1;
					break;
				case 14:
					returnFlag = true;
					weekCheck = 2;
					break;
				case 21:
					returnFlag = true;
					weekCheck = 3;
					break;
				case 28:
					returnFlag = true;
					weekCheck = 4;
					break;
			}
			adbrixStr = Strings.sbBuilder().AppendFormat("{0}번 캐릭터 {1}주차 완료", girlNo, weekCheck).ToString();
		}

	}

	private string findAssetBundleName(string objName, string findKey){
		// Returns the first bundle name containing both parts as substrings, so the order of
		// mBundleNames decides between overlapping matches. Returns null when none match.
		for ( int i=0; i<mBundleNames.Length; i++ ) {
			if(mBundleNames[i].Contains(findKey) && mBundleNames[i].Contains(objName)){
				return mBundleNames[i];
			}
		}
		return null;
	}

	public Sprite getBackgroundSprite(string spriteName){
		Sprite tempObj = null;
		// The getters look up the name twice, once to test it and once to load it. They return
		// null when no bundle name matches.
		if(findAssetBundleName(spriteName, "bg_") != null){
			tempObj = mBundle.LoadAsset(findAssetBundleName(spriteName, "bg_"), typeof(Sprite)) as Sprite;
		}
		return tempObj;
	}	

	public Sprite getPhotoSprite(string spriteName){

		Sprite tempObj = null;
		if(findAssetBundleName(spriteName, "illust_") != null){
			tempObj = mBundle.LoadAsset(findAssetBundleName(spriteName, "illust_"), typeof(Sprite)) as Sprite;
		}
		return tempObj;
	}	

	public AudioClip getAudioClip(string audioName){
		AudioClip tempObj = null;
		if(findAssetBundleName(audioName, "mp3") != null){
			tempObj = mBundle.LoadAsset(findAssetBundleName(audioName, "mp3"), typeof(AudioClip)) as AudioClip;
		}
		return tempObj;
	}
}
