/*
 * Drives the main menu screen. On load it reads the play day and loads photo data. It then shows
 * ads when the ad library is ready, starts the main music and runs startup checks for the daily
 * attendance reward, timed events and any pending ending message. Button presses arrive through
 * OnClick by object name. Each one either opens a popup from the shared Popup stack or sets static
 * flags on HomeSceneManager, Story_Date_Manager or Load_Asset before switching Main's current
 * scene. Popup answers come back through the small callback methods, which receive the OK flag and
 * whatever caller object was passed when the popup was opened.
 */
using UnityEngine;
using System;
using SA.Common.Pattern;
using UnityEngine.SceneManagement;

public class MainScript : EventManager
{

    int mDayNo;

    // Use this for initialization
    void Awake()
    {

		mDayNo = Prefs.getPrefsInt(Prefs.PLAY_DAY);
		DataPaser.Instance.getPhotoData(); // 미니게임 데이터 로딩
    }
    // Use this for initialization
    void Start()
    {

        // Ads are shown only after the ad library reports a successful init; otherwise the menu
        // runs without them.
        if(Day7ADLib.Instance.isInitSuccess)
        {
            Day7ADLib.Instance.ShowADFront(Day7ADLib.AniType.scale);
            Day7ADLib.Instance.ShowADMainIcon();
        }
			
		Main.Instance.playBgm("bgm_main");			
		SoundOption.setVolume();						
								
		mainLogic();				
		
    }

    private void mainLogic()
    {

		// The attendance popup is pushed before any ending notice, so the ending notice sits on
		// top of the popup stack and is closed first.
		checkAttend();
		SA.Common.Pattern.Singleton<TimeEventManager>.Instance.CheckEvent();
		// The flag key is deleted before the notice is shown, so the message appears once. If both
		// flags are set the happy ending wins, and the normal flag stays set for a later visit.
		if(Prefs.getPrefsBoolean(Prefs.HAPPY_ENDING_POPUP))
		{
			PlayerPrefs.DeleteKey(Prefs.HAPPY_ENDING_POPUP);
			string text = "<해피엔딩>을 클리어하였습니다.\n[새로하기]버튼을 눌러 새롭게 공략할 캐릭터를 선택해 보세요!";
			Popup.Instance.OpenPopUP("notice", text, null, null);

			return;
		}else if(Prefs.getPrefsBoolean(Prefs.NORMAL_ENDING_POPUP))
		{
			PlayerPrefs.DeleteKey(Prefs.NORMAL_ENDING_POPUP);
			string text = "<노멀엔딩>을 클리어하였습니다.\n그녀가 좋아하는 교복과 헤어를 구매해서 더욱 행복한 <해피엔딩>에 도전해보세요!";
			Popup.Instance.OpenPopUP("notice", text, null, null);

			return;
		}						
    }

	private void checkAttend()
	{
		string date = Prefs.getPrefsString(Prefs.ATTEND_KEY);

		// An empty stored value means the reward was never taken, so the popup opens at once.
		if(string.Empty.Equals(date))
		{
			Popup.Instance.OpenPopUP("attend", null, attendReward, null);
		}else
		{
			DateTime serverDay = DateTime.Parse(Main.serverTime);
			DateTime originDay = DateTime.Parse(date);
				
			// This is negative when the stored next-reward moment is earlier than server time. For
			// example, a reward taken at 15:30 stores the following midnight, and the popup
			// reopens once the server clock passes it.
			double time = (originDay - serverDay).TotalSeconds;

			if(time < 0)
			{				
				Popup.Instance.OpenPopUP("attend", null, attendReward, null);
			}			
		}
	}

	private void attendReward(bool bOK, object caller)
	{
		Prefs.setPrefsGold(1000);

		DateTime Today = DateTime.Parse(Main.serverTime);

		DateTime Tomorrow = Today.AddDays(1);

		// Formatting to date only and parsing back drops the time of day: 15:30 plus one day
		// becomes midnight of that next day, which is then saved with a 00:00:00 time.
		DateTime TomorrowDay = DateTime.Parse(Tomorrow.ToString("yyyy-MM-dd"));

		Prefs.setPrefsString(Prefs.ATTEND_KEY, TomorrowDay.ToString("yyyy-MM-dd HH:mm:ss"));
	}

	private void saveVolumeData(bool bOK, object caller)
	{
		SoundOption.Instance.saveVolumeData();
	}
			
