/*
 * Drives a settings panel whose arrow buttons step through language, screen mode and resolution,
 * and whose sliders set volume, text speed, dialogue-frame opacity and the auto-advance wait.
 * OnEnable loads the current values into the labels, sliders and a preview typewriter. Most values
 * come from GlobalFuncs.GetSettingValue; the screen mode comes from Screen.fullScreen. Arrow
 * handlers move an index by one, clamp it, apply it through GlobalFuncs.SetSettingValue or the
 * Screen API, and refresh the labels and button states. A language change also re-renders the
 * dialogue on screen and asks other UI to relabel itself. Pointer-up handlers replay the preview
 * so a new speed or wait can be seen.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Doozy.Engine.UI;
using UnityEngine.Events;
using PixelCrushers.DialogueSystem;
using System;
using System.Collections.Generic;
public class SettingOtherPanel : MyMonoBehaviour
{
    #region 語系
    public TextMeshProUGUI TextLanguage;
    public Button BtnLanguageLeft;
    public Button BtnLanguageRight;
    /// <summary>
    /// Index into LanguageTypeArr. Its number is also appended to "Textmesh_language_" to form the
    /// key for the label text.
    /// </summary>
    public int LanguageIndex;
    #endregion
    #region 螢幕
    public TextMeshProUGUI TextScreen;
    public Button BtnScreenLeft;
    public Button BtnScreenRight;
    /// <summary>
    /// 0 means fullscreen and 1 means windowed, and the number is appended to
    /// "Textmesh_ChosenTitle_" for the label. It is never saved as a setting, so OnEnable rebuilds
    /// it from Screen.fullScreen.
    /// </summary>
    public int ScreenIndex;
    #endregion
    #region 解析度
    public TextMeshProUGUI TextResolution;
    public Button BtnResolutionLeft;
    public Button BtnResolutionRight;
    /// <summary>
    /// Index into ResolutionList. It is saved under RESOLUTION_INDEX, and OnEnable reads it back
    /// from there.
    /// </summary>
    public int ResolutionIndex;
    #endregion
    #region 對話框可見度
    /// <summary>
    /// Canvas group of the preview dialogue frame inside this panel. Its alpha follows the
    /// TALK_FRAME_ALPHA setting.
    /// </summary>
    public CanvasGroup TalkFrameCanvasGroup;
    #endregion
    #region 文字速度
    /// <summary>
    /// Preview typewriter on this panel. OnEnable and the speed slider set its charactersPerSecond,
    /// and the pointer-up handlers restart it.
    /// </summary>
    public TextMeshProTypewriterEffect TalkTextEffect;
    #endregion
    #region 音量
    public Slider SliderVolume;
    public Slider SliderBGM;
    public Slider SliderSound;
    #endregion
    #region 說話速度
    public Slider SliderSpeed;
    #endregion
    #region 對話框可見度
    public Slider SliderDialogue;
    #endregion
    #region 延遲時間
    public Slider SliderAutoWait;
    #endregion
    /// <summary>
    /// One-shot flag read by OnEnable. When it is true, the next enable forces fullscreen, restores
    /// the saved typing speed and clears the flag.
    /// </summary>
    public bool IsFromReset;

    /// <summary>
    /// 當啟動時呼叫
    /// </summary>
    public void OnEnable()
    {
        #region 語系
        // Array.FindIndex returns -1 when the saved language string is not in LanguageTypeArr. In
        // that case the label key becomes "Textmesh_language_-1", and the <= 0 check below treats
        // the index like 0.
        LanguageIndex = Array.FindIndex(GlobalValues.SETTING_PARAMETER.LanguageTypeArr, x => x == GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        // Labels come from UITextTable when it exists. Otherwise they come from the
        // loaded-resource dictionary under the key "uitext". The same two-way lookup repeats for
        // every label in this class.
        if (GlobalValues.GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        // The two range checks run one after the other and neither is an else. When both hold, the
        // second block's button states are the ones that stay.
        if (LanguageIndex <= 0)
        {
            BtnLanguageLeft.interactable = false;
            BtnLanguageRight.interactable = true;
        }
        if (LanguageIndex >= GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length - 1)
        {
            BtnLanguageRight.interactable = false;
            BtnLanguageLeft.interactable = true;
        }
        #endregion
        #region 螢幕
        // Maps the live window state to the index: fullscreen gives 0 and windowed gives 1.
        if (Screen.fullScreen == false)
        {
            ScreenIndex = 1;
        }
        else
        {
            ScreenIndex = 0;
        }
        // After a reset the panel forces fullscreen and the preview types at the saved speed. On
        // an ordinary open it types at 10000 characters per second, so the preview text shows
        // almost at once.
        if (IsFromReset == true)
        {
            ScreenIndex = 0;
            Screen.fullScreen = true;
            // The flag is cleared right away, so only the first enable after a reset takes this
            // path.
            IsFromReset = false;
            TalkTextEffect.charactersPerSecond = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS);
        }
        else
        {
            TalkTextEffect.charactersPerSecond = 10000.0f;
        }
        if (GlobalValues.GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        if (ScreenIndex <= 0)
        {
            BtnScreenLeft.interactable = false;
            BtnScreenRight.interactable = true;
        }
        if (ScreenIndex >= 1)
        {
            BtnScreenRight.interactable = false;
            BtnScreenLeft.interactable = true;
        }
        #endregion
        #region 解析度
        // The saved index is used directly as a list index. It must lie between 0 and
        // ResolutionList.Count - 1, or the List indexer throws.
        ResolutionIndex = GlobalFuncs.GetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX);
        // Label is width, then "X", then height. For example, an entry of (1920, 1080) shows as
        // "1920X1080".
        GlobalFuncs.SetText(TextResolution.gameObject, (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item1) + "X" + (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item2));
        if (ResolutionIndex <= 0)
        {
            BtnResolutionLeft.interactable = false;
            BtnResolutionRight.interactable = true;
        }
        if (ResolutionIndex >= GlobalValues.SETTING_PARAMETER.ResolutionList.Count - 1)
        {
            BtnResolutionRight.interactable = false;
            BtnResolutionLeft.interactable = true;
        }
        #endregion
        #region 對話框可見度
        // The preview frame and SliderDialogue (set further down) both read TALK_FRAME_ALPHA, so
        // they start in agreement.
        TalkFrameCanvasGroup.alpha = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA);
        #endregion
        #region 音量
        // Each slider is activated before its value is assigned. Assigning Slider.value can fire
        // onValueChanged, and the handlers below only act when their slider is active in the
        // hierarchy.
        SliderVolume.gameObject.SetActive(true);
        SliderVolume.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL);
        SliderBGM.gameObject.SetActive(true);
        SliderBGM.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM);
        SliderSound.gameObject.SetActive(true);
        SliderSound.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND);
        #endregion
        #region 說話速度
        SliderSpeed.gameObject.SetActive(true);
        SliderSpeed.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED);
        #endregion
        #region 對話框可見度
        SliderDialogue.gameObject.SetActive(true);
        // Same setting as the frame alpha above. If assigning the value fires
        // TalkFrameOnSliderValueChanged, it writes that value back to the setting and the frames
        // unchanged.
        SliderDialogue.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA);
        #endregion
        #region 延遲時間
        SliderAutoWait.gameObject.SetActive(true);
        SliderAutoWait.value = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED);
        #endregion
    }

    #region 語系
    /// <summary>
    /// 當點擊語系左鍵
    /// </summary>
    public void OnBtnLanguageLeft()
    {
        // Steps one language back and clamps at 0. The right button is re-enabled because a step
        // left always leaves room to go right.
        LanguageIndex--;
        if (LanguageIndex <= 0)
        {
            LanguageIndex = 0;
            BtnLanguageLeft.interactable = false;
        }
        BtnLanguageRight.interactable = true;
        setTextLanguageNow();
    }
    /// <summary>
    /// 當點擊語系右鍵
    /// </summary>
    public void OnBtnLanguageRight()
    {
        // Steps one language forward and clamps at the last array index. The left button is
        // re-enabled for the same reason as above.
        LanguageIndex++;
        if (LanguageIndex >= GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length - 1)
        {
            LanguageIndex = GlobalValues.SETTING_PARAMETER.LanguageTypeArr.Length - 1;
            BtnLanguageRight.interactable = false;
        }
        BtnLanguageLeft.interactable = true;
        setTextLanguageNow();
    }
    /// <summary>
    /// 當設定目前要顯示文字語言
    /// </summary>
    private void setTextLanguageNow()
    {
        // 設定目前對話語言
        DialogueManager.SetLanguage(GlobalValues.SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]);
        // 當目前狀態不為null
        if (DialogueManager.currentConversationState != null)
        {
            #region 非awake物件所需的部分須重設
            // Which text receives the re-rendered line depends on IsInAinoTalk. When it is set,
            // the text mesh in RobotObjsDict replaces the panel's Text_Talk object.
            GameObject textTalkedObj = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk];
            if (GlobalValues.GameValues.IsInAinoTalk == true)
            {
                textTalkedObj = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.AinoTalkTextMesh];
            }
            // 停止對話及關閉對話效果
            textTalkedObj.GetComponent<TextMeshProTypewriterEffect>().StopTyping();
            // Typing is stopped and the typewriter disabled before the text is replaced, so the
            // swap shows the whole line at once. The typewriter is enabled again after both
            // branches.
            textTalkedObj.GetComponent<TextMeshProTypewriterEffect>().enabled = false;
            // Any language other than "Default" reads currentLocalizedDialogueText. "Default"
            // reads the base currentDialogueText instead.
            if (GlobalValues.SETTING_PARAMETER.LanguageTypeArr[LanguageIndex] != "Default")
            {
                textTalkedObj.GetComponent<TextMeshProUGUI>().text = FormattedText.ParseCode(DialogueManager.currentConversationState.subtitle.dialogueEntry.currentLocalizedDialogueText);
                if (DialogueManager.currentConversationState.pcResponses.Length > 0)
                {
                    // HadChangedLang is set true before the loop and cleared by each response that
                    // gets updated. It stays true only when the count of response text meshes
                    // never matches the response count.
                    GlobalValues.GameValues.HadChangedLang = true;
                    for (int i = 0; i < DialogueManager.currentConversationState.pcResponses.Length; i++)
                    {
                        TextMeshProUGUI[] responseTextlist = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Group_Response].GetComponentsInChildren<TextMeshProUGUI>();
                        // Responses are written only when the child text meshes under
                        // Group_Response match pcResponses one for one. When the counts differ, no
                        // response text is touched.
                        if (responseTextlist.Length == DialogueManager.currentConversationState.pcResponses.Length)
                        {
                            responseTextlist[i].text = FormattedText.ParseCode(DialogueManager.currentConversationState.pcResponses[i].destinationEntry.currentLocalizedDialogueText);
                            // Font and size lookups are keyed by the language string. FontDict and
                            // AVGTalkSizeDict need an entry for every value in LanguageTypeArr, or
                            // the dictionary indexer throws.
                            responseTextlist[i].font = GlobalValues.GameObjs.FontDict[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            responseTextlist[i].fontSizeMax = GlobalValues.GameValues.AVGTalkSizeDict[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            responseTextlist[i].fontSize = GlobalValues.GameValues.AVGTalkSizeDict[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            GlobalValues.GameValues.HadChangedLang = false;
                        }
                    }
                }
            }
            else
            {
                textTalkedObj.GetComponent<TextMeshProUGUI>().text = FormattedText.ParseCode(DialogueManager.currentConversationState.subtitle.dialogueEntry.currentDialogueText);
                if (DialogueManager.currentConversationState.pcResponses.Length > 0)
                {
                    GlobalValues.GameValues.HadChangedLang = true;
                    for (int i = 0; i < DialogueManager.currentConversationState.pcResponses.Length; i++)
                    {
                        TextMeshProUGUI[] responseTextlist = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Group_Response].GetComponentsInChildren<TextMeshProUGUI>();
                        if (responseTextlist.Length == DialogueManager.currentConversationState.pcResponses.Length)
                        {
                            responseTextlist[i].text = FormattedText.ParseCode(DialogueManager.currentConversationState.pcResponses[i].destinationEntry.currentDialogueText);
                            responseTextlist[i].font = GlobalValues.GameObjs.FontDict[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            responseTextlist[i].fontSizeMax = GlobalValues.GameValues.AVGTalkSizeDict[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            responseTextlist[i].fontSize = GlobalValues.GameValues.AVGTalkSizeDict[GlobalValues.SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]];
                            GlobalValues.GameValues.HadChangedLang = false;
                        }
                    }
                }
            }
            // 啟動對話效果
            textTalkedObj.GetComponent<TextMeshProTypewriterEffect>().enabled = true;
            // 當是劇情時
            if (GlobalValues.GameValues.IsInAVG == true)
            {
                // Every speaker in the current conversation gets a re-localized display name. The
                // HashSet means an actor who speaks several entries is renamed only once.
                Conversation currentConversation = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID);
                HashSet<int> actorIDs = new HashSet<int>();
                currentConversation.dialogueEntries.ForEach(entry => actorIDs.Add(entry.ActorID));
                foreach (var actorID in actorIDs)
                {
                    var actor = DialogueManager.conversationModel.GetCharacterInfo(actorID);
                    actor.Name = PixelCrushers.DialogueSystem.CharacterInfo.GetLocalizedDisplayNameInDatabase(actor.nameInDatabase);
                }
                // The name label is set directly from the current entry's actor, so the speaker
                // shown now changes language without waiting for the next line.
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TextMeshProUGUI>().text = PixelCrushers.DialogueSystem.CharacterInfo.GetLocalizedDisplayNameInDatabase(DialogueManager.conversationModel.GetCharacterInfo(DialogueManager.currentConversationState.subtitle.dialogueEntry.ActorID).nameInDatabase);
            }
            #endregion
        }
        // 當UITextTable不為null
        if (GlobalValues.GameObjs.UITextTable != null)
        {
            // This runs before SetSettingValue on the next statement, so GetSettingValue still
            // returns the previous language here. The label is looked up again after the save
            // further down.
            GlobalFuncs.SetText(TextLanguage.gameObject, GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        // 當設定目前設定語言
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, GlobalValues.SETTING_PARAMETER.LanguageTypeArr[LanguageIndex]);
        // 當UITextTable不為null
        if (GlobalValues.GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        // UI語言
        StartMenuInit.UILang();
        GlobalValues.GameObjs.LogoObj.GetComponent<LogoLanguage>().SetLogoLanguage();
        GameInit.UILang();
        if (GlobalValues.GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextLanguage.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_language_" + LanguageIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        // Resolution labels do not depend on language. This line only rewrites the same
        // width-X-height text.
        GlobalFuncs.SetText(TextResolution.gameObject, (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item1) + "X" + (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item2));
        // 切換對話文字
        GameInit.ChangDialogueFont();
    }
    #endregion
    #region 螢幕
    /// <summary>
    /// 當點擊螢幕左鍵
    /// </summary>
    public void OnBtnScreenLeft()
    {
        // Moving left reaches index 0, which is fullscreen, and then disables the left button.
        ScreenIndex--;
        if (ScreenIndex <= 0)
        {
            ScreenIndex = 0;
            BtnScreenLeft.interactable = false;
        }
        BtnScreenRight.interactable = true;
        // 當UITextTable不為null
        if (GlobalValues.GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        // Going fullscreen also resets the resolution to DEFAULT_RESOLUTION_INDEX, saves it, and
        // sets the resolution buttons to left off and right on. It then applies that size with
        // fullscreen set to true.
        Screen.fullScreen = true;
        // 當正確設定解析度
        ResolutionIndex = GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX;
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX, ResolutionIndex);
        GlobalFuncs.SetText(TextResolution.gameObject, (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item1) + "X" + (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item2));
        BtnResolutionLeft.interactable = false;
        BtnResolutionRight.interactable = true;
        Screen.SetResolution(GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item1, GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item2, true);
    }
    /// <summary>
    /// 當點擊螢幕右鍵
    /// </summary>
    public void OnBtnScreenRight()
    {
        // Moving right reaches index 1, which is windowed. The size applied is the current
        // ResolutionIndex, and the mode is not saved as a setting.
        ScreenIndex++;
        if (ScreenIndex >= 1)
        {
            ScreenIndex = 1;
            BtnScreenRight.interactable = false;
        }
        BtnScreenLeft.interactable = true;
        // 當UITextTable不為null
        if (GlobalValues.GameObjs.UITextTable != null)
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        else
        {
            GlobalFuncs.SetText(TextScreen.gameObject, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Textmesh_ChosenTitle_" + ScreenIndex, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        Screen.fullScreen = false;
        Screen.SetResolution(GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item1, GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item2, false);
    }
    #endregion
    #region 解析度
    /// <summary>
    /// 當點擊解析度左鍵
    /// </summary>
    public void OnBtnResolutionLeft()
    {
        // Steps to a smaller list index, clamped at 0, and saves it.
        ResolutionIndex--;
        if (ResolutionIndex <= 0)
        {
            ResolutionIndex = 0;
            BtnResolutionLeft.interactable = false;
        }
        BtnResolutionRight.interactable = true;
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX, ResolutionIndex);
        GlobalFuncs.SetText(TextResolution.gameObject, (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item1) + "X" + (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item2));
        // Calling OnBtnScreenRight switches to windowed mode, updates the screen label and
        // buttons, and applies the new size. Any resolution change therefore leaves the game
        // windowed.
        OnBtnScreenRight();
    }
    /// <summary>
    /// 當點擊解析度右鍵
    /// </summary>
    public void OnBtnResolutionRight()
    {
        // Steps to a larger list index, clamped at Count - 1, and saves it. It then goes windowed
        // through OnBtnScreenRight like the left button.
        ResolutionIndex++;
        if (ResolutionIndex >= GlobalValues.SETTING_PARAMETER.ResolutionList.Count - 1)
        {
            ResolutionIndex = GlobalValues.SETTING_PARAMETER.ResolutionList.Count - 1;
            BtnResolutionRight.interactable = false;
        }
        BtnResolutionLeft.interactable = true;
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX, ResolutionIndex);
        GlobalFuncs.SetText(TextResolution.gameObject, (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item1) + "X" + (GlobalValues.SETTING_PARAMETER.ResolutionList[ResolutionIndex].Item2));
        OnBtnScreenRight();
    }
    #endregion
    #region 對話框可見度
    /// <summary>
    /// 當對話框可見度滑桿值更新
    /// </summary>
    public void TalkFrameOnSliderValueChanged(float value)
    {
        // Nothing is saved while the slider is inactive, which covers value changes made while the
        // panel is hidden.
        if (SliderDialogue.gameObject.activeInHierarchy)
        {
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA, value);
            TalkFrameCanvasGroup.alpha = value;
            // The game's Talk_Frame gets the alpha only when AVGPanelObjsDict exists. That key
            // must be present, or the dictionary indexer throws.
            if (GlobalValues.GameObjs.AVGPanelObjsDict != null)
            {
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Talk_Frame].GetComponent<CanvasGroup>().alpha = value;
            }
        }
    }
    #endregion
    #region 文字速度
    /// <summary>
    /// 當文字速度滑桿值更新
    /// </summary>
    public void TalkSpeedOnSliderValueChanged(float value)
    {
        // This handler is gated on SliderDialogue being active, not on SliderSpeed.
        if (SliderDialogue.gameObject.activeInHierarchy)
        {
            // The raw slider value is saved as TALK_SPEED, and the derived rate is saved
            // separately as TALK_CPS below.
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED, value);
            float sliderValue = value;
            // Both branches below overwrite this starting value.
            float cps = 15f;
            // 每秒幾個字讀取回來的時候，其實是偏向左邊比較多，這裡要把它拉扯回來，如果是在中間，那就直接回傳中間字速，如果是偏離中間，那就要根據偏離值而進行中間值加減後回傳
            if (sliderValue < 0.5f)
            {
                // The two slider halves map linearly onto range entries 0 to 1 and 1 to 2, so 0.5
                // gives entry 1 exactly. With range values 5, 15 and 45, a slider value of 0.25
                // gives 5 + 0.5 * 10 = 10. A value of 0.75 gives 15 + 0.5 * 30 = 30.
                cps = GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[0] + (float)sliderValue / 0.5f * (GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1] - GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[0]);
            }
            else
            {
                cps = GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1] + (float)(sliderValue - 0.5f) / 0.5f * (GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[2] - GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1]);
            }
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS, cps);
            TalkTextEffect.charactersPerSecond = cps;
            // The game's text and the Dialogue System are updated only when the panel dictionary,
            // its Text_Talk object and displaySettings all exist.
            if (GlobalValues.GameObjs.AVGPanelObjsDict != null && GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk] != null && DialogueManager.displaySettings != null)
            {
                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProTypewriterEffect>().charactersPerSecond = cps;
                // The subtitle rate is the base rate times a per-language factor.
                // MODIFIED_TALK_SPEED_ARR is keyed by the saved language string and needs an entry
                // for it.
                DialogueManager.displaySettings.subtitleSettings.subtitleCharsPerSecond = cps * GlobalValues.SETTING_PARAMETER.MODIFIED_TALK_SPEED_ARR[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
            }
        }
    }
    /// <summary>
    /// 當文字速度滑桿彈起
    /// </summary>
    public void TalkSpeedSliderPointerUp()
    {
        // Restarts the preview from character 0 at the speed the slider last set, so the change is
        // visible once the slider is released.
        TalkTextEffect.enabled = true;
        TalkTextEffect.Start();
        TalkTextEffect.playOnEnable = true;
        if (TalkTextEffect.isPlaying == true)
        {
            TalkTextEffect.Stop();
            TalkTextEffect.Play(0);
            TalkTextEffect.Start();
        }
    }
    #endregion
    #region 延遲時間
    /// <summary>
    /// 當延遲時間滑桿值更新
    /// </summary>
    public void AutoWaitOnSliderValueChanged(float value)
    {
        // Stores the raw slider value. It is turned into the value handed to RunMyCoroutine only
        // when needed, through GetMySliderRealValue and the three AUTO_WAIT_SPEED_RANGE_ARR
        // entries.
        if (SliderAutoWait.gameObject.activeInHierarchy)
        {
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED, value);
        }
    }
    /// <summary>
    /// 當延遲時間滑桿彈起
    /// </summary>
    public void AutoWaitSliderPointerUp()
    {
        // Scheduled after the wait: it replays the preview at the saved TALK_CPS and registers a
        // one-time onEnd listener.
        UnityAction action = () => {
            TalkTextEffect.charactersPerSecond = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS);
            TalkTextEffect.enabled = true;
            TalkTextEffect.Start();
            TalkTextEffect.playOnEnable = true;
            if (TalkTextEffect.isPlaying == true)
            {
                TalkTextEffect.Stop();
                TalkTextEffect.Play(0);
                TalkTextEffect.Start();
            }
            UnityAction onEndAction = () => {
                UnityAction replayAction = () => {
                    TalkTextEffect.charactersPerSecond = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS);
                    TalkTextEffect.enabled = true;
                    TalkTextEffect.Start();
                    TalkTextEffect.playOnEnable = true;
                    if (TalkTextEffect.isPlaying == true)
                    {
                        TalkTextEffect.Stop();
                        TalkTextEffect.Play(0);
                        TalkTextEffect.Start();
                    }
                };
                // When the replay finishes typing, pending runs on the slider object are stopped
                // and one more replay is scheduled after the same wait. All onEnd listeners are
                // then removed, so the chain ends after that replay.
                GlobalFuncs.StopMyAllCoroutine(SliderAutoWait.gameObject);
                float replayCancelTime = GlobalFuncs.GetMySliderRealValue(GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED), GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[0], GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[1], GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[2]);
                GlobalFuncs.RunMyCoroutine(SliderAutoWait.gameObject, replayAction, replayCancelTime);
                TalkTextEffect.onEnd.RemoveAllListeners();
            };
            // Clearing onEnd before adding means repeated releases keep a single listener.
            // RemoveAllListeners only removes listeners added at runtime, not ones set in the
            // Inspector.
            TalkTextEffect.onEnd.RemoveAllListeners();
            TalkTextEffect.onEnd.AddListener(onEndAction);
        };
        // Stopping earlier runs on the slider object first means quick repeated releases leave
        // only the newest scheduled preview.
        GlobalFuncs.StopMyAllCoroutine(SliderAutoWait.gameObject);
        float cancelTime = GlobalFuncs.GetMySliderRealValue(GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED), GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[0], GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[1], GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[2]);
        GlobalFuncs.RunMyCoroutine(SliderAutoWait.gameObject, action, cancelTime);
    }
    #endregion
    #region 通用
    /// <summary>
    /// 當滑桿彈起
    /// </summary>
    public void SliderPointerUp()
    {
        // Plays the "Select Menu Ding" sound from the "Example Alerts" database through Soundy
        // when any slider that calls this is released.
        Doozy.Engine.Soundy.SoundyManager.Play("Example Alerts", "Select Menu Ding");
    }
    #endregion
}
