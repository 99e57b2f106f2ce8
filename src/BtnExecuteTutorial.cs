/*
 * Starts the tutorial conversation named by TutorialKey through the shared Tutorial object, but
 * only while tutorial buttons are allowed to be clicked.
 */
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine;
using UnityEngine.UI;

public class BtnExecuteTutorial : BtnCtrlParent
{
    public string TutorialKey = "";
    public bool IsCheckHasTutorialList = false;
    public override void OnBtn()
    {
        if(GlobalValues.GameValues.isCouldBtnTutorialClick)
        {
            // When IsCheckHasTutorialList is set, a key already in the player's HasTutorialList is
            // skipped, so that tutorial plays only once.
            if (IsCheckHasTutorialList == false)
            {
                GlobalValues.GameValues.TutorialObj.Execute(TutorialKey);
            }
            else if(!GlobalValues.GameValues.PlayerData.HasTutorialList.Contains(TutorialKey))
            {
                GlobalValues.GameValues.TutorialObj.Execute(TutorialKey);
            }    
        }
    }
}
