/*
 * Starts a sound through GlobalFuncs.PlayAudio from comma-separated key=value parameters: kind,
 * name and three fade durations. Each played name is added to GameValues.DialoguePlayedAudioList,
 * and a BGM kind sets a flag in GameValues. The exception message states that those records let
 * the sounds be ended once the dialogue is over. Parse or play exceptions are reported with the
 * conversation title and entry id, and Stop is then called in every case.
 */
using UnityEngine;
using GlobalValues;
using Doozy.Engine.Soundy;
using System.Text.RegularExpressions;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using System;
using System.Globalization;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    [AddComponentMenu ("")]
    public class SequencerCommandAudioPlay : SequencerCommand
    {
        /// <summary>
        /// Holds string defaults per lowercased key, parsed to floats later. Unknown keys in the
        /// parameters are ignored.
        /// </summary>
        protected Dictionary<string, string> varDict = new Dictionary<string, string> ();
        protected string AudioName = "";

        

        // Parameter
        protected float fadeOutLastDuration = 0.5f;
        protected float fadeInThisDuration = 0.5f;
        /// <summary>
        /// The value -1 means no single fade duration was given. Any value of 0 or more overrides
        /// both of the separate fades.
        /// </summary>
        protected float fadeDuraion = -1f;

        // Command Name
        protected string commandName;


        public void Start ()
        {
            // get command name
            string[] tmp_splitArr = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = tmp_splitArr[tmp_splitArr.Length - 1];

            //創建預設 Dictionary
            varDict.Add ("kind", "");
            varDict.Add ("name", "");
            varDict.Add ("fadeoutlastduration", "0.5");
            varDict.Add ("fadeinthisduration", "0.5");
            // These defaults match the field initialisers, so leaving out a fade key gives 0.5 or
            // -1 after parsing.
            varDict.Add ("fadeduration", "-1");
            

            //讀取所有參數
            string[] paraArr = GetParameters ().Split (',');

            // The split array only supplies the count. Each pair is read again via
            // GetParameter(i), and only the text after its first '=' is stored.
            for (int i = 0; i < paraArr.Length; ++i) {
                //讀取每個參數
                string[] keyValue = GetParameter (i).Split ('=');
                string key = keyValue [0].ToLower ();

                //如該參數在Dictionary有儲存的話，則更新值
                if (varDict.ContainsKey (key)) {
                    varDict [key] = keyValue [1];
                }
            }


            //所有參數讀取完後開始依照參數內容進行相對應動作
            try
            {
                string tmp_kind = varDict ["kind"];
                string tmp_Name = varDict ["name"];

                // 讀取並轉換params
                fadeOutLastDuration = float.Parse(varDict["fadeoutlastduration"], CultureInfo.InvariantCulture);
                fadeInThisDuration  = float.Parse(varDict["fadeinthisduration"], CultureInfo.InvariantCulture);
                fadeDuraion         = float.Parse(varDict["fadeduration"], CultureInfo.InvariantCulture);

                // 加入播放的列表，以便當對話結束之後結束播放對白中使用的音效
                GameValues.DialoguePlayedAudioList.Add (tmp_Name);

                //取消過度類型判斷輸入
                if (fadeDuraion >= 0)
                {
                    // Example: "kind=BGM,name=Theme,fadeduration=1" calls PlayAudio("BGM",
                    // "Theme", 1, 1).
                    GlobalFuncs.PlayAudio(tmp_kind, tmp_Name, fadeDuraion, fadeDuraion);
                }
                else
                {
                    // Without fadeduration, the separate values are used. They default to 0.5
                    // each, so a bare "kind=SE,name=Hit" calls PlayAudio("SE", "Hit", 0.5, 0.5).
                    GlobalFuncs.PlayAudio(tmp_kind, tmp_Name, fadeOutLastDuration, fadeInThisDuration);
                }

                // The comparison ignores case, so "bgm" and "Bgm" also set the flag. The flag is
                // set after PlayAudio, so a throw there leaves it unset.
                if (tmp_kind.ToLower() == "BGM".ToLower())
                {
                    GameValues.isChangeBGMInDialogue = true;
                }
            }
            catch (Exception e) 
            {
                // The message puts the conversation title and current entry id after the exception
                // text, and goes to the system message box and the console.
                string ErrorMSG = e.ToString() + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式的某項參數=後有可能並非數字或正確的字串所造成的錯誤";
                GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(ErrorMSG);
            }
                    
            Stop ();
        }

    }
}
