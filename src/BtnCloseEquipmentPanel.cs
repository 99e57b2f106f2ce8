/*
 * Discards unconfirmed equipment picks when the panel closes. Each kind's pending ID is reset to
 * the equipped ID and the equipped surface is applied again. It then shows the info for the last
 * chosen kind, disables the execute button and replaces the hide-finished callback.
 */
using Doozy.Engine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;

public class BtnCloseEquipmentPanel : BtnCtrlParent
{
    public override void OnBtn()
    {
        // The loop count is the number of equipment kinds, so EquipNowList and
        // EquipmentPanelLastChooseIDList need at least that many entries.
        int maxEquipmentCounts = Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;
        for (int i = 0; i < maxEquipmentCounts; i++)
        {
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i] = GlobalValues.GameValues.PlayerData.EquipNowList[i];
            GlobalFuncs.EquipSurface(GlobalValues.GameValues.PlayerData.EquipNowList[i]);
            GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1], 0);
        }
        // BtnEquipmentLabel sets this back to false when a kind tab is picked.
        GlobalValues.GameValues.isFirstInEquipPanel = true;
        int nowSelectEquipID = GlobalValues.GameValues.PlayerData.EquipNowList[GlobalValues.GameValues.EquipmentPanelLastChosenKind];
        var data = (EquipmentData)GlobalFuncs.IDFindData(nowSelectEquipID, GlobalValues.GameValues.EquipmentDataArr);
        GlobalFuncs.showAllVarValue(data, GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentInfo]);
        GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>().interactable = false;
        // An empty action replaces whatever was set to run when the panel's hide finishes.
        GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel].GetComponentInChildren<UIView>().HideBehavior.OnFinished.Action = (obj) => { };
    }
}
