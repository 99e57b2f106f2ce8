/*
 * Applies or reverses an item's effect on player data. SetItemAttr picks the equipment or backpack
 * table and wraps the matching handler in a closure. commonRunData then finds the item's ID in
 * that table, stores the found index in findItemI and runs the closure. The equipment handler adds
 * or subtracts an owned unit's four stats and skills, logs the result, updates the equipment
 * surface and may check for bugs. The backpack handler uses reflection: each "Set_X" property of
 * the item changes the PlayerData property X, and the handler also builds the shop message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class ItemSetAttr
{
    /// <summary>
    /// The index of the matched table entry. commonRunData writes it just before calling a handler,
    /// and both handlers read their table at this index; it stays unchanged when no ID matches.
    /// </summary>
    int findItemI = 0;
    /// <summary>
    /// ItemDataType_ENUM.EQUIPMENT_DATAS時,itemID=equipItemID,ItemDataType_ENUM.BACKPACKITEM時,itemID = 道具ID
    /// </summary>
    /// <param name="PlayerData"></param>
    /// <param name="dataType_ENUM"></param>
    /// <param name="itemID"></param>
    /// <param name="valueSet_ENUM"></param>
    public void SetItemAttr(PlayerData PlayerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM dataType_ENUM, int itemID, GlobalValues.GeneralValues.ValueSet_ENUM valueSet_ENUM)
    {
        //此處其實擴充性還可以pass,但基本不會有甚麼改變了
        switch(dataType_ENUM)
        {
            case GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.EQUIPMENT_DATAS:
                // The closure captures the arguments and runs only when commonRunData finds the
                // ID.
                UnityEngine.Events.UnityAction findEquipInLoop = () => { setDataIsEqipmentInLoop(PlayerData, valueSet_ENUM, itemID); };
                commonRunData(findEquipInLoop, GlobalValues.GameValues.EquipmentDataArr, itemID);
                break;
            case GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM:
                UnityEngine.Events.UnityAction getBackpackItemInLoop = () => { setBackPackData(PlayerData, valueSet_ENUM, itemID); };
                commonRunData(getBackpackItemInLoop, GlobalValues.GameValues.BackpackItemDataArr, itemID);
                break;
        }
    }
    private void setDataIsEqipmentInLoop(PlayerData PlayerData, GlobalValues.GeneralValues.ValueSet_ENUM valueSet_ENUM, int itemID)
    {
        // The table entry supplies the name and base skills, while the stats come from the
        // player's owned unit with the same ID. Array.Find returns null if the player does not own
        // it; then stats and skills are skipped, but the surface update and bug check still run.
        EquipmentData findEquipment = GlobalValues.GameValues.EquipmentDataArr[findItemI];
        PlayerHasEquipItemUnit nowItem = Array.Find(GlobalValues.GameValues.PlayerData.HasEquipmentList.ToArray(), unit => unit.ID == itemID); 

        //如果身上為初始裝備，根據如果玩家做了一些屬性修改讓表單的內容超過上限，身上的初始裝備數值會直接儲存玩家之前的屬性
        if (nowItem != null && (itemID == 10001 || itemID == 11001 || itemID == 12001)) {
            nowItem.Strength = findEquipment.Strength;
            nowItem.Drive = findEquipment.Drive;
            nowItem.Calculation = findEquipment.Calculation;
            nowItem.Performance = findEquipment.Performance;
        } 

        if (PlayerData != null && nowItem != null)
        {
            switch (valueSet_ENUM)
            {
                case GlobalValues.GeneralValues.ValueSet_ENUM.PLUS:
                    PlayerData.Strength += nowItem.Strength;
                    PlayerData.Drive += nowItem.Drive;
                    PlayerData.Calculation += nowItem.Calculation;
                    PlayerData.Performance += nowItem.Performance;
                    break;
                case GlobalValues.GeneralValues.ValueSet_ENUM.MINUS:
                    PlayerData.Strength -= nowItem.Strength;
                    PlayerData.Drive -= nowItem.Drive;
                    PlayerData.Calculation -= nowItem.Calculation;
                    PlayerData.Performance -= nowItem.Performance;
                    break;
            }
            string skillList = "擁有技能:";
            string skillNowList = "";
            // Every base skill is added or removed once, so equipping and then unequipping the
            // same item mirrors the changes. Each base skill name is followed by a comma.
            if (findEquipment.SkillList.Count != 0)
            {
                for (int i = 0; i < findEquipment.SkillList.Count; i++)
                {
                    skillList += findEquipment.SkillList[i] + ",";
                    switch (valueSet_ENUM)
                    {
                        case GlobalValues.GeneralValues.ValueSet_ENUM.PLUS:
                            PlayerData.HasSkillList.Add(findEquipment.SkillList[i]);
                            break;
                        case GlobalValues.GeneralValues.ValueSet_ENUM.MINUS:
                            PlayerData.HasSkillList.Remove(findEquipment.SkillList[i]);
                            break;
                    }
                }
            }
            int customSkillListCount = nowItem.CustomSkillList.Count;
            if (customSkillListCount != 0)
            {
                skillList += "改造後的技能:";
                for (int i = 0; i < customSkillListCount; i++)
                {
                    switch (valueSet_ENUM)
                    {
                        case GlobalValues.GeneralValues.ValueSet_ENUM.PLUS:
                            PlayerData.HasSkillList.Add(nowItem.CustomSkillList[i]);
                            break;
                        case GlobalValues.GeneralValues.ValueSet_ENUM.MINUS:
                            PlayerData.HasSkillList.Remove(nowItem.CustomSkillList[i]);
                            break;
                    }
                    // Custom skills are separated by commas, and the last one gets no trailing
                    // comma.
                    if (i != customSkillListCount - 1)
                    {
                        skillList += nowItem.CustomSkillList[i] + ",";
                    }
                    else
                    {
                        skillList += nowItem.CustomSkillList[i];
                    }
                }
            }
            string totalSkillMessage = "\n擁有技能(技能如有重複沒關係,之後會在顯示時特別處理):\n";
            for(int i = 0; i < PlayerData.HasSkillList.Count; i++)
            {
                totalSkillMessage += PlayerData.HasSkillList[i] + ",";
            }
            string actStr = "";
            switch (valueSet_ENUM)
            {
                case GlobalValues.GeneralValues.ValueSet_ENUM.PLUS:
                    actStr = "裝備";
                    break;
                case GlobalValues.GeneralValues.ValueSet_ENUM.MINUS:
                    actStr = "卸下";
                    break;
            }
            GlobalFuncs.SystemMsgAddWords(actStr + "了ID:[" + itemID + "]\n名字:[" + findEquipment.Lang_Name + "]的裝備\n該裝備..\n強度:" + nowItem.Strength + "\n驅動:" + nowItem.Drive + "\n運算:" + nowItem.Calculation + "\n效能:" + nowItem.Performance + "\n" + skillList + "\n\n所以目前角色:\n強度:" + PlayerData.Strength + "\n驅動:" + PlayerData.Drive + "\n運算:" + PlayerData.Calculation + "\n效能:" + PlayerData.Performance + totalSkillMessage);
            GlobalFuncs.ShowAllPlayerData();

        }
        // Runs even when the player has no owned unit for this ID.
        GlobalFuncs.EquipSurface(itemID);
        // The bug check only runs while the player's bug count is below the Max of the first bug
        // entry, and it always passes the item in EquipNowList slot 1.
        if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max) {
            GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1], 0);
        }
    }
    private void setBackPackData(PlayerData PlayerData, GlobalValues.GeneralValues.ValueSet_ENUM valueSet_ENUM, int itemID)
    {

        BackpackItemData findBackpackItem = GlobalValues.GameValues.BackpackItemDataArr[findItemI];
        // For each public property named "Set_X", X must be an int property of PlayerData. PLUS
        // adds the item's value and MINUS subtracts it. For example, Set_Strength = -3 with PLUS
        // changes Strength 10 to 7 and logs "(-3)"; with MINUS it gives 13 and logs "(+3)".
        System.Reflection.PropertyInfo[] ProPertyInfoArr = findBackpackItem.GetType().GetProperties();
        int ProPertySetItem = ProPertyInfoArr.Length;
        switch (valueSet_ENUM)
        {
            case GlobalValues.GeneralValues.ValueSet_ENUM.PLUS:
                GlobalFuncs.SystemMsgAddWords("獲得(使用)此背包道具[" + Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == itemID).Lang_Name + "]目前玩家:\n");
                break;
            default:
                GlobalFuncs.SystemMsgAddWords("移除此道具目前玩家:\n");
                break;
        }
        // Resets the shop message to the finished text on every call, before any Set_ property can
        // replace it.
        GlobalValues.GameValues.ShopBoughtMessage = GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.GAME_PARAMETER.TEXT_TABLE_RES.ResultMessage.ToString().ToLower()].GetFieldTextForLanguage("ShopFinished", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        for (int ProPertySet_I = 0; ProPertySet_I < ProPertySetItem; ProPertySet_I++)
        {
            string itemName = ProPertyInfoArr[ProPertySet_I].Name;
            // Only the text before the first underscore is tested, and only the text after it is
            // used, so "Set_Drive" maps to Drive.
            if (itemName.Split('_')[0] == "Set")
            {
                string playerDataParam = itemName.Split('_')[1];
                // Both values are unboxed to int, so a non-int property on either side throws
                // InvalidCastException.
                int getChangeValuePlayerData = (int)typeof(PlayerData).GetProperty(playerDataParam).GetValue(PlayerData);
                int getChangeValueBackData = (int)typeof(BackpackItemData).GetProperty(itemName).GetValue(findBackpackItem);
                int setResultValue = 0;
                string resultStr = "+";
                switch (valueSet_ENUM)
                {
                    case GlobalValues.GeneralValues.ValueSet_ENUM.PLUS:
                        setResultValue = getChangeValuePlayerData + getChangeValueBackData;
                        if (getChangeValueBackData < 0) {
                            resultStr = "-";
                        }
                        typeof(PlayerData).GetProperty(playerDataParam).SetValue(PlayerData, setResultValue);
                        break;
                    case GlobalValues.GeneralValues.ValueSet_ENUM.MINUS:
                        setResultValue = getChangeValuePlayerData - getChangeValueBackData;
                        resultStr = "-";
                        if (getChangeValueBackData < 0) {
                            resultStr = "+";
                        }
                        typeof(PlayerData).GetProperty(playerDataParam).SetValue(PlayerData, setResultValue);
                        break;
                }
                GlobalFuncs.SystemMsgAddWords("目前[" + playerDataParam + "]:" + typeof(PlayerData).GetProperty(playerDataParam).GetValue(PlayerData) + "(" + resultStr + Mathf.Abs(getChangeValueBackData) + ")");
                // ShopBoughtMessage starts as ShopFinished and is overwritten only by a Set_ property
                // that changes a value while the player is in SHOP, so that change is reported.
                if (Mathf.Abs(getChangeValueBackData) > 0 &&  GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP)
                {
                    string plusValueNow = "";
                    switch (valueSet_ENUM)
                    {
                        case GlobalValues.GeneralValues.ValueSet_ENUM.PLUS:
                            // The text table keys are the property name plus "Up", "Down" or
                            // "Now", such as "DriveUp". When several Set_ properties change
                            // values, the last one decides the message.
                            plusValueNow = GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.GAME_PARAMETER.TEXT_TABLE_RES.ResultMessage.ToString().ToLower()].GetFieldTextForLanguage(playerDataParam + "Up", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
                            break;
                        default:
                            plusValueNow = GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.GAME_PARAMETER.TEXT_TABLE_RES.ResultMessage.ToString().ToLower()].GetFieldTextForLanguage(playerDataParam + "Down", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

                            break;
                    }
                    GlobalValues.GameValues.ShopBoughtMessage = plusValueNow + Mathf.Abs(getChangeValueBackData) + "\n" + GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.GAME_PARAMETER.TEXT_TABLE_RES.ResultMessage.ToString().ToLower()].GetFieldTextForLanguage(playerDataParam+"Now", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + typeof(PlayerData).GetProperty(playerDataParam).GetValue(PlayerData);
                }
            }
        }
        GlobalFuncs.ShowAllPlayerData();
    }
    /// <summary>
    /// A linear scan that stops at the first matching ID, so duplicate IDs resolve to the earliest
    /// entry. The error is logged only when the last element fails to match. An empty array logs
    /// nothing and never touches element 0.
    /// </summary>
    void commonRunData(UnityEngine.Events.UnityAction action, ItemDataParent[] itemDataArr, int itemID)
    {
        int itemCount = itemDataArr.Length;
        for (int i = 0; i < itemCount; i++)
        {
            if (itemDataArr[i].ID == itemID)
            {
                findItemI = i;
                action();
                break;
            }
            else
            {
                if (i == itemCount - 1)
                {
                    // The message names the item type by the runtime type of element 0.
                    GlobalFuncs.SystemMsgAddWords("找不到[" + itemDataArr[0].GetType().Name + "]ID為" + itemID + "的道具", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                }
            }
        }
    }
}
