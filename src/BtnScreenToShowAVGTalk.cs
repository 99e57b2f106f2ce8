/*
 * Reverses BtnAVGScreenClose: clears IsAVGScreenClose and shows the AVG settings button again,
 * unless IsAlbumMood or IsInAVGOP is set.
 */
using UnityEngine;

public class BtnScreenToShowAVGTalk : MyMonoBehaviour
{
    public void OnBtn(){
        //方便使用setactive方法
        GlobalValues.GameValues.IsAVGScreenClose = false;
        if(!GlobalValues.GameValues.IsAlbumMood && !GlobalValues.GameValues.IsInAVGOP){
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(true);
        }
    }
}
