/*
 * A sequencer command that builds on SequencerCommandSetParent to show a preloaded sprite. Awake
 * assigns fileName and isSetTransparentInCreate before handing off to the base Awake.
 * FinishAddFunc then resolves parameter 1 to a key in SprResLoadDic. Along the way it may rewrite
 * the last two characters of the name from the in-game time, and it may append a language suffix.
 * Names whose prefix marks a CG are added to the achievement CG list. Finally the sprite goes into
 * the first Image under createObj, that Image is sized to the sprite, and the CanvasGroup alpha is
 * set to 1.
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
    public class SequencerCommandSetImage : SequencerCommandSetParent
    {
        //圖片引用名
        string imgName = "";

        protected override void Awake()
        {
            // Gives "setimage".
            fileName = "SetImage".ToLower();
            // Both fields are assigned before base.Awake so that they are already in place when it
            // runs.
            isSetTransparentInCreate = true;
            base.Awake();
        }

        /// <summary>
        /// 當結束CanvasGroup淡入後要執行的程式
        /// </summary>
        protected override void FinishAddFunc()
        {
            //取得讀檔檔名
            imgName = GetParameter(1);
            // A missing parameter comes back as null; the method returns without touching
            // createObj.
            if (imgName == null)
            {
                string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未使用第1個參數";
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(str);
                return;
            }
            else if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(imgName.ToLower()))
            {
                // The existence check always uses the lowercased name, so the case of the raw
                // parameter does not matter here.
                string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + imgName;
                GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(str);
                return;
            }

            //如果是需要根據時間來判別讀圖
            if (isTimeChange)
            {
                // The current last two characters are the fallback. TimeNow 1–3 gives "01", 4–5
                // gives "02", and 6–7 gives "03"; any other value keeps the original suffix. For
                // example, "BG_Room01" with TimeNow 5 becomes "BG_Room02". The name needs at least
                // two characters.
                string tempResult = imgName.Substring(imgName.Length - 2, 2);
                if (GlobalValues.GameValues.PlayerData.TimeNow == 1 || GlobalValues.GameValues.PlayerData.TimeNow == 2 || GlobalValues.GameValues.PlayerData.TimeNow == 3)
                {
                    tempResult = "01";
                }
                else if (GlobalValues.GameValues.PlayerData.TimeNow == 4 || GlobalValues.GameValues.PlayerData.TimeNow == 5)
                {
                    tempResult = "02";
                }
                else if (GlobalValues.GameValues.PlayerData.TimeNow == 6 || GlobalValues.GameValues.PlayerData.TimeNow == 7)
                {
                    tempResult = "03";
                }
                imgName = imgName.Substring(0, imgName.Length - 2) + tempResult;
                // Unlike the earlier checks, this one only reports and does not return, so
                // execution goes on to the language step and the lookup.
                if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(imgName.ToLower()))
                {
                    string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + imgName + "此檔名是經過[時間]變化之後";
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                }
            }

            //如果是需要根據語言來判別讀圖
            if (IsLanguage && "Default" != GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))
            {
                // Applied after the time rewrite. For example, "BG_Room02" with the language "en"
                // becomes "BG_Room02_en"; the setting "Default" skips this step.
                imgName = imgName + "_" + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
                if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(imgName.ToLower()))
                {
                    string str = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + imgName + "此檔名是經過[語言]變化之後";
                    GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(str);
                }
            }

            // The type is the text before the first underscore, compared case-sensitively. "CG_05"
            // gives "CG", and a name with no underscore gives the whole name.
            string type = imgName.Split('_')[0];
            //如果是插入CG
            if (type == "CG" || type == "HCG" || type == "AQCG")
            {
                //CG收藏
                if (!GlobalValues.GameValues.AchievementData.CGList.Contains(imgName))
                {
                    string tempImgName = imgName;
                    if (type == "AQCG")
                    {
                        // For AQCG names the first character is dropped before recording, so
                        // "AQCG_05" is stored as "QCG_05"; the Contains check above still tests
                        // the full name.
                        tempImgName = imgName.Substring(1);
                    }
                    // A failure while writing achievement data is caught and reported, so the
                    // image is still displayed afterwards.
                    try
                    {
                        GlobalValues.GameValues.DataManager.AddAchivementDataList(GlobalValues.GameValues.AchievementData.CGList, tempImgName);
                    }
                    catch (Exception e)
                    {
                        string str = e.ToString() + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用SetImage函式放圖片[" + tempImgName + "]要寫入成就檔時出現無法寫入狀況";
                        GlobalFuncs.SystemMsgAddWords(str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(str);
                    }
                }
            }

            // Uses the final name after any rewrites, lowercased like the earlier checks; the
            // dictionary indexer throws if that key is absent.
            Sprite spr = GlobalValues.GameObjs.SprResLoadDic[imgName.ToLower()];
            Image bg = createObj.GetComponentInChildren<Image>();
            bg.sprite = spr;
            // SetNativeSize resizes the Image's RectTransform to the sprite's pixel dimensions.
            bg.SetNativeSize();
            createObj.GetComponent<CanvasGroup>().alpha = 1;
        }
    }
}
