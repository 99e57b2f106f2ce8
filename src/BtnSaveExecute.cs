/*
 * Writes the current game through the shared DataManager, then makes the save panel rebuild its
 * slot list so the new entry shows.
 */
using DG.Tweening;
using Doozy.Engine;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;

public class BtnSaveExecute : BtnCtrlParent
{
    public override void OnBtn()
    {

        GlobalValues.GameValues.DataManager.Save();
        //跟Panel說要update save檔案了
        GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].GetComponent<SavePanel>().updateNewData();
    }
}
