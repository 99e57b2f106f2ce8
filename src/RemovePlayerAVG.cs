/*
 * Removes an AVG from the held list after confirming the ID exists in the loaded AVG table. An
 * unknown ID or an ID the player does not hold only posts a message.
 */
using System.Collections.Generic;
using UnityEngine;

public class RemovePlayerAVG : RemoveItemInterface
{
    public void Remove(ref PlayerData playerData, int removeID)
    {
        //看有沒有該表，因為globalvalues在遊戲開始時已載玩並替換資料，所以直接使用即可
        AVGData T_Check_AVG_Data = System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == removeID);

        if (T_Check_AVG_Data != null)
        {
            // Find returns the stored ID itself, or 0 when it is absent. Remove then deletes the
            // first entry equal to that value from GlobalValues.GameValues.PlayerData, not from
            // the playerData argument.
            int index = GlobalValues.GameValues.PlayerData.HasAVGList.Find(x => x == removeID);

            //檢查有無該資料
            if (index == 0)
            {
                GlobalFuncs.SystemMsgAddWords("玩家沒有該ID的資料可以刪除:" + removeID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                return;
            }

            GlobalValues.GameValues.PlayerData.HasAVGList.Remove(index);
            return;
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("沒有該ID的資料:" + removeID, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }
}
