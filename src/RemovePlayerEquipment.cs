/*
 * Removes an owned equipment entry and its ID from the per-type list chosen by CheckEquipmentType.
 * It first checks that the ID exists in the equipment catalogue. A catalogue miss or an unowned ID
 * is logged and shown as a red system message, and nothing changes.
 */
using UnityEngine;

public class RemovePlayerEquipment : RemoveItemInterface
{

	public void Remove(ref PlayerData playerData, int removeID)
    {
        if (GlobalFuncs.IDFindData(removeID, GlobalValues.GameValues.EquipmentDataArr) != null)
        {
            bool finded = false;
            for (int i = 0, HasEquipmentListCount = playerData.HasEquipmentList.Count; i < HasEquipmentListCount; i++)
            {
                if (removeID == playerData.HasEquipmentList[i].ID)
                {
                    finded = true;
                    // The break after removing is needed: the loop bound was cached, so continuing
                    // would index past the shortened list.
                    playerData.HasEquipmentList.Remove(playerData.HasEquipmentList[i]);
                    GlobalValues.GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(removeID)].Remove(removeID);
                    break;
                }
            }

            if (!finded)
            {
                Debug.LogError("Player do not have this euipment ID:" + removeID);
                GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\nPlayer do not have this euipment ID:" + removeID + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
        }
        else
        {
            Debug.LogError("not have the remove Equipment ID:" + removeID);
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\nnot have the remove Equipment ID:" + removeID + "\n*****Error*****</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }

}
