/*
 * Loads a named animation prefab, attaches it under the group object of the object created by the
 * SetParent base command, and can play named Animator states on that object. Awake sets the base's
 * fileName and transparency flag before running the base Awake. The FinishAddFunc override then
 * does the animation work using the base's createObj, sorting values, Anime and IsLanguage. Each
 * failure is reported with the conversation title and entry id, such as an unknown prefab name, a
 * missing createObj, or a state found on no layer.
 */
using UnityEngine;
using System;


namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandSetAnime : SequencerCommandSetParent
    {
        protected override void Awake()
        {
            fileName = "SetAnime".ToLower();
            isSetTransparentInCreate = true;
            base.Awake(); //執行繼承Seuqneunc那邊的Awake()
        }

        /// <summary>
        /// Holds parameter 1, the key into AnimeResLoadDic.
        /// </summary>
        string animeName = "";

        protected override void FinishAddFunc() {
            // A missing second parameter skips all the work and reports an error.
            animeName = GetParameter(1);
            if (animeName != null)
            {

                // The lookup key is lowercased, so only lowercase dictionary keys can match.
                if (!GlobalValues.GameObjs.AnimeResLoadDic.ContainsKey(animeName.ToLower()))
                {
                    string showText = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未找到第2個參數所指定的外讀物件:" + animeName;
                    GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(showText);
                    return;
                }

                //動畫跟著子代物件的PlaneDistance(_Order in Layer的設定)設定
                //可外讀動畫系統
                var getAnimeObj = Instantiate(GlobalValues.GameObjs.AnimeResLoadDic[animeName.ToLower()]);

                // Each ParticleSystemRenderer in the instance, including one on its root, takes
                // the base's sortingLayerName and sortingLayer values.
                var changeSpriteSorts = getAnimeObj.GetComponentsInChildren<ParticleSystemRenderer>();

                int _Length;
                for (_Length = 0; _Length < changeSpriteSorts.Length; ++_Length) {
                    changeSpriteSorts[_Length].sortingLayerName = sortingLayerName;
                    changeSpriteSorts[_Length].sortingOrder = sortingLayer;
                }

                // Checked after Instantiate, so on this path the new instance is left without a
                // parent.
                if (createObj == null)
                {
                    string showText = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式時可能發生createObj不存在(原因未知)而要Set的物件為:" + GetParameter(1);
                    GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(showText);
                    return;
                }

                var showObjsObj = createObj.GetComponentInChildren<MarkToGetGroupObj>();

                // With worldPositionStays false, the prefab's local position, rotation and scale
                // are kept relative to the group object.
                getAnimeObj.transform.SetParent(showObjsObj.transform, false);


                createObj.GetComponent<CanvasGroup>().alpha = 1;

                // Anime holds state names separated by '&'; when it is empty, the method ends
                // after attaching the prefab.
                if (Anime != "")
                {
                    var totalAnimes = Anime.Split('&');
                    for (int i = 0; i < totalAnimes.Length; ++i)
                    {
                        // With IsLanguage, each name gets "_" plus the language setting; for
                        // example, "Wave" becomes "Wave_en" when the setting is "en".
                        if (IsLanguage)
                        {
                            totalAnimes[i] = totalAnimes[i] + "_" + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
                        }

                        // Every Animator under createObj is searched on every layer, and the state
                        // is played on each layer that has it, so one name can start on several
                        // animators and layers.
                        var theAnimeTurbule = createObj.transform.GetComponentsInChildren<Animator>();
                        bool isFind = false;
                        foreach (var item in theAnimeTurbule)
                        {
                            //https://docs.unity3d.com/ScriptReference/Animator.GetLayerName.html
                            //http://answers.unity.com/answers/1097609/view.html
                            //https://champs.readthedocs.io/_modules/resources/Animator.html
                            //https://www.plainconcepts.com/animator-layers-state-machines/
                            int layerLength = item.layerCount;
                            for (int j = 0; j < layerLength; ++j) {
                                if (item.HasState(j, Animator.StringToHash(totalAnimes[i]))) {
                                    item.Play(totalAnimes[i], j);
                                    isFind = true;
                                }
                            }
                        }
                        // A name found nowhere is reported, and the remaining names are still
                        // processed.
                        if (!isFind)
                        {
                            string showText = "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":所有Layer都沒有動畫[" + totalAnimes[i] + "]";
                            GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(showText);
                        }
                    }

                    return;
                }
            }
            else
            {
                // Reached when there is no second parameter.
                string showText = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + "函式未使用第1個參數";
                GlobalFuncs.SystemMsgAddWords(showText, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(showText);
            }
        }
    }
}
