using UnityEngine;

/// <summary>
/// Static helpers over PlayerPrefs plus the key names; every key shared by saving and loading code
/// must stay spelled exactly as stored, or existing saves stop being found.
/// </summary>
public class Prefs : MonoBehaviour {

	
	//PlayerPrefs key
	public static string PREFS_GOLD = "prefs_gold";
	
	// 플레이 day(7일의 코스, 7일의 난이도) 에 대한 정보
	public static string PLAY_DAY = "play_day";
	
	//게임이 시작했는지 확인
	public static string PLAY_START = "play_start";
	
	//플레이하는 캐릭터가 어떤 캐릭터인지 번호
	public static string PLAY_CHARACTER_NUMBER = "play_character_number";
	
	//데이트코스중 몇번째 코스인지(등장 순서가 다름)
	public static string PLAY_STEP = "play_step";
	//현재 날짜가 변경이 가능한지(구매할경우)
	public static string PLAY_TRANSFER = "play_transfer";
	
	//[1][0] 튜토리얼 홈에서 스토리로 갔을때
	public static string TUTORIAL_HOME = "tutorial_home";
	
	//[1][1] 튜토리얼 스토리에서 데이트로 갔을때
	public static string TUTORIAL_STORY = "tutorial_story";
	
	//[소지여부][착용부위][고유번호] : {1,0,0}
	public static string MEN_ITEM = "men_item";	
	public static string MEN_ITEM_ON = "men_item_on";
	
	//데이트 시 옷에 따라 변경되는 매력수치
	public static string LOOK_CHARM_SCORE = "look_charm_scorm";
	
	//얼짱차트 or 데이트 선택지 선택 시 변경되는 매력 수치 
	public static string CHARM_SCORE = "charm_scorm";
	
	//최초 지급 매력 CHARM_SCORE, 아이템 착용에 따라 증가하여,LOOK_CHARM_SCORE,데이트선택지에 영향
	public static string INIT_CHARM_SCORE = "init_charm_scorm";
	
	//플레이 완료 된 데이트 칩 ONEC_PLAY + 캐릭터넘버
	public static string ONEC_PLAY = "once_play";
	
	//추가로 등장된 선택지 아이템(팝업) 오프해주는 변수
	public static string CHANGE_CLICK_OFF = "change_click_off";
	
	//각 견적서의 비용으로 열수있도록 구매했는지
	public static string TRANSFER_OPEN = "transfer_open";
	
	//편의를 위해 요일 날짜기반으로 변경, 놀이기구 구매했을때
	public static string DATE_OPEN = "date_open";
	
	//데이트를 완료 했을때 체크된다(스토리)
	public static string DATE_CLEAR = "date_clear";
	
	//각 캐릭터별 완료한 데이트 코스
	public static string DATE_STEP = "date_step";	
	
	//여름방학 완료 했을때 선택한 장소에 따른 이벤트
	public static string TRIP_EVENT = "trip_event";
	
	//데이트 끝날때 다른캐릭터 팝업 봤는지 확인하는 변수
	public static string NORMAL_ENDING_POPUP = "normal_ending_popup";
	
	//데이트 끝날때 다른캐릭터 팝업 봤는지 확인하는 변수
	public static string HAPPY_ENDING_POPUP = "happy_ending_popup";
	
	//엔딩 완료 체크용(값이 0일경우 진행전, 1일경우:노멀, 2일경우:해피)
	public static string ENDING = "ending";
	
	//사운드 설정 상태 확인
	public static string SOUND_ON_OFF = "soundOnOff";
	
	//프롤로그 체크
	public static string PROLOGUE = "prologue";
	
	//튜토리얼 후 골드증정
	public static string GOLD_EVENT = "gold_event";

	public static string TRANSFER_WEEK_KEY = "transfer_week_key";
	public static string NEXT_WEEK_GIRL_NO = "next_week_girl_no";
	
	public static string REVIEW_KEY = "review_key";
	
	public static string BGM_VOLUME_KEY = "bgm_volume_key";
	public static string EFFECT_VOLUME_KEY = "effect_volume_key";
	
	public static string FIRST_START_KEY = "first_start_key";
	
	public static string ATTEND_KEY = "attend_key";
	
	public static string TALK_CHOICE_1_KEY = "talk_choice_1_key";
	public static string TALK_CHOICE_2_KEY = "talk_choice_2_key";
	
	public static string TNK_OPEN_KEY = "tnk_open_key";
	
