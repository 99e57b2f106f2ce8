/*
 * Sets the sprite, click hit-test threshold and color of a UI Image from key=value sequencer
 * parameters. The Image is the first one found on the object named by the first parameter or on
 * its children. Sprites come from the shared GlobalValues.GameObjs.SprResLoadDic table, looked up
 * by lower-cased name. All the work happens in Awake, and the command stops itself at the end, so
 * it takes no sequence time. Each problem is reported both to the in-game system message list and
 * to the Unity console, with the current conversation title and entry id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandChangeImage : SequencerCommand
    {
		protected string commandName = "";
        protected GameObject setObj;
        UIView theUIView;

        protected void Awake()
        {
            // Splitting the type name on "SequencerCommand" gives an empty string and
            // "ChangeImage", and the last piece is kept as the name shown in error messages.
            string[] typeNames = System.Text.RegularExpressions.Regex.Split(this.GetType().Name, "SequencerCommand", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			commandName = typeNames[typeNames.Length - 1];
            // GetSubject(0) resolves the first parameter to a scene object; when nothing matches,
            // only the error branch at the bottom runs.
            if (GetSubject(0) != null)
            {
                this.setObj = GetSubject(0).gameObject;

                // Only the first Image found is changed; if the subject holds several, the others
                // stay as they are.
                Image tag = this.setObj.GetComponentInChildren<Image>();
                if (tag != null)
                {
                    string name = GetParameter(2);//在clear Mof時會有兩個逗點所以第3個會null但[name]有預設所以會有default
                    // These defaults apply to any key that is not given, so leaving out color
                    // resets an earlier tint to opaque white.
                    Dictionary<string, string> packets = new Dictionary<string, string>()
                    {
                        {"name", "null"},
                        {"type", "img"},
                        {"color", "#FFFFFFFF"}
                    };

                    // The count comes from splitting the raw parameter string on commas:
                    // "Portrait,name=icon,color=#FF0000FF" gives 3, so indexes 1 and 2 are read.
                    for (int i = 1, len = GetParameters().Split(',').Length; i < len; i++)//略過第一個參數，因為第一個是要載入的gameObject
                    {
                        string[] tempPaPaPa = GetParameter(i).Split('=');
                        string tempPaPa = tempPaPaPa[0].ToLower();
                        // Keys match case-insensitively and unknown keys are ignored; values keep
                        // their case, and a key given twice keeps its later value.
                        if (packets.ContainsKey(tempPaPa))
                        {
                            packets[tempPaPa] = tempPaPaPa[1];
                        }
                    }

                    // The name is lower-cased before the lookup, so only lower-case keys in the
                    // table can match.
                    if(GlobalValues.GameObjs.SprResLoadDic.ContainsKey(packets["name"].ToLower()))
                    {
                        tag.sprite = GlobalValues.GameObjs.SprResLoadDic[packets["name"].ToLower()];
                    }else if(packets["name"].ToLower() == "null")
                    {
                        // The literal name null, in any case, clears the sprite; it is also the
                        // default when no name is given.
                        tag.sprite = null;
                    }else
                    {
                        string bugText = 
							"Dialogue System的Conversation Title為["
                            + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" 
                            + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用"+commandName+"函式未找到第2個參數所指定的外讀物件:" + packets["name"];

                        GlobalFuncs.SystemMsgAddWords(bugText,
                            GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);

                        Debug.LogError(bugText);
                    }

                    if (packets["type"].ToLower() == "btn")
                    {
                        // With this threshold, raycasts ignore fully transparent pixels, so a
                        // btn-type image takes clicks only on its visible shape.
                        tag.alphaHitTestMinimumThreshold = 0.001f;
                    }

                    Color tempColor = new Color();
                    // TryParseHtmlString accepts forms such as #RRGGBBAA and named colors; when
                    // parsing fails, the Image keeps its previous color.
                    if (ColorUtility.TryParseHtmlString(packets["color"], out tempColor)){
                        tag.color = tempColor;
                    }else{
                        string bugText = 
							"\nDialogue System的Conversation Title為["
                            + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為["
                            + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用"+commandName+"Color的Html語法不對,請參考:https://docs.unity3d.com/ScriptReference/ColorUtility.TryParseHtmlString.html";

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
						+ GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用"+commandName+"此命令需要[" + GetParameter(0) + "]有任何有Image的子物件";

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
                    + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用"+commandName+"函式未找到第1個參數所指定的物件:" + GetParameter(0);

                GlobalFuncs.SystemMsgAddWords(bugText,
                    GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(bugText);
            }
            // Every path reaches this call, including the error paths, so the command always ends
            // within this Awake.
            Stop();
        }

        
    }
}
