/*
 * Reverts the time background, runs the assigned playerActionDoExecute, then sets the
 * StateController's time state from the player's current time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 用來操作該按鈕接下來要執行的事情
/// </summary>
public abstract class PlayerActionExecuteAbstract
{
    public PlayerActionDoExecuteInterface playerActionDoExecute;

    public void DoExecute(StateController stateController)
    {
        //先做還原時段背景顏色
        GlobalFuncs.RevertActionTimeImage();
        playerActionDoExecute.DoExecute(stateController);
        StateHandle(stateController);
    }
    
    public void StateHandle(StateController stateController)
    {
        // TimeNow's index in ACTION_TIME_STATE_ARR picks the same index of animeTimeStateArr; a
        // TimeNow missing from that array gives -1 and throws.
        stateController.TimeStateNow = stateController.animeTimeStateArr[
            System.Array.IndexOf(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
        stateController.HandleTimeEvent();
    }
}
