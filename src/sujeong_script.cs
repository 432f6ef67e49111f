/*
 * Activates the character and sets face, body and hand sprites; unlike the other girl scripts, it
 * also sets the hand sprite's own name in each case that shows it.
 */
using UnityEngine;


public class sujeong_script : MonoBehaviour {

    public GameObject object_character;

    UISprite sp_body;
    UISprite sp_Face;
    UISprite sp_hand;

    public void characterSetting(int body_type, string faceName, bool style_on, bool bikiniFlag) {
        object_character.SetActive(true);

        sp_body        = object_character.transform.Find("sp_body").GetComponent<UISprite>();
        sp_Face        = object_character.transform.Find("sp_face").GetComponent<UISprite>();
        sp_hand        = object_character.transform.Find("sp_hand").GetComponent<UISprite>();
        sp_hand.gameObject.SetActive(false);

        // A null or empty faceName selects the default face.
        if (faceName == null || faceName.Length == 0) {
            sp_Face.spriteName = "g5_f_1";
        }
        else {
            sp_Face.spriteName = faceName;
        }

        // Bikini mode overrides style_on and body_type and always shows the hand.
        if (bikiniFlag) {
            sp_body.spriteName = "g5_b_5_0";
            sp_hand.spriteName = "g5_b_5_1";
            sp_hand.gameObject.SetActive(true);
        }
        else {
            if (style_on) {
                // With body_type 1 the hand stays hidden and only the body changes; any other type
                // shows the hand with a name paired to the body, the hand ending in _1 and the
                // body in _0.
                if (body_type == 1) {
                    sp_body.spriteName = "g5_b_2";
                }
                else {
                    sp_hand.gameObject.SetActive(true);
                    sp_hand.spriteName = "g5_b_4_1";
                    sp_body.spriteName = "g5_b_4_0";
                }
            }
            else {
                if (body_type == 1) {
                    sp_body.spriteName = "g5_b_1";
                }
                else {
                    sp_hand.gameObject.SetActive(true);
                    sp_hand.spriteName = "g5_b_3_1";
                    sp_body.spriteName = "g5_b_3_0";
                }
            }
        }
    }

    public void characterEnabled(bool enabled) {
        object_character.SetActive(enabled);
    }
}
