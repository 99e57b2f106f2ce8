/*
 * Grants a backpack item. After checking the ID against the loaded item table, it stores the ID in
 * HasBackpackItemList and applies the item's values through ItemSetAttr with PLUS.
 * RemovePlayerBackpackItem makes the mirror call with MINUS. An unknown ID is logged, shown as an
 * error and then thrown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AddPlayerBackpackItem : AddItemInterface
{
    private ItemSetAttr itemSetAttr = new ItemSetAttr();
    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {
        //看有沒有該表，因為globalvalues在遊戲開始時已載玩並替換資料，所以直接使用即可
        BackpackItemData T_Check_BackpackItem_Data = System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == ID);

        if (T_Check_BackpackItem_Data != null)
        {
            // The insert below does not depend on this lookup. Each call adds another entry and
            // applies the values again, so repeated grants stack.
            int index = GlobalValues.GameValues.PlayerData.HasBackpackItemList.Find(x => x == ID);

            {
                //讀取確認無誤的情況 將該ID寫入清單
                //是新得的就一定要insert，比較新增來的 isFirst
                if (isFirst)
                {
                    playerData.HasBackpackItemList.Insert(0, ID);
                }
                else
                {
                    playerData.HasBackpackItemList.Add(ID);
                }

                //將新獲得的能力值作加成
                itemSetAttr.SetItemAttr(
                    playerData,
                    GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM,
                    ID,
                    GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
            }
        }
        else
        {
            Debug.LogError("沒有該ID的資料:" + ID);
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n您的背包資料中有找不到的ID:" + ID + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            throw new System.Exception();
        }
    }
}
