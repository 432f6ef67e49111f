/*
 * Runs a scripted chat for the current girl and day. The StartLoad coroutine shows rows one at a
 * time and stops at player lines, choices and photo messages until a handler restarts it. Rows
 * carry a tag; only untagged rows and rows with the current tag are shown, so each choice picks a
 * branch. Choices add points to mPoint and are saved as talkNo_tagNo_point so a reopened scene can
 * replay up to the last choice. When rows run out, DelayOpenPopup starts the day-24 bonus script
 * or commits the points and moves on a day.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class Talk_Event : EventManager {
    
    public GameObject nextTalkBtn, talkBase, myTalk, gifticonTalk, girlTalk, girlTalkPhoto, choiceGroup, blackBackGround, selfIllust, illustBtn;
    public GameObject[] talkBtn;
    public GameObject talkEventChoiceGroup;
    public GameObject[] talkEventBtn;
    public Talk_Heart talkHeart;
    public GameObject heart;
    /// <summary>
    /// Static so Talk_Heart can tell whether the illustration fade that just ended was opening or
    /// closing.
    /// </summary>
    public static bool illust_ani = true;
    public UILabel goldTxt;
    /// <summary>
    /// One-based index of the choice button to highlight when the answer hint is used, taken from a
    /// choice row's top_point.
    /// </summary>
    int changeBtnNo;
    bool talkEndFlag, thursdayFlag;
    /// <summary>
    /// mPoint collects the charm points picked in this chat and is only written to prefs in goRoom.
    /// </summary>
    int tagNo, girlNo, dayNo, talkNo, mPoint;
    /// <summary>
    /// talkBasePositionY is the y of the newest bubble inside talkBase; revisionY is a one-bubble
    /// extra scroll used around photo and gifticon bubbles.
    /// </summary>
    float talkBasePositionY, revisionY;
    /// <summary>
    /// girlPhotoFlag and gifticonFlag mark that the last bubble was tall, so the next one gets
    /// extra spacing. talkEventFlag selects the bonus script, and talkEventEndFlag marks it
    /// finished.
    /// </summary>
    bool girlPhotoFlag, gifticonFlag, talkEventFlag, talkEventEndFlag;
    List<TalkData> talkList;
    TalkData talkData;

    void Start () {
        // Awake has already loaded talkList, which checkChoiceKey needs for a replay.
        viewGoldUI ();
        MonoSingleton<Main>.Instance.playBgm("bgm_kakao");

        checkChoiceKey();
    }

    private void checkChoiceKey() { 
        string loadKey = string.Empty;

        // Both keys hold talkNo_tagNo_point. When the second exists, the first key's point is
        // added here and the second's below, so mPoint resumes as the sum of both choices; for
        // example, 1_2_3 and 8_5_2 give 5.
        if(!string.Empty.Equals(Prefs.getPrefsString(Prefs.TALK_CHOICE_2_KEY))) {
            loadKey = Prefs.getPrefsString(Prefs.TALK_CHOICE_2_KEY);

            string key1 = Prefs.getPrefsString (Prefs.TALK_CHOICE_1_KEY);
            string[] optionArray = key1.Split (new char[]{ '_' });
            mPoint += int.Parse(optionArray [2]);
        }
        else if(!string.Empty.Equals(Prefs.getPrefsString(Prefs.TALK_CHOICE_1_KEY))) {
            loadKey = Prefs.getPrefsString(Prefs.TALK_CHOICE_1_KEY);
        }
        else {
            // No saved choice, so the chat starts from row 0.
            StartCoroutine (StartLoad ());
            return;
        }

        if(!string.Empty.Equals(loadKey)) {
            // Hidden so the player cannot advance while the history is being rebuilt.
            nextTalkBtn.SetActive (false);

            string[] optionArray = loadKey.Split (new char[]{ '_' });

            int saveTalkNo = int.Parse (optionArray [0]);
            int saveTagNo = int.Parse (optionArray [1]);
            int tagPoint = int.Parse (optionArray [2]);

            // Restoring talkNo makes StartLoad resume at the saved row instead of the start.
            talkNo = saveTalkNo;
            tagNo = saveTagNo;
            mPoint += tagPoint;

            reLoadTalkList (saveTalkNo, saveTagNo);
        }
    }

    private void reLoadTalkList(int saveTalkNo, int saveTagNo) {
        GameObject talkType;

        // Rebuilds the visible history without delays. Every row before saveTalkNo that is
        // untagged type 1, or carries the saved tag, is drawn at once; then StartLoad continues
        // from talkNo.
        for(int i = 0; i < talkList.Count; i++) {
            if(i >= saveTalkNo) {
                StartCoroutine (StartLoad ());
                break;
            }

            if((talkList [i].type == 1 && talkList [i].tag == 0)
                || talkList [i].tag == saveTagNo) {

                // Name "0" marks a player line; any other name is a girl line with its profile
                // sprite and name.
                if(talkList [i].name.Equals ("0")) {
                    myTalk.transform.Find ("txt_bg").Find ("txt").GetComponent<UILabel> ().text = talkList [i].message;
                    talkType = myTalk;
                }
                else {
                    girlTalk.transform.Find ("profile").GetComponent<UISprite> ().spriteName = talkList [i].character;
                    girlTalk.transform.Find ("name").GetComponent<UILabel> ().text = talkList [i].name;
                    girlTalk.transform.Find ("txt_bg").Find ("txt").GetComponent<UILabel> ().text = talkList [i].message;

                    talkType = girlTalk;
                }
                talkAddReflush (talkType);
            }
        }
    }

    public void viewGoldUI() {
        // Reads PREFS_GOLD directly and is called after each gold change so the label matches.
        int tempGold = PlayerPrefs.GetInt (Prefs.PREFS_GOLD);

        goldTxt.text = tempGold.ToString();
    }

    void Awake() {
        // Runs before Start. The stored girl number is 0-based while the data uses 1-based
        // numbers, hence the +1. talkEventFlag is still false here, so the normal script is
        // loaded.
        girlNo = Prefs.getPrefsInt (Prefs.PLAY_CHARACTER_NUMBER);
        dayNo = Prefs.getPrefsInt (Prefs.PLAY_DAY);
        talkList = ClassSingleton<DataPaser>.Instance.getTalkData (girlNo + 1, dayNo, talkEventFlag);
    }

    public override void OnClick(GameObject gui) {
        if (gui.name.Equals ("btn_back")) {//돌아가기
            // Leaving is blocked during the bonus script and after the chat has ended, when the
            // end popup decides where to go.
            if(talkEventFlag || talkEndFlag) {//대화 이벤트 또는 대화 종료 시
                return;
            }
            MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_home;
        }
        else if (gui.name.Equals ("btn_gold")) {//골드 돋보기
            iGoSingleTone<Popup>.Instance.OpenPopUP ("buyGold");
        }
        else if (gui.name.Equals ("answer")) {//정답 팝업 체크
            // This is the same key Popup_Shop_Answer sets when the hint is bought. If it is set,
            // the best reply is highlighted instead of opening the shop.
            string prefsKey = new StringBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, 2, girlNo).ToString();
            bool bUnlock = Prefs.getPrefsBoolean(prefsKey);

            if(bUnlock) {
                changeBtnImg ();
            }
            else {
                iGoSingleTone<Popup>.Instance.OpenPopUP ("answer");
            }
        }
        else if (gui.name.Equals ("btn1") || gui.name.Equals ("btn2") || gui.name.Equals ("btn3")) {//3지 선답
            // Tag, text and point come from hidden labels that StartLoad filled on each button.
            tagNo = int.Parse(gui.transform.Find("tag").GetComponent<UILabel> ().text);
            string txt = gui.transform.Find ("txt").GetComponent<UILabel> ().text;
            string point = gui.transform.Find ("point").GetComponent<UILabel> ().text;

            myTalk.transform.Find ("txt_bg").Find ("txt").GetComponent<UILabel> ().text = txt;

            int touchPoint = int.Parse (point);
            // Only positive points show the heart; for example, point 2 selects the sprite named
            // with suffix 2.
            if (touchPoint > 0) {
                string spriteName = "bg_p4_2_2_" + touchPoint;

                heart.transform.Find ("point").GetComponent<UISprite> ().spriteName = spriteName;

                mPoint += touchPoint;
                heart.SetActive (true);
            }

            talkAddReflush (myTalk);

            // findTalkNo gives the first row carrying the chosen tag, and the branch plays from
            // the row after it. StartLoad runs synchronously up to its first yield, so talkNo may
            // already have advanced when the value below is built.
            talkNo = findTalkNo () + 1;
            StartCoroutine (StartLoad ());

            string key;

            // The first choice of a chat goes to slot 1. Every later choice overwrites slot 2,
            // which checkChoiceKey treats as the latest resume point.
            if(!string.Empty.Equals(Prefs.getPrefsString(Prefs.TALK_CHOICE_1_KEY))) {
                key = Prefs.TALK_CHOICE_2_KEY;
            }
            else {
                key = Prefs.TALK_CHOICE_1_KEY;
            }

            string value = new StringBuilder ().AppendFormat ("{0}_{1}_{2}", talkNo - 1, tagNo, touchPoint).ToString ();
            Prefs.setPrefsString (key, value);
        }
        else if (gui.name.Equals ("next_talk")) {//다음 대화
            // After the end the popup is already pending, so extra clicks are ignored.
            if(talkEndFlag) {//대화 종료 시
                return;
            }
            // The player's line was pre-filled into myTalk by StartLoad; it is posted only now,
            // and then the script continues.
            talkAddReflush (myTalk);

            StartCoroutine (StartLoad ());
        }
        else if (gui.name.Equals ("event_btn1")) {//미선택 이벤트
            string msg = "기프티콘을 선물하면\n그녀의 깜짝 선물을\n받을 수 있습니다.\n\n정말 선물하지 않으시겠습니까?";
            // The clicked button is passed as the popup caller so the callback can read its tag
            // label.
            iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", msg, noBuyGifticon, gui);
        }
        else if(gui.name.Equals("event_btn2")) {//선택 이벤트
            string msg = "기프티콘을 선물하면\n그녀의 셀카 선물을\n받을 수 있습니다.\n\n기프티콘을 보내시겠습니까?\n" + Strings.GIFTICON_GOLD + "G가 필요합니다.";
            iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", msg, buyGifticon, gui);
        }
        else if (gui.name.Equals ("illust_end")) {//일러스트 종료
            illustBtn.SetActive (false);
            // Fades the illustration out; Talk_Heart.animationEnd then sees illust_ani false and
            // restores the chat.
            TweenAlpha tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha (selfIllust, 0.1f, 1.5f, 1, 0);
            EventDelegate eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate (selfIllust, gameObject.GetComponent<Talk_Heart>(), "animationEnd");
            EventDelegate.Add (tweenAlpha.onFinished, eventDelegate);
        }
        else if(gui.name.Equals("photo") || gui.name.Equals("save_btn")) {//일러스트 보기
            fullSelfPhotoOpen ();
        }
        else if(gui.name.Equals("illust_save")) {//일러스트 저장
            string illustName = selfIllust.GetComponent<UI2DSprite>().sprite2D.name;
            ScreenshotManager.SaveImage(MonoSingleton<Main>.Instance.getPhotoSprite(illustName).texture, illustName);
            string msg = "자신의 일러스트가 저장되었습니다.";
            AndroidToast.ShowToastNotification(msg);

            // HomeScript may not exist in this scene, hence the null check.
            if(MonoSingleton<HomeScript>.Instance != null) {
                MonoSingleton<HomeScript>.Instance.titleView.viewGoldUI();
            }
        }
    }

    private void saveIllust() {
        // Records the self photo as owned in group 1, under the 1-based girl number.
        PhotoData photoData = new PhotoData ();
        photoData.groupNo = 1;
        photoData.girlNo = girlNo + 1;
        photoData.have = 1;
        ClassSingleton<DataPaser>.Instance.setPhotoData(photoData);
    }

    private void gifticonMessage(GameObject tempGui) {
        // Works like a normal choice but without points, the heart or a saved choice key.
        tagNo = int.Parse(tempGui.transform.Find("tag").GetComponent<UILabel> ().text);
        string txt = tempGui.transform.Find ("txt").GetComponent<UILabel> ().text;
        string point = tempGui.transform.Find ("point").GetComponent<UILabel> ().text;

        myTalk.transform.Find ("txt_bg").Find ("txt").GetComponent<UILabel> ().text = txt;

        talkAddReflush (myTalk);

        talkNo = findTalkNo () + 1;
        StartCoroutine (StartLoad ());
    }

    private void buyGifticon(bool bOK, object caller) {
        if(bOK) {
            // Runs only on confirmation. With too little gold, it opens a notice with the
            // offerwall callback and leaves the chat waiting at the event buttons.
            int tempGold = Prefs.getPrefsGold ();

            if(tempGold < Strings.GIFTICON_GOLD) {//골드확인
                string msg = "골드가 부족합니다.";
                iGoSingleTone<Popup>.Instance.OpenPopUP("notice",msg,MonoSingleton<Main>.Instance.goldFailOpenOfferwall,null,false);
                return;
            }

            // Gold is deducted before the photo is recorded and the chat continues. The caller is
            // the event button, whose tag picks the branch.
            Prefs.setPrefsGold (-Strings.GIFTICON_GOLD);
            viewGoldUI ();
            saveIllust ();

            //기프티콘 획득
            string galleryKey = string.Empty;
            switch(girlNo) {
            case 0:
                galleryKey = "유미기프티콘";
                break;
            case 1:
                galleryKey = "다은기프티콘";
                break;
            case 2:
                galleryKey = "단비기프티콘";
                break;
            case 3:
                galleryKey = "희연기프티콘";
                break;
            case 4:
                galleryKey = "수정기프티콘";
                break;
            }
            GameObject eventButton = caller as GameObject;
            gifticonMessage (eventButton);
        }
    }

    private void noBuyGifticon(bool bOK, object caller) {
        // Declining skips the charge and the photo but continues the chat the same way.
        if(bOK) {
            GameObject eventButton = caller as GameObject;
            gifticonMessage (eventButton);
        }
    }

    /// <summary>
    /// Advances through talkList from talkNo, and rows from other branches are skipped in the same
    /// pass. It stops at a choice, a girl photo, a player line or the end. Girl lines and player
    /// gifticon lines wait 1.5 seconds, are posted, and the loop continues.
    /// </summary>
    public IEnumerator StartLoad() {
        while (true) {
            // Past the last row, the chat is over and the end or bonus handling runs after a
            // delay.
            if (talkNo > talkList.Count - 1) {//대화 종료
                talkEndFlag = true;

                if(talkEventFlag) {
                    talkEventEndFlag = true;
                }

                StartCoroutine (DelayOpenPopup ());

                yield break;
            }

            talkData = getTalkDataRow(talkNo);

            if(talkData != null) {
                // Type 2 is a choice. The bonus script uses two buttons with only text and tag;
                // otherwise three buttons also carry points.
                if(talkData.type == 2) {//선택
                    if(talkEventFlag) {//선택 이벤트
                        talkEventBtn [0].transform.Find ("txt").GetComponent<UILabel> ().text = talkData.select1_message;
                        talkEventBtn [0].transform.Find ("tag").GetComponent<UILabel> ().text = talkData.select1_tag + "";

                        talkEventBtn [1].transform.Find ("txt").GetComponent<UILabel> ().text = talkData.select2_message;
                        talkEventBtn [1].transform.Find ("tag").GetComponent<UILabel> ().text = talkData.select2_tag + "";

                        talkEventChoiceGroup.SetActive (true);
                        nextTalkBtn.SetActive (false);
                    }
                    else {
                        // Clears the highlight from an earlier hint before new replies are shown.
                        resetChoiceUISprite ();

                        talkBtn [0].transform.Find ("txt").GetComponent<UILabel> ().text = talkData.select1_message;
                        talkBtn [0].transform.Find ("point").GetComponent<UILabel> ().text = talkData.select1_point + "";
                        talkBtn [0].transform.Find ("tag").GetComponent<UILabel> ().text = talkData.select1_tag + "";

                        talkBtn [1].transform.Find ("txt").GetComponent<UILabel> ().text = talkData.select2_message;
                        talkBtn [1].transform.Find ("point").GetComponent<UILabel> ().text = talkData.select2_point + "";
                        talkBtn [1].transform.Find ("tag").GetComponent<UILabel> ().text = talkData.select2_tag + "";

                        talkBtn [2].transform.Find ("txt").GetComponent<UILabel> ().text = talkData.select3_message;
                        talkBtn [2].transform.Find ("point").GetComponent<UILabel> ().text = talkData.select3_point + "";
                        talkBtn [2].transform.Find ("tag").GetComponent<UILabel> ().text = talkData.select3_tag + "";

                        choiceGroup.SetActive (true);
                        nextTalkBtn.SetActive (false);

                        // A row without a positive top_point keeps the previous value.
                        if(talkData.top_point > 0) {
                            changeBtnNo = talkData.top_point;
                        }
                    }

                    yield break;
                }
                else if (talkData.type == 3) {//기프티콘
                    // Type 3 is a gifticon row. A player row posts the gifticon bubble and
                    // continues; any other row shows the girl's photo message, routes its photo
                    // and save buttons to this object, and waits.
                    talkEventChoiceGroup.SetActive (false);
                    if (talkData.name.Equals ("0")) {
                        gifticonTalk.transform.Find ("txt_bg").Find ("txt").GetComponent <UILabel> ().text = talkData.message;

                        yield return new WaitForSeconds(1.5f);

                        talkAddReflush (gifticonTalk);
                    }
                    else {
                        girlTalkPhoto.transform.Find ("profile").GetComponent<UISprite> ().spriteName = talkData.character;
                        girlTalkPhoto.transform.Find ("name").GetComponent<UILabel> ().text = talkData.name;

                        string photoSpriteName = "bg_p16_4_self_" + (girlNo + 1);
                        girlTalkPhoto.transform.Find("photo").GetComponent <UISprite> ().spriteName = photoSpriteName;

                        girlTalkPhoto.transform.Find ("photo").GetComponent <ClickEventReceiver> ().Reciver = gameObject;
                        girlTalkPhoto.transform.Find ("save_btn").GetComponent <ClickEventReceiver> ().Reciver = gameObject;

                        talkAddReflush (girlTalkPhoto);
                        nextTalkBtn.SetActive (false);

                        yield break;
                    }
                }
                else {
                    // Any other type is a plain line.
                    choiceGroup.SetActive (false);
                    talkEventChoiceGroup.SetActive (false);
                    // A player line is only prepared here; the next_talk click posts it.
                    if (talkData.name.Equals ("0")) {
                        myTalk.transform.Find ("txt_bg").Find ("txt").GetComponent <UILabel> ().text = talkData.message;
                        nextTalkBtn.SetActive (true);

                        yield break;
                    }

                    girlTalk.transform.Find ("profile").GetComponent<UISprite> ().spriteName = talkData.character;
                    girlTalk.transform.Find ("name").GetComponent<UILabel> ().text = talkData.name;
                    girlTalk.transform.Find ("txt_bg").Find ("txt").GetComponent<UILabel> ().text = talkData.message;
                    nextTalkBtn.SetActive (false);

                    yield return new WaitForSeconds(1.5f);
                    talkAddReflush (girlTalk);
                }
            }
        }
    }

    private IEnumerator DelayOpenPopup() {
        // The delay lets the last bubble settle before the popup or the bonus script.
        yield return new WaitForSeconds(2f);

        // Day 24 with at least 30 charm, this chat's unsaved points included, starts the bonus
        // event script once; talkEventEndFlag prevents a second run.
        if(dayNo == 24) {
            int charmScore = Prefs.getPrefsInt(Prefs.CHARM_SCORE);

            if(charmScore + mPoint >= 30) {
                talkEventFlag = true;
            }
        }

        // Resets the chat state and scroll panel, loads the bonus rows, clears the old bubbles and
        // fades the black background in. Talk_Heart resumes StartLoad once the fades finish.
        // mPoint is kept, so goRoom commits it after the bonus.
        if(talkEventFlag && !talkEventEndFlag) {
            changeBtnNo = 0;
            talkEndFlag = false;
            thursdayFlag = false;
            tagNo = 0;
            talkNo = 0;
            talkList = null;
            talkData = null;
            talkBasePositionY = 0f;
            revisionY = 0f;
            talkBase.GetComponent<UIPanel> ().transform.localPosition = new Vector3 (0f, -135f, 0f);
            talkBase.GetComponent<UIPanel> ().clipOffset = new Vector2 (0f, -11f);
            talkList = ClassSingleton<DataPaser>.Instance.getTalkData (girlNo + 1, dayNo, talkEventFlag);

            Transform[] objs = talkBase.GetComponentsInChildren<Transform> ();
            for(int i = 0; i < objs.Length; i++) {
                // GetComponentsInChildren includes talkBase itself, so it is skipped by name.
                if(!talkBase.name.Equals(objs[i].gameObject.name)) {
                    Destroy (objs [i].gameObject);
                }
            }

            talkHeart.BG_ani = true;
            blackBackGround.SetActive (true);

            TweenAlpha tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha(blackBackGround, 0f, 1f, 0f, 1f);
            EventDelegate eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate (blackBackGround, gameObject.GetComponent<Talk_Heart>(), "animationEnd");

            EventDelegate.Add (tweenAlpha.onFinished, eventDelegate);
        }
        else {
            // The normal end, or the end after the bonus, shows a notice whose confirmation runs
            // goRoom.
            string msg = "대화가 끝났습니다.\n방으로 이동합니다!";

            if(thursdayFlag) {
                msg = "내일은 금요일입니다.\n한 주 동안 쌓인\n 그녀의 호감도를 살펴보세요.\n한 주 동안 그녀에게 좋은 인상을 주었다면,\n조금은 과감한 스킨십도 이해해 줄 거에요!";
            }
            iGoSingleTone<Popup>.Instance.OpenPopUP ("notice", msg, goRoom);
        }
    }

    /// <summary>
    /// Returns the index of the first row whose tag equals tagNo, or 0 when none does. Example:
    /// tags [0,0,1,2,2] with tagNo 2 return 3.
    /// </summary>
    private int findTalkNo() {
        int returnValue = 0;
        for (int i = 0; i < talkList.Count; i++) {
            if (tagNo == talkList [i].tag) {
                returnValue = i;
                break;
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Returns row no only if it belongs to the current branch. An untagged row resets tagNo to 0,
    /// so branches rejoin the main script. talkNo is incremented for any existing row, so a skipped
    /// row still advances the cursor. Example: with tagNo 2 and rows tagged 1 then 2, the first
    /// gives null and the second is returned.
    /// </summary>
    private TalkData getTalkDataRow(int no) {
        TalkData returnValue = null;

        for (int i = 0; i < talkList.Count; i++) {
            if (i == no) {
                if(talkList [i].tag == 0) {
                    tagNo = 0;
                }

                talkNo++;
                if (tagNo == talkList [i].tag) {
                    returnValue = talkList [i];
                    break;
                }
            }
        }

        return returnValue;
    }

    private void resetChoiceUISprite() {
        for(int i = 0; i < talkBtn.Length; i++) {
            talkBtn [i].GetComponent<UISprite> ().spriteName = "btn_p7_2";
            talkBtn [i].GetComponent<UIButton> ().normalSprite = "btn_p7_2";
        }
    }

    private void changeBtnImg() {
        // changeBtnNo is 1-based, so top_point 3 highlights talkBtn[2].
        talkBtn [changeBtnNo - 1].GetComponent<UISprite> ().spriteName = "btn_p7_4";
        talkBtn [changeBtnNo - 1].GetComponent<UIButton> ().normalSprite = "btn_p7_4";
    }

    public void fullSelfPhotoOpen() {
        // Marks the fade as opening, so animationEnd hides the chat when it finishes.
        illust_ani = true;

        TweenAlpha tweenAlpha = ClassSingleton<TweenScript>.Instance.setTweenAlpha (selfIllust, 0.1f, 1.5f, 0, 1);
        EventDelegate eventDelegate = ClassSingleton<TweenScript>.Instance.setEventDelegate (selfIllust, gameObject.GetComponent<Talk_Heart>(), "animationEnd");

        EventDelegate.Add (tweenAlpha.onFinished, eventDelegate);

        selfIllust.SetActive (true);

        // Illustration sprites are named with the 1-based girl number.
        string illustName = new StringBuilder ().AppendFormat ("illust_self_{0}", girlNo + 1).ToString ();
        selfIllust.GetComponent<UI2DSprite> ().sprite2D = MonoSingleton<Main>.Instance.getPhotoSprite (illustName);
    }

    /// <summary>
    /// Places a copy of a template bubble below the previous one and scrolls the panel by the same
    /// amount so the new bubble stays in view.
    /// </summary>
    private void talkAddReflush(GameObject talk) {
        string talkName = talk.name;

        if(talkName.Contains("_girl")) {
            MonoSingleton<Main>.Instance.playEffect ("e_kakao");
        }

        // A normal bubble takes 135 units, a photo 230 and a gifticon 180, each with an extra 100
        // of scroll. The bubble after them uses 230 or 190 and takes the 100 back.
        float revisionTalkSizeY = 135;

        if (girlPhotoFlag) {
            girlPhotoFlag = false;
            revisionTalkSizeY = 230;
            revisionY = -100;
        } 
        else if(gifticonFlag) {
            gifticonFlag = false;
            revisionTalkSizeY = 190;
            revisionY = -100;
        }
        else if("talk_girl_photo".Equals(talkName)) {
            girlPhotoFlag = true;
            revisionTalkSizeY = 230;
            revisionY = 100;
        }
        else if("talk_gifticon".Equals(talkName)) {
            gifticonFlag = true;
            revisionTalkSizeY = 180;
            revisionY = 100;
        }

        talkBasePositionY -= revisionTalkSizeY;

        GameObject talkObject = Instantiate (talk);
        talkObject.transform.parent = talkBase.transform;
        talkObject.transform.localPosition = new Vector3(0f, talkBasePositionY, 0f);
        talkObject.transform.localScale = new Vector3(1f, 1f, 1f);

        UIGrid uiGrid = talkBase.GetComponent<UIGrid> ();

        Vector3 v3Panel = talkBase.GetComponent<UIPanel> ().transform.localPosition;
        Vector2 v2ClipOffset = talkBase.GetComponent<UIPanel> () .clipOffset;

        // Example: a normal bubble moves the panel up 135 and the clip offset down 135. A photo
        // moves both by 330, and the bubble after it by 130.
        talkBase.GetComponent<UIPanel> ().transform.localPosition = new Vector3(0f, v3Panel.y + revisionTalkSizeY + revisionY, 0f);
        talkBase.GetComponent<UIPanel> ().clipOffset = new Vector2 (0f, v2ClipOffset.y - revisionTalkSizeY - revisionY);

        // revisionY applies to one bubble only.
        if(revisionY != 0) {
            revisionY = 0;
        }
    }

    private void goRoom(bool bOK, object caller) {
        // Commits this chat's points to both scores, advances to the next day at step 1, and
        // deletes the choice keys so the next chat starts fresh.
        int charmScore = Prefs.getPrefsInt (Prefs.CHARM_SCORE);
        Prefs.setPrefsInt(Prefs.CHARM_SCORE, charmScore + mPoint);

        int initCharmScore = Prefs.getPrefsInt (Prefs.INIT_CHARM_SCORE);
        Prefs.setPrefsInt(Prefs.INIT_CHARM_SCORE, initCharmScore + mPoint);

        Prefs.setPrefsInt(Prefs.PLAY_DAY, dayNo + 1);
        Prefs.setPrefsInt (Prefs.PLAY_STEP, 1);
        PlayerPrefs.DeleteKey (Prefs.TALK_CHOICE_1_KEY);
        PlayerPrefs.DeleteKey (Prefs.TALK_CHOICE_2_KEY);

        MonoSingleton<Main>.Instance.cur_scene = Main.SCENELIST.scene_home;
    }
}
