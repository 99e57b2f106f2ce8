/*
 * Enables or disables the Button on the object named by parameter 0. Its state comes from an
 * "active=" key among the later parameters, which defaults to "1". The main-menu equip button is a
 * special case. Once the player data marks it opened, the command stops without touching it. A
 * missing object or a missing Button is reported with the conversation title and entry id, and
 * Stop then ends the command.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.SequencerCommands;
using Doozy.Engine.UI;
using GlobalValues;
using UnityEngine.UI;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandBtnActive : SequencerCommand
    {
        protected string commandName = "";
        protected GameObject setObj;
        UIView theUIView = null;

        protected void Awake()
        {
            // get command name
            string[] tmp_splitArr = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            commandName = tmp_splitArr[tmp_splitArr.Length - 1];


            // 取得執行這個Command的本體
            Transform subject = GetSubject(0);

           
            // GetSubject(0) resolves parameter 0 to a transform in the scene. Null means no such
            // object was found.
            if (subject != null)
            {
                // 若有找到本體，存到該設定的物件
                setObj = GetSubject(0).gameObject;

                // 抓該物件底下的按鈕
                Button setBtn = setObj.GetComponent<Button>();

                if (setBtn != null)
                {
                    string Active = GetParameter(2);

                    // 創建預設 Dictionary
                    Dictionary<string, string> varDict = new Dictionary<string, string>();
                    // The only recognised key. Its default "1" means an "active=" key that is left
                    // out enables the button.
                    varDict.Add("active", "1");
                    
                    // 讀取所有參數    
                    string[] paraArr = GetParameters().Split(',');

                    // Starts at index 1 because parameter 0 is the object name, not a key=value
                    // pair.
                    for (int i = 1; i < paraArr.Length; ++i)
                    {
                        // 讀取每個參數
                        string[] keyValue = GetParameter(i).Split('=');
                        string key = keyValue[0].ToLower();

                        // 如該參數在Dictionary有儲存的話，則更新值
                        if (varDict.ContainsKey(key))
                        {
                            // Keys are compared in lower case. The value keeps the text after the
                            // first '='.
                            varDict[key] = keyValue[1];
                        }
                    }

                    // Records whether the equip-button check has already handled the command.
                    bool isSet = false;

                    // [寫死] 確認設定按鈕是否開啟，如有開啟的話，直接return
                    if (subject.tag == "MainMenuBtnEquip")
                    {
                        // The "BtnEquipOpen" key must exist in SetActiveDict, or the dictionary
                        // indexer throws.
                        string BtnSetKey = "BtnEquipOpen";
                        if (GameValues.PlayerData.SetActiveDict[BtnSetKey] == true)
                        {
                            isSet = true;
                            // Stop is called here because this early return skips the Stop at the
                            // end of Awake.
                            Stop();
                            return;
                        }
                    }

                    // 所有參數讀取完後開始依照參數內容進行相對應動作
                    if (!isSet)
                    {
                        // Only the exact string "1" enables the button. "0", "true" or any other
                        // text makes it non-interactable.
                        if (varDict["active"] == "1")
                            setBtn.interactable = true;
                        else
                            setBtn.interactable = false;
                    }
                }
                else
                {
                    // The button is looked up with GetComponent on the named object only, so a
                    // Button on a child does not count.
                    string ErrorMSG = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "此命令需要[" + GetParameter(0) + "]有任何有Button的物件";
                    GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(ErrorMSG);
                }
            }
            else
            {
                // Reached when GetSubject(0) returns null, and quotes the raw parameter 0 in the
                // message.
                string ErrorMSG = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(ErrorMSG);
            }

            // Called after success and after either error report. Only the equip early return
            // skips it.
            Stop();
        }



    }
}
