/*
 * Lists the owned equipment of one type, picked by this panel's sibling index, either in plain
 * mode or paged over a fixed set of reused units. OnEnable works out the page count and, when
 * nothing new is pending, jumps to the page that holds the worn item. It then calls updateNewData,
 * which runs initData (stats, the pending item's values, skill rows, commonInitData) and then
 * setAllData. Page changes rerun the same path. Start shows the worn item's data and writes a
 * "worn->pending" line for every type. commonDealDataInfor builds one Hashtable per owned item.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentPanel : CreateListParent
{
	int equipmentType;

	public override void Awake()
	{
		base.Awake();
		// Must be set in Awake, because OnEnable and Start both index the per-type lists with it.
		equipmentType = CachedTransform().GetSiblingIndex();
	}
	
	// Start is called before the first frame update
	void Start()
	{
		// Unity calls Start after the first OnEnable, so by this point initData has already filled
		// the list once.
		int thiseqID = GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType];//當前裝備
		DataParent[] allData = GlobalValues.GameValues.EquipmentDataArr;
	    GlobalFuncs.ShowEquipmentData((EquipmentData)GlobalFuncs.IDFindData(thiseqID, allData, true),thiseqID);

		//參數顯示
		//變成 xx->xx格式
		int _count = System.Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;
		// With 3 worn and 5 pending, a row reads "3->5"; when nothing has changed, both sides
		// match.
		for (int i = 0; i < _count;i++)
		{
			int thiseqIDX = GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i];
			// The left of the arrow is the worn ID and the right is the chosen ID.
			string thiseqIDXLine = GlobalValues.GameValues.PlayerData.EquipNowList[i]+"->"+thiseqIDX;
			GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentRobotBody].transform.GetChild(i).gameObject.GetComponent<Text>().text = thiseqIDXLine;
		}
	}

	//初始化數據，使來互動
	void initData()
	{
	  	//初始化
	 	EquipmentData _thisEqIndexInData = System.Array.Find(GlobalValues.GameValues.EquipmentDataArr,x => x.ID == GlobalValues.GameValues.EquipmentPanelLastChooseIDList[equipmentType]);
		//數值
		if (GlobalValues.GameValues.isFirstInEquipPanel)
		{
			// Only on first entry do the sliders and numbers show the real current stats;
			// otherwise they keep the preview last set by a unit press.
			GlobalFuncs.MoveSliderChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MoveSlider_Strength],GlobalValues.GameValues.PlayerData.Strength,0.01f);
			GlobalFuncs.MoveSliderChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MoveSlider_Drive],GlobalValues.GameValues.PlayerData.Drive,0.01f);
			GlobalFuncs.MoveSliderChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MoveSlider_Calculation],GlobalValues.GameValues.PlayerData.Calculation,0.01f);
			GlobalFuncs.MoveSliderChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MoveSlider_Performance],GlobalValues.GameValues.PlayerData.Performance,0.01f);

			GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Strength],GlobalValues.GameValues.PlayerData.Strength,false,0.01f);
			GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Drive],GlobalValues.GameValues.PlayerData.Drive,false,0.01f);
			GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Calculation],GlobalValues.GameValues.PlayerData.Calculation,false,0.01f);
			GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Performance],GlobalValues.GameValues.PlayerData.Performance,false,0.01f);
		}
		//滑桿殼裝備表現
		GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Strength],"("+_thisEqIndexInData.Strength+")");
		GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Drive],"("+_thisEqIndexInData.Drive+")");
		GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Calculation],"("+_thisEqIndexInData.Calculation+")");
		GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Performance],"("+_thisEqIndexInData.Performance+")");

		//裝備技能
		Transform _skillContainTran = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_EquipmentSkill].transform;
		int _childCount = _skillContainTran.childCount;
		// Same row layout as the unit button: child 1 is the icon, child 2 is the name, and rows
		// past the skill count are hidden.
		for (int i = 0; i < _childCount;i++)
		{
			Transform _thisEqtTra = _skillContainTran.GetChild(i);
			GameObject _img = _thisEqtTra.GetChild(1).gameObject;
			GameObject _txt = _thisEqtTra.GetChild(2).gameObject;
			if (i<_thisEqIndexInData.SkillList.Count)
			{
				int skillID = _thisEqIndexInData.SkillList[i];
				//顯示技能並且 取得技能圖片
				_img.SetActive(true);
				_txt.SetActive(true);
				// Builds the key from the lowercased "skill_" prefix plus Icon, as the unit button
				// does.
				_img.GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic["Skill_".ToLower()+ (System.Array.Find(GlobalValues.GameValues.SkillDataArr,x => x.ID == skillID)).Icon];
			GlobalFuncs.SetText(_txt,GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].
				GetFieldTextForLanguage(skillID+"_name",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);
			}
			else
			{
				_img.SetActive(false);
				_txt.SetActive(false);
			}
		}
		// The owned count for this type is the number of data units handed to commonInitData.
		commonInitData(GlobalValues.GameValues.HasEquipmentWithTypeList[equipmentType].Count);
	}

	//處理UnitLists的資料 data
	protected override void commonDealDataInfor(int index)
	{
		// Keys in this table are read per unit: the name text, whether the special-body mark is
		// shown, and whether the unit can be pressed.
		Hashtable thisUnitValue = new Hashtable();
		int thiseqID = GlobalValues.GameValues.HasEquipmentWithTypeList[equipmentType][index];
		thisUnitValue.Add("textMesh_name",GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(thiseqID+"_name",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));

	  	bool eqInteract = true;
		// The currently pending item's unit is made non-interactable, so it cannot be picked a
		// second time.
		if (thiseqID == GlobalValues.GameValues.EquipmentPanelLastChooseIDList[equipmentType])
		{
			eqInteract = false;
		}
		// IDs found in SPECIAL_BODY_LIST turn on the extra "Set" text on their unit.
		if (GlobalValues.EQUIPMENT_PARAMETER.SPECIAL_BODY_LIST.Contains(GlobalValues.GameValues.HasEquipmentWithTypeList[equipmentType][index]))
		{
			thisUnitValue.Add("active_textMesh_Set",true);
		}
		else
		{
			thisUnitValue.Add("active_textMesh_Set",false);
		}
		thisUnitValue.Add("unitInteractable",eqInteract);
		unit_lists_data.Add(thisUnitValue);
	}
	protected override void dealMoreThanAllDataUnit()
	{
		Hashtable thisUnitValue = new Hashtable();
		// Filler units past the real data are hidden completely unless is_show_the_no_data_unit is
		// set.
		if (!is_show_the_no_data_unit){thisUnitValue.Add("activeAll",false);}
		unit_lists_data.Add(thisUnitValue);
	}

	protected override void OnEnable()
	{
        if(is_custom && is_page)
		{
	        int cut = custom_create_units.Length;
	        int all = GlobalValues.GameValues.HasEquipmentWithTypeList[equipmentType].Count;
	        // This is a ceiling division: 12 items at 5 per page gives 12/5 + 1 = 3 pages, while
	        // 10 items gives 3, minus 1 because the remainder is 0, so 2. With 0 items the result
	        // is 0 pages.
	        pages = all/cut + 1;
	        if(all%cut == 0)
	        {
	        	pages -=1;
	        }
	        //換頭時確認是否需要頁面記錄上次
	        int numberIndex = GlobalValues.GameValues.HasEquipmentWithTypeList[equipmentType].IndexOf(GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType]);
	        // Only when nothing new is pending does the panel jump to the worn item's page; index
	        // 7 at 5 per page gives 7/5 + 1 = 2. If the worn ID is not owned, IndexOf returns -1,
	        // and -1/5 truncates to 0, giving page 1.
	        if (GlobalValues.GameValues.EquipmentPanelLastChooseIDList[equipmentType] == GlobalValues.GameValues.PlayerData.EquipNowList[equipmentType])
	        {
	        	pageNowNumber = numberIndex/custom_create_units.Length + 1;
	        }
    	}

		// The data is rebuilt before base.OnEnable runs, so the base class sees the current lists.
		updateNewData();
		base.OnEnable();
	}

	public override void WhenPageChangeDo()
	{
		// A new page changes which owned IDs the reused units stand for, so the full data pass
		// runs again.
		updateNewData();
	}

    public void updateNewData()
    {
    	// initData fills the stats and unit data first; setAllData runs after it.
    	initData();
    	setAllData();
    }


}
