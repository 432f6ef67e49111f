using UnityEngine;

/**
 * @class 
 * TitleView class 입니다.
 */
public class TitleView : MonoBehaviour 
{
	// 타이틀 텍스트.
	public UILabel titleTxt;
	// 황금 텍스트.
	public UILabel goldTxt;

	/**
     * @function: viewGoldUI
     * 황금 갯수를 표시합니다.
     */
	public void viewGoldUI() {
		int goldCount = PlayerPrefs.GetInt(Prefs.PREFS_GOLD);
		goldTxt.text = goldCount.ToString();
	}
	
	/**
	 * @function: viewGoldTitleUI
	 * 황금 갯수 및 진행일을 제목에 표시합니다.
	 * 
	 * @param dayNo
	 *  진행일입니다.
	 */
	public void viewGoldTitleUI(int dayNo) {
		viewGoldUI();

		string tempStr = string.Empty;
		var tempDayData = ClassSingleton<DataInfo>.Instance.getDayDataList();
		for(var i=0; i<tempDayData.Count; i++){
			if(tempDayData[i].day_no == dayNo){
				tempStr = tempDayData[i].day;
				break;
			}
		}
		// If dayNo has no matching entry, the title shows empty brackets; for example, Day 3().
		titleTxt.text = "Day " + dayNo + "(" + tempStr + ")";
	}
}
