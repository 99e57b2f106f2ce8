/*
 * Member-introduction button: enters AVG and album mode, starts the member conversation in the
 * standing-portrait dialogue UI, then hides the start menu.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using Doozy.Engine.UI;

//一開始介面行動選項
public class BtnMember : BtnCtrlParent
{
    public override void OnBtn()
    {//選AVG成員介紹
        GlobalValues.GameValues.IsInAVG = true;
        GlobalValues.GameValues.IsAlbumMood = true;
        // The dialogue UI is set before StartConversation so the conversation opens in this panel.
        DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
        DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[GlobalValues.GAME_PARAMETER.STARTMENU_MEMBER_AVG_ID]);
        GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);
    }
}
