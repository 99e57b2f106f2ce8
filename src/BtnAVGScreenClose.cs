/*
 * Clears the dialogue screen: turns fast-forward and auto-play off and writes both values back
 * into their toggles so the UI matches the flags. It then sets IsAVGScreenClose and hides the AVG
 * settings button, unless IsAlbumMood or IsInAVGOP is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnAVGScreenClose : MyMonoBehaviour {
    
    public void OnBtn(){
        
        //快轉
        GlobalValues.GameValues.BtnFastForwardOn = false;
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;
        //auto設定
        GlobalValues.GameValues.IsAutoPlay = false;
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.IsAutoPlay;
        //方便使用setactive方法
        GlobalValues.GameValues.IsAVGScreenClose = true;
        if(!GlobalValues.GameValues.IsAlbumMood && !GlobalValues.GameValues.IsInAVGOP){
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(false);
        }
    }
}
