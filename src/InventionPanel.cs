/*
 * Builds the paged invention list for one equipment type, chosen by this panel's position among
 * its siblings. Whenever the panel is enabled or its page changes, initData resets the detail
 * texts, slots and invent button. It then scans every invention entry and keeps those whose result
 * ID's second digit matches the type and for which the player owns at least one needed concept.
 * The kept entries go into three buckets (ready to invent, concepts missing, already owned), which
 * are joined into realAllData for the base class to page through commonDealDataInfor. Awake also
 * hooks the invention view's show event so it equips a default surface per slot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Doozy.Engine;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;

public class InventionPanel : CreateListParent {
    /// <summary>
    /// Compared against the second digit of each invention's result ID, and used as the index into
    /// HasInventionListWithTypeArr.
    /// </summary>
    private int equipmentType;

    /// <summary>
    /// Filtered, ordered entries for this type, rebuilt from scratch on each initData;
    /// commonDealDataInfor copies them by index into unit_lists_data.
    /// </summary>
    private List<Hashtable> realAllData;

    public override void Awake() {
        base.Awake();

        // Hierarchy order therefore decides the type: the panel at sibling index 2 lists
        // inventions whose result ID has 2 as its second digit, such as 12001.
        equipmentType = CachedTransform().GetSiblingIndex();

        // Because this assigns with = rather than +=, each panel instance overwrites the action
        // set by earlier ones; the lambda does not use the instance, so the result is the same.
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel].GetComponent<UIView>().ShowBehavior.OnStart.Action = (GameObject obj) => {
            //set initial equipment
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[0] = 10001;
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[1] = 11001;
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[2] = 12001;

            // Each default ID has the second digit of its slot (0, 1, 2), matching the type
            // encoding used in initData.
            GlobalFuncs.EquipSurface(10001);
            GlobalFuncs.EquipSurface(11001);
            GlobalFuncs.EquipSurface(12001);

            GlobalFuncs.RobotMaterial("Aino_FX_Invention_1");
        };
    }

    private void Start() {}

    /// <summary>
    /// Rebuilds every list it fills instead of appending, so repeated refreshes do not duplicate
    /// entries; it must run before setAllData because commonInitData sizes paging from
    /// realAllData.Count.
    /// </summary>
    private void initData() {
        // Clears the tip both in player data and on the scene object so the two stay in step.
        GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Invent_Tip"] = false;
        GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Invent_Tip].SetActive(false);

        // Resets each detail field to a dash placeholder.
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_NeedMoney], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_EquipmentName], "—", false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Strength], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Drive], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Calculation], "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_Performance], "—", false, false);

        var tmpGroupForDataEquipmentSkillTran = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_EquipmentSkill].transform;
        var tmpGroupForDataEquipmentSkillChildCount = tmpGroupForDataEquipmentSkillTran.childCount;
        // Each slot needs at least three children; child 1 is the text and child 2 the unlock
        // marker, and both are hidden.
        for (var i = 0; i < tmpGroupForDataEquipmentSkillChildCount; i++) {
            var tmp = tmpGroupForDataEquipmentSkillTran.GetChild(i);
            GameObject tmpTextObj = tmp.GetChild(1).gameObject;
            GameObject tmpUnlock = tmp.GetChild(2).gameObject;
            tmpTextObj.SetActive(false);
            tmpUnlock.SetActive(false);
        }

        GlobalValues.GameValues.InventionConceptDesList = new List<string>();
        Transform tmpGroupForDataInventionConceptTran = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Group_InventionConcept].transform;
        var tmpGroupForDataInventionConceptChildCount = tmpGroupForDataInventionConceptTran.childCount;
        for (var i = 0; i < tmpGroupForDataInventionConceptChildCount; i++) {
            Transform tmp = tmpGroupForDataInventionConceptTran.GetChild(i);
            GameObject tmpTextObj = tmp.GetChild(1).gameObject;
            GameObject tmpUnlock = tmp.GetChild(2).gameObject;
            tmpTextObj.SetActive(false);
            tmpUnlock.SetActive(false);
        }

        // The label comes from the UIText table in the current language setting; the button starts
        // disabled, and the action-time check at the end of this method runs after this.
        GlobalFuncs.SetText(GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("BtnInvent", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>().interactable = false;

        realAllData = new();
        unit_lists_data = new();

        // Bucket 0 holds ready-to-invent entries, bucket 1 entries with concepts still missing,
        // bucket 2 entries whose equipment the player already has.
        var eqGroup = new List<Hashtable>[3];
        var eqDataIdMax = GlobalValues.GameValues.InventionDataArr.Length;
        var eqGroupMax = eqGroup.Length;
        for (var i = 0; i < eqGroupMax; i++)
            eqGroup[i] = new List<Hashtable>();

        // Replaced on each refresh, then refilled in display order below.
        GlobalValues.GameValues.HasInventionListWithTypeArr[equipmentType] = new List<int>();

        for (var j = 0; j < eqDataIdMax; j++) {
            Hashtable dataInfor = new Hashtable();
            List<int> needConceptIDList = GlobalValues.GameValues.InventionDataArr[j].NeedConceptIDList;
            int thisGotEqID = GlobalValues.GameValues.InventionDataArr[j].GotID;
            // Takes the ID's second digit, e.g. 11001 gives "1", so type 1; an ID with fewer than
            // two digits would make Substring throw.
            int id = int.Parse(thisGotEqID.ToString().Substring(1, 1));

            // An entry is listed only if the player owns at least one needed concept; an entry
            // with an empty need list has no intersection and is skipped.
            var checkConceptAll = needConceptIDList.Intersect(GlobalValues.GameValues.PlayerData.HasConceptList);

            if (checkConceptAll.Any() && id == equipmentType) {
                // An equipment entry with the invention's result ID is expected to exist, since
                // thisEq is used without a null check.
                EquipmentData thisEq = Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == thisGotEqID);
                dataInfor.Add("textMesh_name", GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(thisEq.ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
                dataInfor.Add("id", GlobalValues.GameValues.InventionDataArr[j].ID);
                dataInfor.Add("interactable", true);

                // Needed concepts still unowned; e.g. needing {1, 2} while owning {1} leaves {2},
                // so the entry goes to bucket 1.
                var onlyNeedConcept = needConceptIDList.Except(GlobalValues.GameValues.PlayerData.HasConceptList);

                if (!onlyNeedConcept.Any()) {
                    // Ownership is decided by equipment ID, so an owned result goes to bucket 2
                    // even though all concepts are present.
                    PlayerHasEquipItemUnit _ = GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x => x.ID == thisEq.ID);
                    if (_ != null) {
                        // Adding the table before filling it works because the bucket holds a
                        // reference, so keys added afterwards are still visible.
                        eqGroup[2].Add(dataInfor);
                        dataInfor.Add("imageShow_Spot", false);
                        dataInfor.Add("btnImageChangeNormal", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV".ToLower()]);
                        dataInfor.Add("btnImageChangeHighlighted", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV".ToLower()]);
                        dataInfor.Add("btnImageChangePressed", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV_Clicked".ToLower()]);
                        dataInfor.Add("btnImageChangeSelected", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV_Choose".ToLower()]);
                        dataInfor.Add("btnImageChangeDisabled", GlobalValues.GameObjs.SprResLoadDic["Btn_EquipmentV_Choose".ToLower()]);

                        dataInfor.Add("image_ATTR", GlobalValues.GameObjs.SprResLoadDic[("ATTR_" + GlobalFuncs.GetEqAttrMaxStr(thisEq)).ToLower()]);
                    }
                    else {
                        eqGroup[0].Add(dataInfor);
                        dataInfor.Add("imageShow_Spot", true);
                        dataInfor.Add("btnImageChangeNormal", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                        dataInfor.Add("btnImageChangeHighlighted", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                        dataInfor.Add("btnImageChangePressed", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Clicked".ToLower()]);
                        dataInfor.Add("btnImageChangeSelected", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                        dataInfor.Add("btnImageChangeDisabled", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);

                        dataInfor.Add("image_ATTR", GlobalValues.GameObjs.SprResLoadDic[("ATTR_" + GlobalFuncs.GetEqAttrMaxStr(thisEq)).ToLower()]);
                        // Only bucket 0 entries get NeedMoney, which is why only bucket 0 is
                        // sorted by it; casting a missing key in another bucket would throw.
                        dataInfor.Add("NeedMoney", GlobalValues.GameValues.InventionDataArr[j].NeedMoney);
                    }
                }
                else {
                    eqGroup[1].Add(dataInfor);
                    dataInfor.Add("imageShow_Spot", false);
                    dataInfor.Add("btnImageChangeNormal", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                    dataInfor.Add("btnImageChangeHighlighted", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment".ToLower()]);
                    dataInfor.Add("btnImageChangePressed", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Clicked".ToLower()]);
                    dataInfor.Add("btnImageChangeSelected", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                    dataInfor.Add("btnImageChangeDisabled", GlobalValues.GameObjs.SprResLoadDic["Btn_Equipment_Choose".ToLower()]);
                    
                    dataInfor.Add("image_ATTR", GlobalValues.GameObjs.SprResLoadDic[("ATTR_" + GlobalFuncs.GetEqAttrMaxStr(thisEq)).ToLower()]);
                }
            }
        }

        // The lambda's parameters are swapped, so the sort is descending: costs 100, 300, 200
        // become 300, 200, 100.
        eqGroup[0].Sort((s2, s1) => ((int) s1["NeedMoney"]).CompareTo((int) s2["NeedMoney"]));

        // Joins the buckets in order 0, 1, 2, so the per-type ID list matches the displayed order.
        for (var j = 0; j < eqGroupMax; j++) {
            var dataMax = eqGroup[j].Count;
            for (var l = 0; l < dataMax; l++) {
                realAllData.Add(eqGroup[j][l]);
                GlobalValues.GameValues.HasInventionListWithTypeArr[equipmentType].Add((int) eqGroup[j][l]["id"]);
            }
        }

        commonInitData(realAllData.Count);
        // Shows the no-data page when the base paging reports zero pages.
        GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.PageNoData].SetActive(pages <= 0);
        GlobalFuncs.CheckPlayerActionBtnExecute(GlobalValues.INVENTION_PARAMETER.INVENTION_COST_ACTION_TIME, GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute]);
        GlobalFuncs.ShowModifyNoData();
    }

    /// <summary>
    /// Copies a reference to the real entry at the given index into the current page's list.
    /// </summary>
    protected override void commonDealDataInfor(int index) {
        unit_lists_data.Add(realAllData[index]);
    }

    /// <summary>
    /// Fills a page slot past the end of the data with an empty table, or with activeAll=false
    /// unless is_show_the_no_data_unit is set.
    /// </summary>
    protected override void dealMoreThanAllDataUnit() {
        Hashtable tmp = new Hashtable();
        if (!is_show_the_no_data_unit) {
            tmp.Add("activeAll", false);
        }

        unit_lists_data.Add(tmp);
    }

    protected override void OnEnable() {
        // Only on the first enable after the flag is set: the first type tab is marked chosen
        // (non-interactable), its list is shown, the others are hidden, and the flag is cleared so
        // later enables keep the current tab.
        if (GlobalValues.GameValues.IsInitInventionPanel) {
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnTypeList].transform.GetChild(0).GetComponent<Button>().interactable = false;
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnTypeList].transform.GetChild(1).GetComponent<Button>().interactable = true;
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionBtnTypeList].transform.GetChild(2).GetComponent<Button>().interactable = true;

            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(0).gameObject.SetActive(true);
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(1).gameObject.SetActive(false);
            GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(2).gameObject.SetActive(false);

            // Page reset applies only to custom paged lists.
            if (is_custom && is_page)
                pageNowNumber = 1;

            GlobalValues.GameValues.IsInitInventionPanel = false;
        }

        // The data is rebuilt on every enable, before the base class's OnEnable runs.
        updateNewData();
        base.OnEnable();
    }

    /// <summary>
    /// Order matters: initData fills realAllData and the paging counts that setAllData then uses.
    /// </summary>
    public void updateNewData() {
        initData();
        setAllData();
    }

    /// <summary>
    /// A page change rescans all invention data instead of just slicing the existing list.
    /// </summary>
    public override void WhenPageChangeDo() {
        updateNewData();
    }
}
