/*
 * Holds the game's display text and asset names as jagged arrays indexed by position, read through
 * the singleton Instance except DATE_LIST_NAME, which is static. Parallel arrays share one order:
 * a character's index picks the same entry in GIRL_CHARACTER_NAME and in the first row of
 * CHARACTER_PROFILE.
 */
using UnityEngine;

public class StringDatas : ClassSingleton<StringDatas>{
	
	
	
	/// <summary>
	/// Five rows of five place names; each row lists the same places in a different order.
	/// </summary>
	public static string[][] DATE_LIST_NAME = new string[][]{
		new string[]{"야구장","디저트 뷔페","영화관","기차역","애견카페"},
		new string[]{"영화관","애견카페","기차역","야구장","디저트 뷔페"},
		new string[]{"기차역","디저트 뷔페","야구장","애견카페","영화관"},
		new string[]{"기차역","디저트 뷔페","야구장","영화관","애견카페"},
		new string[]{"야구장","애견카페","영화관","디저트 뷔페","기차역"}
	};
	/// <summary>
	/// Matches DATE_LIST_NAME cell for cell, e.g. [1][0] holds 영화관 there and cinema here, so
	/// changing one order requires changing the other.
	/// </summary>
	public string[][] DATE_LIST_FILE_NAME = new string[][]{
		new string[]{"baseball","dessert"  ,"cinema" ,"train","petdog"},
		new string[]{"cinema" ,"petdog"    ,"train"  ,"baseball","dessert"},
		new string[]{"train"  ,"dessert"   ,"baseball","petdog","cinema"},
		new string[]{"train"  ,"dessert"   ,"baseball","cinema","petdog"},
		new string[]{"baseball","petdog"   ,"cinema","dessert","train"},
	};
	
	/// <summary>
	/// Three tips, each split onto two lines by \n.
	/// </summary>
	public string[] TIP_MESSAGE = new string[]{
		"헤어를 구매하면 착용하지 않아도 매력이 올라가요!\n한번 구매한 아이템은 사라지지 않습니다.",
		"그녀와 같은 교복을 입으면 매력이 Up!\n한번 구매한 아이템은 사라지지 않습니다.",
		"해답지를 구매하면 해피엔딩이 더 가까워져요!\n한번 구매한 아이템은 사라지지 않습니다."
	};
	
	/// <summary>
	/// Three rows of five names, the same 3 by 5 shape as Strings.MEN_ITME_GOLD and
	/// Strings.MEN_ITEM_SIZE.
	/// </summary>
	public string[][] MEN_ITEM_NAME = new string[][]{
															new string[]{"유미학교 교복","다은학교 교복","단비학교 교복","희연학교 교복","수정학교 교복"},
															new string[]{"생머리","언발란스컷","댄디볼륨펌","가르마펌","리젠트컷+염색"},
															new string[]{"유미 해답지","다은 해답지","단비 해답지","희연 해답지","수정 해답지"}
														};
	
	/// <summary>
	/// Entry 0 of every row is empty, so only indexes 1 to 4 carry text; the bracketed hex codes
	/// color the text up to each closing [-].
	/// </summary>
	public string[][] PREVIEW_CHARACTER_PROFILE = new string[][]{
		new string[]{"","남자? 글쎄,\n별 관심없는데.","우웅~ 심심해.\n나랑 놀아줘!","부족하지만,\n잘 부탁해요.","지금 나 부른 거야?\n아니면 말고."},
		new string[]{"","...안 알려줘.","나? 고등학생이라구!","비밀이에요!","고등학교 2학년. 왜?"},
		new string[]{"","[000000]너, 나 좋아하는 거야?\n알 듯 모를 듯,\n[fd3e2b]톡 쏘는 매력의 그녀![-][-]","[000000]이렇게 귀여워도 되나?\n애교 만점,\n[fd3e2b]아담한 매력의 그녀![-][-]","[000000]상냥하고 성숙하지만,\n가끔은 여리다구!\n[fd3e2b]여성스러운 매력의 그녀![-][-]","[000000]학교의 유명인!\n어디서 많이 본 것만 같은데...?\n[fd3e2b]쿨한 매력의 그녀![-][-]"},
	};
	/// <summary>
	/// Row 0 holds name, age and height and row 1 a description, each five entries long in
	/// GIRL_CHARACTER_NAME's order.
	/// </summary>
	public string[][] CHARACTER_PROFILE = new string[][]{
			new string[]{"이름:김유미\n나이:18세\n키:163cm",
													"이름:서다은\n나이:18세\n키:165cm",
													"이름:정단비\n나이:17세\n키:156cm",
													"이름:채희연\n나이:23세\n키:164cm",
													"이름:문수정\n나이:18세\n키:166cm"
													},
			new string[]{					"활발하고 똑똑한 친구로\n반의 반장을 맡고 있다.\n항상 웃는 얼굴로\n이것저것 잘 챙겨주는\n상냥한 성격이다.",
											"아빠 회사 상사의 딸으로,\n차갑고 시크해 보이는 여자아이.\n하지만 툭툭 내뱉는 말 속에\n가끔 진심이 섞여 있기도?\n의외로 바른생활 소녀 타입.",
											"중학교 때 같이 동아리 활동을 했었던\n한 학년 후배 동생.\n작고 아담한 체격으로\n보호 본능을 마구 불러일으킨다.\n한때 내가 짝사랑했던 여자애.",
											"나와 비슷한 시기에 이 학교로 온\n교생 선생님이다.\n남학생들이 꿈꾸는\n로망 속 여대생의 모습이 있다면,\n바로 이런 모습이겠지?",
											"우월한 키와 몸매, 얼굴을 가진\n학교의 유명인이다.\n아니, 학교 밖에서도 유명할지도?\n이리저리 돌려 말하는 것을 싫어하는\n화끈하고 쿨한 성격."
			}
	};
	
	public string[] GIRL_CHARACTER_NAME = new string[]{"김유미",
														"서다은",
														"정단비",
														"채희연",
														"문수정"};
	
	/// <summary>
	/// Five rows of three short status texts; TALK_STATE_MESSAGE_IMPOSSIBLE has the same shape.
	/// </summary>
	public string[][] TALK_STATE_MESSAGE_POSSIBLE = new string[][]{
																	new string[]{"으쌰으쌰♥","ㅂㄱㅅㄴ...?","학교가구싶당ㅋㅋ"},
																	new string[]{"ㅋㅋㅋ","배고파@_@","심심해놀아줘"},
																	new string[]{"♡","콘서트! D-10!","나 꿍꼬또 기싱꿍꼬또"},
																	new string[]{"5주♥","천천히 확실하게!","두근두근 :)"},
																	new string[]{"잉끼BJ","365일 다이어터","카톡좀 보내지?ㅋㅋㅋ"}
																};
																
	public string[][] TALK_STATE_MESSAGE_IMPOSSIBLE = new string[][]{
																	new string[]{"그저그런.","흠","우울해ㅜ"},
																	new string[]{".","카톡X","핸드폰 안봄"},
																	new string[]{"ㅇ ㄴ","공부공부","힘내자"},
																	new string[]{"휴","괜찮아","정신차리기!"},
																	new string[]{"다시 시작","No problem.","졸업하고싶다"}
																};
}
