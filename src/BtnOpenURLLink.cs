/*
 * Opens the configured url through Application.OpenURL when clicked.
 */
using UnityEngine;

/// <summary>用瀏覽器打開URL網站</summary>
public class BtnOpenURLLink : BtnCtrlParent {

    public string url = "";

    public override void OnBtn()
    {
        Application.OpenURL(url);
    }

}
