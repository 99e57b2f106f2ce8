/*
 * Confirms the pending equipment choices. Each kind whose pick differs from what is equipped is
 * equipped, and its ID is added to EquipmentNowNewList. Player stats and the active list panels
 * are then refreshed. A stability loss is rolled, stored in EquipDownBugs, and the normal AVG flow
 * runs.
 */
using DG.Tweening;
using Doozy.Engine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BtnEquipExecute : BtnCtrlParent
{
    int equipmentCounts;
    private void Awake()
    {
        // The number of equipment kinds is cached once and bounds the per-kind loop.
        equipmentCounts = System.Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;
    }
    public override void OnBtn()
    {
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT;
        GlobalFuncs.SystemMsgAddWords("目前玩家選擇執行裝備",GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        GlobalValues.GameValues.EquipmentNowNewList = new List<int>();
        for (int i = 0; i < equipmentCounts; i++)
        {
            // Only changed kinds are equipped and recorded, so EquipmentNowNewList stays empty
            // when nothing changed.
            if (GlobalValues.GameValues.PlayerData.EquipNowList[i] != GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i])
            {
                GlobalValues.GameValues.EquipmentsClassList[i].Equip(GlobalValues.GameValues.PlayerData,GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
                GlobalValues.GameValues.EquipmentNowNewList.Add(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
            }
        }
        GlobalFuncs.ShowAllPlayerData();

        int equipmentListCount = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.childCount;
        // The flag is set before the list panels refresh, so the refresh sees it.
        GlobalValues.GameValues.isFirstInEquipPanel = true;
        // Only active list children are refreshed.
        for (int i = 0; i < equipmentListCount; i++)
        {
            GameObject unit = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).gameObject;
            if (unit.activeSelf)
            {
                unit.GetComponent<EquipmentPanel>().updateNewData();
            }
        }
        // Random.Range with ints excludes the maximum, so the +1 makes the upper bound inclusive.
        // For example, a range of (2, 5) gives 2 to 5.
        int PayEquipDownBugs = UnityEngine.Random.Range(GlobalValues.EQUIPMENT_PARAMETER.EQUIPED_DOWN_BUGS_RANGE.Item1, GlobalValues.EQUIPMENT_PARAMETER.EQUIPED_DOWN_BUGS_RANGE.Item2 + 1);
        GlobalFuncs.SystemMsgAddWords("機器人換完裝備會下降穩定值:\n" + PayEquipDownBugs,GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        // With this debuff, a roll at or below EQUIPED_DOWN_BUG_RATE multiplies the loss. For
        // example, 3 with a multiple of 2 becomes 6.
        if (GlobalValues.GameValues.PlayerData.HasDebuffList.Contains(2))//穩定值下降的Debuff
        {
            GlobalFuncs.SystemMsgAddWords("機器人因為不穩定所以有機率增強低穩定值,\n機率是:" + GlobalValues.DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_RATE,GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            if (UnityEngine.Random.Range(0f, 1f) <= GlobalValues.DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_RATE)
            {
                PayEquipDownBugs *= GlobalValues.DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_MULTIPLE;
                GlobalFuncs.SystemMsgAddWords("機器人中了機率陷入減少穩定值加" + GlobalValues.DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_MULTIPLE + "倍的狀況,\n穩定值將會改為下降:" + PayEquipDownBugs,GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
            else
                GlobalFuncs.SystemMsgAddWords("機器人未中了陷入減少穩定值加" + GlobalValues.DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_MULTIPLE + "倍的狀況",GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
        // The final loss is stored in shared game values before the AVG step runs.
        GlobalValues.GameValues.EquipDownBugs = PayEquipDownBugs;
        new AVGManager().NormalAVGExecute();//執行AVG的主要統籌方法
        GlobalFuncs.ShowAllPlayerData();
        GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = false;
    }
}
