/*
 * Starts the chosen job: sets the current action to JOB, resets the chosen custom button to its
 * normal sprite, sets the remaining action time to the job's NeedActionTime, and logs the job's
 * level, localized name and time cost as system messages.
 */
using PixelCrushers.DialogueSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class JobDoExecute : PlayerActionDoExecuteInterface
{
    public void DoExecute(StateController stateController)
    {
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.JOB;
        GlobalFuncs.SystemMsgAddWords("目前玩家選擇了實習工作", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        // Uses PlayerJobIndex as the position in the panel's custom list, so it relies on that
        // list lining up with the job data array.
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[GlobalValues.GameValues.PlayerJobIndex].GetComponent<BtnJobUnitCtrl>().RestNormalSprite();
        GlobalValues.GameValues.PlayerData.LeftActionTime = GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedActionTime;

        GlobalFuncs.SystemMsgAddWords("玩家選擇了等級" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].LV + "的[" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].Lang_Name + "]" +
                    "實習工作(會消耗" + GlobalValues.GameValues.PlayerData.LeftActionTime + "點的時間)", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
    }

}
