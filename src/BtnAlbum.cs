/*
 * Album button handler: turns album mode on and sets the dialogue system to the standing-portrait
 * dialogue UI without starting a conversation.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

//一開始介面行動選項
public class BtnAlbum : BtnCtrlParent
{
    public override void OnBtn()
    {//選AVG回憶
        GlobalValues.GameValues.IsAlbumMood = true;
        DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
    }
}
