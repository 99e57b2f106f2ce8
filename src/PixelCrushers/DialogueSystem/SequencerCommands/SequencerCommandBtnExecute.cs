/*
 * Clicks the Button on the object named by parameter 0 from within a dialogue sequence. It
 * resolves the object with GetSubject(0) and invokes that Button's onClick listeners. A missing
 * object or Button is reported with the conversation title and entry id to the system message box
 * and the console. Awake then ends the command with Stop in every case.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.SequencerCommands;
using Doozy.Engine.UI;
using GlobalValues;
using UnityEngine.UI;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandBtnExecute : SequencerCommand
    {
        protected string commandName = "";
        /// <summary>
        /// Holds the resolved object's GameObject after a successful GetSubject(0) lookup.
        /// </summary>
        protected GameObject setObj;
        UIView theUIView = null;

        protected void Awake()
        {
            // get command name
            string[] tmp_splitArr = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = tmp_splitArr[tmp_splitArr.Length - 1];

            

            // 取得執行這個Command的本體
            if (GetSubject(0) != null)
            {
                // 若有找到本體，存到該設定的物件
                setObj = GetSubject(0).gameObject;

                // 抓該物件底下的按鈕
                Button setBtn = setObj.GetComponent<Button>();

                // GetComponent checks only the named object, not its children.
                if (setBtn != null)
                {
                    // Invokes the onClick UnityEvent directly. Its listeners therefore run without
                    // a pointer event, even on a non-interactable button.
                    setBtn.onClick.Invoke();
                }
                else
                {
                    // Quotes the raw parameter 0 so the designer can see which object lacked a
                    // Button.
                    string ErrorMSG = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "此命令需要[" + GetParameter(0) + "]有任何有Button的物件";
                    GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(ErrorMSG);
                }

            }
            else
            {
                // Reached when no scene object matches parameter 0.
                string ErrorMSG = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(ErrorMSG);
            }

            // Ends the command on every path, whether or not the click happened.
            Stop();
        }



    }
}
