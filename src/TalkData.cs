/*
 * Defines three record classes that keep every value as a string and expose it through int or
 * string properties. Setters store value.ToString(), and int getters parse that text on each read,
 * so setting 7 stores "7" and every later read parses it back to 7; the string-typed TalkData
 * properties return the stored text unchanged.
 */
using UnityEngine;

public class PhotoData
{
	public PhotoData(){}
	
	/// <summary>
	/// Starts null, so reading groupNo before setting it throws ArgumentNullException from
	/// int.Parse; girlNo and have behave the same.
	/// </summary>
	private string mGroupNo;
	private string mGirlNo;
	private string mHave;
	
	public int groupNo{
		set{mGroupNo = value.ToString();}
		get {return int.Parse(mGroupNo);}
	}
	
	public int girlNo{
		set{mGirlNo = value.ToString();}
		get {return int.Parse(mGirlNo);}
	}
	
	public int have{
		set{mHave = value.ToString();}
		get {return int.Parse(mHave);}
	}
}

/// <summary>
/// Holds girlNo, day, btnNo and an x, y pair, all as integer properties over string fields.
/// </summary>
public class SkinshipBtnData
{
	public SkinshipBtnData(){}
	
	/// <summary>
	/// As in PhotoData, all five fields start null and throw on a read before the first set.
	/// </summary>
	private string mGirlNo;//캐릭터 번호
	private string mDay;//날짜
	private string mBtnNo;//버튼 번호
	private string mX;
	private string mY;
	
	public int girlNo{
		set{mGirlNo = value.ToString();}
		get {return int.Parse(mGirlNo);}
	}
	
	public int day{
		set{mDay = value.ToString();}
		get {return int.Parse(mDay);}
	}
	
	public int btnNo{
		set{mBtnNo = value.ToString();}
		get {return int.Parse(mBtnNo);}
	}
	
	public int x{
		set{mX = value.ToString();}
		get {return int.Parse(mX);}
	}
	
	public int y{
		set{mY = value.ToString();}
		get {return int.Parse(mY);}
	}
}


/// <summary>
/// Holds text fields and three parallel choice slots, select1 to select3, each with a message, tag
/// and point.
/// </summary>
public class TalkData
{
	public TalkData(){}
	//속성
	private string mType = string.Empty;
	/// <summary>
	/// Most fields start empty: the string properties then return "", but an int property read
	/// before its setter runs throws FormatException.
	/// </summary>
	private string mAnimation = string.Empty;
	private string mBgm = string.Empty;
	private string mSound = string.Empty;
	private string mBackground = string.Empty;
	private string mBackground_title = string.Empty;
	private string mName = string.Empty;
	private string mCharacter = string.Empty;
	private string mCharacter_face = string.Empty;
	private string mCharacter_ani = string.Empty;
	private string mMessage = string.Empty;
	private string mSelect1_message = string.Empty;
	private string mSelect2_message = string.Empty;
	private string mSelect3_message = string.Empty;
	private string mSelect1_tag = string.Empty;
	private string mSelect2_tag = string.Empty;
	private string mSelect3_tag = string.Empty;
	private string mSelect1_point = string.Empty;
	private string mSelect2_point = string.Empty;
	private string mSelect3_point = string.Empty;
	/// <summary>
	/// Starts at "0", unlike the empty fields, so tag reads 0 without ever being set; top_point
	/// does the same.
	/// </summary>
	private string mTag = "0";
	private string mTop_point = "0";

	//Acc
	
	//type
	public int type{
		// Parsed again on each read, so code that reads type repeatedly pays for int.Parse each
		// time.
		set{mType = value.ToString();}
		get {return int.Parse(mType);}
	}
	
	//animation
	public int animation{
		set{mAnimation = value.ToString();}
		get {return int.Parse(mAnimation);}
	}
	
	//bgm effect
	public string bgm{
		// The setter calls ToString on an incoming string, which returns the same text; assigning
		// null throws NullReferenceException.
		set{mBgm = value.ToString();}
		get {return mBgm;}
	}
	
	//sound effect
	public int sound{
		set{mSound = value.ToString();}
		get {return int.Parse(mSound);}
	}
	
	//background
	public string background{
		set{mBackground = value.ToString();}
		get {return mBackground;}
	}
	
	//background_title
	public string background_title{
		set{mBackground_title = value.ToString();}
		get {return mBackground_title;}
	}
	
	//name
	public string name{
		set{mName = value.ToString();}
		get {return mName;}
	}
	
	//character
	public string character{
		set{mCharacter = value.ToString();}
		get {return mCharacter;}
	}
	
	public string character_face{
		set{mCharacter_face = value.ToString();}
		get {return mCharacter_face;}
	}
	
	public string character_ani{
		set{mCharacter_ani = value.ToString();}
		get {return mCharacter_ani;}
	}
	
	//message
	public string message{
		set{mMessage = value.ToString();}
		get {return mMessage;}	
	}
	
	//select1_message
	public string select1_message{
		set{mSelect1_message = value.ToString();}
		get {return mSelect1_message;}	
	}
	
	
	//select2_message
	public string select2_message{
		set{mSelect2_message = value.ToString();}
		get {return mSelect2_message;}	
	}
	
	//select3_message
	public string select3_message{
		set{mSelect3_message = value.ToString();}
		get {return mSelect3_message;}	
	}
	
	//select1_tag 
	public int select1_tag{
		// Read each select tag only after setting it: unlike tag, the three select tags and points
		// have no "0" default.
		set{mSelect1_tag = value.ToString();}
		get {return int.Parse(mSelect1_tag);}	
	}
	
	//select2_tag 
	public int select2_tag{
		set{mSelect2_tag = value.ToString();}
		get {return int.Parse(mSelect2_tag);}	
	}
	
	//select3_tag 
	public int select3_tag{
		set{mSelect3_tag = value.ToString();}
		get {return int.Parse(mSelect3_tag);}	
	}
	
	//select1_point 
	public int select1_point{
		set{mSelect1_point = value.ToString();}
		get {return int.Parse(mSelect1_point);}	
	}
	
	//select2_point 
	public int select2_point{
		set{mSelect2_point = value.ToString();}
		get {return int.Parse(mSelect2_point);}	
	}
	
	//select3_point 
	public int select3_point{
		set{mSelect3_point = value.ToString();}
		get {return int.Parse(mSelect3_point);}	
	}	
	
	public int tag{
		set{mTag = value.ToString();}
		get {return int.Parse(mTag);}	
	}
	
	public int top_point{
		set{mTop_point = value.ToString();}
		get {return int.Parse(mTop_point);}	
	}
}
