/*
 * Handles a click on one slot of the invention list. It works out which invention the slot stands
 * for and stores the resulting equipment, cost and ID in GlobalValues.GameValues for the execute
 * step. It then fills the info text, stat texts, skill group and concept group, and previews the
 * item on the character. Finally it decides whether the execute button is enabled by checking
 * concepts, then money, ownership and action time. Start must run before OnBtn, because OnBtn
 * reads the equipment type and panel that Start caches.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;


public class BtnInventionUnit : BtnCtrlParent {
  /// <summary>
  /// Index into this type's invention list. It is recomputed on every click, and in paged mode it
  /// includes the page offset.
  /// </summary>
  private int thisBtnIndex;
  /// <summary>
  /// Position of this button among the panel's reusable page slots, found once in Start. It is set
  /// only when the panel is custom and paged, and otherwise stays 0.
  /// </summary>
  private int pageBtnIndex;
  /// <summary>
  /// Equipment type 0, 1 or 2, matching Head, Body and Limbs in part_name below. It is taken from
  /// the grandparent's sibling index, so the list hierarchy order must match the type order.
  /// </summary>
  private int thisEquipmentType;
  private InventionPanel ctrlPanel; 
  private BtnCommonFunc btnCommonFunc = new BtnCommonFunc();

  private void Start() {
    thisEquipmentType = CachedTransform().parent.parent.GetSiblingIndex();
    // The list panel has one child per equipment type, in the same order as the types, so that
    // index picks this button's InventionPanel.
    ctrlPanel = GlobalValues.GameObjs.
                InventionPanelObjsDict[GlobalValues.GameObjs.
                InventionPanelObjsDict_ENUM.InventionListPanel].
                transform.GetChild(thisEquipmentType).
                gameObject.GetComponent<InventionPanel>();
    if (ctrlPanel.is_custom && ctrlPanel.is_page) {
      // IndexOf returns -1 when this object is not one of custom_create_units.
      pageBtnIndex = Array.IndexOf(ctrlPanel.custom_create_units, CachedGameObject());
    }
  }

  public override void OnBtn() {
    if (ctrlPanel.is_custom && ctrlPanel.is_page) {
      // Slot index plus one full page of slots per earlier page. For example, with 5 slots, page 3
      // and slot 2, the index is 2 + 5 * 2 = 12.
      thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1);
    } else {
      // Without paging every button sits directly in the list, so its sibling index is already the
      // list index.
      thisBtnIndex = CachedTransform().GetSiblingIndex();
    }
    GlobalValues.GameValues.InventionBtnLastChosenIndex = thisBtnIndex;
    InventionData tmpInvention;
    // Turns the slot into an invention ID through HasInventionListWithTypeArr for this type, then
    // finds that invention's data. Its GotID then leads to the equipment data.
    tmpInvention = Array.Find(GlobalValues.GameValues.InventionDataArr,
                   x => x.ID == GlobalValues.GameValues.HasInventionListWithTypeArr[thisEquipmentType][thisBtnIndex]);
    
    PlayerHasEquipItemUnit _tmp = new PlayerHasEquipItemUnit();
    UpdatePlayerEquipment _tmpFunc = new UpdatePlayerEquipment();
    EquipmentData tmpEqData = Array.Find(GlobalValues.GameValues.EquipmentDataArr,   
                             x => x.ID == tmpInvention.GotID);

    _tmp.ID = tmpEqData.ID;
    // InitUnit fills the rest of the unit from the equipment ID, and the result is cast back
    // before it is stored.
    _tmp = (PlayerHasEquipItemUnit)_tmpFunc.InitUnit(tmpEqData.ID, _tmp);
    // InventDoExecute reads these three values later to add the equipment and charge the money, so
    // they must be set before the player executes.
    GlobalValues.GameValues.InventionResultEquipment = _tmp;
    GlobalValues.GameValues.InventionResultNeedMoney = tmpInvention.NeedMoney;
    GlobalValues.GameValues.InventionResultID = tmpInvention.ID;

    // showAllVarValue writes the equipment's fields into the info text first. The lines below
    // append to that text with +=, so this call must come before them.
    GlobalFuncs.showAllVarValue(tmpEqData, 
    GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo],false);
    GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += ("\n這個需要金錢:\n" +
            GlobalValues.GameValues.InventionResultNeedMoney + "\n");
    // The concept loop further down appends each needed concept ID after this header.
    GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += "\n這個需要概念ID:\n";
    
    //預覽開發裝備時Apply該部位的假衣物
    GlobalValues.GameValues.EquipmentPanelLastChooseIDList[0] = 10001;
    GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1] = 11001;
    GlobalValues.GameValues.EquipmentPanelLastChooseIDList[2] = 12001;
    GlobalFuncs.EquipSurface(10001);  //裝備衣服先由預設裝備開始,以便把"藍圖設計"頭裝覆蓋掉
    GlobalFuncs.EquipSurface(11001);  //裝備衣服先由預設裝備開始,以便把"藍圖設計"身體覆蓋掉
    GlobalFuncs.EquipSurface(12001);  //裝備衣服先由預設裝備開始,以便把"藍圖設計"腳覆蓋掉
    // After the reset, only the slot of this type is replaced by the invented item, so the preview
    // shows it with default parts everywhere else.
    GlobalValues.GameValues.EquipmentPanelLastChooseIDList[thisEquipmentType] = tmpEqData.ID;
    GlobalFuncs.EquipSurface(tmpEqData.ID);

    // The bug check runs only while the player's Bugs count is below the Max of the first
    // EquipBugDataArr entry.
    if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max) {
      if (thisEquipmentType == 2) //腳的裝備造成"搭便車",會同時做出第二個腳裝備
      {
        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], tmpEqData.ID); //專門處理腳裝備"搭便車"造成衣服重疊的狀況
      } else {
        // Other types pass 0 as the second ID, so the check uses only the item in slot 1.
        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1], 0);
      }
    }

    GlobalFuncs.RobotMaterial("Aino_FX_Invention_1", "");
    // part_name stays empty for a type outside 0 to 2, and the second effect call then gets an
    // empty part.
    string part_name = "";
    if (thisEquipmentType == 0) {
      part_name = "Head";
    } else if (thisEquipmentType == 1) {
      part_name = "Body";
    } else if (thisEquipmentType == 2) {
      part_name = "Limbs";
    }
    GlobalFuncs.RobotMaterial("Aino_FX_Invention_2", part_name);
    GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_NeedMoney], GlobalValues.GameValues.InventionResultNeedMoney.ToString(),false,false); 

    GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_EquipmentName], //裝備名稱是共同設計的位置,不用動態切換
    GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].
    GetFieldTextForLanguage(tmpEqData.ID + "_name",  GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);

    GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Strength], tmpEqData.Strength.ToString(),false,false);

    GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Drive], tmpEqData.Drive.ToString(),false,false);

    GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Calculation], tmpEqData.Calculation.ToString(),false,false);

    GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Performance], tmpEqData.Performance.ToString(),false,false);

    //顯示裝備技能
    Transform targetTag = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_EquipmentSkill].transform;
    // Each skill slot holds its icon at child 1 and its text at child 2. Slots past the
    // equipment's SkillList are hidden, so with 4 slots and 2 skills, slots 0 and 1 show and slots
    // 2 and 3 hide.
    int tagCount = targetTag.childCount;

    for (int i = 0; i < tagCount; i++) {
      Transform child = targetTag.GetChild(i);
      GameObject skillIcon = child.GetChild(1).gameObject;
      GameObject skillText = child.GetChild(2).gameObject;
      if (i < tmpEqData.SkillList.Count) {
        int skillID = tmpEqData.SkillList[i];
        skillIcon.SetActive(true);
        skillText.SetActive(true);
        // The sprite key is "skill_" plus the skill's Icon value. A key missing from SprResLoadDic
        // makes the Dictionary indexer throw.
        skillIcon.GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic["Skill_".ToLower() + Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == skillID).Icon];
        GlobalFuncs.SetText(skillText,  GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].
      GetFieldTextForLanguage(skillID + "_name",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);
      } else {
        skillIcon.SetActive(false);
        skillText.SetActive(false);
      }
    }

    //根據裝備需要的概念數量動態顯示概念組(會根據是否已經擁有該概念而動態切換成問號或有圖的圖示)
    targetTag = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_InventionConcept].transform;
    tagCount = targetTag.childCount;
    // The list is rebuilt on every click and uses the same indexes as the concept slots.
    // InventionConceptMouseOverEvent reads it by slot index for its tooltips.
    GlobalValues.GameValues.InventionConceptDesList = new List<string>();
    for (int i = 0; i < tagCount; i++) {
      Transform child = targetTag.GetChild(i);
      GameObject conceptIcon = child.GetChild(1).gameObject;
      GameObject conceptText = child.GetChild(2).gameObject;
      if (i < tmpInvention.NeedConceptIDList.Count) {
        int conceptID = tmpInvention.NeedConceptIDList[i];
        conceptIcon.SetActive(true);
        conceptText.SetActive(true);

        // _isHad is 0 or 1 and becomes the sprite key suffix, so each concept icon needs two
        // sprites, such as "backpackitem_<Icon>_0" and "backpackitem_<Icon>_1".
        int _isHad = 0;
        if (GlobalValues.GameValues.PlayerData.HasConceptList.Contains(conceptID)) //有該筆裝備才需要顯示該裝備的資料
        {
          _isHad = 1;
        }

        conceptIcon.GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic["BackpackItem_".ToLower() + Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == conceptID).Icon + "_" + _isHad];
        string conceptTitle = "";

        if (_isHad==1) //有該筆裝備才需要顯示該裝備的資料
        {
            GlobalFuncs.SetText(conceptText,  GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].
            GetFieldTextForLanguage(conceptID + "_name",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);
            
        }else //不足具有該藍圖的話顯示出?來
        {
            conceptTitle = "????";
            GlobalFuncs.SetText(conceptText,conceptTitle,false,true); //沒有是問號
        }

    
        // A description is added for every shown concept, owned or not, so entry i stays aligned
        // with slot i.
        GlobalValues.GameValues.InventionConceptDesList.Add(GlobalValues.TIP_PARAMETER.DEFAULT_CONTENT_COLOR + //這樣是為了同一道具的內容所需要換行的地方,有組成換行,可以方便改顏色
        GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].
        GetFieldTextForLanguage(conceptID + "_description",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + "</color>");

      } else {
        conceptIcon.SetActive(false);
        conceptText.SetActive(false);
      }
    }

    //根據該概念組的種類以及需要數量來判斷是否有符合的顏色
    bool _haveEnoughConcrpt = true;

    //開始判定這個裝備"所需要的概念"
    for (int NCLI = 0;NCLI < tmpInvention.NeedConceptIDList.Count;NCLI ++)
    {

        // Each needed concept is appended to the info text. A missing one clears
        // _haveEnoughConcrpt, is reported, and relabels the execute button. An exception for one
        // entry is caught and logged with its concept ID, and the loop goes on to the next entry.
        try
        {
            BackpackItemData HolidBackpackItemData = Array.Find(GlobalValues.GameValues.BackpackItemDataArr, 
            x => x.ID == tmpInvention.NeedConceptIDList[NCLI]);
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += (
                HolidBackpackItemData.ID + "(" + HolidBackpackItemData.Lang_Name + "),"); //出問題可能是因為BackpackItemData裡面沒有該數值


            if (!(GlobalValues.GameValues.PlayerData.HasConceptList.Contains(tmpInvention.NeedConceptIDList[NCLI]))) //找沒有的那個概念ID
            {
                _haveEnoughConcrpt = false; //沒有就是false
                GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += (
                "\n<color='#ff0000'>你缺了概念ID[" + HolidBackpackItemData.ID + "(" + HolidBackpackItemData.Lang_Name + ")]</color>\n");
                
                GlobalFuncs.SystemMsgAddWords("\n<color='#ff0000'>你缺了概念ID[" + HolidBackpackItemData.ID + "(" + HolidBackpackItemData.Lang_Name + ")]</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].
                GetFieldTextForLanguage("InventBtnNoConcept",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);
                GlobalFuncs.RevertActionTimeImage();
            }

        }catch (Exception e)
        {
            string _StringLog = e.ToString() +"\n很可能BackpackItemData.xlsx沒有該概念ID:["+tmpInvention.NeedConceptIDList[NCLI]+"]";
            GlobalFuncs.SystemMsgAddWords(_StringLog, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(_StringLog);
        }
    
    }

    //判決完,開始判斷是否錢不夠或是原本就有這裝備
    if (_haveEnoughConcrpt) {
      // The checks run in a fixed order: money, then already owned, then action time. The first
      // one that fails sets the button label and disables the button.
      if (GlobalValues.GameValues.PlayerData.Money < GlobalValues.GameValues.InventionResultNeedMoney) {
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += ("\n<color='#ff0000'>這個你錢不夠</color>\n"
         );
         GlobalFuncs.SystemMsgAddWords("\n<color='#ff0000'>這個你錢不夠</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].
        GetFieldTextForLanguage("InventBtnNoMoney",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);
        GlobalFuncs.RevertActionTimeImage();
      } else {
        //找看看該裝備是否已經在名單裡
        if (GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x => x.ID == tmpEqData.ID) != null) {
          GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += ("\n<color='#ff0000'>這個裝備你已經有了</color>\n"
         );
         GlobalFuncs.SystemMsgAddWords("\n<color='#ff0000'>這個裝備你已經有了</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
          GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;
          GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].
          GetFieldTextForLanguage("InventBtnHad",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);
          GlobalFuncs.RevertActionTimeImage();
        }else if ((GlobalValues.INVENTION_PARAMETER.INVENTION_COST_ACTION_TIME + GlobalValues.GameValues.PlayerData.ActionTimeNow) 
        > (GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)) {
          GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].
          GetFieldTextForLanguage("InventBtnNoTime",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);
          GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;
          GlobalFuncs.RevertActionTimeImage();
        } else {
          GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionInfo].GetComponent<Text>().text += ("\n<color='#00ff00'>你可以做這裝備</color>\n");
          GlobalFuncs.SystemMsgAddWords("\n<color='#00ff00'>你可以做這裝備</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
          // This is the only path that enables the execute button.
          GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = true;
          GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].
          GetFieldTextForLanguage("InventBtnExecute",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),false,true);
          GlobalFuncs.RevertActionTimeImage();
          // Every outcome calls RevertActionTimeImage, but only this branch then previews the
          // invention's action time cost.
          GlobalFuncs.ActionTimePreview(GlobalValues.INVENTION_PARAMETER.INVENTION_COST_ACTION_TIME);
        }
      }
    } else {
      // Inside the loop a missing concept only relabels the button, and the button is disabled
      // here once after all concepts are checked.
      GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;
    }
    // Toggle runs on every click, whatever the outcome of the checks.
    btnCommonFunc.Toggle(CachedGameObject(), CachedTransform());
  }
}
