/*
 * On press, flags the invention panel for reinit and calls ResetAinoEQAndMaterial.
 */
using UnityEngine;

public class BtnCloseInvention : BtnCtrlParent
{
    public override void OnBtn()
    {
    	GlobalValues.GameValues.IsInitInventionPanel = true;
    	GlobalFuncs.ResetAinoEQAndMaterial();
    }
}
