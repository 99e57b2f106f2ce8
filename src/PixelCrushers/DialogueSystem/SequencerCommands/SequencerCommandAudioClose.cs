/*
 * Stops every Soundy-managed sound whose clip name equals the "name=" parameter. Parameters are
 * comma-separated key=value pairs. Keys are matched in lower case against a dictionary of
 * defaults, and unknown keys are ignored. The stop loop walks the direct children of the
 * SoundyManager instance. Any exception inside it is reported with the current conversation title
 * and entry id, and Stop then ends the command.
 */
using UnityEngine;
using GlobalValues;
using Doozy.Engine.Soundy;
using System.Text.RegularExpressions;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using System;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    [AddComponentMenu ("")]
    public class SequencerCommandAudioClose : SequencerCommand
    {
        /// <summary>
        /// Defaults for the recognised keys. Parsed values overwrite them, so a key left out keeps
        /// its empty string.
        /// </summary>
        protected Dictionary<string, string> varDict = new Dictionary<string, string> ();
        protected string AudioName = "";
        protected string commandName;
        
        public void Start ()
        {
            // get command name
            string[] tmp_splitArr = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = tmp_splitArr[tmp_splitArr.Length - 1];

            //創建預設 Dictionary
            varDict.Add ("kind", "");
            varDict.Add ("name", "");
            
            
            //讀取所有參數
            string[] paraArr = GetParameters ().Split (',');

            // The split array is used only for the parameter count. Each pair is fetched again
            // through GetParameter(i).
            for (int i = 0; i < paraArr.Length; ++i) {
                //讀取每個參數
                string[] keyValue = GetParameter (i).Split ('=');
                string key = keyValue [0].ToLower ();

                //如該參數在Dictionary有儲存的話，則更新值
                if (varDict.ContainsKey (key)) {
                    // Only the text after the first '=' is kept. For "name=Door", varDict["name"]
                    // becomes "Door".
                    varDict [key] = keyValue [1];
                }
            }    
            

            //所有參數讀取完後開始依照參數內容進行相對應動作
            try {
                string tmp_kind = varDict ["kind"];
                string tmp_Name = varDict ["name"];
               
                // Only direct children of the SoundyManager transform are visited. Children
                // lacking a SoundyController are skipped.
                foreach (Transform transform in SoundyManager.Instance.transform)
                {
                    var tmp = transform.GetComponent<SoundyController>();

                    // A controller with no clip is skipped.
                    if (tmp != null && tmp.AudioSource.clip != null && tmp.AudioSource.clip.name == tmp_Name)
                    {
                        // The loop keeps going after a match, so every controller playing a clip
                        // with that name is stopped. "kind" is read but does not narrow the match.
                        tmp.Stop();
                    }
                    
                }
            } catch (Exception e) {
                // The report appends the conversation title and current entry id to the exception
                // text. It goes to the in-game system message box and to the Unity console.
                string ErrorMSG = e.ToString() + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title +"]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(ErrorMSG);
            }
                    
            // Runs after both the success path and the caught-exception path.
            Stop ();
        }
    }
}
