/*
 * Handles a press on one unit in an equipment type's list and turns it into a preview of that
 * choice. The pressed unit is resolved to an equipment ID through HasEquipmentWithTypeList and
 * stored as the pending choice for its type in EquipmentPanelLastChooseIDList. The execute button
 * is then enabled only if the pending choices differ from what is worn. After that the highlight,
 * surface, bug check, stat sliders and numbers, the item's own stat values and its skill rows are
 * refreshed. Start must run before OnBtn, because it caches the type index and the owning
 * EquipmentPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnEquipmentUnit : BtnCtrlParent
{
	private BtnCommonFunc btnCommonFunc = new();

	private int thisBtnIndex;//本身在服裝群中的位置
	private int pageBtnIndex;//本身在該區裏的位置,分頁的話，才有用
	private int thisEquipmentType;
	private int thiseqID;
	private EquipmentData thisEqIndexInData;
	private GameObject thisEqTypeTextObj;//當前裝備類別的名稱
	private EquipmentPanel ctrlPanel;

	void Start()
	{
		// The unit sits two levels below a container whose sibling index is the equipment type,
		// and the same index picks the EquipmentPanel child in the list panel, so both hierarchies
		// must keep type order.
		thisEquipmentType = CachedTransform().parent.parent.GetSiblingIndex();
		ctrlPanel = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(thisEquipmentType).gameObject.GetComponent<EquipmentPanel>();
		if (ctrlPanel.is_custom && ctrlPanel.is_page)
		{
			// In paged custom mode this is the unit's slot in the reused unit array, which stays
			// fixed across pages; IndexOf gives -1 if the object is not in it.
			pageBtnIndex = System.Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject());
		}
		
	}

    public override void OnBtn()
    {
    	if (ctrlPanel.is_custom && ctrlPanel.is_page)
		{	
    		// Converts a page slot to a list index; with 5 units per page, slot 1 on page 3 gives
    		// 1 + 5 * (3 - 1) = 11.
    		thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1);
    	}
    	else
    	{
    		// Without paging, the unit's sibling order is taken to match the owned-ID list order
    		// directly.
    		thisBtnIndex = CachedTransform().GetSiblingIndex();
    	}
    	
    	// The index must be within the owned list for this type, or the indexer throws.
    	thiseqID = GlobalValues.GameValues.HasEquipmentWithTypeList[thisEquipmentType][thisBtnIndex];
		thisEqIndexInData = System.Array.Find(GlobalValues.GameValues.EquipmentDataArr,x => x.ID == thiseqID);
		thisEqTypeTextObj = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentRobotBody].transform.GetChild(thisEquipmentType).gameObject;
		//換頭換身，存ID就好。LastChooseID記得是交付的
    	GlobalValues.GameValues.EquipmentPanelLastChooseIDList[thisEquipmentType] = thiseqID;
    	// Enables execute when any slot's pending ID differs from the worn one, so picking back
    	// the worn item disables it again.
    	if (!isEquipSame())
    	{
	    	GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = true;//確定執行成立
    	}
    	else
    	{
    		GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = false;
    	}
    	if (ctrlPanel.is_custom && ctrlPanel.is_page)
    	{
    		// The paged Toggle gets the whole unit array, this unit's slot, the current page and
    		// the total owned count.
    		btnCommonFunc.Toggle(ctrlPanel.custom_create_units, System.Array.IndexOf(ctrlPanel.custom_create_units,CachedGameObject()), ctrlPanel.GetNowPage(), GlobalValues.GameValues.HasEquipmentWithTypeList[thisEquipmentType].Count);
    	}
    	else
    	{
    		btnCommonFunc.Toggle(CachedGameObject(), CachedTransform());
    	}
		// Applies the chosen item's look right away as a preview, before anything is executed.
		GlobalFuncs.EquipSurface(thiseqID);
		//偵測bug
		if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max)
		{
			// Only type 2 passes its own ID as the second argument, paired with slot 1's pending
			// ID; every other type passes 0 instead. The check only runs while Bugs is below Max
			// of the first EquipBugDataArr entry.
			if (thisEquipmentType==2)
			{
				GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1],thiseqID);
			}
			else{
				GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1],0);
			}
		}
		//顯示畫面
	    int _thisStrength = GlobalValues.GameValues.PlayerData.StrengthBase;
	    int _thisDrive = GlobalValues.GameValues.PlayerData.DriveBase;
	    int _thisCalculation = GlobalValues.GameValues.PlayerData.CalculationBase;
	    int _thisPerformance = GlobalValues.GameValues.PlayerData.PerformanceBase;
	    // The preview starts from base stats and adds the stats of each pending item, one per
	    // slot.
	    for (int i = 0; i < GlobalValues.GameValues.EquipmentPanelLastChooseIDList.Count;i++)
	    {
			EquipmentData _eqData = System.Array.Find(GlobalValues.GameValues.EquipmentDataArr,x => x.ID == GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
			_thisStrength += _eqData.Strength;
			_thisDrive += _eqData.Drive;
			_thisCalculation += _eqData.Calculation;
			_thisPerformance += _eqData.Performance;
	    }
	    //裝備技能
	    int _thisBaseStrength = 0;
	    int _thisBaseDrive = 0;
	    int _thisBaseCalculation = 0;
	    int _thisBasePerformance = 0;
	    // This second pass sums the stats of the items actually worn, so that their share can be
	    // removed from the current totals below.
	    for (int i = 0; i < GlobalValues.GameValues.PlayerData.EquipNowList.Count;i++)
	    {
			EquipmentData _eqData = System.Array.Find(GlobalValues.GameValues.EquipmentDataArr,x => x.ID == GlobalValues.GameValues.PlayerData.EquipNowList[i]);
			_thisBaseStrength += _eqData.Strength;
			_thisBaseDrive += _eqData.Drive;
			_thisBaseCalculation += _eqData.Calculation;
			_thisBasePerformance += _eqData.Performance;
	    }
	    // What is left after removing the worn items and base is the bonus from other sources. For
	    // example, Strength 30, base 10 and worn items worth 15 leave 5; if the pending items add
	    // 20, the preview is 10 + 20 + 5 = 35.
	    _thisBaseStrength = GlobalValues.GameValues.PlayerData.Strength - _thisBaseStrength - GlobalValues.GameValues.PlayerData.StrengthBase;
	    _thisBaseDrive = GlobalValues.GameValues.PlayerData.Drive - _thisBaseDrive - GlobalValues.GameValues.PlayerData.DriveBase;
	    _thisBaseCalculation = GlobalValues.GameValues.PlayerData.Calculation - _thisBaseCalculation - GlobalValues.GameValues.PlayerData.CalculationBase;
	    _thisBasePerformance = GlobalValues.GameValues.PlayerData.Performance - _thisBasePerformance - GlobalValues.GameValues.PlayerData.PerformanceBase;
	    // Adding the leftover keeps non-equipment bonuses in the preview, so it matches what
	    // Strength would become after equipping.
	    _thisStrength += _thisBaseStrength;
	    _thisDrive += _thisBaseDrive;
	    _thisCalculation += _thisBaseCalculation;
	    _thisPerformance += _thisBasePerformance;

		// Sliders and numbers move to the previewed totals with the same 0.01f step as the panel's
		// first display.
		GlobalFuncs.MoveSliderChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MoveSlider_Strength],_thisStrength,0.01f);
		GlobalFuncs.MoveSliderChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MoveSlider_Drive],_thisDrive,0.01f);
		GlobalFuncs.MoveSliderChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MoveSlider_Calculation],_thisCalculation,0.01f);
		GlobalFuncs.MoveSliderChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MoveSlider_Performance],_thisPerformance,0.01f);

		GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Strength],_thisStrength,false,0.01f);
		GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Drive],_thisDrive,false,0.01f);
		GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Calculation],_thisCalculation,false,0.01f);
		GlobalFuncs.NumberChange(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Player_Performance],_thisPerformance,false,0.01f);

		// These texts show only the pressed item's own contribution, wrapped in parentheses, not
		// the totals.
		GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Strength],"("+thisEqIndexInData.Strength+")");
		GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Drive],"("+thisEqIndexInData.Drive+")");
		GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Calculation],"("+thisEqIndexInData.Calculation+")");
		GlobalFuncs.SetText(GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Text_Eq_Performance],"("+thisEqIndexInData.Performance+")");

		Transform _skillContainTran = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.Group_EquipmentSkill].transform;
		// Each skill row uses child 1 as its icon and child 2 as its name. Rows past the item's
		// skill count are hidden, so an item with no skills hides every row.
		int _childCount = _skillContainTran.childCount;
		for (int i = 0; i < _childCount;i++)
		{
			Transform _thisEqtTra = _skillContainTran.GetChild(i);
			GameObject _img = _thisEqtTra.GetChild(1).gameObject;
			GameObject _txt = _thisEqtTra.GetChild(2).gameObject;
			if (i<thisEqIndexInData.SkillList.Count)
			{
				int skillID = thisEqIndexInData.SkillList[i];
				//顯示技能並且 取得技能圖片
				_img.SetActive(true);
				_txt.SetActive(true);
				// The sprite key is "skill_" plus the skill's Icon; only the prefix is lowercased,
				// so Icon must match the key's case.
				_img.GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic["Skill_".ToLower()+ (System.Array.Find(GlobalValues.GameValues.SkillDataArr,x => x.ID == skillID)).Icon];
		// The name is read from the skill text table under "<skillID>_name" in the current
		// language setting.
		GlobalFuncs.SetText(_txt,GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].
			GetFieldTextForLanguage(skillID+"_name",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);
			
			}
			else
			{
				_img.SetActive(false);
				_txt.SetActive(false);
			}

		}


    }


	/// <summary>
	/// Walks the pending list's length and indexes the worn list at the same positions, so the worn
	/// list must be at least as long.
	/// </summary>
	bool isEquipSame()
    {
  	  bool equalcheck=true;
  	  int length = GlobalValues.GameValues.EquipmentPanelLastChooseIDList.Count;
	    for (int i = 0; i < length;i++)
	    {
	      	if(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i] != GlobalValues.GameValues.PlayerData.EquipNowList[i])
	      	{
	      		equalcheck=false;
	      		break;
	      	}
	    }
  	  return equalcheck;
    }
}