	override public void OnClick(GameObject gui)
	{

		if(gui.name.Equals("btn_sound"))
		{
			Popup.Instance.OpenPopUP("sound", null, saveVolumeData, null);
		}else if (gui.name.Equals("btn_gold_free"))
		{																											
            Popup.Instance.OpenPopUP("goldEvent", null, null, null);
        }
        else if(gui.name.Equals("btn_album"))
        {
			Load_Asset.sceneFlagNo = 0;
            Main.Instance.cur_scene = Main.SCENELIST.scene_load_asset;
		}else if (gui.name.Equals("btn_recall"))
		{												
			// Without a finished prologue there is no save, so a two-button confirm runs newStart
			// with the boxed value 2 as caller.
			if(!Prefs.getPrefsBoolean(Prefs.PROLOGUE))
			{				
				string text = "저장되어있는 데이터가 없습니다.\n 처음 부터 시작합니다.\n시작하시겠습니까?";
                Popup.Instance.OpenPopUP("notice", text, newStart, 2, true);

                return;
			}

            int playGirl = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);

            // A negative character number is treated as a cleared ending, and the player is sent
            // to pick a new character through goTransfer.
            if (playGirl >= 0)
            {
                sceneTypeCheck(2);
            }
            else
            {
                string text = "이미 엔딩을 클리어하였습니다.\n새롭게 공략할 캐릭터를 선택해 주세요!";
                	Popup.Instance.OpenPopUP("notice", text, goTransfer, null, true);

                return;
            }
			
        }
		else if (gui.name.Equals("btn_start"))
		{
			// After an ending, start goes straight to the home scene in mode 1 instead of the
			// story.
			if(Prefs.getPrefsBoolean(Prefs.ENDING))
			{
				HomeSceneManager.sceneType = 1;
                Main.Instance.cur_scene = Main.SCENELIST.scene_home;

				return;
			}

			if(!Prefs.getPrefsBoolean(Prefs.PROLOGUE))
			{
				prologueData();
			}else
			{
				string text = "스토리의 처음으로 돌아갑니다.\n새로 시작하시겠습니까?";

				Popup.Instance.OpenPopUP("notice", text, reStart, null, true);
			}			
		}else if (gui.name.Equals("btn_trasfer"))
		{
			if(!Prefs.getPrefsBoolean(Prefs.PROLOGUE))
			{
				string text = "튜토리얼을 진행하지 않았습니다.\n처음부터 진행해주세요!";
                Popup.Instance.OpenPopUP("notice", text, null, null);


				return;
			}

			HomeSceneManager.sceneType = 1;
            Main.Instance.cur_scene = Main.SCENELIST.scene_home;
		}else if (gui.name.Equals("btn_kakaoYellow"))
		{			
			Popup.Instance.OpenPopUP("kakaoYellow", null, null, null);
		}

    }

    void reStart(bool bOK, object caller)
	{
		if(bOK)
		{
            int playGirl = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);

            // Clears progress for the current character number before entering home in mode 0.
            Prefs.dataReset(playGirl);
			HomeSceneManager.sceneType = 0;
            Main.Instance.cur_scene = Main.SCENELIST.scene_home;
		}
	}

	void goTransfer(bool bOK, object caller)
	{
		if(bOK)
		{
			HomeSceneManager.sceneType = 1;
            Main.Instance.cur_scene = Main.SCENELIST.scene_home;
		}
	}

	void newStart(bool bOK, object caller)
	{
		if(bOK)
		{
			// The caller is the boxed int given to OpenPopUP, so it must stay an int or this cast
			// throws.
			int type = (int)caller;
			sceneTypeCheck(type);
		}
	}
    
    void sceneTypeCheck(int type)
    {
        Day7ADLib.Instance.HideADMainIcon();

        // The prologue check comes first; without a prologue every type goes to the story scene
        // instead of home.
        if (!Prefs.getPrefsBoolean(Prefs.PROLOGUE))
        {
            prologueData();

            return;
        }

        if (type == 1)
        {
            Prefs.dataReset(0);
        }
        else if (type == 2 )
        {
            if (!Prefs.getPrefsBoolean(Prefs.PROLOGUE))
            {
                Prefs.dataReset(0);
            }
        }

        HomeSceneManager.sceneType = 0;
        Main.Instance.cur_scene = Main.SCENELIST.scene_home;
    }

    void prologueData()
    {
		Story_Date_Manager.prologue = true;
		Story_Date_Manager.flag = 1;
        Day7ADLib.Instance.HideADMainIcon();
        Main.Instance.cur_scene = Main.SCENELIST.scene_story;
    }
}
