/*
 * Handles the in-dialogue settings toggle. Opening sets IsAVGSetting, enables right click, and
 * turns fast-forward and auto-play off with their toggles synced.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleAVGSetting : MonoBehaviour
{
    public void OnBtn(bool isOn){

        if(isOn){
            
            GlobalValues.GameValues.isCouldRightClick = true;
                        //快轉
            GlobalValues.GameValues.BtnFastForwardOn = false;
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;
            //auto設定
            GlobalValues.GameValues.IsAutoPlay = false;
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.IsAutoPlay;
            //action panel
            GlobalValues.GameValues.IsAVGSetting = true;
        }else{
            GlobalValues.GameValues.IsAVGSetting = false;
            // Closing settings turns right click off only when the log is not open. With the log
            // still shown, right click stays enabled until LogPanel's own OnDisable.
            if(!GlobalValues.GameValues.IsAVGLog)
                GlobalValues.GameValues.isCouldRightClick = false;
        }
        

    }
    
}
