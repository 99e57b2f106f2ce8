/*
 * A Dialogue System sequencer command that tints the first Image found on or under a subject
 * transform. Awake takes the command name from the class name, reads the subject from parameter 0
 * and an HTML-style color string from parameter 1, and then either applies the color or reports
 * the problem. Errors go both to the in-game system message list and to the Unity console. The
 * command then stops at once, so it never runs beyond the frame it starts in.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandSetColor : SequencerCommand
    {
        protected string commandName = "";

        /// <summary>
        /// 設定UI Image物件的顏色
        /// </summary>
        protected void Awake()
        {
            //先取得自己的名子
            string[] nameArr = Regex.Split(GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            // Regex.Split on "SequencerCommand", ignoring case, turns "SequencerCommandSetColor"
            // into ["", "SetColor"], so the last element is "SetColor"; a name without that text
            // comes back whole.
            commandName = nameArr[nameArr.Length - 1];

            //取得輸入值是否有誤
            Transform obj = GetSubject(0);
            // When the subject can't be found, nothing is reported and control falls straight
            // through to Stop.
            if (obj != null)
            {
                //判斷第2個參數是否有誤
                string colorStr = GetParameter(1);
                if (colorStr == null)
                {
                    // Each error text takes the title of the active conversation and the current
                    // dialogue entry id, so these messages assume a conversation is running.
                    string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的第2的參數需要輸入顏色";
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                }
                else
                {
                    Color color;
                    // Unity's parser accepts forms such as "#F00", "#FF0000", "#FF000080" or color
                    // names such as "red"; on failure the color is ignored and the else branch
                    // reports the raw string.
                    bool b = ColorUtility.TryParseHtmlString(colorStr, out color);
                    //如果有輸入顏色
                    if (b)
                    {
                        //顏色設定
                        Image setColor = obj.GetComponentInChildren<Image>();
                        // Only the first Image found is recoloured, searching the subject itself
                        // before its children.
                        if (setColor == null)
                        {
                            string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "的第一個參數所使用的物件沒有任何Image COmponent";
                            GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(str);
                        }
                        else
                        {
                            setColor.color = color;
                        }
                    }
                    //沒有輸入顏色
                    else
                    {
                        string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的第2的參數有誤:" + colorStr;
                        GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str);
                    }
                }
            }

            // Reached on every path, success or error, so the sequencer always treats the command
            // as finished.
            Stop();
        }
    }
}
