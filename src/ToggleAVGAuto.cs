/*
 * Handles the auto-play toggle: sets IsAutoPlay and swaps the on and off indicator objects to
 * match.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

public class ToggleAVGAuto : MyMonoBehaviour
{
    public GameObject on;
    public GameObject off;

    public void OnBtn(bool isOn){

        if(isOn){
            GlobalValues.GameValues.IsAutoPlay = true;
            // When switched on after the current line has finished typing, the conversation is
            // advanced immediately. While typing is still running, nothing is advanced here.
            if(!GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().isPlaying){
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
            }
            on.SetActive(true);off.SetActive(false);
        }else{
            GlobalValues.GameValues.IsAutoPlay = false;
            on.SetActive(false);off.SetActive(true);
        }
        

    }
    
}
