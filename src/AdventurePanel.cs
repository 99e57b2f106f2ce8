/*
 * Builds the display data for the adventure list each time the panel is enabled. updateNewData
 * first hides the main settings button by scaling it to zero. initData then marks the player as
 * adventuring, writes the date and time-of-day label, and fills unit_lists_data with one Hashtable
 * per entry of AdventureDataArr. The inherited setAllData pushes that list to the units. Each
 * Hashtable holds visibility, clickability and tip-icon effect flags under fixed string keys.
 */
using PixelCrushers;
using System.Linq;
using UnityEngine;

public class AdventurePanel : CreateListParent
{
    public override void Awake()
    {
        base.Awake();
    }
    void initData()
    {
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE;
        unit_lists_data = new System.Collections.Generic.List<System.Collections.Hashtable>();
        System.Collections.Hashtable onedata;

        int maxInstance = GlobalValues.GameValues.AdventureDataArr.Length;
        // The label starts as "Beforenoon". ActionTimeNow values 2, 3 and 4 switch it to
        // Afternoon, Dusk and Night, and any other value keeps the default.
        string timeStr = GlobalValues.GameObjs.TextTableResLoadDic[("UIText").ToLower()].GetFieldTextForLanguage("Beforenoon", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow == 2)
            timeStr = GlobalValues.GameObjs.TextTableResLoadDic[("UIText").ToLower()].GetFieldTextForLanguage("Afternoon", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        else if (GlobalValues.GameValues.PlayerData.ActionTimeNow == 3)
            timeStr = GlobalValues.GameObjs.TextTableResLoadDic[("UIText").ToLower()].GetFieldTextForLanguage("Dusk", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        else if (GlobalValues.GameValues.PlayerData.ActionTimeNow == 4)
            timeStr = GlobalValues.GameObjs.TextTableResLoadDic[("UIText").ToLower()].GetFieldTextForLanguage("Night", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        GlobalFuncs.SetText(GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.Time], GlobalValues.GameValues.Month + " " + GlobalValues.GameValues.Day + "-" + timeStr);
        for (int itemI = 0; itemI < maxInstance; itemI++)
        {
            onedata = new System.Collections.Hashtable();
            // After the loop this holds the last slot index; BtnAdventureUnitCtrl.OnBtn overwrites
            // it with the slot that is clicked.
            GlobalValues.GameValues.AdventureBtnIndex = itemI;

            bool activeAll = false; //每個探索單位是否要顯示在內容中
            // A slot is shown only if the player has unlocked its ID and, when OpenWeek is
            // non-zero, the player's current week equals OpenWeek.
            if (GlobalValues.GameValues.PlayerData.HasAdventureList.Any(ListUnit => ListUnit == GlobalValues.GameValues.AdventureDataArr[itemI].ID))
            {
                activeAll = true;
            }
            if (GlobalValues.GameValues.AdventureDataArr[itemI].OpenWeek != 0)
            {
                if (GlobalValues.GameValues.PlayerData.Week != GlobalValues.GameValues.AdventureDataArr[itemI].OpenWeek)
                {
                    activeAll = false;
                }
            }
            onedata.Add("activeAll", activeAll);

            bool unitInteractable;
            // For example, with four time states, ActionTimeNow 3 and NeedActionTime 2 gives 5 <=
            // 5, so the slot is clickable. NeedActionTime 3 gives 6 and greys it out.
            if (GlobalValues.GameValues.AdventureDataArr[itemI].NeedActionTime + GlobalValues.GameValues.PlayerData.ActionTimeNow <= GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)//判斷行動時間是否足夠
            {
                unitInteractable = true;//如果時間足夠可供玩家點擊
            }
            else //時間不夠則呈現灰色不可點擊狀態
            {
                unitInteractable = false;
            }
            // ThisTurnAdventureAVGIDList is indexed by slot, so it needs at least as many entries
            // as AdventureDataArr. A value of -1 means no scene this turn, and then none of the
            // mark or FX keys are added for this slot.
            if (GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[itemI] != -1)
            {
                AVGData avgdata = System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[itemI]);
                // The mark and effect appear only when the scene has a non-zero tip icon and the
                // slot is both visible and clickable.
                if (avgdata.TipIcon != 0 & unitInteractable & activeAll)
                {
                    onedata.Add("active_image_mark", true);
                    // The sprite key is built from the icon number, so TipIcon 3 looks up
                    // "adventure_tip_3".
                    onedata.Add("image_mark", GlobalValues.GameObjs.SprResLoadDic["adventure_tip_" + avgdata.TipIcon]);
                    // ICON_EFFECT maps the tip icon to an effect kind. H, IMPORTANT and IDOLE each
                    // turn on exactly one of FX_H, FX_Mark and FX_Node, and any other kind turns
                    // all three off.
                    if (GlobalValues.ADVENTURE_PARAMETER.ICON_EFFECT[avgdata.TipIcon] == GlobalValues.ADVENTURE_PARAMETER.TIP_ICON_EFFECT_KIND_ENUM.H)
                    {
                        onedata.Add("active_FX_Mark", false);
                        onedata.Add("active_FX_Node", false);
                        onedata.Add("active_FX_H", true);
                    }
                    else if (GlobalValues.ADVENTURE_PARAMETER.ICON_EFFECT[avgdata.TipIcon] == GlobalValues.ADVENTURE_PARAMETER.TIP_ICON_EFFECT_KIND_ENUM.IMPORTANT)
                    {
                        onedata.Add("active_FX_Mark", true);
                        onedata.Add("active_FX_Node", false);
                        onedata.Add("active_FX_H", false);
                    }
                    else if (GlobalValues.ADVENTURE_PARAMETER.ICON_EFFECT[avgdata.TipIcon] == GlobalValues.ADVENTURE_PARAMETER.TIP_ICON_EFFECT_KIND_ENUM.IDOLE)
                    {
                        onedata.Add("active_FX_Mark", false);
                        onedata.Add("active_FX_Node", true);
                        onedata.Add("active_FX_H", false);
                    }
                    else
                    {
                        onedata.Add("active_FX_Mark", false);
                        onedata.Add("active_FX_H", false);
                        onedata.Add("active_FX_Node", false);
                    }
                }
                else
                {
                    // The scene has no tip icon, or the slot is hidden or out of time, so every
                    // mark and effect flag is false.
                    onedata.Add("active_image_mark", false);
                    onedata.Add("active_FX_Node", false);
                    onedata.Add("active_FX_Mark", false);
                    onedata.Add("active_FX_H", false);
                }
            }
            onedata.Add("unitInteractable", unitInteractable);
            unit_lists_data.Add(onedata);
        }
    }
    protected override void OnEnable()
    {
        // The data is rebuilt before base.OnEnable runs, so the base class works with the fresh
        // list.
        updateNewData();
        base.OnEnable();
    }
    public void updateNewData()
    {
        // Scaling to zero hides the settings button while leaving it active; BtnAdventureClose
        // scales it back to 1.
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);
        // initData has to rebuild unit_lists_data before setAllData applies it to the units.
        initData();
        setAllData();
    }
}
