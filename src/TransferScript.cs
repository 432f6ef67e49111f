/*
 * Runs the screen where the player unlocks or picks one of five characters. On enable it refreshes
 * the gold display, hides the ad icon and builds the button lists, marking each button unlocked if
 * its Prefs flag is set. A click resets saved data for the chosen index and returns the home scene
 * to panel 0. The purchase path charges gold, sets the unlock flag and refreshes that button.
 */
using UnityEngine;

public class TransferScript : MonoBehaviour {

    public UI2DSprite sp_transfer_bg;
    public GameObject sp_transfer_box;

    // 스크린 정보
    public TitleView titleView; // 타이틀
    public HomeSceneManager homeSceneManager;

    

    #region 트렌스퍼 메인 버튼 
    System.Collections.Generic.List<UIButton> arBtn_transfer;
    System.Collections.Generic.List<UISprite> arSp_name;
    System.Collections.Generic.List<UISprite> arSp_gold_Box;
    int mClick_number;
    #endregion

    void OnEnable()
    {
        titleView.viewGoldUI();
        Day7ADLib.Instance.HideADMainIcon();

        buttonSetting();
    }

    //========================================================================
    #region 버튼 초기화 & 인터페이스 셋팅
    //========================================================================
    /************** Function Info **************
	트렌스퍼 버튼 리스트를 초기화 한다.
	**********************************************/
    public void buttonSetting()
    {
        MonoSingleton<Main>.Instance.playBgm("bgm_open");

        arBtn_transfer = new System.Collections.Generic.List<UIButton>();
        arSp_name = new System.Collections.Generic.List<UISprite>();
        arSp_gold_Box = new System.Collections.Generic.List<UISprite>();

        // Buttons must be named btn_transfer_1 to btn_transfer_5 under the box, and TRANSFER_OPEN
        // must hold at least five prices; list index i matches button number i+1.
        for (int i = 0; i < 5; i++)
        {

			UIButton uiBtn = sp_transfer_box.transform.Find("btn_transfer_" +(i+1)).GetComponent<UIButton>();
            arBtn_transfer.Add(uiBtn);

            UISprite uiSp_Name = uiBtn.transform.Find("sp_name").GetComponent<UISprite>();
            arSp_name.Add(uiSp_Name);

            UISprite uiSp_gold = uiBtn.transform.Find("sp_gold").GetComponent<UISprite>();
            UILabel uiLabel_gold = uiSp_gold.transform.Find("Label_gold").GetComponent<UILabel>();
            uiLabel_gold.text = Strings.TRANSFER_OPEN[i].ToString();

            arSp_gold_Box.Add(uiSp_gold);

            transferOpen_check(i);
        }

    }
    #endregion


    #region 버튼 함수처리
    //========================================================================
    /************** Function Info **************
	트렌스퍼 버튼 클릭
	**********************************************/
    public void onClicked_button(GameObject _button)
    {
        // Only the last character of the name is read: btn_transfer_3 gives 3, minus one, which is
        // index 2. So this scheme covers single-digit button numbers only.
        mClick_number = (int.Parse(_button.name.Substring(_button.name.Length-1, 1)))-1;
		PlayerPrefs.DeleteKey(Prefs.PLAY_TRANSFER);
		Prefs.dataReset(mClick_number);

		HomeSceneManager.sceneType = 0;
        homeSceneManager.panelChange(0);
        
    }

    void goTransfer(bool bOK, object caller)
    {
        if (bOK)
        {
            transferPurchase();
			Prefs.dataReset(mClick_number);
        }
    }

    /************** Function Info **************
	트렌스퍼 버튼 구매 & 체크
	**********************************************/
    public void transferPurchase()
    {
        int prefsGold = Prefs.getPrefsGold();

        // If gold is short of the price, a notice opens whose close runs Main's offerwall
        // callback, and nothing is charged or unlocked.
        if (prefsGold < Strings.TRANSFER_OPEN[mClick_number])
        {
            string msg = "골드가 부족합니다.";
            Popup.Instance.OpenPopUP("notice", msg, Main.Instance.goldFailOpenOfferwall, null);

            return;
        }

        Prefs.setPrefsGold(-Strings.TRANSFER_OPEN[mClick_number]);

        titleView.viewGoldUI();

        // The unlock key is the TRANSFER_OPEN prefix with the index appended, so index 2 appends
        // 2; transferOpen_check reads the same key to hide the price and swap the name sprite.
        Prefs.setPrefsBoolean(Prefs.TRANSFER_OPEN + mClick_number, true);

        string text = "새로운 캐릭터가 열렸습니다.\n메인화면에서 '이어하기'를 누르면\n새로운 학교에서의 스토리가 바로 펼쳐집니다!";
        Popup.Instance.OpenPopUP("notice", text, null, null);

        transferOpen_check(mClick_number);
    }

    /************** Function Info **************
	트렌스퍼 잠겨 있는지 체크 & 셋팅
	**********************************************/
    public void transferOpen_check(int number)
    {

        if(Prefs.getPrefsBoolean(Prefs.TRANSFER_OPEN + number))
        {
            arSp_gold_Box[number].gameObject.SetActive(false);
            arSp_name[number].spriteName = ImgDatas.TRANSFER_ICON[number];
        }
    }

    #endregion

}
