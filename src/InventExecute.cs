/*
 * Runs the invention action: marks the current action as invention and adds the equipment stored
 * by the last invention slot click to the player. It then subtracts that item's money cost and
 * sets LeftActionTime to the invention cost. InventExecute plugs this step into the shared action
 * execute base.
 */
using UnityEngine;

public class InventDoExecute : PlayerActionDoExecuteInterface {
  public void DoExecute(StateController stateController) {
    GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.
        PlayerAction_ENUM.INVENTION;
    GlobalFuncs.SystemMsgAddWords("目前玩家選擇執行開發",GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

    UpdatePlayerEquipment UpdatePlayerEquipmentObejct = new UpdatePlayerEquipment();
    UpdatePlayerEquipmentObejct.Add(ref GlobalValues.GameValues.PlayerData,
    GlobalValues.GameValues.InventionResultEquipment.ID, true,
    GlobalValues.GameValues.InventionResultEquipment);
    GlobalValues.GameValues.PlayerData.Money -= GlobalValues.GameValues.
    InventionResultNeedMoney;
    GlobalValues.GameValues.PlayerData.LeftActionTime = GlobalValues.
    INVENTION_PARAMETER.INVENTION_COST_ACTION_TIME;
  }
}

public class InventExecute : PlayerActionExecuteAbstract {
  public InventExecute() {
    playerActionDoExecute = new InventDoExecute();
  }
}
