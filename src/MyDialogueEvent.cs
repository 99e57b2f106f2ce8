/*
 * Reacts to the Dialogue System's conversation messages (conversation start, line prepare, line
 * shown, line end, linked conversation start, conversation end) and drives the game's UI and
 * global state from them. Global flags IsInAVG, IsInAinoTalk and IsInTutorial pick the branch each
 * handler takes. At the start of an AVG conversation it sets up the panels; for each line it tints
 * character images by speaker, adds the line to the log and copies Lua variables into PlayerData.
 * At the end it destroys spawned objects, restores the buttons, handles special conversation
 * titles, switches camera effects and stops dialogue audio. NowDialogueEntry, set when a line is
 * prepared, is what a later linked conversation start reads its title from.
 */
using Doozy.Engine.Soundy;
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Keeps no per-instance state except ownedMaterials; every other value it reads or writes lives in
/// GlobalValues, so handler order matters more than object state.
/// </summary>
public class MyDialogueEvent : MyMonoBehaviour
{
    /// <summary>
    /// Material copies made in DoAfterSequence, compared by reference, so an image whose material
    /// is already one of these copies is recoloured in place rather than copied again.
    /// </summary>
    private readonly HashSet<Material> ownedMaterials = new HashSet<Material>();
    /// <summary>
    /// Does nothing when there is no current conversation state; otherwise resets time scale to 1
    /// so scaled-time effects run at normal speed during the conversation.
    /// </summary>
    private void OnConversationStart(Transform actor)
    {
        if (DialogueManager.currentConversationState != null)
        {
            Time.timeScale = 1f;
            // Only the last '/'-separated part of the title is used, e.g. "A/B/10001" becomes
            // "10001"; a title with no slash is kept whole.
            var nowConverSationTitle = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
            var arr = nowConverSationTitle.Split('/');
            nowConverSationTitle = arr[arr.Length - 1];
            // The language is set again on every start so entries appear in whatever language the
            // settings currently hold.
            DialogueManager.SetLanguage(GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));

            if (GlobalValues.GameValues.IsInAVG)
            {
                // Fast-forward is switched off and its toggle is set to match, so each AVG
                // conversation starts without fast-forward.
                GlobalValues.GameValues.BtnFastForwardOn = false;
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;
                // Array.Find gives null when no AVG data ID, as a string, equals the title.
                GlobalValues.GameValues.NowExecuteAVGData =
                    Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID.ToString() == nowConverSationTitle);
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene].SetActive(true);
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponent<UIView>().Show(true);
                // The typewriter gets the raw setting, while subtitle timing below multiplies it
                // by a per-language factor, e.g. a setting of 30 and a factor of 1.5 gives 45
                // characters per second.
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProTypewriterEffect>().charactersPerSecond = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS);
                DialogueManager.displaySettings.subtitleSettings.subtitleCharsPerSecond = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS)
                                                                                         * GlobalValues.SETTING_PARAMETER.MODIFIED_TALK_SPEED_ARR[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Talk_Frame].GetComponent<CanvasGroup>().alpha = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA);

                // Titles 10001, 10002 and 10004 set IsInAVGOP; only 10001 also enters name-typing
                // mode and hides the menu and talk frame by setting its alpha to 0.
                if (nowConverSationTitle == "10001" || nowConverSationTitle == "10002" || nowConverSationTitle == "10004")
                {
                    if (nowConverSationTitle == "10001")
                    {
                        GlobalValues.GameValues.IsInPlayerTypeNameMode = true;
                        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame].GetComponent<CanvasGroup>().alpha = 0;
                    }
                    GlobalValues.GameValues.IsInAVGOP = true;
                }
                else
                {
                    // For every other title the AVG settings button is shown and the normal one is
                    // made transparent. Save and load are hidden and fast-forward is allowed;
                    // OnConversationEnd undoes these changes for any title except 10002.
                    GlobalValues.GameValues.IsInAVGOP = false;
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(true);
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<CanvasGroup>().alpha = 0;
                    // Outside album mode the normal settings button is also shrunk to zero scale,
                    // which OnConversationEnd sets back to 1.
                    if (!GlobalValues.GameValues.IsAlbumMood)
                        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = new Vector3(0, 0, 0);
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].SetActive(false);
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].SetActive(false);
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.SettingPanel].SetActive(true);
                    GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel].SetActive(false);
                    GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].SetActive(false);
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSetting].GetComponent<Button>().interactable = false;
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].GetComponent<Button>().interactable = true;
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].GetComponent<Button>().interactable = true;
                    GlobalValues.GameValues.CouldFastForward = true;
                }

                // In album mode every onConversationEnd listener on the DialogueSystemEvents is
                // removed, and right-click and both settings buttons are disabled, leaving only
                // the album close button.
                if (GlobalValues.GameValues.IsAlbumMood)
                {
                    GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();
                    GlobalValues.GameValues.isCouldRightClick = false;
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(false);
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnBtnAlbumModeClose].SetActive(true);
                }
                else
                {
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnBtnAlbumModeClose].SetActive(false);
                }
            }
            else
            if (nowConverSationTitle == "1001" || GlobalValues.GameValues.IsInTutorial)
            {
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = false;
                if (GlobalValues.GameValues.IsInTutorial)
                {
                    GlobalValues.GameValues.isCouldRightClick = false;
                    GlobalValues.GameValues.isCouldBtnTutorialClick = false;
                }
            }
        }
    }

    /// <summary>
    /// Stores the upcoming entry globally so OnLinkedConversationStart can find which conversation
    /// the dialogue came from.
    /// </summary>
    private void OnPrepareConversationLine(DialogueEntry upcomingEntry)
    {
        GlobalValues.GameValues.NowDialogueEntry = upcomingEntry;
        if (GlobalValues.GameValues.IsInAVG)
        {
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().enabled = true;
        }
        else if (GlobalValues.GameValues.IsInAinoTalk && upcomingEntry.Title != ("START"))
        {
            // Each new AinoTalk line (except the START entry) stops the pending close coroutine
            // and starts a new one, so the talk closes AUTO_CLOSE_TIME after its latest line.
            GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.AinoTalkDialogueUI]);
            GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.AinoTalkDialogueUI]
                                    , () =>
                                    {
                                        // The flags are checked again when the timer fires, since
                                        // the talk may have ended or an AVG begun in the meantime.
                                        if ((DialogueManager.ConversationController != null)
                                        && !GlobalValues.GameValues.IsInAVG
                                        && GlobalValues.GameValues.IsInAinoTalk)
                                            DialogueManager.ConversationController.Close();
                                    }
                                    , GlobalValues.ROBOTACTION_PARAMETER.AUTO_CLOSE_TIME);
        }

        // Runs before every line so PlayerData always holds the Lua variables as they stand before
        // that line.
        setPlayerDataVar();
    }

    private void OnConversationLine(Subtitle subtitle)
    {
        // With auto-play on, an AVG entry with empty text whose sequence contains neither "None"
        // nor "Continue", and that is not the START entry, is continued at once instead of waiting
        // for the reader.
        if (GlobalValues.GameValues.IsInAVG)
        {
            if (DialogueManager.currentConversationState.subtitle.dialogueEntry.currentDialogueText == ""
                && !DialogueManager.currentConversationState.subtitle.dialogueEntry.Sequence.Contains("None")
                && !DialogueManager.currentConversationState.subtitle.dialogueEntry.Sequence.Contains("Continue")
                && DialogueManager.currentConversationState.subtitle.dialogueEntry.Title != ("START")
                && GlobalValues.GameValues.IsAutoPlay)
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();


            // Only entries with an actor (ActorID not -1) start the speaker tinting.
            if (subtitle.dialogueEntry.ActorID != -1)
            {
                StartCoroutine(DoAfterSequence(subtitle));
            }
        }
    }

    private IEnumerator DoAfterSequence(Subtitle subtitle)
    {
        // Waiting until the end of the frame lets the tag lookups below see objects activated
        // earlier in the same frame.
        yield return new WaitForEndOfFrame();
        var thisAVGRoleIDWithFileData = Array.Find(GlobalValues.GameValues.AVGRoleIDWithFileDataArr, x => x.ID == subtitle.dialogueEntry.ActorID);
        // A missing mapping is logged as an error, except for actor IDs -1 and 0, which are
        // ignored silently.
        if (thisAVGRoleIDWithFileData == null)
        {
            if (subtitle.dialogueEntry.ActorID != -1
                && subtitle.dialogueEntry.ActorID != 0)
                Debug.LogError("AVGRoleIDWithFileData 沒有該角色流水號ID對照表:" + subtitle.dialogueEntry.ActorID);
        }
        else
        {
            // Every tag from every role entry is searched. Images under objects whose tag is in
            // the speaker's FileNameList turn white and the rest are dimmed, e.g. speaker list
            // {"A","B"} and another role's {"C"}: A and B are white, C gets NO_TALK_ROLE_COLOR.
            for (int i = 0; i < GlobalValues.GameValues.AVGRoleIDWithFileDataArr.Length; i++)
            {
                for (int j = 0; j < GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList.Count; j++)
                {
                    // Unity's FindGameObjectsWithTag returns only active objects and throws if the
                    // tag is not defined in the project.
                    var objArr = GameObject.FindGameObjectsWithTag(GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j]);
                    if (objArr.Length != 0)
                    {
                        Color thisColor = new Color();
                        var isSpeakerMember = true;
                        if (thisAVGRoleIDWithFileData.FileNameList.Contains(GlobalValues.GameValues.AVGRoleIDWithFileDataArr[i].FileNameList[j]))
                        {
                            thisColor = Color.white;
                        }
                        else
                        {
                            thisColor = GlobalValues.AVG_PARAMETER.NO_TALK_ROLE_COLOR;
                            isSpeakerMember = false;
                        }
                        for (int i2 = 0; i2 < objArr.Length; i2++)
                        {
                            var imgArr = objArr[i2].GetComponentsInChildren<Image>();
                            for (int j2 = 0; j2 < imgArr.Length; j2++)
                            {
                                // Images with a listed material get the material color instead of
                                // the image color. Each such image gets its own copy of the
                                // material, so the color change affects only that image.
                                if (GlobalValues.AVG_PARAMETER.DIGITAL_MATERIAL_NAME_ARR.Contains(imgArr[j2].material.name))
                                {
                                    if (!ownedMaterials.Contains(imgArr[j2].material))
                                    {
                                        // Giving the copy the original's name keeps the
                                        // DIGITAL_MATERIAL_NAME_ARR lookup matching it on later
                                        // lines.
                                        var ownMat = new Material(imgArr[j2].material) { name = imgArr[j2].material.name };
                                        imgArr[j2].material = ownMat;
                                        ownedMaterials.Add(ownMat);
                                    }
                                    //如果是發言者則給予有color的Material
                                    if (isSpeakerMember)
                                        imgArr[j2].material.color = GlobalValues.AVG_PARAMETER.DIGITAL_ROLE_MATERIAL_COLOR;
                                    else
                                        imgArr[j2].material.color = GlobalValues.AVG_PARAMETER.NO_TALK_ROLE_COLOR;
                                }
                                else
                                    imgArr[j2].color = thisColor;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Counts each finished AVG line, lets fast-forward run again and records the line in the
    /// backlog.
    /// </summary>
    private void OnConversationLineEnd(Subtitle subtitle)
    {
        if (GlobalValues.GameValues.IsInAVG)
        {
            GlobalValues.GameValues.AVGConversationCounter++;
            // Setting the mode to overlay and then back leaves the canvas in ScreenSpaceCamera
            // mode whatever mode it had before.
            GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
            GlobalValues.GameObjs.MainCanvas.renderMode = RenderMode.ScreenSpaceCamera;
            GlobalValues.GameValues.CouldFastForward = true;
            var name = "";
            var words = "";
            // Lines spoken by "Player" and lines with empty text are left out of the log; lines
            // with no speaker name are kept with an empty name.
            if (subtitle.speakerInfo.Name != "")
            {
                if (subtitle.speakerInfo.Name != "Player" && subtitle.formattedText.text != "")
                {
                    name = subtitle.speakerInfo.Name;
                    words = subtitle.formattedText.text;
                }
            }
            else
            {
                if (subtitle.formattedText.text != "")
                {
                    name = subtitle.speakerInfo.Name;
                    words = subtitle.formattedText.text;
                }
            }
            if (words != "")
            {
                // Removes the two-character sequences \, \. \> \< and \^ so the log shows plain
                // text, e.g. "Wait\, what\." is stored as "Wait what".
                var tempTuple = new Tuple<string, string>(name, words.Replace("\\,", "").Replace("\\.", "").Replace("\\>", "").Replace("\\<", "").Replace("\\^", ""));
                GlobalValues.GameValues.AVGLogList.Add(tempTuple);
            }


            if (GlobalValues.GameValues.HadChangedLang)
            {
                if (GlobalValues.GameValues.HadChangedLang)
                {
                    // After a language change, the pending responses are rebuilt and the flag is
                    // cleared, so this happens once per change.
                    DialogueManager.UpdateResponses();
                    GlobalValues.GameValues.HadChangedLang = false;
                }
            }
        }
    }
    /// <summary>
    /// Records which numbered conversation a linked jump went to, by matching the title of
    /// NowDialogueEntry's conversation against ConversationTileDict values.
    /// </summary>
    private void OnLinkedConversationStart(Transform actor)
    {
        if (GlobalValues.GameValues.IsInAVG)
        {

            int currentDeepInConversationState;
            try
            {
                // With no matching value FirstOrDefault gives a pair with a null key, and
                // int.Parse then throws like it does on a non-numeric key; both cases go to the
                // catch.
                currentDeepInConversationState =
                int.Parse(GlobalValues.GameValues.ConversationTileDict.FirstOrDefault(
                x => x.Value == DialogueManager.MasterDatabase.GetConversation(GlobalValues.GameValues.NowDialogueEntry.conversationID).Title).Key);
            }
            catch (Exception ex)
            {
                // On failure -1 is stored, the title is reported through the system message and
                // the log, and -1 is still added to resultAVGList, so each linked start adds
                // exactly one entry.
                currentDeepInConversationState = -1;
                var errMsg = ex.ToString() + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(GlobalValues.GameValues.NowDialogueEntry.conversationID).Title + "]的格式有誤,他並非數字";
                GlobalFuncs.SystemMsgAddWords(errMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(errMsg);
            }
            GlobalValues.GameValues.resultAVGList.Add(currentDeepInConversationState);


        }
    }
    /// <summary>
    /// Only one of the AVG, AinoTalk and tutorial branches runs, picked by the flags in that order;
    /// camera effects and audio cleanup below run after any of them.
    /// </summary>
    private void OnConversationEnd(Transform actor)
    {
        if (GlobalValues.GameValues.IsInAVG
            && !GlobalValues.GameValues.IsInAinoTalk)
        {
            GlobalValues.GameValues.AVGConversationCounter = 0;
            // Destroys the grandchildren of every AVG_Group object, leaving the groups and their
            // direct children in place. Deactivating first hides each object at once, because
            // Destroy only takes effect at the end of the frame.
            var allGroupArr = GameObject.FindGameObjectsWithTag("AVG_Group");
            for (int i = 0; i < allGroupArr.Length; i++)
            {
                var cc = allGroupArr[i].transform.childCount;
                for (int j = 0; j < cc; j++)
                {
                    for (int ii = 0; ii < allGroupArr[i].transform.GetChild(j).childCount; ii++)
                    {
                        allGroupArr[i].transform.GetChild(j).GetChild(ii).gameObject.SetActive(false);
                        Destroy(allGroupArr[i].transform.GetChild(j).GetChild(ii).gameObject);
                    }
                }
            }
            //關閉選單
            var nowConverSationTitle = "";
            if (DialogueManager.currentConversationState != null)
            {
                nowConverSationTitle = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
                var titleArr = nowConverSationTitle.Split('/');
                nowConverSationTitle = titleArr[titleArr.Length - 1];
                // Conversation 10002 keeps the settings set up at start; any other title restores
                // the normal settings button, its alpha and scale, save and load, and the settings
                // toggle.
                if (!(nowConverSationTitle == "10002"))
                {
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(false);
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<CanvasGroup>().alpha = 1;
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave].SetActive(true);
                    GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad].SetActive(true);
                    GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;
                    // Outside album mode, BGM changed during the dialogue goes back to NowBGMName
                    // and the flag is cleared.
                    if (!GlobalValues.GameValues.IsAlbumMood
                        && GlobalValues.GameValues.isChangeBGMInDialogue)
                    {
                        GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowBGMName, 0.5f, 0.5f);
                        GlobalValues.GameValues.isChangeBGMInDialogue = false;
                    }
                }
            }
            Time.timeScale = 1;
            setPlayerDataVar();
            // Removes the oldest entries from the front until the log fits, e.g. a maximum of 100
            // and 103 entries removes the first 3.
            if (GlobalValues.GameValues.AVGLogList.Count > GlobalValues.AVG_PARAMETER.AVG_LOG_MAX)
            {
                while (GlobalValues.GameValues.AVGLogList.Count > GlobalValues.AVG_PARAMETER.AVG_LOG_MAX)
                    GlobalValues.GameValues.AVGLogList.RemoveAt(0);
            }
            // Album mode clears the whole log, returns to the start menu with its BGM and removes
            // the end listeners again; otherwise CheckEquipBug runs on the second equipped item.
            if (GlobalValues.GameValues.IsAlbumMood)
            {
                GlobalValues.GameValues.isCouldRightClick = true;
                GlobalValues.GameValues.AVGLogList.Clear();
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
                GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_START_MENU, 0.5f, 0.5f);
                GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Show(true);
                GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();
            }
            else
                GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1]);

            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponent<UIView>().Hide(true);
            GlobalValues.GameValues.BtnFastForwardOn = false;
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponentInChildren<Toggle>().isOn = GlobalValues.GameValues.BtnFastForwardOn;
            // Clearing IsInAVG here makes later handlers treat any new conversation as outside AVG
            // until something sets the flag again.
            GlobalValues.GameValues.IsInAVG = false;


            //特例處理
            if (nowConverSationTitle != "")
            {

                // Outside album mode, 10004 ends the game's opening sequence. It creates a new
                // StateController, records 10001, 10002 and 10004 through UpdatePlayerAVG, and
                // only then calls HandleTimeEvent on that new controller.
                if (nowConverSationTitle == "10004")
                {
                    if (!GlobalValues.GameValues.IsAlbumMood)
                    {
                        GlobalValues.GameValues.isGameStart = false;
                        GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowBGMName, 0.5f, 0.5f);

                        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
                        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(false);
                        GlobalValues.GameValues.stateController = new StateController();
                        new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, 10001, false);
                        new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, 10002, false);
                        new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, 10004, false);
                        GlobalValues.GameValues.stateController.HandleTimeEvent();
                    }
                }
                // For any title in END_BAD_AVG_ID_ARR the game restarts; the GAMEOVER conversation
                // is recorded on PlayerData first, so it is saved before the restart.
                if (GlobalValues.AVG_PARAMETER.END_BAD_AVG_ID_ARR.Contains(nowConverSationTitle))
                {
                    if (nowConverSationTitle == GlobalValues.DEBUFF_PARAMETER.GAMEOVER_AVG_ID.ToString())
                        new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, GlobalValues.DEBUFF_PARAMETER.GAMEOVER_AVG_ID);
                    GlobalFuncs.ReStart();
                }


                // The start-menu member conversation leaves album mode, hides the member links and
                // replays the start-menu animation.
                if (nowConverSationTitle == GlobalValues.GAME_PARAMETER.STARTMENU_MEMBER_AVG_ID)
                {
                    GlobalValues.GameValues.IsAlbumMood = false;
                    GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Group_Btns_MembersLink].SetActive(false);
                    GlobalFuncs.StartMenuAnime();
                }
            }

        }
        else if (GlobalValues.GameValues.IsInAinoTalk)
        {
            if (DialogueManager.currentConversationState != null)
            {
                var nowConverSationTitle = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title.Split('/');
                // Title 1001 unlocks the equipment button, both in the live UI and in
                // PlayerData.SetActiveDict, and runs a fixed tutorial step.
                if (nowConverSationTitle[nowConverSationTitle.Length - 1] == "1001")
                {
                    GlobalValues.GameValues.PlayerData.SetActiveDict["BtnEquipOpen"] = true;
                    GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MenuBtn].GetComponent<Button>().interactable = true;
                    GlobalValues.GameValues.TutorialObj.Execute("1111110");
                }
            }

            // Destroys the grandchildren of every AinoGroup object in the same way as the AVG
            // groups above.
            var objArr = GameObject.FindGameObjectsWithTag("AinoGroup");
            for (int i = 0; i < objArr.Length; i++)
            {
                var gg = objArr[i].transform.childCount;
                for (int j = 0; j < gg; j++)
                {
                    for (int ii = 0; ii < objArr[i].transform.GetChild(j).childCount; ii++)
                    {
                        objArr[i].transform.GetChild(j).GetChild(ii).gameObject.SetActive(false);
                        Destroy(objArr[i].transform.GetChild(j).GetChild(ii).gameObject);
                    }
                }
            }

            var animator = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot].GetComponentsInChildren<Animator>();
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;

            //------------------------------------------------------------------------------------------------------檢查Animation的State
            for (int i = 0; i < animator.Length; i++)
            {
                var lc = animator[i].layerCount;
                for (int j = 0; j < lc; j++)
                {
                    if (animator[i].HasState(j, Animator.StringToHash("AN_1001_1")))
                        animator[i].Play("AN_1001_1", j);


                    if (animator[i].HasState(j, Animator.StringToHash("AN_2001_0")))
                        animator[i].Play("AN_2001_0", j);

                }
            }

            // Clearing IsInAinoTalk also makes a pending auto-close coroutine skip its Close call.
            GlobalValues.GameValues.IsInAinoTalk = false;
            if (GlobalValues.GameValues.isChangeBGMInDialogue)
            {
                GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowBGMName, 0.5f, 0.5f);
                GlobalValues.GameValues.isChangeBGMInDialogue = false;
            }

        }
        else if (GlobalValues.GameValues.IsInTutorial)
        {
            if (DialogueManager.currentConversationState != null)
            {
                var nowConverSationTitle = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title.Split('/');
                // Title 1000000 removes the tutorial block; for any tutorial conversation the
                // grandchildren of ActScene are destroyed and right-click, the tutorial button and
                // the settings toggle are enabled again.
                if (nowConverSationTitle[nowConverSationTitle.Length - 1] == "1000000")
                {
                    GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.Tutorial_Block].SetActive(false);
                }
            }
            //刪除所有敘事小遊戲
            var comChildCount = GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.ActScene].transform.childCount;
            for (int i = 0; i < comChildCount; i++)
            {
                var tempCom = GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.ActScene].transform.GetChild(i);
                var childCount = tempCom.childCount;
                for (int j = 0; j < childCount; j++)
                    Destroy(tempCom.GetChild(j).gameObject);
            }
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;
            GlobalValues.GameValues.isCouldRightClick = true;
            GlobalValues.GameValues.isCouldBtnTutorialClick = true;
            GlobalValues.GameValues.IsInTutorial = false;
        }
        //依照狀態關閉或打開Post Effect
        var camera = Camera.main;
        // Behaviours are matched by ToString(), which for Unity objects is "name (Type)", so the
        // lists must hold strings in that form. Listed "none" components are never touched; any
        // other behaviour is enabled only when PlayerData exists, is digital and the behaviour is
        // in the digital list.
        var arr = camera.GetComponents<Behaviour>();
        foreach (var item in arr)
        {
            if (!GlobalValues.SYSTEM_PARAMETER.CAMERA_NONE_EFFECT_COMPONENT.Contains(item.ToString()))
            {
                if (GlobalValues.GameValues.PlayerData != null
                    && GlobalValues.GameValues.PlayerData.IsDigital
                    && GlobalValues.SYSTEM_PARAMETER.CAMERA_EFFECT_DIGITAL_COMPONENT.Contains(item.ToString()))
                    item.enabled = true;
                else
                    item.enabled = false;
            }

        }
        if (!GlobalValues.GameValues.IsInAinoTalk)
        {

            // Any Soundy controller still playing a clip whose name was recorded during the
            // dialogue is stopped. A controller with no clip assigned is skipped.
            foreach (Transform item in SoundyManager.Instance.transform)
            {
                var comController = item.GetComponent<SoundyController>();
                if (comController != null)
                {
                    for (int i = 0; i < GlobalValues.GameValues.DialoguePlayedAudioList.Count; i++)
                    {
                        if (comController.AudioSource.clip != null && comController.AudioSource.clip.name == GlobalValues.GameValues.DialoguePlayedAudioList[i])
                            comController.Stop();
                    }
                }
            }


            // A fresh list means the next dialogue only tracks clips it plays itself.
            GlobalValues.GameValues.DialoguePlayedAudioList = new List<string>();
        }
    }
    /// <summary>
    /// Copies every master-database variable's current Lua value, as a string, into
    /// PlayerData.DialogueVarDict, adding keys the first time. It does nothing while PlayerData is
    /// null.
    /// </summary>
    private void setPlayerDataVar()
    {
        //設置現在的玩家變數
        foreach (var item in DialogueManager.databaseManager.masterDatabase.variables)
        {
            if (GlobalValues.GameValues.PlayerData != null)
            {
                if (GlobalValues.GameValues.PlayerData.DialogueVarDict.ContainsKey(item.Name))
                    GlobalValues.GameValues.PlayerData.DialogueVarDict[item.Name] = DialogueLua.GetVariable(item.Name).luaValue.ToString();
                else
                    GlobalValues.GameValues.PlayerData.DialogueVarDict.Add(item.Name, DialogueLua.GetVariable(item.Name).luaValue.ToString());
                // PwrSave and IdolSync are also stored as integers rounded down, e.g. 3.7 gives 3
                // and -0.5 gives -1.
                if (item.Name == "PwrSave")
                    GlobalValues.GameValues.PlayerData.PwrSave = (int)Math.Floor(DialogueLua.GetVariable(item.Name).asFloat);
                if (item.Name == "IdolSync")
                    GlobalValues.GameValues.PlayerData.IdolSync = (int)Math.Floor(DialogueLua.GetVariable(item.Name).asFloat);
            }
        }
    }


    /// <summary>
    /// Returns the transform's name, or the text "(null transform)" when the actor is null.
    /// </summary>
    private string GetActorName(Transform actor)
    {
        if (actor != null) return actor.name;
        return "(null transform)";
    }
}
