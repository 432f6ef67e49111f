/*
 * Fills and runs one row of the home shop list for items of type 0, 1 or 2. setItemData stores the
 * type, lets itemDataSetting find the row's child widgets and wire the buy button, then writes the
 * name, icon, price and charm text. A click either re-equips an owned item or opens a yes/no
 * notice whose answer leads to itemBuy, which charges gold, marks the item owned and equips it.
 * Ownership lives in Prefs under MEN_ITEM_type_index keys and the equipped index under
 * MEN_ITEM_ON_type. Each equip change updates the stored charm score and tells HomeScript.
 */
using UnityEngine;



public class itemScript : MonoBehaviour {

    public GameObject object_item; // 아이템 창
    #region 아이템 창 소트 및 아이콘
    GameObject object_star; // 이벤트 별
    GameObject object_item_IconBox; // 아이템 아이콘 박스
    GameObject object_btn_buy; // 구매 버튼 관리 오브젝트   
    UILabel uiLabel_itemName; // 아이템 이름
    UILabel uiLabel_Item_ex; // 아이템 설명
    UILabel uiLabel_Item_gold; // 아이템 골드 양
    UISprite uiSp_item_icon; // 아이템 아이콘  
    UISprite uiSp_gold; // 구매 버튼   
    #endregion 
    public UISprite btn_lock; // 잠금 버튼
    UIButton btn_item; // 버튼 해답지각 아이템 구매물품 이미지 버튼
    int mItemType;

    // 메인 메뉴 창
    public TitleView titleView;   

	void Awake()
	{
		// The title view is found by a fixed path, so scene_home, UI Root, Camera and title must
		// exist when this row wakes. This assignment replaces any value set in the inspector.
		titleView = GameObject.Find("scene_home").transform.Find("UI Root").Find("Camera").Find("title").GetComponent<TitleView>();
    }
   
    public void itemTutorial_btnON()
    {
        btn_lock.gameObject.SetActive(false);
    }

	/************** Function Info **************
	장착 아이템 정보 받아와 셋팅
	**********************************************/
	public void setItemData(int itemType, int itemIndex)
    {
        // mItemType is stored first because itemDataSetting and the purchase path read it rather
        // than a parameter.
        mItemType = itemType;

        // This call must run before the label assignments below, since it looks up the widgets
        // they write to.
        itemDataSetting(itemIndex);
        uiLabel_itemName.text = ClassSingleton<StringDatas>.Instance.MEN_ITEM_NAME[itemType][itemIndex];
        uiSp_item_icon.spriteName = ImgDatas.MEN_ITEM_LIST[itemType][itemIndex];
        // Prefixing an empty string just formats the price as text, so 300 becomes "300".
        uiLabel_Item_gold.text = Strings.sbBuilder().AppendFormat("{0}{1}", string.Empty, Strings.MEN_ITME_GOLD[itemType][itemIndex]).ToString();

        if (itemType == 2)
        {
            uiLabel_Item_ex.text = "해답지";
        }
        else if (mItemType == 1)
        {
            // Hair rows show their charm points here; clothes rows get their text in
            // itemDataSetting.
            uiLabel_Item_ex.text = Strings.sbBuilder().AppendFormat("{0}{1}{2}", "호감도 ", Strings.HARI_CHARM_POINT[itemIndex], "% UP").ToString();
        }
    }

