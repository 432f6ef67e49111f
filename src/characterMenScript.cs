/*
 * Dresses the male character from saved choices, and later swaps one clothes or hair sprite,
 * either at once or after a delay, with a fade.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class characterMenScript : MonoBehaviour {
	
	public GameObject object_character;

	UISprite sp_Body;
	UISprite sp_Face;
	UISprite sp_Hair;
	UISprite sp_Clothes;

    int mItemType;
    int mItemIndex;

    float mChangeDelay;

	public void characterSetting(string faceName, bool bikiniFlag) {
		object_character.SetActive(true);

		sp_Body 	= object_character.transform.Find("sp_body").GetComponent<UISprite>();
		sp_Face 	= object_character.transform.Find("sp_face").GetComponent<UISprite>();
		sp_Clothes 	= object_character.transform.Find("sp_clothes").GetComponent<UISprite>();
		sp_Hair 	= object_character.transform.Find("sp_hair").GetComponent<UISprite>();

        // Slots 0 and 1 of MEN_ITEM_ON hold the saved clothes and hair indexes; -1 leaves that
        // sprite as it is, and any other value must be 0 to 4 to index the five-entry arrays.
        int clothesOnNum = Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_" + 0);
        int charOnNum    = Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_" + 1);

		// A null faceName leaves the face sprite unchanged, while an empty one selects the default
		// face.
		if(faceName != null){
			if (faceName.Length == 0) {
				sp_Face.spriteName = "b_a_1";
			}
			else {
				sp_Face.spriteName = faceName;
			}
		}

		if( clothesOnNum != -1 ){
			if(bikiniFlag){
				sp_Clothes.spriteName = "b_c_6";
			} else {
				sp_Clothes.spriteName = ImgDatas.CHARACTER_MEN_CLOTHES[ clothesOnNum ];
			}
		}
		if( charOnNum != -1 ){
			sp_Hair.spriteName = ImgDatas.CHARACTER_MEN_HAIR[ charOnNum ];
		}
	}

	public void characterStyleChange(int itemType, int itemIndex, int changeType) {

        // Kept in fields because IE_StyleChange applies them after a wait; a second call during
        // that wait overwrites them, so the delayed change uses the latest values.
        mItemType  = itemType;
        mItemIndex = itemIndex;

        // changeType 0 waits 1.8 seconds for clothes or 0.6 for hair and clears CHANGE_CLICK_OFF
        // afterwards; any other changeType applies at once and leaves that pref alone.
        if(changeType == 0) {
            if(itemType == 0) {
                mChangeDelay =  1.8f;
                sp_Clothes = object_character.transform.Find("sp_clothes").GetComponent<UISprite>();
            }
            else {
                mChangeDelay =  0.6f;
                sp_Hair = object_character.transform.Find("sp_hair").GetComponent<UISprite>();
            }

            StartCoroutine( IE_StyleChange() );
        }
        else {
            sp_Clothes = object_character.transform.Find("sp_clothes").GetComponent<UISprite>();
            sp_Hair    = object_character.transform.Find("sp_hair").GetComponent<UISprite>();

            onStyleChange();
        }
	}

    IEnumerator IE_StyleChange() {
        yield return new WaitForSeconds( mChangeDelay );
        onStyleChange();

        Prefs.setPrefsBoolean(Prefs.CHANGE_CLICK_OFF, false);
    }

    public void onStyleChange() {
        // Any itemType other than 0 is treated as hair.
        if(mItemType == 0) {
            sp_Clothes.spriteName = ImgDatas.CHARACTER_MEN_CLOTHES[ mItemIndex ];
            ClassSingleton<TweenScript>.Instance.setTweenAlpha(sp_Clothes.gameObject, 0.0f, 0.8f, 0.6f, 1f);
        }
        else {
            sp_Hair.spriteName = ImgDatas.CHARACTER_MEN_HAIR[ mItemIndex ];
            ClassSingleton<TweenScript>.Instance.setTweenAlpha(sp_Hair.gameObject, 0.0f, 0.8f, 0.6f, 1f);
        }
    }
}
