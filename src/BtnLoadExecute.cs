/*
 * Loads the save slot chosen in GlobalValues.GameValues.BtnLoadIndex without asking for
 * confirmation. It replaces the active PlayerData with that file's contents and restores the
 * system message text from the cached save node for the same slot. It then refreshes the player
 * display, re-initialises the game and hides the load panel.
 */
using DG.Tweening;
using Doozy.Engine;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;

public class BtnLoadExecute : BtnCtrlParent
{
    public override void OnBtn()
    {

        //讀取選取的檔案
        string saveJson = DataManager.MyLoadFile("SaveFile/Save_" + GlobalValues.GameValues.BtnLoadIndex);
        PlayerData[] playerDataArr = null;
        DataManager.MySetValueFromSimpleJSON<PlayerData>(typeof(PlayerData), ref playerDataArr, saveJson);
        // Only the first deserialized record becomes the active player data.
        GlobalValues.GameValues.PlayerData = playerDataArr[0];
        //重設system msg
        GlobalValues.GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.gameObject.GetComponent<Text>().text = (string)GlobalValues.GameValues.SaveFileJSONNodeArr[GlobalValues.GameValues.BtnLoadIndex]["SystemStr"];
        GlobalFuncs.SystemMsgAddWords(@"<i><color='#00ff00'>讀檔完畢</color></i>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        GlobalFuncs.ShowAllPlayerData();
        GameInit.InitGame();
        GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel].SetActive(false);
    }
}
