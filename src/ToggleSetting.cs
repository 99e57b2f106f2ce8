/*
 * Tracks whether the player-state settings toggle is on. Turning it off also hides the save/load
 * confirmation panel.
 */
using Doozy.Engine.UI;

//角色狀態設定切換
public class ToggleSetting : MyMonoBehaviour
{
    public void OnBtn(bool isOn)
    {
        if (isOn)
        {
            GlobalValues.GameValues.IsInPlayerStateSetting = true;
        }
        else
        {
            GlobalValues.GameValues.IsInPlayerStateSetting = false;
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Save_And_Load].GetComponent<UIView>().Hide(true);
        }
    }
}
