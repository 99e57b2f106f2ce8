/*
 * Removes one backpack item entry and takes its values back off through ItemSetAttr with MINUS,
 * reversing the PLUS applied by AddPlayerBackpackItem. An unknown ID or an ID the player does not
 * hold only posts a message.
 */
using UnityEngine;

public class RemovePlayerBackpackItem : RemoveItemInterface
{
    private ItemSetAttr itemSetAttr = new ItemSetAttr();
    public void Remove(ref PlayerData playerData, int removeID)
    {
        //看有沒有該表，因為globalvalues在遊戲開始時已載玩並替換資料，所以直接使用即可
        BackpackItemData T_Check_BackpackItem_Data = System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == removeID);

        if (T_Check_BackpackItem_Data != null)
        {
            int index = GlobalValues.GameValues.PlayerData.HasBackpackItemList.Find(x => x == removeID);

            //檢查有無該資料
            if (index == 0)
            {
                GlobalFuncs.SystemMsgAddWords("玩家沒有該ID的資料可以刪除:" + removeID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                return;
            }

            // The value returned by Find is the ID itself, so this deletes only the first matching
            // entry. If the item was granted several times, the other entries and their applied
            // values remain.
            GlobalValues.GameValues.PlayerData.HasBackpackItemList.Remove(index);

            //將移除的ID，的能力值作扣除
            itemSetAttr.SetItemAttr(
                playerData,
                GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM,
                removeID,
                GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);


        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("沒有該ID的資料:" + removeID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }
}
