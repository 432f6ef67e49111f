/*
 * Represents one line of a story script read from XML: speaker, text, character and face, scene
 * media, up to three choices with tags and scores, and IDs that trigger popups, illustrations,
 * skinship or style changes. Every field is kept as a string, and the int properties parse it on
 * each read. The defaults let a row with a missing column still read without error: text fields
 * are empty, scores are 0 and end is -1.
 */
using UnityEngine;

public class DialogTable {
    /// <summary>
    /// Backing fields stay strings even for numeric columns; only the property type differs.
    /// </summary>
    private string mName            = string.Empty;
    private string mMent            = string.Empty;
    private string mCharacter       = string.Empty;
    private string mFace            = string.Empty;
    private string mBackground      = string.Empty;
    private string mSound_effect    = string.Empty;
    private string mBgm             = string.Empty;
    /// <summary>
    /// Two further speaker and character slots beside name and character; like the other text
    /// fields, they start empty.
    /// </summary>
    private string mName_1          = string.Empty;
    private string mName_2          = string.Empty;
    private string mCharacter_1     = string.Empty;
    private string mCharacter_2     = string.Empty;
    private string mChoice_face_1   = string.Empty;
    private string mChoice_face_2   = string.Empty;
    private string mChoice_face_3   = string.Empty;
    /// <summary>
    /// There are three choice faces, tags and scores but only two choice texts.
    /// </summary>
    private string mChoice_ment_1   = string.Empty;
    private string mChoice_ment_2   = string.Empty;
    private string mChoice_tag_1    = string.Empty;
    private string mChoice_tag_2    = string.Empty;
    private string mChoice_tag_3    = string.Empty;
    /// <summary>
    /// Scores default to "0" rather than empty so choice_score_* can be read on rows without
    /// choices, since int.Parse fails on an empty string.
    /// </summary>
    private string mChoice_score_1  = "0";
    private string mChoice_score_2  = "0";
    private string mChoice_score_3  = "0";
    private string mProfile_popup   = string.Empty;
    /// <summary>
    /// profile_popup, illust, skinship and style_change keep their IDs as text and are never parsed
    /// here, so any value reads back unchanged.
    /// </summary>
    private string mIllust          = string.Empty;
    private string mSkinship        = string.Empty;
    private string mStyle_change    = string.Empty;
    /// <summary>
    /// Defaults to -1, so end reads -1 on any row that does not set it.
    /// </summary>
    private string mEnd             = "-1";
    /// <summary>
    /// Like the other text fields, voice_start and voice_end start empty and are returned exactly
    /// as stored.
    /// </summary>
    private string mVoice_start     = string.Empty;
    private string mVoice_end       = string.Empty;

    // Constructors
    public DialogTable() {}

    // Properties
    public string name {
        get {
            return mName;
        }
        set {
            // Setters call ToString on the incoming string, which returns the same text; a null
            // value throws here instead of being stored.
            mName = value.ToString();
        }
    }

    public string ment {
        get {
            return mMent;
        }
        set {
            mMent = value.ToString();
        }
    }

    public string character {
        get {
            return mCharacter;
        }
        set {
            mCharacter = value.ToString();
        }
    }

    public string face {
        get {
            return mFace;
        }
        set {
            mFace = value.ToString();
        }
    }

    public string background {
        get {
            return mBackground;
        }
        set {
            mBackground = value.ToString();
        }
    }

    public string sound_effect {
        get {
            return mSound_effect;
        }
        set {
            mSound_effect = value.ToString();
        }
    }

    public string bgm {
        get {
            return mBgm;
        }
        set {
            mBgm = value.ToString();
        }
    }

    public string name_1 {
        get {
            return mName_1;
        }
        set {
            mName_1 = value.ToString();
        }
    }

    public string name_2 {
        get {
            return mName_2;
        }
        set {
            mName_2 = value.ToString();
        }
    }

    public string character_1 {
        get {
            return mCharacter_1;
        }
        set {
            mCharacter_1 = value.ToString();
        }
    }

    public string character_2 {
        get {
            return mCharacter_2;
        }
        set {
            mCharacter_2 = value.ToString();
        }
    }

    public string choice_face_1 {
        get {
            return mChoice_face_1;
        }
        set {
            mChoice_face_1 = value.ToString();
        }
    }

    public string choice_face_2 {
        get {
            return mChoice_face_2;
        }
        set {
            mChoice_face_2 = value.ToString();
        }
    }

    public string choice_face_3 {
        get {
            return mChoice_face_3;
        }
        set {
            mChoice_face_3 = value.ToString();
        }
    }

    public string choice_ment_1 {
        get {
            return mChoice_ment_1;
        }
        set {
            mChoice_ment_1 = value.ToString();
        }
    }

    public string choice_ment_2 {
        get {
            return mChoice_ment_2;
        }
        set {
            mChoice_ment_2 = value.ToString();
        }
    }

    public string choice_tag_1 {
        get {
            return mChoice_tag_1;
        }
        set {
            mChoice_tag_1 = value.ToString();
        }
    }

    public string choice_tag_2 {
        get {
            return mChoice_tag_2;
        }
        set {
            mChoice_tag_2 = value.ToString();
        }
    }

    public string choice_tag_3 {
        get {
            return mChoice_tag_3;
        }
        set {
            mChoice_tag_3 = value.ToString();
        }
    }

    public int choice_score_1 {
        get {
            // Parses the stored text on every read, so non-numeric text throws FormatException.
            return int.Parse(mChoice_score_1);
        }
        set {
            // Setting an int stores its decimal text, so writing 5 and reading it back gives 5.
            mChoice_score_1 = value.ToString();
        }
    }

    public int choice_score_2 {
        get {
            return int.Parse(mChoice_score_2);
        }
        set {
            mChoice_score_2 = value.ToString();
        }
    }

    public int choice_score_3 {
        get {
            return int.Parse(mChoice_score_3);
        }
        set {
            mChoice_score_3 = value.ToString();
        }
    }

    // 프로필 팝업 ID
    public string profile_popup {
        get {
            return mProfile_popup;
        }
        set {
            mProfile_popup = value.ToString();
        }
    }

    // 일러스트 ID
    public string illust {
        get {
            return mIllust;
        }
        set {
            mIllust = value.ToString();
        }
    }

    // 스킨쉽 ID
    public string skinship {
        get {
            return mSkinship;
        }
        set {
            mSkinship = value.ToString();
        }
    }

    // 스타일 변경 ID
    public string style_change {
        get {
            return mStyle_change;
        }
        set {
            mStyle_change = value.ToString();
        }
    }

    // 마지막 페이지
    public int end {
        get {
            return int.Parse(mEnd);
        }
        set {
            mEnd = value.ToString();
        }
    }

    // 보이스 시작 부분
    public string voice_start {
        get {
            return mVoice_start;
        }
        set {
            mVoice_start = value.ToString();
        }
    }

    // 보이스 마지막 부분
    public string voice_end {
        get {
            return mVoice_end;
        }
        set {
            mVoice_end = value.ToString();
        }
    }
}
