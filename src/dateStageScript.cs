/*
 * Runs the date-choice screen. It reads the selected character and day from saved prefs, labels
 * five date buttons from string tables, and marks each one as priced, opened, in progress, cleared
 * or special. A click on a button or on its lock overlay goes through onClicked_stage, which
 * blocks new dates while one is in progress, offers the outfit shop for a locked special date, or
 * opens a purchase popup. Buying or picking a date marks it in progress, adds 5 or 10 to the
 * shared heart score and plays a rising, fading heart. The tween's finish callback then calls
 * DateStart, which hides the picker and enables the play object.
 */
using System.Collections.Generic;
using UnityEngine;

public class dateStageScript : MonoBehaviour
{
    public GameObject object_bg;
    public Sprite background;
    public GameObject sp_date_box;

    /// <summary>
    /// heartView shows hearts[0] for the 5-point result and hearts[1] for the 10-point result;
    /// animationEnd continues only for objects named heart5 or heart10.
    /// </summary>
    public GameObject[] hearts;

    public GameObject sp_tip_box;
    public GameObject btn_shop;
    public GameObject btn_next;
    public GameObject btn_date_skip;
    public GameObject sp_character;
    public UILabel Label_mes;
    public UILabel titleTxt;
    private List<UISprite> arBtn_date;

    public UILabel goldTxt;

    public GameObject character_men;
    /// <summary>
    /// Price read by goDate and DatePurchase; buttonSetting sets it to Strings.DATE_OPEN when any
    /// date is still unopened, otherwise it stays 0.
    /// </summary>
    private int mData_open_gold = 0;

    /// <summary>
    /// Zero-based index (0 to 4) of the last clicked date, shared by the popup callbacks and
    /// heartView.
    /// </summary>
    private int mClick_number;
    private int mCharacterNumber;
    public GameObject playScript;
    /// <summary>
    /// specialDateFalg means the current girl's outfit was bought (buyLook 1); specialDateClearFlag
    /// means her special date index is recorded as cleared. Only buttonSetting sets either of them.
    /// </summary>
    private bool specialDateFalg = false, specialDateClearFlag = false;
    // 특별한 데이트

    public GameObject btn_bikini;
    private int dayNo;
    /// <summary>
    /// Set when the date point table lists the clicked date for this girl and day; it selects the
    /// 10-point heart over the 5-point one.
    /// </summary>
    private bool datePointFlag = false;

    /// <summary>
    /// Unity runs this after Awake, so mCharacterNumber and dayNo are already loaded when
    /// buttonSetting reads them.
    /// </summary>
    void Start()
    {
        MonoSingleton<Main>.Instance.playBgm("bgm_datechoice");
        object_bg.GetComponent<UI2DSprite>().sprite2D = background;
        sp_date_box.SetActive(true);
        sp_tip_box.SetActive(true);
        btn_shop.SetActive(true);
        btn_next.SetActive(false);
        btn_date_skip.SetActive(true);
        sp_character.SetActive(true);
        sp_character.transform.localPosition = new Vector3(-30, 100, 0);
        character_men.GetComponent<characterMenScript>().characterSetting(null, false);
        Label_mes.text = "그녀가 좋아할 만한 곳으로 데려가야겠다!\n" +
                             "아 참, 뭔가 선물을 해주면 더 관계가 깊어지려나? 흐흐..\n\n";
        buttonSetting();
    }

