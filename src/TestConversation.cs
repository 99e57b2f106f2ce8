/*
 * Copies inspector debug flags into GameValues and, in test mode, plays one chosen conversation or
 * AVG directly. Awake copies the flags; Start loads only the test database, indexes its
 * conversations by short title, hides the start menu, and starts the item named by TestTitle.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using GlobalValues;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Doozy.Engine.UI;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using PixelCrushers;

public class TestConversation : MyMonoBehaviour
{
    public bool isPublished;
    public bool IsTest;
    public bool IsSkipOP;
    public bool IsFastForward;
    public DialogueDatabase TestDatabase;
    public string TestTitle;
    public bool IsCheckFile;
    public bool IsGoodEndTest;
    public string Language = "Default";
    public bool IsLog = true;
    /// <summary>
    /// Maps the last '/' segment of each conversation title to the full title, e.g.
    /// "Chapter1/Intro" is keyed "Intro"; it is filled in Start only in test mode.
    /// </summary>
    private Dictionary<string, string> dataDict = new Dictionary<string, string>();
    void Awake()
    {
        GameValues.IsFastForward = IsFastForward;
        GameValues.IsLog = IsLog;
        // Published builds skip the test flags and the language override, so those keep their
        // defaults.
        if (!isPublished)
        {
            GameValues.IsConversationTest = IsTest;
            GameValues.IsSkipOP = IsSkipOP;
            GameValues.IsGoodEndTest = IsGoodEndTest;
            GameValues.IsCheckFile = IsCheckFile;
            GlobalFuncs.SetSettingValue(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, Language);
            DialogueManager.SetLanguage(Language);
        }
    }

    void Start()
    {
        if (IsTest)
        {
            // Only TestDatabase stays loaded, so titles resolve against it alone.
            DialogueManager.databaseManager.Clear();
            DialogueManager.AddDatabase(TestDatabase);


            foreach (Conversation itemConversatin in TestDatabase.conversations)
            {
                string title = itemConversatin.Title;
                string[] titleByComma = title.Split('/');
                if (!dataDict.ContainsKey(titleByComma[titleByComma.Length - 1]))
                {
                    dataDict.Add(titleByComma[titleByComma.Length - 1], title);
                }
                else
                {
                    // On a duplicate short title the first entry is kept and both titles are
                    // logged.
                    Debug.LogError("Same Title is:\n[" + title + "]\n[" + dataDict[titleByComma[titleByComma.Length - 1]] + "]");
                }

            }
            UnityAction action = delegate
            {
                GameValues.IsInAVG = true;
                UnityAction<Transform> getGameObject = delegate (Transform tra)
                {
                };
                // TestTitle is first matched as text against AVG data IDs. A match runs that AVG;
                // otherwise TestTitle must be a key in dataDict, or the lookup throws
                // KeyNotFoundException.
                GameValues.NowExecuteAVGData = Array.Find(GameValues.AVGDataArr, elem => elem.ID.ToString() == TestTitle);
                if (GameValues.NowExecuteAVGData == null)
                {
                    DialogueManager.StartConversation(dataDict[TestTitle]);
                }
                else
                {
                    new AVGManager().AVGExecute(GameValues.NowExecuteAVGData, getGameObject, "測試模式下的AVG:\n");
                }
            };
            GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);
            // The action is handed to GlobalFuncs.RunMyCoroutine on the god-mode object with
            // argument 1 rather than run here.
            GlobalFuncs.RunMyCoroutine(GameObjs.GodModeObj, action, 1);


        }

    }

    public void OnBtn()
    {
        if (IsTest)
        {
            // Restarts the conversation by short title; unlike Start, this does not check AVG
            // data.
            DialogueManager.StartConversation(dataDict[TestTitle]);
        }
        else
        {
            Debug.Log("需在測試狀態才能看");
        }
    }
}
