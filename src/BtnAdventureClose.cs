/*
 * Returns the main screen to its idle state when the adventure panel closes. It reactivates the
 * settings button and restores the scale of 1 that AdventurePanel set to zero, sets the player
 * action to NOTHING, resets AdventureBtnIndex to 0, reverts the action-time preview and blanks the
 * Location text.
 */
using PixelCrushers;
using UnityEngine;

public class BtnAdventureClose : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
        GlobalValues.GameValues.AdventureBtnIndex = 0;
        GlobalFuncs.RevertActionTimeImage();
        GlobalFuncs.SetText(GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.Location], "", false, true);
    }
}
