/*
 * Click handler that plays the configured sound and logs an error when either name is empty.
 */
using UnityEngine;

public class BtnAudioPlayWithSoundy : BtnCtrlParent
{
    public string Kind, AudioName;
    public override void OnBtn()
    {
        if(Kind != "" && AudioName != ""){
            GlobalFuncs.PlayAudio(Kind, AudioName, 0.5f, 0.5f);
        }
        else{
            Debug.LogError("Kind與AudioName不能為空字串");
        }
    }
}
