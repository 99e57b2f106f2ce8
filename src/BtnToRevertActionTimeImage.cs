/*
 * Click handler that forwards to GlobalFuncs.RevertActionTimeImage.
 */
using UnityEngine;

public class BtnToRevertActionTimeImage : MyMonoBehaviour {
    public void OnBtn()
    {
        GlobalFuncs.RevertActionTimeImage();
    }
}
