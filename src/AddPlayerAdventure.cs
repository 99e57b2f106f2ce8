/*
 * Grants an adventure to the player. It first unlocks the adventure menu button, then checks the
 * ID against the loaded adventure table. A valid ID is recorded once in HasAdventureList, at the
 * front when isFirst is set. An unknown ID is logged, shown as an error message and then thrown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AddPlayerAdventure : AddItemInterface
{
    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {
        //外出存在且未開啟的時候 將其開啟
        string T_EnumName = System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnAdventureOpen);
        // The unlock runs before the ID lookup, so the button is enabled even when the lookup
        // below throws.
        if (!GlobalValues.GameValues.PlayerData.SetActiveDict[T_EnumName])
        {
            GlobalValues.GameValues.PlayerData.SetActiveDict[T_EnumName] = true;
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = true;
        }

        //看有沒有該表，因為globalvalues在遊戲開始時已載玩並替換資料，所以直接使用即可
        AdventureData T_Check_Adventure_Data = System.Array.Find(GlobalValues.GameValues.AdventureDataArr, x => x.ID == ID);

        if (T_Check_Adventure_Data != null)
        {
            //沒有該ID 再進行新增
            if (GlobalValues.GameValues.PlayerData.HasAdventureList.Find(x => x == ID) == 0)
            {
                //讀取確認無誤的情況 將該ID寫入清單
                if (isFirst)
                {
                    // A Find result of 0 means no held entry matches. An ID that is already held
                    // is left as it is, with no message.
                    playerData.HasAdventureList.Insert(0, ID);
                }
                else
                {
                    playerData.HasAdventureList.Add(ID);
                }
            }
        }
        else
        {
            Debug.LogError("沒有該ID的資料:" + ID);
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n您的外出資料中有找不到的ID:" + ID + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            throw new System.Exception();
        }
    }
}
