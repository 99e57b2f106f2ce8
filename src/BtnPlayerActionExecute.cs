/*
 * Runs the assigned player action with the shared stateController, then switches this button off
 * through PlayerActionBtnExecute. playerActionExecute is not assigned in this class, so a derived
 * class has to set it before a click.
 */
using UnityEngine;

public class BtnPlayerActionExecute : BtnCtrlParent
{
    protected PlayerActionExecuteAbstract playerActionExecute;
    PlayerActionBtnExecute playerActionBtnExecute = new PlayerActionBtnExecute();
    public override void OnBtn()
    {
        playerActionExecute.DoExecute(GlobalValues.GameValues.stateController);
        playerActionBtnExecute.SetBtnExecuteOff(this.CachedGameObject());
    }
}
