/*
 * Starts a tutorial conversation by key. It checks that the key exists in ConversationTileDict and
 * builds an action. The action switches the Dialogue System to the tutorial UI and marks the game
 * as in tutorial. It records the key in the player's HasTutorialList and starts the mapped
 * conversation. If a conversation is already running, the action is not run. Execute stops the
 * coroutines on the dialogue system object and calls itself again after a 0.1f delay.
 */
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Tutorial
{
    public Tutorial() {}

    public void Execute(string key)
    {

        // Unknown keys only log an error and return; nothing else changes.
        if(!GlobalValues.GameValues.ConversationTileDict.ContainsKey(key))
        {
            Debug.LogError("AinoTalk的Database沒有ID["+ key + "]的對話,需要增加才能啟動");
            return;
        }

        UnityAction action = new UnityAction(() => {
            //指派教學UI
            DialogueManager.dialogueUI = GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.DialogueUI].GetComponent<StandardDialogueUI>();

            //移除對話結束事件
            GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();

            //標記是否在教學中
            GlobalValues.GameValues.IsInTutorial = true;

            //取得key內的數字
            var result = 0;
            int.TryParse(key, out result);

            //開啟教學UI
            GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.Panel_Tutorial].SetActive(true);
            // Each key is added at most once, so BtnExecuteTutorial's HasTutorialList check can
            // skip tutorials already started.
            if (!GlobalValues.GameValues.PlayerData.HasTutorialList.Contains(key))
            {
                GlobalValues.GameValues.PlayerData.HasTutorialList.Add(key);
            }

            //開啟對話框
            GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkFrame].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            var TutorialBtnContinueObj = GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.BtnContinue];
            var TutorialBtnContinueImg = TutorialBtnContinueObj.GetComponent<Image>();
            var TutorialBtnContinueBtn = TutorialBtnContinueObj.GetComponent<Button>();
            // The continue button is fully transparent (alpha 0) but still interactable.
            TutorialBtnContinueImg.color = new Color(1f, 1f, 1f, 0f);
            TutorialBtnContinueImg.sprite = GlobalValues.GameObjs.SprResLoadDic["black"];
            TutorialBtnContinueBtn.interactable = true;

            //啟動
            DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[key]);
        });

        // Retries every 0.1f until no conversation is active, so the tutorial never replaces a
        // running conversation mid-way.
        if (DialogueManager.currentConversationState != null)
        {
            GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.DialogueSystemObj);
            UnityAction action2 = new UnityAction(() =>
            {
                Execute(key);
            });
            GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.DialogueSystemObj, action2,0.1f);
        }
        else
        {
            action.Invoke();
        }
    }
}
