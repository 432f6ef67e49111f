/*
 * Dresses another heroine's figure under object_character by naming its UISprites: a face, and a
 * body picked from the bikini flag, the style flag and the body type.
 */
using UnityEngine;


public class Danbi_script : MonoBehaviour {

    public GameObject object_character;

    UISprite sp_body;
    UISprite sp_Face;
    UISprite sp_hand;

    /// <summary>
    /// The children sp_body, sp_face and sp_hand are found again on each call and must all be
    /// present under object_character.
    /// </summary>
    public void characterSetting(int body_type, string faceName, bool style_on, bool bikiniFlag) {
        object_character.SetActive(true);

        sp_body = object_character.transform.Find("sp_body").GetComponent<UISprite>();
        sp_Face = object_character.transform.Find("sp_face").GetComponent<UISprite>();
        sp_hand = object_character.transform.Find("sp_hand").GetComponent<UISprite>();
        // The hand starts hidden so no earlier call's hand survives; only body_type 1 outside the
        // bikini shows it, and any other body_type without style_on gives g3_b_3 with no hand.
        sp_hand.gameObject.SetActive(false);

        if (faceName == null || faceName.Length == 0) {
            sp_Face.spriteName = "g3_f_1";
        }
        else {
            sp_Face.spriteName = faceName;
        }

        if (bikiniFlag) {
            sp_body.spriteName = "g3_b_5";
        }
        else {
            if (style_on) {
                if (body_type == 1) {
                    sp_hand.gameObject.SetActive(true);
                    sp_body.spriteName = "g3_b_2";
                }
                else {
                    sp_body.spriteName = "g3_b_4";
                }
            }
            else {
                if (body_type == 1) {
                    sp_hand.gameObject.SetActive(true);
                    sp_body.spriteName = "g3_b_1";
                }
                else {
                    sp_body.spriteName = "g3_b_3";
                }
            }
        }
    }

    public void characterEnabled(bool enabled) {
        object_character.SetActive(enabled);
    }
}
