#if USE_ADDRESSABLES && ENABLE_ADDRESSABLES
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.ResourceProviders;
#endif
using UnityEngine;

using PixelCrushers.DialogueSystem;
using DG.Tweening;


using Doozy.Engine.UI;
using Doozy.Engine.UI.Animation;

using GlobalValues;


namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandSetRole : SequencerCommandSetParent
    {
        protected override void FinishAddFunc()
        {
            if (Anime != "")
            {
                string[] AnimeArray = Anime.Split('&');
                for(int i = 0; i < AnimeArray.Length; i++)
                {
                    if (IsLanguage)
                    {
                        AnimeArray[i] += "_" + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
                    }
                    Animator[] animators = createObj.transform.GetComponentsInChildren<Animator>();
                    bool animeSuccess = false;
                    for(int j = 0; j < animators.Length; j++)
                    {
                        for(int k = 0, layerCount = animators[j].layerCount; k < layerCount; k++){
                            if (animators[j].HasState(k, Animator.StringToHash(AnimeArray[i])))
                            {
                                animators[j].Play(AnimeArray[i], k);
                                animeSuccess = true;
                            }
                        }
                    }
                    if(animeSuccess == false)
                    {
                        string msg = "\n" + "Dialogue System的Conversation Title為[" + PixelCrushers.DialogueSystem.DialogueManager.MasterDatabase.GetConversation(PixelCrushers.DialogueSystem.DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID為[" + GlobalValues.GameValues.NowDialogueEntry.id + "]的節點在使用" + commandName + ":所有Layer都沒有動畫[" + AnimeArray[i] + "]";
                        GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(msg);
                    }
                }
            }
        }
    }
}
