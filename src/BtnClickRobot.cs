/*
 * A click on the robot plays a talk chosen by CheckTalkData for the PlayerClick type.
 * LeaveMainMenuEvent closes any open Dialogue System conversation when the main menu is left
 * during a robot talk outside an AVG scene.
 */
using PixelCrushers;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using static GlobalValues.ROBOTACTION_PARAMETER;

public class BtnClickRobot : MyMonoBehaviour
{
    public void OnBtn()
    {
        GlobalValues.GameValues.AinoAction.ExecuteAinoTalk(GlobalValues.GameValues.AinoAction.CheckTalkData(AINOTALK_TYPE_ENUM.PlayerClick, false), true);
    }

    public void LeaveMainMenuEvent()
    {
        if (GlobalValues.GameValues.IsInAinoTalk && !GlobalValues.GameValues.IsInAVG)
            if (DialogueManager.ConversationController != null)//如果開啟別的面板導致會話中斷要關閉否則會壞掉
            {
                DialogueManager.ConversationController.Close();
            }
    }
}