	public static string GIRL_BIKINI = "girl_bikini";
	public static string GIRL_BIKINI_ON = "girl_bikini_on";
	
	public static string UNITY_AD_COUNT = "unity_ad_count";
	public static string UNITY_AD_TIME = "unity_ad_time";
	
	public static string KAKAO_YELLOW_KEY = "kakao_yellow_key";
	
	public static string COUPON_USER = "coupon_user";
	
	
	
	
	//Data Reset
	public static void dataReset(int girlNo){
		// Charm scores are cleared first so the look score is rebuilt from zero below, not stacked
		// on an old value.
		PlayerPrefs.DeleteKey(CHARM_SCORE);
		PlayerPrefs.DeleteKey(INIT_CHARM_SCORE);
		PlayerPrefs.DeleteKey(LOOK_CHARM_SCORE);
		
		// Slot 0 of the worn-item key holds an item number, compared here against the girl number;
		// SettingData sets it to -1 when nothing is worn.
		int itemNo = getPrefsInt(MEN_ITEM_ON+"_0");
		if(itemNo == girlNo && getPrefsBoolean(PROLOGUE)){
			setPrefsInt(LOOK_CHARM_SCORE,30);
		}
		
		int t = 0;
		// Each owned item in row 1 from index 1 up adds 10, and index 0 adds nothing; owning all
		// five gives t = 40.
		for(int i = 0; i < 5; i++){
			string opentemp = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}",MEN_ITEM,1,i).ToString();
			if(getPrefsBoolean(opentemp)){
				if(i > 0){
					t+=10;	
				}
			}
		}
		
		int atemp = getPrefsInt(LOOK_CHARM_SCORE);
		setPrefsInt(LOOK_CHARM_SCORE,atemp+t);
		
		// Per-character keys are suffixed 0..4, matching the five characters in the fixed tables.
		for(int i = 0; i < 5; i++){
			PlayerPrefs.DeleteKey(DATE_CLEAR+i);
			PlayerPrefs.DeleteKey(DATE_STEP+i);
			PlayerPrefs.DeleteKey(ONEC_PLAY+i);
			setPrefsBoolean(TRANSFER_OPEN+i,true);
		}
		
		int next = 0;
		
		// Next week's girl cycles 0..4, so 4 wraps back to 0.
		if(girlNo == 4){
			next = 0;	
		}else{
			next = girlNo+1;	
		}
		
		setPrefsInt(Prefs.NEXT_WEEK_GIRL_NO,next);
		setPrefsInt(PLAY_CHARACTER_NUMBER,girlNo);
		setPrefsInt(PLAY_DAY,1);
		setPrefsInt(PLAY_STEP,1);
	}
	
	
	/***
	  *	골드
	  */
	
	public static void setPrefsGold(int gold)
	{	
		int _gold = PlayerPrefs.GetInt(PREFS_GOLD) + gold;

		PlayerPrefs.SetInt(PREFS_GOLD, _gold);
	}
	
	public static void setPrefsInt(string name, int num)
	{
		PlayerPrefs.SetInt(name, num);
	}
	
	public static void setPrefsString(string name, string data)
	{
		PlayerPrefs.SetString(name, data);
	}
	
	/// <summary>
	/// Booleans are stored as int 1/0 because PlayerPrefs has no bool type.
	/// </summary>
	public static void setPrefsBoolean(string name, bool data)
	{
		int result;
		if(data)
		{
			result = 1;
		}else{
			result = 0;
		}
		
		PlayerPrefs.SetInt(name, result);
	}
	
	public static void setPrefsFloat(string name, float num)
	{
		PlayerPrefs.SetFloat(name, num);
	}
	
	
	
	public static int getPrefsGold()
	{
		return PlayerPrefs.GetInt(PREFS_GOLD);
	}
	
	/// <summary>
	/// A missing key reads back as 0, so unset counters and flags behave as zero or false.
	/// </summary>
	public static int getPrefsInt(string name)
	{
		return PlayerPrefs.GetInt(name);
	}
	
	public static string getPrefsString(string name)
	{
		return PlayerPrefs.GetString(name);
	}
	
	/// <summary>
	/// Any nonzero stored value counts as true, not only 1.
	/// </summary>
	public static bool getPrefsBoolean(string name)
	{
		bool result = false;
		if(PlayerPrefs.GetInt(name) == 0)
		{
			result = false;
		}else{
			result = true;
		}
		return result;
	}
	
	public static float getPrefsFloat(string name)
	{
		return PlayerPrefs.GetFloat(name);
	}
}