	/************** Function Info **************
	튜토리얼 들어갑니다 아이템 셋팅
	**********************************************/
	public void itemDataSetting(int itemIndex)
    {
        // Once the home tutorial is done the lock cover is hidden; before that it stays as set in
        // the scene.
        if(Prefs.getPrefsBoolean(Prefs.TUTORIAL_HOME))
        {
            btn_lock.gameObject.SetActive(false);
        }

        GameObject go_item_box = object_item.transform.Find("sp_item_box").gameObject;
        uiLabel_itemName = go_item_box.transform.Find("Label_item_name").GetComponent<UILabel>();
        object_item_IconBox = go_item_box.transform.Find("sp_item_icon_box").gameObject;
        uiSp_item_icon = object_item_IconBox.transform.Find("sp_item_icon").GetComponent<UISprite>();
        uiLabel_Item_ex = object_item_IconBox.transform.Find("Label_item_ex").GetComponent<UILabel>();

        // 버튼 유니티 컴포넌트 이벤트
        object_btn_buy = go_item_box.transform.Find("btn_buy").gameObject;
        uiSp_gold = object_btn_buy.transform.Find("sp_gold").GetComponent<UISprite>();
        uiLabel_Item_gold = object_btn_buy.transform.Find("Label_item_gold").GetComponent<UILabel>();

        btn_item = object_btn_buy.transform.GetComponent<UIButton>();
        // The button's name becomes the item index, so 3 becomes "3", which clecked_item parses
        // back to know which item was tapped.
        btn_item.name = Strings.sbBuilder().AppendFormat("{0}", itemIndex).ToString();

        // 단순히 버튼이 on/off 인지 체크후 아이템 상태 체크
        itemOnOffCheck(mItemType, itemIndex, false);

        // 아이템 버튼에 클릭이벤트를 만듬 
        EventDelegate eventDelegate = new EventDelegate(this.gameObject.GetComponent<itemScript>(), "clecked_item");
        // The delegate calls clecked_item by name with the button object as its one argument,
        // which is how the handler receives the renamed button.
        EventDelegate.Parameter parameter = new EventDelegate.Parameter();
        parameter.obj = btn_item.gameObject;
        parameter.expectedType = typeof(GameObject);
        eventDelegate.parameters[0] = parameter;
        EventDelegate.Add(btn_item.onClick, eventDelegate);

        // 메니 아이템 정보라면 해당 여자가 좋아하는 의상을 기본으로 착용하게 한다.
        if (mItemType == 0)
        {
            // 플레이중인 여자캐릭터가 좋아하는 의상을 기본 적용하게 된다.
            if (Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER) == itemIndex)
            {
                // The current character's favourite clothes get a highlighted background and the
                // CLOTHES_CHARM bonus text; every other clothes row shows a zero bonus.
                UISprite uiTemp = go_item_box.GetComponent<UISprite>();
                uiTemp.spriteName = "bg_item_p4_2"; // 황금색의 추천문구
                uiLabel_Item_ex.text = Strings.sbBuilder().AppendFormat("{0}{1}{2}", "호감도 ", Strings.CLOTHES_CHARM, " UP").ToString();
            }
            // 플레이중인 여자캐릭터 와 다르다 면
            else
            {
                uiLabel_Item_ex.text = "호감도 0% UP";
            }
        }
    }

	/************** Function Info **************
	클릭 아이템
	**********************************************/
	public void clecked_item(GameObject button)
    {
        // 클릭 금지 상태 체크
        if (Prefs.getPrefsBoolean(Prefs.CHANGE_CLICK_OFF))
        {
            // While CHANGE_CLICK_OFF is set, taps do nothing: no equip and no purchase.
            return;
        }
            
        
        // This relies on the button having been renamed to the index in itemDataSetting.
        int itemIndex = int.Parse(button.name);
        //----------------------------------------------------------------
        string itemSaveName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, mItemType, itemIndex).ToString();

		// 구매가 되어 있으면
		if(Prefs.getPrefsBoolean(itemSaveName))
		{
            //--------------------------------------------------------
            if (mItemType != 2)
            {
                // An owned item is equipped instead of bought again; an owned type 2 item does
                // nothing on tap.
                lookEquip(mItemType, itemIndex, false);
            }
			//--------------------------------------------------------

			return;
		}
        //----------------------------------------------------------------
		string text = "구입하시겠습니까?";
       
        // The index travels as the popup caller and comes back boxed to buyItem.
        Popup.Instance.OpenPopUP("notice", text, buyItem, itemIndex, true);

    }

    void buyItem(bool bOK, object caller)
    {
        if (bOK)
        {
            int itemIndex = (int)caller;
            
            // Until the home tutorial is done, only item index 0 can be bought; a yes answer for
            // any other index is dropped silently.
            if(!Prefs.getPrefsBoolean(Prefs.TUTORIAL_HOME))
            {
                // 튜토리얼이 끝나지않았는데 불샤 하려 할때
                if (itemIndex != 0)
                    return;
            }

            string itemSaveName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, mItemType, itemIndex).ToString();
            itemBuy(itemIndex, itemSaveName);
        }
    }

    /************** Function Info **************
	 도전해답지 아이템 갔다 왔다 하는 함수
	**********************************************/
    public void lookEquip(int type, int itemIndex, bool buyFlag)
    {
		int charmScore = Prefs.getPrefsInt(Prefs.LOOK_CHARM_SCORE);
		int itemON;
		int totalScore;

		if (type == 0)
        {
			int playCharacter = Prefs.getPrefsInt(Prefs.PLAY_CHARACTER_NUMBER);

			if(playCharacter == itemIndex)
			{
				// Wearing the current character's favourite clothes adds 30 to the charm score.
				Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, (charmScore + 30));
			}else
			{
				// 이전 호감 스코어 옷이 호감 상대방일 떄
				itemON = Prefs.getPrefsInt(Prefs.MEN_ITEM_ON + "_0");

				// Changing away from the favourite removes the 30, floored at 0: a score of 45
				// drops to 15, and a score of 20 drops to 0.
				if(itemON == playCharacter)
				{
					// 만약 해당 캐릭터가 좋아 하는 옷이면
					totalScore = charmScore - 30;

					if(totalScore <= 0)
					{
						totalScore = 0;
					}

					Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, totalScore);
				}
			}			
        }
        else if (type == 1)
        {
			// Hair adds its charm points only when called from a purchase, so re-equipping owned
			// hair leaves the score unchanged.
			if(buyFlag)
			{
				Prefs.setPrefsInt(Prefs.LOOK_CHARM_SCORE, (charmScore + Strings.HARI_CHARM_POINT[itemIndex]));
			}
        }
		// 장착한 heri 스코어
		string temp = Strings.sbBuilder().AppendFormat("{0}_{1}", Prefs.MEN_ITEM_ON, mItemType).ToString();
		// The equipped index is saved under the MEN_ITEM_ON key for mItemType; every caller in
		// this class passes mItemType as type.
		Prefs.setPrefsInt(temp, itemIndex);
		// This runs after both Prefs writes, so anything charmSetting reads from Prefs is already
		// updated.
		MonoSingleton<HomeScript>.Instance.charmSetting();
    }

    /************** Function Info **************
	현재 착용하고 아이템이 착용 하고 있지 않으면 착용 시킨다.
	**********************************************/
    public void itemOnOffCheck(int itemType, int itemIndex, bool click_wear)
    {
        // An unowned item falls through with nothing changed, so its price and buy sprite stay
        // visible.
        string itemSaveName = Strings.sbBuilder().AppendFormat("{0}_{1}_{2}", Prefs.MEN_ITEM, itemType, itemIndex).ToString();

        // 아이템이 구매 되어 있으면 구매처리 
        if (Prefs.getPrefsBoolean(itemSaveName))
        {                      

            // An owned item hides its price sprite and price label.
            uiSp_gold.gameObject.SetActive(false);
            uiLabel_Item_gold.gameObject.SetActive(false);
            //----------------------------------------------------------------
            if(mItemType == 2)
            {
                // An owned type 2 item shows the btn_p4_4 sprite and the button is disabled, so it
                // can't be tapped again.
                btn_item.normalSprite = "btn_p4_4";
                btn_item.enabled = false;
            }
            else
            {
                // 현재 착용하고 있는 번호를 체크
                string temp = Strings.sbBuilder().AppendFormat("{0}_{1}", Prefs.MEN_ITEM_ON, mItemType).ToString();
                int onItemIndex = Prefs.getPrefsInt(temp);

                // 아이템 구매되어 착용하지 않으면
                if (Prefs.getPrefsBoolean(itemSaveName))
                {
                    // The equipped item shows btn_p4_3, is disabled and is worn on the home
                    // character. Other owned items show btn_p4_2 and stay tappable so the player
                    // can switch to them.
                    if (itemIndex == onItemIndex)
                    {
                        btn_item.normalSprite = "btn_p4_3";
                        btn_item.enabled = false;
                        MonoSingleton<HomeScript>.Instance.setItem_Wear(mItemType, itemIndex, click_wear);
                    }
                    else
                    {
                        btn_item.normalSprite = "btn_p4_2";
                        btn_item.enabled = true;
                    }
                }
                //----------------------------------------------------------------                
            }
        }
    }

    //----------------------------------------------------------------------

    public void itemBuy(int itemIndex, string itemSaveName)
    {
        // The price comes from MEN_ITME_GOLD by type and index. If gold is short, a notice opens
        // wired to Main's offerwall callback and nothing else changes.
        if (Prefs.getPrefsGold() < Strings.MEN_ITME_GOLD[mItemType][itemIndex])
        {
            string msg = "골드가 부족합니다.";
            Popup.Instance.OpenPopUP("notice", msg, Main.Instance.goldFailOpenOfferwall, null);

            return;
        }
        //-----------------------------------------------------
        switch (mItemType)
        {
            case 0:
                // Types 0 and 1 play the item sound and type 2 plays the answer sound; any other
                // type plays nothing.
                MonoSingleton<Main>.Instance.playEffect("e_buy_item", false, 0, 0);
                break;
            case 1:
                MonoSingleton<Main>.Instance.playEffect("e_buy_item", false, 0, 0);
                break;
            case 2:
                MonoSingleton<Main>.Instance.playEffect("e_buy_answer", false, 0, 0);
                break;
        }
        //-----------------------------------------------------

        Prefs.setPrefsGold(-Strings.MEN_ITME_GOLD[mItemType][itemIndex]);

        titleView.viewGoldUI();

        // Marks the item owned, so later taps on it go to lookEquip instead of this purchase path.
        Prefs.setPrefsBoolean(itemSaveName, true);
        
        //----------------------------------------------------------------
        if (mItemType != 2)
        {
           // Buying equips the item at once with buyFlag true, which is the only path that adds
           // hair charm points.
           lookEquip(mItemType, itemIndex, true);
        }
         //----------------------------------------------------------------
        MonoSingleton<HomeScript>.Instance.setItemPurchase(mItemType, itemIndex);
    }

};
