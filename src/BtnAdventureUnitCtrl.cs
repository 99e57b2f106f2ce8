/*
 * Drives one adventure slot: a click starts the adventure scene, and hovering previews the time
 * cost and the location name. Start finds the AdventurePanel and its UIView and works out this
 * slot's index. That index must match the order AdventurePanel used to build its data, because
 * OnBtn and MouseEnter both use it to index AdventureDataArr.
 */
using PixelCrushers;
using System.Linq;
using UnityEngine;

public class BtnAdventureUnitCtrl : BtnCtrlParent
{
    AdventurePanel thisPanel;
    int btnIndex;
    Doozy.Engine.UI.UIView thisPanelUIView;
    void Start()
    {
        thisPanel = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].GetComponent<AdventurePanel>();
        thisPanelUIView = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].GetComponent<Doozy.Engine.UI.UIView>();
        // Custom layouts use the slot's position in custom_create_units, and IndexOf gives -1 if
        // the slot is not listed. Otherwise the sibling index is used.
        if (thisPanel.is_custom)
            btnIndex = System.Array.IndexOf(thisPanel.custom_create_units, this.CachedGameObject());
        else
            btnIndex = this.CachedTransform().GetSiblingIndex();
    }
    public override void OnBtn()
    {
        // Right-click is turned off before the adventure starts.
        GlobalValues.GameValues.isCouldRightClick = false;
        GlobalValues.GameValues.AdventureBtnIndex = btnIndex;
        // This repeats the unlock and time-fit test from AdventurePanel, so a click on a locked
        // slot, or one without enough time left, does nothing.
        if (GlobalValues.GameValues.PlayerData.HasAdventureList.Any(ListUnit => ListUnit == GlobalValues.GameValues.AdventureDataArr[btnIndex].ID) && GlobalValues.GameValues.AdventureDataArr[btnIndex].NeedActionTime + GlobalValues.GameValues.PlayerData.ActionTimeNow <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)
        {
            GlobalFuncs.RevertActionTimeImage();
            // A new AVGManager is made on each click and run with the shared stateController.
            AVGManager avgmanager = new AVGManager();
            avgmanager.AdventureAVGExecute(GlobalValues.GameValues.stateController);
        }
    }
    public void MouseEnter()
    {
        // Hovering while the panel is hidden or hiding only clears the preview.
        if (!thisPanelUIView.IsHidden && !thisPanelUIView.IsHiding)
        {
            GlobalFuncs.RevertActionTimeImage();
            int time = GlobalValues.GameValues.AdventureDataArr[btnIndex].NeedActionTime;
            // NeedActionTime 0 takes the rest of the day. For example, with four states and
            // ActionTimeNow 2 the preview is 4 - 2 + 1 = 3, and 3 + 2 = 5 always fits.
            if (GlobalValues.GameValues.AdventureDataArr[btnIndex].NeedActionTime == 0)
                time = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length - GlobalValues.GameValues.PlayerData.ActionTimeNow + 1;
            GlobalFuncs.ActionTimePreview(time);
            string timetext = "";
            // A red no-time warning is appended when the cost runs past the last time state.
            if (time + GlobalValues.GameValues.PlayerData.ActionTimeNow > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)
                timetext = "<color=red>" + GlobalValues.GameObjs.TextTableResLoadDic[("UIText").ToLower()].GetFieldTextForLanguage("AdventureNoTime", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + "</color>";
            // The location name comes from the AdventureInfo table key "<ID>_name".
            GlobalFuncs.SetText(GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.Location],
                GlobalValues.GameObjs.TextTableResLoadDic[("AdventureInfo").ToLower()].GetFieldTextForLanguage(GlobalValues.GameValues.AdventureDataArr[btnIndex].ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))
                + timetext);
        }
        else
        {
            MouseExit();
        }
    }
    public void MouseExit()
    {
        GlobalFuncs.RevertActionTimeImage();
        GlobalFuncs.SetText(GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.Location], "", false, true);
    }
}
