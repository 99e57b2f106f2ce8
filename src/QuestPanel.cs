/*
 * Builds the quest list's row data from the player's quest slots and feeds it to the
 * CreateListParent list code. updateNewData runs on every enable and page change: initData
 * replaces SortedQuestPanelDataList with one Hashtable per slot and calls commonInitData with the
 * row count, then setAllData follows. The overrides append to unit_lists_data, one entry per data
 * row or per unit beyond the data. Rows are added in slot order from zero, so a row's list index
 * equals its slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quest list: one row per quest slot of HasQuestList, in slot (quest Type) order. A slot
/// without a quest shows NO_DATA_STR. The rows are kept in GameValues.SortedQuestPanelDataList,
/// which BtnQuestUnit reads by row.
/// </summary>
public class QuestPanel : CreateListParent
{
    public override void Awake()
    {
        base.Awake();
    }

    void initData()
    {
        GlobalValues.GameValues.SortedQuestPanelDataList = new List<Hashtable>();
        List<int> hasQuestList = GlobalValues.GameValues.PlayerData.HasQuestList;
        for (int slot = 0; slot < hasQuestList.Count; slot++)
        {
            Hashtable data = new Hashtable();
            // "ID" and "slot" have no child of that name, so the list builder passes over them.
            data.Add("ID", hasQuestList[slot]);
            data.Add("slot", slot);
            // An ID that matches no QuestData, such as an empty slot's, gets the no-data row.
            QuestData questData = System.Array.Find(GlobalValues.GameValues.QuestDataArr, x => x.ID == hasQuestList[slot]);
            if (questData == null)
            {
                data.Add("textMesh_title", GlobalValues.QUEST_PARAMETER.NO_DATA_STR);
                data.Add("active_image_icon", false);
                data.Add("active_NewTip", false);
                // A no-data row can't be clicked; BtnQuestUnit also stops on an ID of 0.
                data.Add("unitInteractable", false);
            }
            else
            {
                // The localized title is a SmartFormat template filled from the player's dialogue
                // variables.
                data.Add("textMesh_title", UnityEngine.Localization.SmartFormat.Smart.Format(GlobalValues.GameObjs.TextTableResLoadDic[("QuestInfo").ToLower()].GetFieldTextForLanguage(questData.ID + "_title", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), GlobalValues.GameValues.PlayerData.DialogueVarDict));
                data.Add("image_bg", GlobalValues.GameObjs.SprResLoadDic["quest_bg_" + questData.Color]);
                data.Add("active_image_icon", true);
                data.Add("image_icon", GlobalValues.GameObjs.SprResLoadDic["common_" + questData.Icon]);
                // HasQuestNewTipList runs parallel to HasQuestList, indexed by the same slot.
                data.Add("active_NewTip", GlobalValues.GameValues.PlayerData.HasQuestNewTipList[slot] == 1);
                data.Add("unitInteractable", true);
            }
            GlobalValues.GameValues.SortedQuestPanelDataList.Add(data);
        }
        commonInitData(GlobalValues.GameValues.SortedQuestPanelDataList.Count);//初期化數據
    }

    protected override void commonDealDataInfor(int index) //處理數據信息
    {
        unit_lists_data.Add(GlobalValues.GameValues.SortedQuestPanelDataList[index]);
    }

    protected override void dealMoreThanAllDataUnit()//處理比總數多的單位
    {
        Hashtable data = new Hashtable();
        // Filler units are hidden unless the panel shows no-data units.
        if (!is_show_the_no_data_unit)
            data.Add("activeAll", false);
        unit_lists_data.Add(data);
    }

    protected override void OnEnable()
    {
        // Rebuilding here means reopening the panel shows quests and new tips changed while it was
        // closed.
        updateNewData();
        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
