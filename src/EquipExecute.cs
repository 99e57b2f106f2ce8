/*
 * Runs the equip action. For each slot whose pending ID differs from the worn ID, it calls that
 * slot's Equip handler and records the new ID in EquipmentNowNewList. It then sets the remaining
 * action time to the equipment cost. EquipExecute plugs this into PlayerActionExecuteAbstract.
 */
using System.Collections.Generic;

public class EquipDoExecute : PlayerActionDoExecuteInterface
{
	private int equipmentCounts;

	public EquipDoExecute()
	{
		// The slot count comes from the number of enum members, so both ID lists and
		// EquipmentsClassList need at least that many entries.
		equipmentCounts = System.Enum.GetNames(typeof(GlobalValues.GAME_PARAMETER.EquipmentType_ENUM)).Length;
	}

	public void DoExecute(StateController stateController)
	{
		GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT;
		GlobalFuncs.SystemMsgAddWords("目前玩家選擇執行裝備",GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
		// The list is replaced on every run, so it only holds the IDs changed by this execution.
		GlobalValues.GameValues.EquipmentNowNewList = new List<int>();
        for (int i = 0; i < equipmentCounts; i++) 
        {
        	if (GlobalValues.GameValues.PlayerData.EquipNowList[i] != GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i])
        	{
	        	GlobalValues.GameValues.EquipmentsClassList[i].Equip(GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
	        	GlobalValues.GameValues.EquipmentNowNewList.Add(GlobalValues.GameValues.EquipmentPanelLastChooseIDList[i]);
        	}
        }

        // The cost is assigned, not subtracted, so any earlier LeftActionTime value is
        // overwritten.
        GlobalValues.GameValues.PlayerData.LeftActionTime = GlobalValues.EQUIPMENT_PARAMETER.EQUIPMENT_COST_ACTION_TIME;
    }


	
}

public class EquipExecute : PlayerActionExecuteAbstract
{
	public EquipExecute()
	{
		playerActionDoExecute = new EquipDoExecute();
	}
}
