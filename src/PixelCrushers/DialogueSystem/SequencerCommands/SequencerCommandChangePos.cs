/*
 * Moves a UI object to an anchored position taken from the posx, posy and posz key=value
 * parameters. The object named by the first parameter must carry a RectTransform, and its
 * anchoredPosition3D is replaced in one assignment. The command runs entirely in Awake and stops
 * itself. Errors are reported to the system message list and to the Unity console.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandChangePos : SequencerCommand
    {
        protected string commandName = "";
        protected GameObject setObj;
        UIView theUIView;

        protected void Awake()
        {
            string[] typeNames = System.Text.RegularExpressions.Regex.Split(this.GetType().Name, "SequencerCommand", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // This keeps the part of the type name after "SequencerCommand", giving "ChangePos"
            // for error messages.
            commandName = typeNames[typeNames.Length - 1];
            if (GetSubject(0) != null)
            {

                setObj = this.GetSubject(0).gameObject;
                string defaultAnimationName = GetParameter(2);//在clear Mof時會有兩個逗點所以第3個會null但[name]有預設所以會有default
                // Every axis defaults to 0, so an omitted axis is reset rather than kept:
                // "Box,posx=120" yields (120, 0, 0).
                Dictionary<string, string> packets = new Dictionary<string, string>()
                {
                    {"posx", "0"},
                    {"posy", "0"},
                    {"posz", "0"}
                };

                // Keys are matched lower-cased, unknown keys are skipped, and a repeated key keeps
                // its last value.
                for (int i = 1, len = GetParameters().Split(',').Length; i < len; i++)//略過第一個參數，因為第一個是要載入的gameObject
                {
                    string[] tempPaPaPa = GetParameter(i).Split('=');
                    string tempPaPa = tempPaPaPa[0].ToLower();
                    if (packets.ContainsKey(tempPaPa))
                    {
                        packets[tempPaPa] = tempPaPaPa[1];
                    }
                }

                try
                {
                    // The invariant culture makes the dot the decimal separator whatever the
                    // player's locale, so "1.5" always parses as one and a half.
                    float tempPosX = float.Parse(packets["posx"], CultureInfo.InvariantCulture.NumberFormat);
                    float tempPosY = float.Parse(packets["posy"], CultureInfo.InvariantCulture.NumberFormat);
                    float tempPosZ = float.Parse(packets["posz"], CultureInfo.InvariantCulture.NumberFormat);

                    RectTransform targetTransform = setObj.GetComponent<RectTransform>();
                    // This assignment runs only after all three parses succeed, so a bad value
                    // leaves the position unchanged.
                    targetTransform.anchoredPosition3D = new Vector3(tempPosX, tempPosY, tempPosZ);
                }catch(Exception ex){
                    string bugText =
                        ex.ToString() + "\nDialogue System的Conversation Title為["
                        + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                        + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";

                    GlobalFuncs.SystemMsgAddWords(bugText,
                        GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(bugText);
                }


                
            }
            else
            {
                string bugText =
                    "Dialogue System的Conversation Title為["
                    + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                    + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);

                GlobalFuncs.SystemMsgAddWords(bugText,
                    GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(bugText);
            }
            // Stop is called on every path, so the command never waits.
            Stop();
        }


    }
}
