/*
 * Copies the fast-forward toggle into both BtnFastForwardOn and KeyCtrlFastForwardOn, so switching
 * it off also clears the key-driven flag.
 */
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem;

public class ToggleAVGFastForward : MyMonoBehaviour
{
    public void OnBtn(bool isOn){

        if(isOn){
            GlobalValues.GameValues.BtnFastForwardOn = true;
        }else{
            GlobalValues.GameValues.BtnFastForwardOn = false;
        }
        GlobalValues.GameValues.KeyCtrlFastForwardOn = isOn;
        

    }
    
}
