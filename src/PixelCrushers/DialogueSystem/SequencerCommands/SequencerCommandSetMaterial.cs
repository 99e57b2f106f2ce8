/*
 * Assigns a preloaded material from MaterialResLoadDic to every Image on and under the subject
 * given in parameter 0. Parameter 1 picks the material by its lowercased name, and "null" or an
 * empty value clears the materials instead. Any other name is reported as an error, and a missing
 * subject is reported too. The command then stops immediately.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandSetMaterial : SequencerCommand
    {
        /// <summary>
        /// 要設定材質的對象
        /// </summary>
        protected Transform setTra;
        protected string commandName = "";

        /// <summary>
        /// 設定材質
        /// </summary>
        protected void Awake()
        {
            //先取得輸入值是否有誤
            Transform obj = GetSubject(0);
            if (obj != null)
            {
                // Looks the subject up a second time and stores it in setTra, which holds the same
                // transform as obj.
                setTra = GetSubject(0);

                //取得要設定的材質名稱
                string matName = (GetParameter(1) ?? "").ToLower();

                //判斷是否為材質名稱
                if (GlobalValues.GameObjs.MaterialResLoadDic.ContainsKey(matName))
                {
                    // GetComponentsInChildren includes the subject itself, so every Image in the
                    // hierarchy, not just the first, gets the same material.
                    foreach (Image t in setTra.GetComponentsInChildren<Image>())
                    {
                        t.material = GlobalValues.GameObjs.MaterialResLoadDic[matName];
                    }
                }
                else if (matName == "null" || matName == "") {
                    foreach (Image t in setTra.GetComponentsInChildren<Image>())
                    {
                        // A null material makes Unity UI fall back to the Graphic's default
                        // material.
                        t.material = null;
                    }
                }
                else
                {
                    string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的物件:" + matName;
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                }
            }
            else
            {
                // Unlike SetColor, a subject that can't be found is reported here, quoting the raw
                // parameter 0.
                string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第1個參數所指定的物件:" + GetParameter(0);
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(str);
            }

            // Called on every path, so the command always ends in the frame it started.
            Stop();
        }
    }
}
