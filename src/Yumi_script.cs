/*
 * Does the same job as the other girl scripts: it activates the character and chooses face, body,
 * hand and cap sprites from the arguments.
 */
using UnityEngine;


public class Yumi_script : MonoBehaviour {

    public GameObject object_character;

    UISprite sp_body;
    UISprite sp_Face;
    UISprite sp_hand;
    UISprite sp_cap;

    public void characterSetting(int body_type, string faceName, bool style_on, bool bikiniFlag) {
        object_character.SetActive(true);

        sp_body = object_character.transform.Find("sp_body").GetComponent<UISprite>();
        sp_Face = object_character.transform.Find("sp_face").GetComponent<UISprite>();
        sp_hand = object_character.transform.Find("sp_hand").GetComponent<UISprite>();
        sp_cap = object_character.transform.Find("sp_cap").GetComponent<UISprite>();
        // Hand and cap are hidden first so each call starts from the same state.
        sp_hand.gameObject.SetActive(false);
        sp_cap.gameObject.SetActive(false);

        // faceName must not be null, because its Length is read with no null check; an empty name
        // selects the default face.
        if (faceName.Length == 0) {
            sp_Face.spriteName = "g1_f_1";
        }
        else {
            sp_Face.spriteName = faceName;
        }

        if (bikiniFlag) {
            sp_body.spriteName = "g1_b_5";
        }
        else {
            // Outside bikini mode the cap shows whenever style_on is set, and the hand shows for
            // any body_type other than 1, the opposite of Huiyeon_script's hand rule.
            if (style_on) {
                sp_cap.gameObject.SetActive(true);
                if (body_type == 1) {
                    sp_body.spriteName = "g1_b_2";
                }
                else {
                    sp_hand.gameObject.SetActive(true);
                    sp_body.spriteName = "g1_b_3";
                }
            }
            else {
                if (body_type == 1) {
                    sp_body.spriteName = "g1_b_1";
                }
                else {
                    sp_hand.gameObject.SetActive(true);
                    sp_body.spriteName = "g1_b_4";
                }
            }
        }
    }

    public void characterEnabled(bool enabled) {
        object_character.SetActive(enabled);
    }
}
