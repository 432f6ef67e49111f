/*
 * Static tables of sprite names for the male character's items, face, hair and clothes, and for
 * profile icons; characterMenScript indexes the hair and clothes arrays with saved values.
 */
using UnityEngine;

public class ImgDatas : ClassSingleton<ImgDatas> {

    public static string[][] MEN_ITEM_LIST = {
        new string[]{"iteam_p4_boy_a0", "iteam_p4_boy_a1", "iteam_p4_boy_a2", "iteam_p4_boy_a3", "iteam_p4_boy_a4"},
        new string[]{"iteam_p4_boy_b0", "iteam_p4_boy_b1", "iteam_p4_boy_b2", "iteam_p4_boy_b3", "iteam_p4_boy_b4"},
        new string[]{"item_p4_1", "item_p4_2", "item_p4_3", "item_p4_4", "item_p4_5"}
    };
	public static string[] CHARACTER_MEN_FACE = { "b_a_1", "b_a_2", "b_a_3", "b_a_4", "b_a_5", "b_a_6" };
	public static string[] CHARACTER_MEN_HAIR = { "b_b_1", "b_b_2", "b_b_3", "b_b_4", "b_b_5" };
	public static string[] CHARACTER_MEN_CLOTHES = { "b_c_1", "b_c_2", "b_c_3", "b_c_4", "b_c_5" };
	public static string[] TRANSFER_ICON = { "profile_all_1", "profile_all_2", "profile_all_3", "profile_all_4", "profile_all_5" };
	/// <summary>
	/// Starts at _0 while TRANSFER_ICON starts at _1, so the same index picks names one apart in
	/// the two arrays.
	/// </summary>
	public static string[] SKINSHIP_PROFILE_ICON = { "profile_all_0", "profile_all_1", "profile_all_2", "profile_all_3", "profile_all_4", "profile_all_5" };

    public ImgDatas() {
    }

}