    void Awake()
    {
        // The data tables must be parsed before viewGoldTitleUI scans the day list and before
        // buttonSetting and the click handlers read the girl and date point lists.
        ClassSingleton<DataPaser>.Instance.getGirlData();
        ClassSingleton<DataPaser>.Instance.getDatePointData();

        mCharacterNumber = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);
        dayNo = Prefs.getPrefsInt(Prefs.PLAY_DAY);
        viewGoldTitleUI(dayNo);

    }

    public void viewGoldUI()
    {
        int gold = PlayerPrefs.GetInt(Prefs.PREFS_GOLD);
        goldTxt.text = gold.ToString();
    }

    public void viewGoldTitleUI(int dayNo)
    {
        viewGoldUI();

        // Takes the first entry whose day_no matches; with no match the title shows empty
        // parentheses, so dayNo 3 gives "Day 3()".
        string day = string.Empty;
        List<DayData> data = ClassSingleton<DataInfo>.Instance.getDayDataList();
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].day_no == dayNo)
            {
                day = data[i].day;
                break;
            }
        }
        titleTxt.text = "Day " + dayNo + "(" + day + ")";
    }

    public void buttonSetting()
    {
        List<GirlData> data = ClassSingleton<DataInfo>.Instance.getGirlDataList();
        for (int i = 0; i < data.Count; i++)
        {
            // Girl numbers are 1-based in the table while mCharacterNumber is 0-based, hence the
            // minus one.
            if (mCharacterNumber == (data[i].girlNo - 1))
            {
                if (data[i].buyLook == 1)
                {
                    specialDateFalg = true;
                    break;
                }
            }

        }

        arBtn_date = new List<UISprite>();
        for (int i = 0; i < 5; i++)
        {
            // Expects children named btn_date_1 to btn_date_5 under sp_date_box, each with
            // Label_title, sp_gold/Label_gold and lock children; a missing child makes Find return
            // null and this line throw.
            UISprite sprite = sp_date_box.transform.Find("btn_date_" + (i + 1)).GetComponent<UISprite>();
            // outter box
            arBtn_date.Add(sprite);

            UILabel label_season_name = sprite.transform.Find("Label_title").GetComponent<UILabel>();
            label_season_name.text = StringDatas.DATE_LIST_NAME[mCharacterNumber][i];

            UISprite sp_gold = sprite.transform.Find("sp_gold").GetComponent<UISprite>();
            UILabel label_gold = sp_gold.transform.Find("Label_gold").GetComponent<UILabel>();

            // date open

            string value = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.DATE_OPEN, mCharacterNumber, i).ToString();
            // The opened state is keyed per character and date index, so character 1, date 2 reads
            // DATE_OPEN followed by _1_2.
            if (Prefs.getPrefsBoolean(value))
            {
                sp_gold.gameObject.SetActive(false);
            }
            else
            {
                mData_open_gold = Strings.DATE_OPEN;
                label_gold.text = Strings.DATE_OPEN.ToString();
            }

            // clear date
            if (Prefs.getPrefsBoolean(Prefs.DATE_CLEAR + i))
            {
                // Clear and step keys carry only the date index, not the character number.
                sp_gold.gameObject.SetActive(false);
                sprite.transform.Find("lock").gameObject.SetActive(true);

                //special - girl만 체크
                if (Strings.DATE_SPECIAL_LIST[mCharacterNumber] == i)
                {
                    specialDateClearFlag = true;
                }
            }
            else
            {
                //data step
                if (Prefs.getPrefsBoolean(Prefs.DATE_STEP + (i)))
                {
                    sp_gold.gameObject.SetActive(false);
                }
            }


            // special - girl만 체크
            if (Strings.DATE_SPECIAL_LIST[mCharacterNumber] == i)
            {
                // The special date never shows a price; it gets the special overlay if the outfit
                // was bought and a lock otherwise.
                sp_gold.gameObject.SetActive(false);
                sprite.spriteName = "btn_p9_2";
                if (specialDateFalg)
                {
                    sprite.transform.Find("special").gameObject.SetActive(true);
                }
                else
                {
                    sprite.transform.Find("lock").gameObject.SetActive(true);
                }

            }


        }
    }

    public void onClicked_shop()
    {
        string message = "그녀에게 예쁜 옷을 선물하면\n" +
                             "잠겨 있는 데이트 에피소드와\n" +
                             " 심장 떨리는 일러스트를\n" +
                             "한 번에 얻을 수 있습니다!\n\n" +
                             "그녀를 예쁘게 꾸며주실래요?";
        iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, goLookChange, null, true);
    }

    public void onClicked_stage(GameObject _button)
    {


        //data step
        if (_button.name.Equals("lock"))
        {
            // A click on a lock overlay arrives with the overlay itself as _button, so the index
            // is taken from the name of its parent button.
            for (int i = 0; i < 5; i++)
            {
                if (Prefs.getPrefsBoolean(Prefs.DATE_STEP + i))
                {
                    string message = "진행중인 데이트가 있습니다.\n다음주에 데이트를 오픈 할수있습니다.";
                    iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, null, null, false);
                    return;
                }

            }

            // Once the special date is cleared, lock overlays stop blocking and the click falls
            // through to the normal path as a click on the place under the overlay.
            if (specialDateClearFlag==false)
            {
                // 0 ~ 4
                int index = int.Parse(_button.transform.parent.name.Substring(_button.transform.parent.name.Length - 1, 1)) - 1;
                
                //girl일때 special팝업이 나와야한다.
                if (Strings.DATE_SPECIAL_LIST[mCharacterNumber] == index)
                {
                    if(specialDateFalg==false)
                    {
                    string message = "그녀에게 예쁜 옷을 선물하면\n" +
                            "잠겨 있는 데이트 에피소드와\n" +
                            " 심장 떨리는 일러스트를\n" +
                            "한 번에 얻을 수 있습니다!\n\n" +
                            "그녀를 예쁘게 꾸며주실래요?";
                    iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, goLookChange, null, true);
                    }

                }

                // While the special date is not cleared, a lock click never starts a date; at most
                // it opens the shop offer.
                return;
            }
            _button = _button.transform.parent.gameObject;
        }


        // 0 ~ 4
        mClick_number = int.Parse(_button.name.Substring(_button.name.Length - 1, 1)) - 1;
        // The index is the last character of the button name minus one, so btn_date_3 gives 2; the
        // story manager receives the same index.
        MonoSingleton<Story_Date_Manager>.Instance.mClick_number = mClick_number;

        // # step - 오픈
        if (Prefs.getPrefsBoolean(Prefs.DATE_STEP + mClick_number))
        {

            // A date already in progress resumes at once: the score bonus is added and DateStart
            // runs without the heart animation.
            List<DatePointData> data = ClassSingleton<DataInfo>.Instance.getDatePointDataList();
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].girlNo == (mCharacterNumber + 1) && data[i].day == dayNo)
                {
                    if (data[i].datePoint == mClick_number)
                    {
                        datePointFlag = true;
                    }
                    break;
                }
            }
            if (datePointFlag)
            {
                game_play_script.hsertScore += 10;
            }
            else
            {
                game_play_script.hsertScore += 5;
            }
            DateStart();
        }
        else
        {
            bool dateFalg = false;
            // Only one date may be in progress at a time, so any set step key blocks opening
            // another.
            for (int i = 0; i < 5; i++)
            {
                if (Prefs.getPrefsBoolean(Prefs.DATE_STEP + i))
                {
                    dateFalg = true;
                    break;
                }

            }

            if (dateFalg)
            {
                string message = "진행중인 데이트가 있습니다.\n다음주에 데이트를 오픈 할수있습니다.";
                iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, null, null, false);
                return;
            }
            // The special date skips the price popup and starts straight away.
            if (Strings.DATE_SPECIAL_LIST[mCharacterNumber] == mClick_number)
            {
                heartView();
            }
            else
            {
                iGoSingleTone<Popup>.Instance.OpenPopUP("date", null, goDate, StringDatas.DATE_LIST_NAME[mCharacterNumber][mClick_number], true);
            }

        }

    }

    private void goLookChange(bool bOK, object caller)
    {
        // Only a confirmed popup leaves for the outfit scene; cancelling keeps the player on this
        // screen.
        if (bOK)
        {
            LookChange_Event.sceneFlag = 1;
            MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_look_change;
        }
    }
    private void goDate(bool bOK, object caller)
    {

        if (bOK)
        {
            string value = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.DATE_OPEN, mCharacterNumber, mClick_number).ToString();
            // Already opened dates skip payment. Otherwise the gold from prefs is compared with
            // the price: 80 gold against a price of 100 shows the shortage popup, whose callback
            // opens the offerwall.
            if (Prefs.getPrefsBoolean(value))
            {
                heartView();
            }
            else
            {
                int gold = Prefs.getPrefsGold();
                if (gold < mData_open_gold)
                {

                    string message = "골드가 부족합니다.";
                    iGoSingleTone<Popup>.Instance.OpenPopUP("notice", message, MonoSingleton<Main>.Instance.goldFailOpenOfferwall, null, false);
                    return;
                }

                DatePurchase();

            }

        }
    }

    /// <summary> 데이트 구매 </summary>
    public void DatePurchase()
    {
        // Passes the price negated, then records the date as opened so later picks of it skip
        // payment.
        Prefs.setPrefsGold(-mData_open_gold);

        string value = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.DATE_OPEN, mCharacterNumber, mClick_number).ToString();
        Prefs.setPrefsBoolean(value, true);

        heartView();

    }

    private void heartView()
    {
        // Setting the step first makes later clicks on this date take the in-progress path in
        // onClicked_stage and blocks every other date.
        Prefs.setPrefsBoolean(Prefs.DATE_STEP + (mClick_number), true);
        
        List<DatePointData> data = ClassSingleton<DataInfo>.Instance.getDatePointDataList();
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i].girlNo == (mCharacterNumber + 1) && data[i].day == dayNo)
            {
                if (data[i].datePoint == mClick_number)
                {
                    datePointFlag = true;
                }
                break;
            }
        }

        GameObject _gameObject = null;

        if (datePointFlag)
        {
            game_play_script.hsertScore += 10;
            _gameObject = hearts[1];
        }
        else
        {
            game_play_script.hsertScore += 5;
            _gameObject = hearts[0];
        }
        _gameObject.SetActive(true);
        Vector3 startPosition = _gameObject.transform.localPosition;
        // The heart rises 30 units over 1 second while fading from 1 to 0 over 1.2 seconds; when
        // the fade finishes, animationEnd is called by name and starts the date.
        Vector3 endPosition = new Vector3(_gameObject.transform.localPosition.x, _gameObject.transform.localPosition.y + 30, 0);

        ClassSingleton<TweenScript>.Instance.setTweenPosition(_gameObject, 0, 1f, startPosition, endPosition);
        TweenAlpha alpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(_gameObject, 0, 1.2f, 1, 0);
        EventDelegate eventDelegaet = ClassSingleton<TweenScript>.Instance.setEventDelegate(_gameObject, this, "animationEnd");
        EventDelegate.Add(alpha.onFinished, eventDelegaet);

    }

    public void DateStart()
    {
        // Sets the story manager's flags, then swaps the picker UI for the next button and the
        // play object.
        MonoSingleton<Story_Date_Manager>.Instance.dateFlag = true;
        Story_Date_Manager.flag = 1;
        sp_date_box.SetActive(false);
        sp_tip_box.SetActive(false);
        btn_shop.SetActive(false);
        btn_next.SetActive(true);
        btn_date_skip.SetActive(false);
        playScript.SetActive(true);

    }


    public void animationEnd(GameObject _gameObject)
    {
        // Only objects named heart5 or heart10 start the date; a tween finishing on any other
        // object is ignored.
        if ("heart5".Equals(_gameObject.name) || "heart10".Equals(_gameObject.name))
        {
            DateStart();
        }
    }

}
