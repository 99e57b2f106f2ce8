using UnityEngine;

/**
 * <summary>結束遊戲</summary>
 * */
public class BtnExitGame : BtnCtrlParent {

    public override void OnBtn()
    {
        #if UNITY_EDITOR
        UnityEditor.EditorApplication.isPlaying = false;
        #else
        Application.Quit();
        #endif
    }

}
