using UnityEngine;

/// <summary>
/// Fixed prices and schedules; arrays indexed 0..4 follow the character order.
/// </summary>
public class Strings : MonoBehaviour {
	
	public static int TUTORIAL_GOLD = 15000;//튜토리얼 골드 지급량
	public static int[] TRANSFER_OPEN = new int[]{3000,3000,3000,3000,3000};//시간 여행권 글솝
	public static int[] GIRL_LOOK = new int[]{9000,9000,9000,9000,9000};//교복구매
	public static int DATE_OPEN = 1000; //데이트 코스
	
	public static int GIRL_BIKINI_GOLD = 9000; //해변 세트 구매
	
	/// <summary>
	/// Rows are item categories and columns item index; the first hair is free at 0.
	/// </summary>
	public static int[][] MEN_ITME_GOLD = new int[][]{
															new int[]{15000,15000,15000,15000,15000},
															new int[]{0,7000,12000,18000,23000},
															new int[]{9000,9000,9000,9000,9000}
													};
	public static int GIFTICON_GOLD = 3000; //기프티콘 구매 가격
	public static int[] MEN_ITEM_SIZE = new int[]{ 
		5, //hair 
		5, //uniform
		5, //think
	};
	/// <summary>
	/// Day numbers step by 7, so each list marks the same weekday across five weeks.
	/// </summary>
	public static int[] KAKAO_TALK_DAY = new int[]{3,10,17,24,31}; //카카오 확인 데이트칩들
	public static int[] DATE_SPECIAL_LIST = new int[]{2,1,2,0,3};//특별코스
	public static int[] WALK_DAY_LIST = new int[]{7,14,21,28,35}; //산책데이트 
	public static int[] FRIDAY_LIST = new int[]{5,12,19,26,33}; //금요일 스킨쉽데이트
	public static int[] SATURDAY_LIST = new int[]{6,13,20,27,34}; //토요일 스킨쉽데이트
	
	/// <summary>
	/// Happy-ending threshold for each character index.
	/// </summary>
	public static int[] HAPPY_ENDING_POINT = new int[]{90,80,110,140,160}; //해피엔딩 돌입 점수 
	
	public static string CLOTHES_CHARM = "15%";
	public static int[] HARI_CHARM_POINT = new int[]{0,10,10,10,10}; //교복 있는지에 따른 점수
	public static int[] HARI_CHARM_POINT2 = new int[]{0,5,10,15,20}; //헤어에 따른 추가 점수
	
	
	/// <summary>
	/// Returns a new builder on every call, so callers never share state.
	/// </summary>
	public static System.Text.StringBuilder sbBuilder(){
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		return sb;
	}
}
