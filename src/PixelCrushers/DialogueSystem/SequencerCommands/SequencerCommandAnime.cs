/*
 * Plays a named Animator state on a character chosen by the command's second parameter, then ends
 * the command. The target comes from one of three sources. A non-negative number picks the object
 * tagged "AVG_POS_CHA_<n>". Other text resolves differently in robot talk and in AVG mode. With no
 * second parameter, the object tagged with the speaker's name is used. An optional third
 * parameter, "islanguage=<v>", appends the current language setting to the state name. Each lookup
 * failure builds a message with the conversation title and entry id, sends it to the system
 * message box and the Unity console, and returns.
 */
using UnityEngine.UI;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;
using GlobalValues;
using System.Text.RegularExpressions;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    /// <summary>
    /// Runs its work in Start and finishes by calling Stop once a matching state has been played.
    /// </summary>
    public class SequencerCommandAnime : SequencerCommand
    {
        /// <summary>
        /// Holds the class name minus its "SequencerCommand" prefix, and is used only to label
        /// error messages.
        /// </summary>
        protected string commandName;
        
        // Animation Control
        public void Start() 
        {
            // get command name
            string[] tmp_splitArr = Regex.Split(this.GetType().Name, "SequencerCommand", RegexOptions.IgnoreCase);
            // The case-insensitive split on "SequencerCommand" turns "SequencerCommandAnime" into
            // ["", "Anime"], so the last element is "Anime".
            commandName = tmp_splitArr[tmp_splitArr.Length - 1];

            // get specific gameObject based on [Param(1)]
            // if gameObject not exist, report to user by system msg box and error log
            Transform subject = null;
            // The first parameter is the Animator state name. It may gain a language suffix
            // further down.
            string anim = GetParameter(0);
            // A missing second parameter falls through to the speaker-name lookup in the else
            // branch.
            if (GetParameter(1) != null)
            {
                int ContactNum;
                if (Int32.TryParse(GetParameter(1), out ContactNum))
                {
                    // Zero is accepted, so "0" looks up the tag "AVG_POS_CHA_0". Negative numbers
                    // go to the error branch below.
                    if (ContactNum >= 0)
                    {
                        GameObject subject_GameObject = GameObject.FindGameObjectWithTag("AVG_POS_CHA_" + ContactNum);
                        if (subject_GameObject == null)
                        {
                            string ErrorMSG = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":Aninme第二參數輸入了不能讀取的數字-可能不存在場上的數字:" + ContactNum;
                            GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(ErrorMSG);
                            return;
                        }
                        subject = subject_GameObject.transform;
                            
                    }
                    else
                    {
                        string ErrorMSG = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":Aninme第二參數輸入了不能讀取的數字-負數:" + ContactNum;
                        GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(ErrorMSG);
                        return;
                    }
                }
                else
                {
                    GameObject subject_GameObject = null;
                    // In robot talk, only the literal "Tag=Robot", compared in lower case, selects
                    // a target, namely the robot object stored in GameObjs. Any other text leaves
                    // the target null.
                    if (GameValues.IsInAinoTalk)
                    {
                        if (GetParameter(1).ToLower() == "Tag=Robot".ToLower())
                        {
                            subject_GameObject = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.Robot];
                        }
                    }
                    else if (GameValues.IsInAVG)
                    {
                        // In AVG mode the text is handed to the sequencer's subject lookup. In
                        // neither mode is the target null-free, so the error path below runs.
                        if (GetSubject(1) != null)
                        {
                            subject_GameObject = GetSubject(1).gameObject;
                        }
                    }

                    if (subject_GameObject != null)
                    {
                        subject = subject_GameObject.transform;
                            
                    }
                    else
                    {
                        // The error is reported only while a conversation is active. Otherwise the
                        // command returns silently.
                        if (DialogueManager.CurrentConversationState != null)
                        {
                            string ErrorMSG = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":" + GetParameter(1) + "不存在場上";
                            GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(ErrorMSG);
                            return;
                        }

                        return;
                    }
                }
            }
            else
            {
                // With no second parameter, the speaker's name must also be a tag on an object in
                // the scene.
                GameObject subject_GameObject = GameObject.FindGameObjectWithTag(speaker.name);
                if (subject_GameObject != null)
                {
                    subject = subject_GameObject.transform;
                }
                else
                {
                    string ErrorMSG = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title +"]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":" + speaker.name + "不存在場上";
                    GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(ErrorMSG);
                    return;
                }

            }
           

            // check if need to play suffix+language
            if (GetParameter(2) != null)
            {
                // 創建預設 Dictionary
                Dictionary<string, string> varDict = new Dictionary<string, string>();
                // "islanguage" is the only recognised key. Any other key in the third parameter is
                // ignored and the default "0" stays.
                varDict.Add("islanguage", "0");

                // 讀取每個參數   
                string[] paraArr = GetParameter(2).Split('=');
                // The key is lowercased, so "IsLanguage=1" matches too. The value keeps its case.
                string key = paraArr[0].ToLower();

                // 如該參數在Dictionary有儲存的話，則更新值
                if (varDict.ContainsKey(key))
                {
                    varDict[key] = paraArr[1];
                }

                

                // 所有參數讀取完後開始依照參數內容進行相對應動作
                if (varDict["islanguage"] != "0")
                {
                    // Any value other than "0" enables the suffix. For example, anim "Wave" with a
                    // language setting "en" becomes "Wave_en".
                    anim = anim + @"_" + GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
                }
            }


            // 取得子物件裡有無Animator，進行動畫播放
            Animator[] animators = subject.GetComponentsInChildren<Animator>();
            // Set when at least one layer of one Animator played the state. It decides between the
            // error report and Stop.
            bool findAnim = false;
            for (int i = 0 ; i < animators.Length ; ++i)
            {
                int layerCount = animators[i].layerCount;
                for (int j = 0 ; j < layerCount ; ++j)
                {
                    // Every Animator on the target and its children is scanned, and every layer is
                    // checked by state hash.
                    if (animators[i].HasState(j, Animator.StringToHash(anim)))
                    {
                        // The loop does not break, so the state is played on every layer and every
                        // Animator that contains it.
                        animators[i].Play(anim, j);
                        findAnim = true;
                    }
                }
            }

            if (!findAnim)
            {
                string ErrorMSG = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title +"]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":所有Layer都沒有動畫[" + anim + "]";
                GlobalFuncs.SystemMsgAddWords(ErrorMSG, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(ErrorMSG);
                return;
            }

            // Reached only after a state was played. Each error branch above returns before this
            // call.
            Stop();
        }

    }
}
