/*
 * Boots the game scene. Awake copies the inspector-assigned object dictionaries into static
 * GlobalValues fields. Start either loads addressable resources and polls them in Bootstrap, or,
 * when they are already cached, goes straight to loadResCompeleted. That method loads the data
 * tables, localizes the UI, indexes conversation titles, can validate every table through
 * CheckFile, rebuilds per-save UI through InitGame, wires the typewriter callbacks and fades out
 * the loading panel. GameStart resets dialogue variables and player data for a new run and plays
 * or skips the opening, while UILang and ChangDialogueFont reapply language text and fonts and
 * refresh any open panels.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Localization = UnityEngine.Localization;
using System.Collections;
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using System.Globalization;
using GlobalValues;
using System;
using RotaryHeart.Lib.SerializableDictionary;
using Doozy.Engine.UI;
using UnityEngine.Video;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Localization;
using TMPro;
using System.Runtime.InteropServices;
using static GlobalValues.GAME_PARAMETER;
using static UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class GameInit : MyMonoBehaviour
{
    /// <summary>
    /// A concrete subclass is needed for Unity to serialize this string-to-GameObject dictionary in
    /// the inspector, because a generic dictionary type cannot be serialized without a closed class
    /// like this.
    /// </summary>
    [System.Serializable]
    public class TmpDictClass : SerializableDictionaryBase<string, GameObject> { }
    public TmpDictClass tmpDict;
    /// <summary>
    /// This is the audio player shipped with this scene. Awake registers it as the global player
    /// only when none is registered yet, and otherwise switches it off.
    /// </summary>
    public GameObject AudioPlayerObj;
    //GameObjs
    public GlobalValues.GameObjs.TimeAnimeDictClass TimeAnimeDict;
    public GlobalValues.GameObjs.AVGPanelObjsDictClass AVGPanelObjsDict;
    public GlobalValues.GameObjs.ImageResourceDictClass ImageResourceDict;
    public GlobalValues.GameObjs.UITextObjsDictClass UITextObjsDict;
    public GlobalValues.GameObjs.MainPanelObjsDictClass MainPanelObjsDict;
    public GlobalValues.GameObjs.RobotObjsDictClass RobotObjsDict;
    public GlobalValues.GameObjs.JobPanelObjsDictClass JobPanelObjsDict;
    public GlobalValues.GameObjs.EquipmentPanelObjsDictClass EquipmentPanelObjsDict;
    public GlobalValues.GameObjs.InventionPanelObjsDictClass InventionPanelObjsDict;
    public GlobalValues.GameObjs.AdventurePanelObjsDictClass AdventurePanelObjsDict;
    public GlobalValues.GameObjs.ShopPanelObjsDictClass ShopPanelObjsDict;
    public GlobalValues.GameObjs.BackpackPanelObjsDictClass BackpackPanelObjsDict;
    public GlobalValues.GameObjs.SavePanelObjsDictClass SavePanelObjsDict;
    public GlobalValues.GameObjs.LoadPanelObjsDictClass LoadPanelObjsDict;
    public GlobalValues.GameObjs.SetActivePanelObjsDictClass SetActivePanelObjsDict;
    public GlobalValues.GameObjs.AchievementSetActivePanelObjsDictClass AchievementSetActivePanelObjsDict;
    public GlobalValues.GameObjs.AnimePanelObjsDictClass AnimePanelObjsDict;
    public GlobalValues.GameObjs.MainTextObjsDictClass MainTextObjsDict;
    public GlobalValues.GameObjs.MsgBoxObjsDictClass MsgBoxObjsDict;
    public GlobalValues.GameObjs.SettingPanelObjsDictClass SettingPanelObjsDict;
    public GlobalValues.GameObjs.InGameSettingObjsDictClass InGameSettingObjsDict;
    public GlobalValues.GameObjs.AlbumObjsDictClass AlbumObjsDict;
    public GlobalValues.GameObjs.QuestPanelObjsDictClass QuestPanelObjsDict;
    public GlobalValues.GameObjs.TutorialObjsDictClass TutorialObjsDict;
    public GlobalValues.GameObjs.EnddingObjsDictClass EnddingObjsDict;
    /// <summary>
    /// This is the loader for data tables and save data. loadResCompeleted calls Load on it and
    /// then copies its PlayerData and data arrays into GlobalValues.GameValues.
    /// </summary>
    public DataManager dataManager;
    public GameObject GodModeObj;
    public GameObject SystemMsgTextObj;
    public GameObject PlayerDataTextObj;
    public GameObject SystemMsgScrollViewObj;
    public GameObject PlayerDataScrollViewObj;
    public GameObject PlayerActionMenuBtnUnlockManagerObj;
    public GameObject MsgCheckOKObj;
    public GameObject DialogueSystemObj;
    public GameObject DoozyMainGameCtrlObj;
    public Canvas MainCanvas;
    /// <summary>
    /// Awake runs before Start, so every static reference set here is in place before
    /// loadResCompeleted, InitGame and UILang index into these dictionaries by enum key.
    /// </summary>
    private void Awake()
    {
        GlobalValues.GameObjs.MainCanvas = MainCanvas;
        GlobalValues.GameObjs.ImageResourceDict = ImageResourceDict;
        GlobalValues.GameObjs.MainPanelObjsDict = MainPanelObjsDict;
        GlobalValues.GameObjs.UITextObjsDict = UITextObjsDict;
        GlobalValues.GameObjs.GodModeObj = GodModeObj;
        GlobalValues.GameObjs.SystemMsgScrollViewObj = SystemMsgScrollViewObj;
        GlobalValues.GameObjs.PlayerDataScrollViewObj = PlayerDataScrollViewObj;
        GlobalValues.GameObjs.PlayerActionMenuBtnUnlockManagerObj = PlayerActionMenuBtnUnlockManagerObj;
        // The static audio player outlives this scene instance. The first scene to load registers
        // its own object, and each later load deactivates its duplicate so that only one player
        // keeps sounding across reloads.
        if (GlobalValues.AudioValues.AudioPlayerObj == null)
        {
            GlobalValues.AudioValues.AudioPlayerObj = AudioPlayerObj;
        }
        else
        {
            AudioPlayerObj.SetActive(false);
        }

        GlobalValues.GameObjs.DialogueSystemObj = DialogueSystemObj;
        // Subtitle speed is the base characters-per-second multiplied by a factor looked up by the
        // current language setting. For example, a base of 30 with a factor of 1.5 gives 45
        // characters per second. The language string must be a key of MODIFIED_TALK_SPEED_ARR.
        DialogueManager.displaySettings.subtitleSettings.subtitleCharsPerSecond = GlobalValues.GameValues.AVGCharactersPerSecond  * SETTING_PARAMETER.MODIFIED_TALK_SPEED_ARR[GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

        GlobalValues.GameObjs.AlbumObjsDict = AlbumObjsDict;

        GlobalValues.GameObjs.TimeAnimeDict = TimeAnimeDict;
        GlobalValues.GameObjs.AVGPanelObjsDict = AVGPanelObjsDict;
        // The on-screen typewriter of Text_Talk gets the unscaled base rate, without the language
        // factor used for the subtitle setting above.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProTypewriterEffect>().charactersPerSecond = GlobalValues.GameValues.AVGCharactersPerSecond;
        GlobalValues.GameObjs.RobotObjsDict = RobotObjsDict;
        GlobalValues.GameObjs.TutorialObjsDict = TutorialObjsDict;
        GlobalValues.GameObjs.EnddingObjsDict = EnddingObjsDict;
        GlobalValues.GameObjs.JobPanelObjsDict = JobPanelObjsDict;
        GlobalValues.GameObjs.EquipmentPanelObjsDict = EquipmentPanelObjsDict;
        GlobalValues.GameObjs.InventionPanelObjsDict = InventionPanelObjsDict;
        GlobalValues.GameObjs.AdventurePanelObjsDict = AdventurePanelObjsDict;
        GlobalValues.GameObjs.ShopPanelObjsDict = ShopPanelObjsDict;
        GlobalValues.GameObjs.BackpackPanelObjsDict = BackpackPanelObjsDict;
        GlobalValues.GameObjs.QuestPanelObjsDict = QuestPanelObjsDict;
        GlobalValues.GameObjs.MsgCheckOKObj = MsgCheckOKObj;
        GlobalValues.GameObjs.SavePanelObjsDict = SavePanelObjsDict;
        GlobalValues.GameObjs.LoadPanelObjsDict = LoadPanelObjsDict;
        GlobalValues.GameObjs.SetActivePanelObjsDict = SetActivePanelObjsDict;
        GlobalValues.GameObjs.AchievementSetActivePanelObjsDict = AchievementSetActivePanelObjsDict;
        GlobalValues.GameObjs.AnimePanelObjsDict = AnimePanelObjsDict;

        // The UIView and Animator are searched for among the children of the TimeActionPanel
        // entry, so the first matching component found in that hierarchy is cached for use
        // elsewhere.
        GlobalValues.GameValues.TimeAnimeUiview = GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].GetComponentInChildren<UIView>();
        GlobalValues.GameValues.TimeAnimeAnime = GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].GetComponentInChildren<Animator>();
        GlobalValues.GameObjs.MainTextObjsDict = MainTextObjsDict;

        GlobalValues.GameObjs.InGameSettingObjsDict = InGameSettingObjsDict;
        // The tip text component and its UIView are cached from children of the Tip entry. Code
        // outside this file can then write tips without searching the hierarchy each time.
        GlobalValues.GameValues.Tip = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponentInChildren<TextMeshProUGUI>();
        GlobalValues.GameValues.TipUIView = GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.Tip].GetComponentInChildren<UIView>();
        GlobalValues.GameObjs.MsgBoxObjsDict = MsgBoxObjsDict;

        GlobalValues.GameObjs.SettingPanelObjsDict = SettingPanelObjsDict;
        // The loading panel is shared across scene loads. Once AllSceneLoadingPanel is set, later
        // loads put that shared panel into this scene's dictionary in place of their own. The
        // first load instead stores its own panel as the shared one.
        if (GlobalValues.GameObjs.AllSceneLoadingPanel != null)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading] = GlobalValues.GameObjs.AllSceneLoadingPanel;
        }
        else
        {
            GlobalValues.GameObjs.AllSceneLoadingPanel = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading];
        }

        // Loading start state: the OPBlock and the loading panel are shown and both setting
        // buttons are hidden. InitGame, newGameInit or GameStart later decide whether the setting
        // button comes back.
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(true);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading].SetActive(true);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(false);
        // A positive PASS_TIME setting hides the first start-menu button and shows the second one.
        // Otherwise both buttons keep the state they have in the scene.
        if (GlobalFuncs.GetSettingValue<int>(SETTING_PARAMETER.GET_VALUE_ENUM.PASS_TIME) > 0)
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2].SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds runtime UI and derived lists from GlobalValues.GameValues.PlayerData and
    /// AchievementData, so callers must set PlayerData first, as loadResCompeleted and GameStart
    /// do. It also reads isGameStart to decide whether to start BGM and whether to show the setting
    /// button, which is why GameStart sets that flag before calling it.
    /// </summary>
    public static void InitGame()
    {
        GlobalValues.GameValues.isGameOver = false;
        // The per-type lists are recreated rather than cleared, so each call starts from empty
        // lists holding one entry per EquipmentType_ENUM member.
        GlobalValues.GameValues.HasEquipmentWithTypeList = new List<List<int>>();
        GlobalValues.GameValues.HasConceptListWithTypeList = new List<List<int>>();
        GlobalValues.GameValues.EquipmentPanelLastChooseIDList = new List<int>();
        GlobalValues.GameValues.EquipmentPanelLastChosenKind = 0;
        // tmpLength is the member count of EquipmentType_ENUM. EquipNowList is indexed by every
        // type, so it must hold at least that many entries.
        int tmpLength = System.Enum.GetNames(typeof(GAME_PARAMETER.EquipmentType_ENUM)).Length;
        for (int i = 0; i < tmpLength; i++)
        {
            GlobalValues.GameValues.HasEquipmentWithTypeList.Add(new List<int>());
            // For each type, the last-chosen ID starts as the currently equipped ID of that type.
            int tmp = GlobalValues.GameValues.PlayerData.EquipNowList[i];
          
            GlobalValues.GameValues.EquipmentPanelLastChooseIDList.Add(tmp);
            GlobalValues.GameValues.HasConceptListWithTypeList.Add(new List<int>());
        }
        // The instance is discarded, so only what its constructor does matters here. It runs after
        // HasConceptListWithTypeList has been recreated with empty lists.
        new UpdatePlayerConcept();
        int tmpEqCount = GlobalValues.GameValues.PlayerData.HasEquipmentList.Count;
        for (int i = 0; i < tmpEqCount; i++)
        {
            // The equipment type is the second digit of the ID. For example, ID 21034 gives "1",
            // so it lands in HasEquipmentWithTypeList[1]. IDs whose digit is not below the type
            // count go into no list, and an ID needs at least two digits for Substring to succeed.
            int tmpType = int.Parse(GlobalValues.GameValues.PlayerData.HasEquipmentList[i].ID.ToString().Substring(1, 1));
            if (tmpType < tmpLength)
            {
                GlobalValues.GameValues.HasEquipmentWithTypeList[tmpType].Add(GlobalValues.GameValues.PlayerData.HasEquipmentList[i].ID);
            }
        }

      

        // Saved visibility flags are replayed onto scene objects. The loop walks a ToDictionary
        // copy of the saved flags, and keys that are not names of SetActivePanelObjsDict_ENUM
        // members are skipped by TryParse.
        foreach (var ActiveDictID in GlobalValues.GameValues.PlayerData.SetActiveDict.ToDictionary(i => i.Key, i => i.Value))
        {
            if (Enum.TryParse(ActiveDictID.Key, out GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM tmpTryEnum))
            {
                var tmpObj = GlobalValues.GameObjs.SetActivePanelObjsDict[(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM)System.Enum.Parse(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), ActiveDictID.Key)];
                var tmpObjButton = tmpObj.GetComponent<Button>();
                // A key whose first underscore-separated part is not "Active", on an object that
                // has a Button, only sets the button's interactable state. A key beginning
                // "Active_", or an object without a Button, is shown or hidden with SetActive
                // instead.
                if (ActiveDictID.Key.ToString().Split('_')[0] != "Active" && tmpObjButton != null)
                {
                    tmpObjButton.interactable = GlobalValues.GameValues.PlayerData.SetActiveDict[ActiveDictID.Key];
                }
                else
                {
                    tmpObj.SetActive(GlobalValues.GameValues.PlayerData.SetActiveDict[ActiveDictID.Key]);
                }
            }
        }

        // The same replay rules as above are applied to the achievement flags, against
        // AchievementSetActivePanelObjsDict and its enum.
        foreach (var ActiveDictID in GlobalValues.GameValues.AchievementData.SetActiveDict.ToDictionary(i => i.Key, i => i.Value))
        {
            if (Enum.TryParse(ActiveDictID.Key, out GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM tmpTryEnum))
            {
                var tmpObj = GlobalValues.GameObjs.AchievementSetActivePanelObjsDict[(GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM)System.Enum.Parse(typeof(GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM), ActiveDictID.Key)];
                var tmpObjButton = tmpObj.GetComponent<Button>();
                if (ActiveDictID.Key.ToString().Split('_')[0] != "Active" && tmpObjButton != null)
                {
                    tmpObjButton.interactable = GlobalValues.GameValues.AchievementData.SetActiveDict[ActiveDictID.Key];
                }
                else
                {
                    tmpObj.SetActive(GlobalValues.GameValues.AchievementData.SetActiveDict[ActiveDictID.Key]);
                }
            }
        }

        // Any registered object with no saved flag at all falls back to locked: a Button becomes
        // non-interactable and anything else is hidden. Unlike the replay above, this step does
        // not look at the "Active" prefix.
        foreach (var ActivePanelObjID in GlobalValues.GameObjs.SetActivePanelObjsDict.ToDictionary(i => i.Key, i => i.Value))
        {
            if (!GlobalValues.GameValues.PlayerData.SetActiveDict.ContainsKey(System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), ActivePanelObjID.Key)))
            {
                var tmpObj = GlobalValues.GameObjs.SetActivePanelObjsDict[ActivePanelObjID.Key];
                var tmpObjButton = tmpObj.GetComponent<Button>();
                if (tmpObjButton != null)
                {
                    tmpObjButton.interactable = false;
                }
                else
                {
                    tmpObj.SetActive(false);
                }
            }
        }

        // Syncs every dialogue database variable with the save. Saved values are written into Lua,
        // and variables absent from the save are added to it as the text of their current Lua
        // value, so the next save contains them.
        foreach (var tmpVar in DialogueManager.databaseManager.masterDatabase.variables)
        {
            if (GlobalValues.GameValues.PlayerData.DialogueVarDict.ContainsKey(tmpVar.Name))
            {
                if (tmpVar.Type == FieldType.Number)
                {
                    // Numbers are stored as text. An integer string such as "3" is restored as the
                    // int 3, while "2.5" fails int parsing and is read as a float with the
                    // invariant culture, so a comma-decimal locale cannot misread it.
                    if (int.TryParse(GlobalValues.GameValues.PlayerData.DialogueVarDict[tmpVar.Name], out int tmpInt))
                    {
                        DialogueLua.SetVariable(tmpVar.Name, tmpInt);
                    }
                    else
                    {
                        DialogueLua.SetVariable(tmpVar.Name, float.Parse(GlobalValues.GameValues.PlayerData.DialogueVarDict[tmpVar.Name], CultureInfo.InvariantCulture));
                    }
                }
                else if (tmpVar.Type == FieldType.Text)
                {
                    DialogueLua.SetVariable(tmpVar.Name, GlobalValues.GameValues.PlayerData.DialogueVarDict[tmpVar.Name]);
                    // The PlayerName variable is also copied to the display name of the actor with
                    // ID "0", so dialogue shows the name that was saved.
                    if (tmpVar.Name == "PlayerName")
                    {
                       DialogueLua.SetActorField("0", "Display Name", GlobalValues.GameValues.PlayerData.DialogueVarDict[tmpVar.Name]);
                    }
                }
                else if (tmpVar.Type == FieldType.Boolean)
                {
                    var tmpIsBool = false;
                    // Any saved text other than "true", compared case-insensitively, restores as
                    // false.
                    if (GlobalValues.GameValues.PlayerData.DialogueVarDict[tmpVar.Name].ToLower() == "true")
                    {
                        tmpIsBool = true;
                    }
                    DialogueLua.SetVariable(tmpVar.Name, tmpIsBool);
                }
            }
            else
            {
                // The stored string is the Lua value's text form, which the branches above parse
                // back on the next load according to the variable's type.
                GlobalValues.GameValues.PlayerData.DialogueVarDict.Add(tmpVar.Name, DialogueLua.GetVariable(tmpVar.Name).luaValue.ToString());
            }

            // PwrSave and IdolSync are copied from Lua into PlayerData as ints after the sync, so
            // they hold either the saved value or the database's current value.
            if (tmpVar.Name == "PwrSave")
            {
                GlobalValues.GameValues.PlayerData.PwrSave = DialogueLua.GetVariable(tmpVar.Name).asInt;
            }
            if (tmpVar.Name == "IdolSync")
            {
                GlobalValues.GameValues.PlayerData.IdolSync = DialogueLua.GetVariable(tmpVar.Name).asInt;
            }
        }
        

        // The background views are taken by child position: children 1 and 2 of Group_BG_Main and
        // child 1 of the adventure BG. Reordering those children in the scene changes which view
        // each branch below shows.
        var TmpTransUiview = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.transform.GetChild(1).GetComponentInChildren<Doozy.Engine.UI.UIView>();
        var TmpTransUiview2 = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.transform.GetChild(2).GetComponentInChildren<Doozy.Engine.UI.UIView>();

        var TmpTransUiview3 = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.BG].transform.transform.GetChild(1).gameObject.GetComponentInChildren<Doozy.Engine.UI.UIView>();
        // ActionTimeNow selects the background. A value of 4 shows the second main view, the
        // adventure view and FX child 2. A value of 3 shows the first main view and FX child 1.
        // Any other value hides those views and uses FX child 0. Each branch leaves exactly one of
        // FX children 0 to 2 active.
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow == 4)
        {
            TmpTransUiview2.InstantShow();
            TmpTransUiview.InstantHide();
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(true);
            TmpTransUiview3.InstantShow();
        }
        else if (GlobalValues.GameValues.PlayerData.ActionTimeNow == 3)
        {
            TmpTransUiview2.InstantHide();
            TmpTransUiview.InstantShow();
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(false);
        }
        else
        {
            TmpTransUiview2.InstantHide();
            TmpTransUiview.InstantHide();
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(false);
            TmpTransUiview3.InstantHide();
        }

        // Each equipped ID is passed to EquipSurface in slot order. The bug check then runs only
        // for the entry at index 1, with 0 as its second argument.
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.EquipNowList.Count; i++)
        {
            GlobalFuncs.EquipSurface(GlobalValues.GameValues.PlayerData.EquipNowList[i]);
        }
        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1], 0);
        GlobalFuncs.CheckJobBtn();
        GlobalFuncs.RobotMaterial("null");
        GlobalFuncs.ShowAllPlayerData();
        // The AVG log is emptied so entries from before this initialization do not carry over into
        // the restored state.
        GlobalValues.GameValues.AVGLogList.Clear();
        // The children are copied into a list before DestroyImmediate, so removing them does not
        // disturb the sequence being walked. Afterwards the debuff group holds only the icons
        // added below.
        foreach (Transform tmpChild in GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.Cast<Transform>().ToList())
        {
            DestroyImmediate(tmpChild.gameObject);
        }
        //生成當天debuff圖片
        for (int i = 0; i < GlobalValues.GameValues.PlayerData.HasDebuffList.Count; i++)
        {
            // The list index is passed as the position argument, so icon placement follows the
            // order of HasDebuffList.
            DebuffHandle.addDebuffImagePosition(GlobalValues.GameValues.PlayerData.HasDebuffList[i], i);
        }
        // When ActionTimeNow is 1, all four ActionTime markers stop looping, lose their fade and
        // are hidden. Otherwise markers 1 through ActionTimeNow−1 are shown without a loop; with
        // ActionTimeNow at 3 that is ActionTime1 and ActionTime2, and later markers keep their
        // current state. MainPanelObjsDict_ENUM must have members named ActionTime1 to ActionTime4
        // for Enum.Parse.
        if (GlobalValues.GameValues.PlayerData.ActionTimeNow == 1)
        {
            for (int i = 1; i <= 4; i++)
            {
                var tmpActionTimeUiview = GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)System.Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i)].GetComponent<Doozy.Engine.UI.UIView>();
                tmpActionTimeUiview.StopLoopAnimation();
                tmpActionTimeUiview.LoopBehavior.Animation.Fade.Enabled = false;
                tmpActionTimeUiview.Hide(false);
            }
        }
        else
        {
            for (int i = 1; i < GlobalValues.GameValues.PlayerData.ActionTimeNow; i++)
            {
                var tmpActionTimeUiview = GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)System.Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i)].GetComponent<Doozy.Engine.UI.UIView>();
                tmpActionTimeUiview.Show(false);
                tmpActionTimeUiview.StopLoopAnimation();
                tmpActionTimeUiview.LoopBehavior.Animation.Fade.Enabled = false;
            }
        }
        // Month and Day are strings of at least two characters, and each of the first two
        // characters goes to its own text. For example, "07" shows 0 and 7. A non-digit character
        // makes int.Parse throw.
        var TmpMonthIntFirst = int.Parse(GlobalValues.GameValues.Month[0].ToString());
        var TmpMonthIntSecond = int.Parse(GlobalValues.GameValues.Month[1].ToString());
        var TmpDayIntFirst = int.Parse(GlobalValues.GameValues.Day[0].ToString());
        var TmpDayIntSecond = int.Parse(GlobalValues.GameValues.Day[1].ToString());
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = TmpMonthIntFirst.ToString();
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = TmpMonthIntSecond.ToString();
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = TmpDayIntFirst.ToString();
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = TmpDayIntSecond.ToString();

        // BGM starts here only when isGameStart is false. GameStart sets the flag first and plays
        // music through its own opening or skip path.
        if (!GlobalValues.GameValues.isGameStart)
        {
            GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowBGMName, 0.5f, 0.5f);
        }
        // Each effective volume is the category setting times the master setting. For example, BGM
        // 0.8 with master 0.5 gives 0.4, and that value is also applied to audio track 0 of the
        // video player.
        var BGMVoluse = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM) * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL);
        GlobalFuncs.SetNowBGMVolume(BGMVoluse);
        var SoundVoluse = GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND) * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL);
        GlobalFuncs.SetDatabaseSoundsVolume(SoundVoluse);
        var mVideoPlayer = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].GetComponent<VideoPlayer>();
        mVideoPlayer.SetDirectAudioVolume(0, BGMVoluse);

        // The per-day job results are reset: the all-good and all-bad flags start true, the
        // single-job good flag starts false, and no action time is left over.
        GlobalValues.GameValues.IsThisPlayerJobGood = false;
        GlobalValues.GameValues.PlayerJobAllGood = true;
        GlobalValues.GameValues.PlayerJobAllBad = true;
        GlobalValues.GameValues.PlayerData.LeftActionTime = 0;
        // From OPEN_ASSESSMENT_DAY on, the assessment group is shown until the player has any AVG
        // from ASSEMENT_DAY_3_AVG_ID_ARR in HasAVGList; after that, the end-day group is shown
        // instead. Before that day both groups stay hidden.
        if (GlobalValues.GameValues.PlayerData.Turns >= GlobalValues.GAME_PARAMETER.OPEN_ASSESSMENT_DAY)
        {   
            //如果選的ID有通關第三天有考核的AVG
            if (GlobalValues.GameValues.PlayerData.HasAVGList.Intersect(GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_3_AVG_ID_ARR).Count() > 0)
            {
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_AssessmentDay].SetActive(false);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_EndDay].SetActive(true);
            }
            else
            {
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_AssessmentDay].SetActive(true);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_EndDay].SetActive(false);
            }
        }
        else
        {
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_AssessmentDay].SetActive(false); 
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_EndDay].SetActive(false);
        }
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
        // The adventure tip shows whatever CheckAdventureAVG returns. It is called with true, true
        // when this turn already has adventure AVG IDs, and with false, false when it has none.
        if (GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList.Count != 0)
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(GlobalFuncs.CheckAdventureAVG(true, true));
        }
        else
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(GlobalFuncs.CheckAdventureAVG(false, false));
        }

        // The new-quest tip shows when any slot of HasQuestNewTipList holds 1.
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].SetActive(GlobalValues.GameValues.PlayerData.HasQuestNewTipList.Contains(1));

        // The six ending texts are reset to "0", so figures from an earlier run are not shown
        // before the ending screen fills them again.
        GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_ResultAssessment].GetComponent<TextMeshProUGUI>().text = "0";
        GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_Turns].GetComponent<TextMeshProUGUI>().text = "0";
        GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_BranchFilished].GetComponent<TextMeshProUGUI>().text = "0";
        GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_Result].GetComponent<TextMeshProUGUI>().text = "0";
        GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_ResultBuff].GetComponent<TextMeshProUGUI>().text = "0";
        GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_Attr].GetComponent<TextMeshProUGUI>().text = "0";
        // While a new game's opening is running, the setting button stays hidden. Otherwise it is
        // shown, and its alpha, scale and toggle are reset to full, unit and interactable.
        if (GlobalValues.GameValues.isGameStart == true)
        {

            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        }
        else
        {

            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<CanvasGroup>().alpha = 1;
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().interactable = true;
        }
        GlobalValues.GameValues.IsInitInventionPanel = true;
    }

    /// <summary>
    /// Starts loading each addressable group into its static cache dictionary by the given name.
    /// The "Image" and "HImage" sprites both go into SprResLoadDic, so their keys share one
    /// namespace, which the album count in loadResCompeleted walks. Bootstrap then waits on
    /// LoadTaskList.
    /// </summary>
    private void loadRes()
    {
        GlobalFuncs.LoadAddressableListRes<TextAsset>(GlobalValues.GameObjs.DataResLoadDic, "Data");
        GlobalFuncs.LoadAddressableListRes<Sprite>(GlobalValues.GameObjs.SprResLoadDic, "Image");
        GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.AVGRoleResLoadDic, "Role");
        GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.AnimeResLoadDic, "Anime");
        GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.PrefabResLoadDic, "Prefab");
        GlobalFuncs.LoadAddressableListRes<PixelCrushers.TextTable>(GlobalValues.GameObjs.TextTableResLoadDic, "TextTable");
        GlobalFuncs.LoadAddressableListRes<GameObject>(GlobalValues.GameObjs.EquipmentResLoadDic, "Equipment");
        GlobalFuncs.LoadAddressableListRes<Material>(GlobalValues.GameObjs.MaterialResLoadDic, "Material");
        GlobalFuncs.LoadAddressableListRes<Sprite>(GlobalValues.GameObjs.SprResLoadDic, "HImage");
    }

   
    /// <summary>
    /// Waits briefly, then polls the load tasks once per frame. Each frame it updates the loading
    /// percentage, and it calls loadResCompeleted once, on the frame when every task in
    /// LoadTaskList reports IsDone.
    /// </summary>
    IEnumerator Bootstrap()
    {
        yield return new WaitForSeconds(0.001f);
        // check if all Bootstrap Load done...
        var start = false;
        while (!start)
        {
            // nb is rebuilt every frame at the current size of LoadTaskList, so tasks added
            // between frames are included in both the percentage and the completion check.
            var nb = new bool[GlobalValues.GameObjs.LoadTaskList.Count];
            for (int x = 0; x < GlobalValues.GameObjs.LoadTaskList.Count; ++x)
            {
                if (GlobalValues.GameObjs.LoadTaskList[x].IsDone)
                {
                    nb[x] = true;
                }
                else
                {
                    nb[x] = false;
                }
            }
            // The loading value blends two halves. If 3 of 4 tasks are done, LoadingPercent2 is
            // 0.75, and with LoadingPercent1 at 1 the shown value is 1×0.5 + 0.75×0.5 = 0.875.
            GlobalValues.GameValues.LoadingPercent2 = (float)nb.Count(x => x == true) / nb.Length;
            GlobalValues.GameValues.LoadingPercent = GlobalValues.GameValues.LoadingPercent1 * 0.5f + GlobalValues.GameValues.LoadingPercent2 * 0.5f;
            // The scan stops at the first unfinished task. Only reaching the last index with all
            // earlier tasks done sets start, which ends the loop, so loadResCompeleted fires a
            // single time.
            for (int x = 0; x < nb.Length; ++x)
            {
                if (nb[x] == false)
                {
                    break;
                }
                if (x == nb.Length - 1)
                {
                    if (nb[x] == true)
                    {
                        start = true;
                        loadResCompeleted();
                    }
                }

            }
            yield return null;
        }

    }

    /// <summary>
    /// Runs once resources are cached, either after Bootstrap or straight from Start. The order
    /// matters: data and PlayerData must exist before UILang reads the week text, the arrays must
    /// be copied before CheckFile and InitGame read them, and InitGame rebuilds the UI before the
    /// loading panel fades.
    /// </summary>
    private void loadResCompeleted()
    {
        dataManager.Load();
        GlobalValues.GameValues.PlayerData = dataManager.PlayerData;
        // The language is applied to the dialogue system before UILang, so the conversations and
        // UI text use the same setting.
        DialogueManager.SetLanguage(GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        UILang();
        GlobalValues.GameValues.SteamDataArr = dataManager.SteamDataArr;
        GlobalValues.GameValues.JobDataArr = dataManager.JobDataArr;
        GlobalValues.GameValues.EquipmentDataArr = dataManager.EquipmentDataArr;
        GlobalValues.GameValues.BackpackItemDataArr = dataManager.BackpackItemDataArr;
        GlobalValues.GameValues.InventionDataArr = dataManager.InventionDataArr;
        GlobalValues.GameValues.ShopDataArr = dataManager.ShopDataArr;
        GlobalValues.GameValues.AVGDataArr = dataManager.AVGDataArr;
        GlobalValues.GameValues.AVGCloseDataArr = dataManager.AVGCloseDataArr;
        GlobalValues.GameValues.AdventureDataArr = dataManager.AdventureDataArr;
        GlobalValues.GameValues.SkillDataArr = dataManager.SkillDataArr;
        GlobalValues.GameValues.QuestDataArr = dataManager.QuestDataArr;
        GlobalValues.GameValues.AinoTalkDataArr = dataManager.AinoTalkDataArr;
        GlobalValues.GameValues.AlbumMemoryDataArr = dataManager.AlbumMemoryDataArr;
        GlobalValues.GameValues.AchievementData = dataManager.AchievementData;
        GlobalValues.GameValues.AVGRoleIDWithFileDataArr = dataManager.AVGRoleIDWithFileDataArr;
        GlobalValues.GameValues.EquipBugDataArr = dataManager.EquipBugDataArr;

        // The cached uitext table is published as the UI text table. Keys in the resource caches
        // are looked up in lowercase, which is why the names here are passed through ToLower.
        GlobalValues.GameObjs.UITextTable = GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()];
        GlobalValues.GameValues.DataManager = dataManager;
        // Conversation titles are indexed by their last path segment, so a title "A/B/10001" is
        // stored under key "10001" mapped to the full title. The index lives in a static and is
        // built only while it is empty. Two conversations ending in the same segment would make
        // Add throw.
        if (GlobalValues.GameValues.ConversationTileDict.Count == 0)
        {
            foreach (Conversation tmpConv in DialogueManager.masterDatabase.conversations)
            {
                string tmpTitle = tmpConv.Title;
                string[] tmpTitle2 = tmpTitle.Split('/');
                GlobalValues.GameValues.ConversationTileDict.Add(tmpTitle2[tmpTitle2.Length - 1], tmpTitle);
            }
        }



        // Table validation runs only when IsCheckFile is set and no conversation test is running.
        // Its findings are logged, and loading continues once it returns.
        if (GlobalValues.GameValues.IsCheckFile == true&& GlobalValues.GameValues.IsConversationTest==false)
        {
            CheckFile();
        }


        InitGame();
        // Listeners are removed before adding, so running this method again on a later scene load
        // does not stack duplicate handlers on the typewriter.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().onEnd.RemoveAllListeners();
        // When a line finishes typing, the click prompt appears and a check is scheduled 0.1 s
        // later. If the player is still in an AVG and the typewriter is not playing, auto-play or
        // fast-forward queues the next line.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().onEnd.AddListener(delegate
        {
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Anime_Click].SetActive(true);
            //訊息框對話結束開始很短的時間等待
            UnityAction TmpActionListener = delegate
            {
                //先確認播放是否真的結束(以防tiw)
                if (GlobalValues.GameValues.IsInAVG && GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().isPlaying == false)
                {
                    //如果是自動播放就執行
                    if (GlobalValues.GameValues.IsAutoPlay || GlobalValues.GameValues.KeyCtrlFastForwardOn)
                    {
                        // The continue callback checks its flags again when it fires, so turning
                        // auto-play off or releasing fast-forward during the wait prevents the
                        // advance.
                        UnityAction TmpActionListenerNext = delegate
                        {
                            if ((GlobalValues.GameValues.IsInAVG && GlobalValues.GameValues.IsAutoPlay) || (GlobalValues.GameValues.KeyCtrlFastForwardOn && GlobalValues.GameValues.CouldFastForward))
                            {
                                GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>().OnContinueConversation();
                            }
                        };
                        // Any advance already pending on the ToggleAuto object is stopped first,
                        // so at most one timer waits to continue the conversation.
                        GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto]);
                        var tmpWaitTime = 0f;
                        // Fast-forward uses the fixed AVG_FASTFORWARD_WAIT_Time. Auto-play
                        // converts the AUTO_WAIT_SPEED setting through GetMySliderRealValue, using
                        // the three values of AUTO_WAIT_SPEED_RANGE_ARR.
                        if (GlobalValues.GameValues.KeyCtrlFastForwardOn && GlobalValues.GameValues.CouldFastForward)
                        {
                            tmpWaitTime = AVG_PARAMETER.AVG_FASTFORWARD_WAIT_Time;
                        }
                        else
                        {
                            tmpWaitTime = (GlobalFuncs.GetMySliderRealValue(GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED), GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[0], GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[1], GlobalValues.SETTING_PARAMETER.AUTO_WAIT_SPEED_RANGE_ARR[2]));
                        }

                        GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto], TmpActionListenerNext, tmpWaitTime);
                    }
                }
            };

            // The same single-pending rule applies to the 0.1 s delay, which is kept on the
            // Panel_Dialogue object, so a quick second line end replaces the earlier check.
            GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Dialogue]);
            GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Dialogue], delegate
            {
                TmpActionListener();
            }, 0.1f);
        });

        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().onBegin.RemoveAllListeners();
        // When a new line starts typing, the click prompt is hidden again, so it only shows
        // between the end of a line and the next one.
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponentInChildren<TextMeshProTypewriterEffect>().onBegin.AddListener(delegate
        {
            GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Anime_Click].SetActive(false);
        });

        // One flag name is built per job in data order, so index 0 gets "Job_1_AllGood" and
        // "Job_1_AllBad".
        var tmpJobDataLength = GlobalValues.GameValues.JobDataArr.Length;
        GlobalValues.GameValues.JobAllGoodStrArr = new string[tmpJobDataLength];
        GlobalValues.GameValues.JobAllBadStrArr = new string[tmpJobDataLength];
        for (int i = 0; i < tmpJobDataLength; ++i)
        {
            GlobalValues.GameValues.JobAllGoodStrArr[i] = "Job_" + (i + 1) + "_AllGood";
            GlobalValues.GameValues.JobAllBadStrArr[i] = "Job_" + (i + 1) + "_AllBad";
        }
        // The bar is set to full before the fade. The fade then takes the loading panel's
        // CanvasGroup alpha to 0 over one second, and LoadingPanelOnComplete deactivates the panel
        // when it ends.
        GlobalValues.GameValues.LoadingPercent = 1;
        //漸變DotWeen轉場
        var TmpSequence = DG.Tweening.DOTweenModuleUI.DOFade(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading].GetComponent<CanvasGroup>(), 0, 1).OnStart(() => LoadingPanelOnStart()).OnComplete(() => LoadingPanelOnComplete());

        //是否要接相簿模式的初始
        if (!GlobalValues.GameValues.IsAlbumMood)
        {
            // Right-click is enabled and newGameInit prepares the title state only outside album
            // mode. Album mode opens the album panel instead.
            GlobalValues.GameValues.isCouldRightClick = true;
            newGameInit();
        }
        else
        {
            GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum].SetActive(true);
        }

        //如果相簿資料表沒資料才執行
        if (GlobalValues.GameValues.AlbumCGList.Count == 0)
        {
            // Album entries are counted from sprite keys shaped like kind_number_suffix, for the
            // kinds cg, hcg and qcg only.
            var tmpCGMaxDict = new Dictionary<string, Dictionary<int, int>>();
            tmpCGMaxDict.Add("cg", new Dictionary<int, int>());
            tmpCGMaxDict.Add("hcg", new Dictionary<int, int>());
            tmpCGMaxDict.Add("qcg", new Dictionary<int, int>());
            foreach (var ResNameSpr in GlobalValues.GameObjs.SprResLoadDic)
            {
                // A key with fewer than three parts, or whose second part is not a number, is
                // counted under number 0.
                var tmpSplitName = ResNameSpr.Key.Split('_');
                string tmpKind = tmpSplitName[0];
                int tmpNum = 0;
                if (tmpSplitName.Length >= 3)
                {
                    int.TryParse(tmpSplitName[1], out tmpNum);
                }
                if (tmpKind == "cg" || tmpKind == "hcg" || tmpKind == "qcg")
                {
                    // The first key seen for a number records 0, and each further key adds 1, so
                    // the stored value is the image count minus one. For example, "cg_3_a" and
                    // "cg_3_b" leave cg 3 at 1.
                    if (tmpCGMaxDict[tmpKind].ContainsKey(tmpNum))
                    {
                        tmpCGMaxDict[tmpKind][tmpNum]++;
                    }
                    else   //如果沒有key的話,添加key,並且值更新成默認值
                    {
                        tmpCGMaxDict[tmpKind].Add(tmpNum, 0);
                        // After each new number, the inner dictionary is rebuilt from its entries
                        // sorted by number, so the entries are inserted in ascending order before
                        // runAllAlbumCGList walks them.
                        var sortedDict = from obj in tmpCGMaxDict[tmpKind] orderby obj.Key ascending select obj;
                        tmpCGMaxDict[tmpKind] = sortedDict.ToDictionary(o => o.Key, p => p.Value); ;

                    }
                }
            }
            runAllAlbumCGList(tmpCGMaxDict, "cg");
            // hcg entries enter AlbumCGList only when IsR18 is set. cg and qcg entries are always
            // added, with cg first and qcg last.
            if (GlobalValues.GameValues.IsR18)
            {
                runAllAlbumCGList(tmpCGMaxDict, "hcg");
            }
            runAllAlbumCGList(tmpCGMaxDict, "qcg");
        }
        // The flag is set only after the album list is built, so code that checks IsInitFinish
        // sees a complete initialization.
        GlobalValues.GameValues.IsInitFinish = true;
    }

    /// <summary>
    /// Appends one AlbumCGData per number of the given kind, named kind_number with Max taken from
    /// the count map. For example, cg 3 with a value of 1 becomes "cg_3" with Max 1.
    /// </summary>
    private void runAllAlbumCGList(Dictionary<string, Dictionary<int, int>> cgMaxDict, string kind)
    {
        foreach (var tmpKeyValue in cgMaxDict[kind])
        {
            var tmpImageData = new AlbumCGData();
            tmpImageData.Name = kind + "_" + tmpKeyValue.Key;
            tmpImageData.Max = cgMaxDict[kind][tmpKeyValue.Key];
            GlobalValues.GameValues.AlbumCGList.Add(tmpImageData);
        }
    }

    /// <summary>
    /// Takes a VideoPlayer, matching the shape of Unity's video event handler. It hides the video
    /// and starts conversation "10002" with a single end listener. That listener leaves opening
    /// mode, resumes BGM, removes the OPBlock and calls the state controller's time event.
    /// </summary>
    private void AfterOPAction(VideoPlayer vp)
    {
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.VideoPlayer].SetActive(false);
        UnityAction<Transform> TmpActionListener = delegate (Transform tra2)
        {
            GlobalValues.GameValues.isGameStart = false;

            GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowBGMName, 0.5f, 0.5f);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(false);
            GlobalValues.GameValues.stateController.HandleTimeEvent();
        };


        DialogueSystemEvents TmpDSEvents = GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>();
        // Existing conversation-end listeners are removed first, so only this handler runs when
        // the conversation ends.
        TmpDSEvents.conversationEvents.onConversationEnd.RemoveAllListeners();
        TmpDSEvents.conversationEvents.onConversationEnd.AddListener(TmpActionListener);
        GlobalValues.GameValues.IsInAVG = true;
        GlobalValues.GameValues.IsInAinoTalk = false;
        DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict["10002"]);
    }

    /// <summary>
    /// The resource caches are static, so when DataResLoadDic is already filled by an earlier load,
    /// this skips loading and Bootstrap and completes setup in this frame.
    /// </summary>
    private void Start()
    {
        if (GlobalValues.GameObjs.DataResLoadDic.Count == 0)
        {
            loadRes();
            StartCoroutine(Bootstrap());
        }
        else
        {
            loadResCompeleted();
        }
    }

    /// <summary>
    /// Prepares the title state from the current PlayerData. It binds the dialogue UI, creates a
    /// fresh StateController, shows the OPBlock, pads the quest lists, resets stats, re-applies
    /// equipment, starts the start-menu BGM and applies any inherited bonuses.
    /// </summary>
    private void newGameInit()
    {

        DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
        GlobalValues.GameValues.stateController = new StateController();
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(true);
        // An empty quest list is padded with one 0 for each number up to the largest Type in
        // QuestDataArr. With a maximum Type of 5, HasQuestList and HasQuestNewTipList each get
        // five zeros. QuestDataArr must not be empty, because Max throws on an empty sequence.
        if (GlobalValues.GameValues.PlayerData.HasQuestList.Count == 0)
        {
            for (int i = 0; i < GlobalValues.GameValues.QuestDataArr.Max(x => x.Type); i++)
            {
                GlobalValues.GameValues.PlayerData.HasQuestList.Add(0);
                GlobalValues.GameValues.PlayerData.HasQuestNewTipList.Add(0);
            }
        }

        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(false);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].SetActive(false);
        // IsInitFinish is false while stats are reset and equipment is applied, and is set back to
        // true right after the three Equip calls.
        GlobalValues.GameValues.IsInitFinish = false;
        // The four stats are reset to their base values first. Then each slot's equipped ID is
        // applied: index 1 to body, index 2 to limbs and index 0 to head.
        GlobalValues.GameValues.PlayerData.Strength = GlobalValues.GameValues.PlayerData.StrengthBase;
        GlobalValues.GameValues.PlayerData.Drive = GlobalValues.GameValues.PlayerData.DriveBase;
        GlobalValues.GameValues.PlayerData.Calculation = GlobalValues.GameValues.PlayerData.CalculationBase;
        GlobalValues.GameValues.PlayerData.Performance = GlobalValues.GameValues.PlayerData.PerformanceBase;
        GlobalValues.GameValues.BodyEquipment.Equip(GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.PlayerData.EquipNowList[1]);
        GlobalValues.GameValues.LimbsEquipment.Equip(GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.PlayerData.EquipNowList[2]);
        GlobalValues.GameValues.HeadEquipment.Equip(GlobalValues.GameValues.PlayerData, GlobalValues.GameValues.PlayerData.EquipNowList[0]);
        GlobalValues.GameValues.IsInitFinish = true;
        GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_START_MENU, 0.5f, 0.5f);

        // An inheriting run adds LastPassMoneyPart to Money and gives the player each ID in
        // HERIT_EQUIPMENT_ARR through UpdatePlayerEquipment.
        if (GlobalValues.GameValues.IsInherit == true)
        {
            GlobalValues.GameValues.PlayerData.Money += GlobalValues.GameValues.LastPassMoneyPart;
            for (int i = 0; i < HERIT_EQUIPMENT_ARR.Length; i++)
            {
                new UpdatePlayerEquipment().Add(ref GlobalValues.GameValues.PlayerData, HERIT_EQUIPMENT_ARR[i]);

            }
        }
    }

    /// <summary>
    /// Starts a new run from the bundled default data. Lua variables are reset, and isGameStart is
    /// set so InitGame neither starts BGM nor shows the setting button. PlayerData is then
    /// replaced, and newGameInit and InitGame rebuild state before any opening conversation begins.
    /// </summary>
    public void GameStart()
    {

        // Every database variable goes back to its initial value by type, so values restored from
        // a loaded save do not carry into the new run.
        foreach (var tmpVar in DialogueManager.masterDatabase.variables)
        {
            if (tmpVar.Type == FieldType.Number)
            {
                DialogueLua.SetVariable(tmpVar.Name, tmpVar.InitialFloatValue);
            }
            else if (tmpVar.Type == FieldType.Text)
            {
                DialogueLua.SetVariable(tmpVar.Name, tmpVar.InitialValue);
            }
            else if (tmpVar.Type == FieldType.Boolean)
            {
                DialogueLua.SetVariable(tmpVar.Name, tmpVar.InitialBoolValue);
            }
        }
        GlobalValues.GameValues.isGameStart = true;
        // The default player data is the first record of the playerdata text asset, parsed from
        // JSON into an array.
        string _textData = GlobalValues.GameObjs.DataResLoadDic["PlayerData".ToLower()].ToString();
        PlayerData[] tmpDataArr = null;
        DataManager.MySetValueFromSimpleJSON<PlayerData>(typeof(PlayerData), ref tmpDataArr, _textData);
        GlobalValues.GameValues.PlayerData = tmpDataArr[0];
        newGameInit();
        InitGame();
        GlobalValues.GameValues.IsAlbumMood = false;

        // A conversation that is still running is closed before the opening or the skip path
        // starts.
        if (DialogueManager.currentConversationState != null)
        {
            DialogueManager.ConversationController.Close();
        }
        // Without SkipOP, the opening plays conversation "10001" and, 0.1 s after it ends,
        // conversation "10004". In conversation-test mode, nothing is started here.
        if (!GlobalValues.GameValues.IsSkipOP)
        {
            if (GlobalValues.GameValues.IsConversationTest == false)
            {
                UnityAction<Transform> TmpActionListener = delegate (Transform tra)
                {
                    UnityAction TmpNetUpdate = delegate
                    {
                        // The end listener is removed, together with any others, before "10004"
                        // starts, so the end of "10004" does not restart this chain.
                        GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();
                        GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowBGMName, 0.5f, 0.5f);
                        GlobalValues.GameValues.IsInAVG = true;
                        GlobalValues.GameValues.IsInAinoTalk = false;
                        DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict["10004"]);
                    };
                    GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene]);
                    GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene], TmpNetUpdate, 0.1f);
                };
                DialogueSystemEvents TmpDSEvents = GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>();
                TmpDSEvents.conversationEvents.onConversationEnd.RemoveAllListeners();
                TmpDSEvents.conversationEvents.onConversationEnd.AddListener(TmpActionListener);
                GlobalValues.GameValues.IsInAVG = true;
                // IsInAVG is set before starting, so the typewriter's end handler treats the
                // opening lines as AVG lines for auto-play and fast-forward.
                DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict["10001"]);
            }
        }
        else
        {
            // Skipping the opening leaves opening mode, resumes BGM, shows the setting button and
            // removes the OPBlock. It then records AVGs 10001, 10002 and 10004 as owned and hands
            // control to a new StateController.
            GlobalValues.GameValues.isGameStart = false;
            GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowBGMName, 0.5f, 0.5f);

            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(false);
            GlobalValues.GameValues.stateController = new StateController();
            new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, 10001);
            new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, 10002);
            new UpdatePlayerAVG().Add(ref GlobalValues.GameValues.PlayerData, 10004);
            GlobalValues.GameValues.stateController.HandleTimeEvent();
        }

    }
    /// <summary>
    /// Sets font and size for the dialogue, AinoTalk and tutorial texts from the current language.
    /// FontDict and the three size dictionaries must each contain that language key. fontSizeMax
    /// and fontSize are set equal, so auto-sizing cannot go beyond the language's size.
    /// </summary>
    public static void ChangDialogueFont()
    {
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Response].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Name].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Response].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Response].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.AVGTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

        GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.AinoTalkTextMesh].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.AinoTalkTextMesh].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.AinoTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.AinoTalkTextMesh].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.AinoTalkSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];

        GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkTextMesh].GetComponent<TextMeshProUGUI>().font = GlobalValues.GameObjs.FontDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkTextMesh].GetComponent<TextMeshProUGUI>().fontSizeMax = GlobalValues.GameValues.TutorialSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
        GlobalValues.GameObjs.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.TalkTextMesh].GetComponent<TextMeshProUGUI>().fontSize = GlobalValues.GameValues.TutorialSizeDict[GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)];
    }
    /// <summary>
    /// Re-localizes the UI for the current language and then rebuilds each open panel, so a
    /// language change takes effect without closing them. Panels that are not active in the
    /// hierarchy are left alone.
    /// </summary>
    public static void UILang()
    {
        // Each UITextObjsDict entry takes the uitext field named after its enum member, so member
        // names must match the table's field names.
        foreach (KeyValuePair<GlobalValues.GameObjs.UITextObjsDict_ENUM, GameObject> tmpObjText in GlobalValues.GameObjs.UITextObjsDict)
        {

            GlobalFuncs.SetText(tmpObjText.Value, GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage(tmpObjText.Key.ToString(), GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        }
        // The weekday label uses the field "Week_" plus PlayerData.Week, so PlayerData must
        // already be loaded when this runs.
        GlobalFuncs.SetText(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Week], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Week_" + GlobalValues.GameValues.PlayerData.Week, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
        ChangDialogueFont();
        // For an open invention list, the description counts as open when the equipment name text
        // is not the placeholder "—". After the list is rebuilt, the button at
        // InventionBtnLastChosenIndex is clicked again and made non-interactable, so the same
        // selection stays shown.
        if (GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].activeInHierarchy == true)
        {
            for (int i = 0; i < GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.childCount; i++)
            {

                if (GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(i).gameObject.activeInHierarchy == true)
                {
                    bool isDescriptionOpen = false;
                    if (GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.Text_EquipmentName].GetComponent<TextMeshProUGUI>().text != "—")
                    {
                        isDescriptionOpen = true;
                    }
                    InventionPanel tmpInvention = GlobalValues.GameObjs.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(i).GetComponent<InventionPanel>();
                    tmpInvention.updateNewData();
                    if (isDescriptionOpen)
                    {
                        var TmpBtnInventionUnit = tmpInvention.list_group_obj.transform.GetChild(GlobalValues.GameValues.InventionBtnLastChosenIndex);
                        TmpBtnInventionUnit.GetComponent<BtnInventionUnit>().OnBtn();
                        TmpBtnInventionUnit.GetComponent<Button>().interactable = false;
                    }
                }
            }
        }
        

        // Visible equipment lists are only rebuilt; no selection is restored for them.
        if (GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].activeInHierarchy == true)
        {
            for (int i = 0; i < GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.childCount; i++)
            {
                if (GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).gameObject.activeInHierarchy == true)
                {
                    GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(i).GetComponent<EquipmentPanel>().updateNewData();
                }
            }
        }

        // Open backpack lists are rebuilt. When the description panel is visible, the button at
        // BackpackItemBtnLastChosenIndex is clicked again and locked, the same way as for
        // inventions.
        if (GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel].activeInHierarchy == true)
        {
            for (int i = 0; i < GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel].transform.childCount; i++)
            {
                if (GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel].transform.GetChild(i).gameObject.activeInHierarchy == true)
                {
                    var TmpSelectedBpp = GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel].transform.GetChild(i).GetComponent<BackpackPanel>();
                    TmpSelectedBpp.updateNewData();
                    if (GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].activeInHierarchy == true)
                    {
                        var TmpBtnBUnit = TmpSelectedBpp.GetComponent<BackpackPanel>().list_group_obj.transform.GetChild(GlobalValues.GameValues.BackpackItemBtnLastChosenIndex);
                        TmpBtnBUnit.GetComponent<BtnBackpackUnit>().OnBtn();
                        TmpBtnBUnit.GetComponent<Button>().interactable = false;
                    }
                }
            }
        }

        // The job and skill panels are refreshed. The job at PlayerJobIndex is re-selected only
        // when the skill list has children after the refresh.
        if (GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].activeInHierarchy == true)
        {
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().updateNewData();
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobSkillPanel].GetComponent<JobSkillPanel>().updateNewData();
            if (GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobSkillPanel].GetComponent<JobSkillPanel>().list_group_obj.transform.childCount > 0)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[GlobalValues.GameValues.PlayerJobIndex].GetComponent<BtnJobUnitCtrl>().OnBtn();
            }
        }

        // The shop list is rebuilt, and ShopBtnLastChosenIndex is re-selected and locked only when
        // the shop description panel is visible.
        if (GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBuyListPanel].activeInHierarchy == true)
        {
            GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBuyListPanel].GetComponent<ShopBuyListPanel>().updateNewData();
            if (GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel].activeInHierarchy == true)
            {
                var TmpGetBtnShopBuyUnit = GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBuyListPanel].GetComponent<ShopBuyListPanel>().list_group_obj.transform.GetChild(GlobalValues.GameValues.ShopBtnLastChosenIndex);
                TmpGetBtnShopBuyUnit.GetComponent<BtnShopBuyUnit>().OnBtn();
                TmpGetBtnShopBuyUnit.GetComponent<Button>().interactable = false;
            }
        }

        if (GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].activeInHierarchy == true)
        {
            GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].GetComponent<AdventurePanel>().updateNewData();
        }

        // The quest panel restores its description by calling OnMouseOver on the button at
        // QuestBtnLastChosenIndex, not by a click.
        if (GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.QuestPanel].activeInHierarchy == true)
        {
            var tmpQuestPanel = GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.QuestPanel].GetComponent<QuestPanel>();
            tmpQuestPanel.updateNewData();
            if (GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionPanel].activeInHierarchy == true)
            {
                tmpQuestPanel.list_group_obj.transform.GetChild(GlobalValues.GameValues.QuestBtnLastChosenIndex).GetComponent<BtnQuestUnit>().OnMouseOver();
            }
        }


    }
    private void albumMood()
    {
        GlobalValues.GameObjs.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum].SetActive(true);
    }
    /// <summary>
    /// Validates a condition of "&amp;"-joined groups, each group being "or"-joined AVG IDs with
    /// "or" matched case-insensitively. "10001&amp;10002or10003" gives the groups [10001] and
    /// [10002, 10003]. A group that fails to parse is logged and skipped. Every other non-zero ID
    /// must exist in AVGDataArr, and 0 is accepted as a valid ID.
    /// </summary>
    private void CheckAVGAndOrCondition(string conditionStr, string DattaExcellName, int ID, string conditionType)
    {
        var tmpAnd = conditionStr.Split('&');
        int tmpAndL = tmpAnd.Length;
        for (int i = 0; i < tmpAndL; i++)
        {
            int[] tmpOrIDArr = null;
            try
            {
                tmpOrIDArr = Regex.Split(tmpAnd[i], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (Exception error)
            {
                tmpOrIDArr = new int[0];
                var tmpErrorStr = $"{error.ToString()}\n格式有誤，請檢查{DattaExcellName},ID為[{ID}]的觸發條件裡種類為[{conditionType}]的是否參數有打錯[非中文字或多打&與or]";
                GlobalFuncs.SystemMsgAddWords(tmpErrorStr, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                UnityEngine.Debug.LogError(tmpErrorStr);
            }
            int tmpOrIDLength = tmpOrIDArr.Length;
            for (var tmpOrIDArrI = 0; tmpOrIDArrI < tmpOrIDLength; ++tmpOrIDArrI)
            {
                if (tmpOrIDArr[tmpOrIDArrI] != 0 && System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == tmpOrIDArr[tmpOrIDArrI]) == null)
                {
                    var tmpErrorStr = $"\n格式有誤，請檢查{DattaExcellName},ID為[{ID}]的觸發條件裡種類為[{conditionType}]的參數裡的ID[{tmpOrIDArr[tmpOrIDArrI]}]是否為AVGData裡的ID或0";
                    GlobalFuncs.SystemMsgAddWords(tmpErrorStr, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    UnityEngine.Debug.LogError(tmpErrorStr);
                }
            }
        }
    }
    /// <summary>
    /// A validation pass over the loaded tables. It checks IDs against AVGDataArr and the dialogue
    /// database, icons against the sprite and role caches, and names against the text tables. Each
    /// failure is written to the log, some also to the system message, and the scan moves on to the
    /// next check.
    /// </summary>
    public void CheckFile()
    {
        AVGManager tmpAVGManager = new AVGManager();

        int AVGDataArrLength = GlobalValues.GameValues.AVGDataArr.Length;
        int TmpInt = 0;
        for (int AVGI = 0; AVGI < AVGDataArrLength; ++AVGI)
        {
            // AVG rows of Type 0 or 2 get no checks. Every other row needs a conversation whose
            // last title segment equals its ID.
            if (GlobalValues.GameValues.AVGDataArr[AVGI].Type != 0 && GlobalValues.GameValues.AVGDataArr[AVGI].Type != 2)
            {
                if (!GlobalValues.GameValues.ConversationTileDict.ContainsKey(GlobalValues.GameValues.AVGDataArr[AVGI].ID.ToString()))
                {
                    UnityEngine.Debug.LogError("AVGData的ID[" + GlobalValues.GameValues.AVGDataArr[AVGI].ID + "]沒有在DialogueSystem");
                }
                // A non-zero TipIcon needs a sprite keyed "adventure_tip_" followed by the number.
                if (GlobalValues.GameValues.AVGDataArr[AVGI].TipIcon != 0 && !GlobalValues.GameObjs.SprResLoadDic.ContainsKey("adventure_tip_" + GlobalValues.GameValues.AVGDataArr[AVGI].TipIcon))
                {
                    UnityEngine.Debug.LogError("AVGData的ID[" + GlobalValues.GameValues.AVGDataArr[AVGI].ID + "]裡欄位TipIcon [Adventure_Tip_" + GlobalValues.GameValues.AVGDataArr[AVGI].TipIcon + "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
                }
                // Type must be below the member count of AVG_PARAMETER.TYPE_ENUM.
                TmpInt = System.Enum.GetValues(typeof(GlobalValues.AVG_PARAMETER.TYPE_ENUM)).Length;
                if (GlobalValues.GameValues.AVGDataArr[AVGI].Type >= TmpInt)
                {
                    UnityEngine.Debug.LogError("AVGData的ID[" + GlobalValues.GameValues.AVGDataArr[AVGI].ID + "]裡欄位Type [" + GlobalValues.GameValues.AVGDataArr[AVGI].Type + "]輸入超過上限");
                }
                //判斷Turn是否有打錯
                try
                {
                    // Turn must be "or"-joined integers such as "1or3". Only whether it parses is
                    // tested; the parsed values are discarded. TimeState below gets the same test.
                    Regex.Split(GlobalValues.GameValues.AVGDataArr[AVGI].Turn, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception error)
                {
                    var tmpErrorStr = error.ToString() + "\nAVGData裡ID為[" + GlobalValues.GameValues.AVGDataArr[AVGI].ID + "]的回合狀態格式有誤[可能輸入了非or又非數字的字串]";
                    GlobalFuncs.SystemMsgAddWords(tmpErrorStr, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    UnityEngine.Debug.LogError(tmpErrorStr);
                }
                //判斷timeState是否有打錯
                try
                {
                    Regex.Split(GlobalValues.GameValues.AVGDataArr[AVGI].TimeState, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception error)
                {
                    var tmpErrorStr = error.ToString() + "\nAVGData裡ID為[" + GlobalValues.GameValues.AVGDataArr[AVGI].ID + "]的時間狀態格式有誤[可能輸入了非or又非數字的字串]";
                    GlobalFuncs.SystemMsgAddWords(tmpErrorStr, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    UnityEngine.Debug.LogError(tmpErrorStr);
                }
                // The row's conditions and its result message are run through AVGManager with the
                // check flag set. A single AVGManager instance, created before the loop, serves
                // every row.
                AVGManager.CheckConditionMatch(AVGI, true);
                tmpAVGManager.DealAndGetAVGResultMSG(GlobalValues.GameValues.AVGDataArr[AVGI], true);
            }

        }



        // Each close entry's own ID, and every ID in its CloseIDList, must exist in AVGDataArr.
        int tmpAVGCloseDataArrLength = GlobalValues.GameValues.AVGCloseDataArr.Length;
        for (int AVGCI = 0; AVGCI < tmpAVGCloseDataArrLength; ++AVGCI)
        {
            if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.AVGCloseDataArr[AVGCI].ID) == null)
            {
                UnityEngine.Debug.LogError("AVGCloseData ID為[" + GlobalValues.GameValues.AVGCloseDataArr[AVGCI].ID + "]不存在AVGData裡");
            }
            int tmpCloseIDListLength = GlobalValues.GameValues.AVGCloseDataArr[AVGCI].CloseIDList.Count;
            for (int cci = 0; cci < tmpCloseIDListLength; ++cci)
            {
                if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.AVGCloseDataArr[AVGCI].CloseIDList[cci]) == null)
                {
                    UnityEngine.Debug.LogError("AVGCloseData ID為[" + GlobalValues.GameValues.AVGCloseDataArr[AVGCI].ID + "]的CloseIDList裡ID為[" + GlobalValues.GameValues.AVGCloseDataArr[AVGCI].CloseIDList[cci] + "不存在AVGData裡");
                }
            }
        }

        int AinoTalkDataArrLength = GlobalValues.GameValues.AinoTalkDataArr.Length;
        for (int AinoTalkI = 0; AinoTalkI < AinoTalkDataArrLength; ++AinoTalkI)
        {
            if (!GlobalValues.GameValues.ConversationTileDict.ContainsKey(GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].ID.ToString()))
            {
                UnityEngine.Debug.LogError("AinoTalkData的ID[" + GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].ID + "]沒有在DialogueSystem");
            }
            // TimeNow is an "or" list. A malformed one is logged and treated as empty, so the
            // range check below finds nothing to report for it.
            int[] TmpTimeNowArr;
            try
            {
                TmpTimeNowArr = Regex.Split(GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].TimeNow, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (Exception error)
            {
                var tmpErrorStr = error.ToString() + "\n格式有誤，請檢查AinoTalk.xlsx, ID為[" + GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].ID + "]的TimeNow:[" + GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].TimeNow + "]是否參數有打錯[非中文字或多打&與or]";
                TmpTimeNowArr = new int[0];
                GlobalFuncs.SystemMsgAddWords(tmpErrorStr, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                UnityEngine.Debug.LogError(tmpErrorStr);
            }

            // Every TimeNow value must be 0, 2, 3, 5 or 6. Except leaves only the values outside
            // that set, so any leftover value means an error.
            var tmpCheckTimeArr = new int[] { 0, 2, 3, 5, 6 };
            if (TmpTimeNowArr.Except(tmpCheckTimeArr).ToArray().Length != 0)
            {
                UnityEngine.Debug.LogError("AinoTalk.xlsx的ID[" + GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].ID + "]的TimeNow只能輸入0、2、3、5、6,不能輸入[" + GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].TimeNow + "]");
            }
            // Type is checked against the member count of AINOTALK_TYPE_ENUM.
            int tmpAinoTalkType_ENUMLength = System.Enum.GetValues(typeof(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM)).Length;
            if (GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].Type > tmpAinoTalkType_ENUMLength)
            {
                UnityEngine.Debug.LogError("AVGData的ID[" + GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].ID + "]裡欄位Type [" + GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].Type + "]輸入超過上限");
            }

            // Both AVG condition columns go through CheckAVGAndOrCondition, so 0 passes as an ID
            // in them.
            CheckAVGAndOrCondition(GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].SkipAVGCondition, "AinoTalkData.xlsx", GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].ID, "SkipAVGCondition");
            CheckAVGAndOrCondition(GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].AVGCondition, "AinoTalkData.xlsx", GlobalValues.GameValues.AinoTalkDataArr[AinoTalkI].ID, "AVGCondition");

        }
        // PlayerJobIndex is saved here and set to each job index in turn while
        // GetHelpSkillMultiple runs. It is restored after the loop, so validation leaves the
        // player's current job selection unchanged.
        var tmpPlayerJobIndex = GlobalValues.GameValues.PlayerJobIndex;
        for (int JobI = 0; JobI < GlobalValues.GameValues.JobDataArr.Length; ++JobI)
        {
            // Job icons are looked up with the "common_" sprite prefix.
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey("common_" + GlobalValues.GameValues.JobDataArr[JobI].Icon))
            {
                UnityEngine.Debug.LogError("JobData的ID[" + GlobalValues.GameValues.JobDataArr[JobI].ID + "]裡欄位TipIcon [Common_" + GlobalValues.GameValues.JobDataArr[JobI].Icon + "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            // NeedActionTime may equal, but not exceed, the length of ACTION_TIME_STATE_ARR.
            if (GlobalValues.GameValues.JobDataArr[JobI].NeedActionTime > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length)
            {
                UnityEngine.Debug.LogError("JobData的ID[" + GlobalValues.GameValues.JobDataArr[JobI].ID + "]裡欄位NeedActionTime [" + GlobalValues.GameValues.JobDataArr[JobI].NeedActionTime + "]輸入超過上限,目前上限為" + GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length);
            }
            // PassAttribute must be one of the strings in PASS_ATTRIBUTE_STR_ARR; the comparison
            // is exact, including case.
            if (!GlobalValues.JOB_PARAMETER.PASS_ATTRIBUTE_STR_ARR.Contains(GlobalValues.GameValues.JobDataArr[JobI].PassAttribute))
            {
                UnityEngine.Debug.LogError("JobData裡ID為[" + GlobalValues.GameValues.JobDataArr[JobI].ID + "]的PassAttribute填錯了資料[" + GlobalValues.GameValues.JobDataArr[JobI].PassAttribute + "]");
            }
            GlobalValues.GameValues.PlayerJobIndex = JobI;


            JobExecute.GetHelpSkillMultiple();
            // Each job needs both an "<ID>_name" field and an "<ID>_description" field in the
            // jobinfo table.
            if (!GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].HasField(GlobalValues.GameValues.JobDataArr[JobI].ID + "_name"))
            {
                UnityEngine.Debug.LogError("JobInfo語言表裡沒有" + GlobalValues.GameValues.JobDataArr[JobI].ID + "_name,這不是JobData裡ID打錯就是語言表沒有該名字");
            }
            if (!GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].HasField(GlobalValues.GameValues.JobDataArr[JobI].ID + "_description"))
            {
                UnityEngine.Debug.LogError("JobInfo語言表裡沒有" + GlobalValues.GameValues.JobDataArr[JobI].ID + "_description,這不是JobData裡ID打錯就是語言表沒有該描述");
            }
        }
        GlobalValues.GameValues.PlayerJobIndex = tmpPlayerJobIndex;



        int AlbumMemoryDataArrLength = GlobalValues.GameValues.AlbumMemoryDataArr.Length;
        for (int i = 0; i < AlbumMemoryDataArrLength; ++i)
        {
            // Album memory file names are lowercased before the sprite lookup, so the
            // capitalization used in the table does not matter. The AVGID must also exist in
            // AVGDataArr.
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey(GlobalValues.GameValues.AlbumMemoryDataArr[i].FileName.ToLower()))
            {
                UnityEngine.Debug.LogError("AlbumMemoryData的ID[" + GlobalValues.GameValues.AlbumMemoryDataArr[i].ID + "]裡欄位.FileName [" + GlobalValues.GameValues.AlbumMemoryDataArr[i].FileName + "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.AlbumMemoryDataArr[i].AVGID) == null)
            {
                UnityEngine.Debug.LogError("AlbumMemoryData ID為[" + GlobalValues.GameValues.AlbumMemoryDataArr[i].ID + "]的欄位AVGID裡的[" + GlobalValues.GameValues.AlbumMemoryDataArr[i].AVGID + "]不存在AVGData裡");
            }
        }

        int BackpackItemDataArrLength = GlobalValues.GameValues.BackpackItemDataArr.Length;
        for (int BackpackI = 0; BackpackI < BackpackItemDataArrLength; ++BackpackI)
        {

            // TmpInt is reused here to hold the member count of BACKPACKITEM_PARAMETER.TYPE_ENUM,
            // and Type must be below it.
            TmpInt = System.Enum.GetValues(typeof(GlobalValues.BACKPACKITEM_PARAMETER.TYPE_ENUM)).Length;
            if (GlobalValues.GameValues.BackpackItemDataArr[BackpackI].Type >= TmpInt)
            {
                UnityEngine.Debug.LogError("BackpackItemData的ID[" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].ID + "]裡欄位Type [" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].Type + "]輸入超過上限");
            }

            // Every item needs an icon sprite with the suffix "_1". Items of Type 0 also need the
            // "_0" variant.
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey("backpackitem_" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].Icon + "_1"))
            {
                UnityEngine.Debug.LogError("BackpackItemData的ID[" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].ID + "]裡欄位Icon [backpackitem_" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].Icon + "_1]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }

            if (GlobalValues.GameValues.BackpackItemDataArr[BackpackI].Type == 0 && !GlobalValues.GameObjs.SprResLoadDic.ContainsKey("backpackitem_" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].Icon + "_0"))
            {
                UnityEngine.Debug.LogError("BackpackItemData的ID[" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].ID + "]裡欄位Icon [backpackitem_" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].Icon + "_0]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            if (!GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].HasField(GlobalValues.GameValues.BackpackItemDataArr[BackpackI].ID + "_name"))
            {
                UnityEngine.Debug.LogError("BackpackItemInfo語言表裡沒有" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].ID + "_name,這不是BackpackitemData裡ID打錯就是語言表沒有他的名字");
            }
            if (!GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].HasField(GlobalValues.GameValues.BackpackItemDataArr[BackpackI].ID + "_description"))
            {
                UnityEngine.Debug.LogError("BackpackItemInfo語言表裡沒有" + GlobalValues.GameValues.BackpackItemDataArr[BackpackI].ID + "_description,這不是BackpackitemData裡ID打錯就是語言表沒有該描述");
            }
        }
        int SkillDataArrLength = GlobalValues.GameValues.SkillDataArr.Length;
        for (int SkillI = 0; SkillI < SkillDataArrLength; ++SkillI)
        {
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey("skill_" + GlobalValues.GameValues.SkillDataArr[SkillI].Icon))
            {
                UnityEngine.Debug.LogError("SkillData的ID[" + GlobalValues.GameValues.SkillDataArr[SkillI].ID + "]裡欄位Icon [skill_" + GlobalValues.GameValues.SkillDataArr[SkillI].Icon + "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            if (!GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].HasField(GlobalValues.GameValues.SkillDataArr[SkillI].ID + "_name"))
            {
                UnityEngine.Debug.LogError("SkillInfo語言表裡沒有" + GlobalValues.GameValues.SkillDataArr[SkillI].ID + "_name,這不是SkillData裡ID打錯就是語言表沒有該名字");
            }
        }
        int EquipmentDataArrLength = GlobalValues.GameValues.EquipmentDataArr.Length;
        for (int EquipmentI = 0; EquipmentI < EquipmentDataArrLength; ++EquipmentI)
        {
            // Every skill ID listed on an equipment must exist in SkillDataArr, and the equipment
            // needs an "<ID>_name" field in equipmentinfo.
            int EquipmentSkillListLength = GlobalValues.GameValues.EquipmentDataArr[EquipmentI].SkillList.Count;
            for (int skillI = 0; skillI < EquipmentSkillListLength; ++skillI)
            {
                if (System.Array.Find(GlobalValues.GameValues.SkillDataArr, x => x.ID == GlobalValues.GameValues.EquipmentDataArr[EquipmentI].SkillList[skillI]) == null)
                {
                    UnityEngine.Debug.LogError("EquipmentData裡ID為[" + GlobalValues.GameValues.EquipmentDataArr[EquipmentI].ID + "]的SkillList的SkillID[" + GlobalValues.GameValues.EquipmentDataArr[EquipmentI].SkillList[skillI] + "]不存在於SkillData");
                }
            }
            if (!GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].HasField(GlobalValues.GameValues.EquipmentDataArr[EquipmentI].ID + "_name"))
            {
                UnityEngine.Debug.LogError("EquipmentInfo語言表裡沒有" + GlobalValues.GameValues.EquipmentDataArr[EquipmentI].ID + "_name,這不是EquipmentData裡ID打錯就是語言表沒有該名字");
            }

            try
            {
                // Quality is used as an index only to see whether the lookup throws. A negative or
                // out-of-range value lands in the catch and is logged together with the array
                // length.
                var ttt = GlobalValues.EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT[GlobalValues.GameValues.EquipmentDataArr[EquipmentI].Quality];
            }
            catch (Exception error)
            {
                UnityEngine.Debug.LogError(error.ToString() + "\n武器ID為[" + GlobalValues.GameValues.EquipmentDataArr[EquipmentI].ID + "]的Quality數值[" + GlobalValues.GameValues.EquipmentDataArr[EquipmentI].Quality + "]超過了EQUIPMENT_PARAMETER. INVENTION_FINISH_ASSESSMENT陣列長度(或不存在):" + GlobalValues.EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT.Length);
            }
        }
        int InventionDataArrLength = GlobalValues.GameValues.InventionDataArr.Length;
        for (int InventionI = 0; InventionI < InventionDataArrLength; ++InventionI)
        {
            // An invention's GotID must be an equipment ID, and each ID in NeedConceptIDList must
            // be a backpack item ID.
            if (System.Array.Find(GlobalValues.GameValues.EquipmentDataArr, x => x.ID == GlobalValues.GameValues.InventionDataArr[InventionI].GotID) == null)
            {
                UnityEngine.Debug.LogError("InventionData裡ID為[" + GlobalValues.GameValues.InventionDataArr[InventionI].ID + "]裡的GotID [" + GlobalValues.GameValues.InventionDataArr[InventionI].GotID + "]不存在於EquipmentData");
            }
            int InventionConceptIDListLength = GlobalValues.GameValues.InventionDataArr[InventionI].NeedConceptIDList.Count;
            for (int CCI = 0; CCI < InventionConceptIDListLength; ++CCI)
            {
                if (System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == GlobalValues.GameValues.InventionDataArr[InventionI].NeedConceptIDList[CCI]) == null)
                {
                    UnityEngine.Debug.LogError("InventionData裡的NeedConceptIDList欄位裡面的BackpackItem ID [" + GlobalValues.GameValues.InventionDataArr[InventionI].NeedConceptIDList[CCI] + "]不存在於BackpackItemData");
                }
            }
        }
        int ShopDataArrLength = GlobalValues.GameValues.ShopDataArr.Length;
        for (int ShopI = 0; ShopI < ShopDataArrLength; ++ShopI)
        {
            // A shop's SellID must be a backpack item ID.
            if (System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == GlobalValues.GameValues.ShopDataArr[ShopI].SellID) == null)
            {
                UnityEngine.Debug.LogError("ShopData裡的ID為 [" + GlobalValues.GameValues.ShopDataArr[ShopI].ID + "]的SellID[" + GlobalValues.GameValues.ShopDataArr[ShopI].SellID + "]不存在於BackpackItemData");
            }
            int ShopConditionListLength = GlobalValues.GameValues.ShopDataArr[ShopI].ConditionList.Count;
            for (int ShopConditionI = 0; ShopConditionI < ShopConditionListLength; ++ShopConditionI)
            {
                // Conditions have the form "type_params". The part before the first underscore is
                // parsed without a catch, so it must be an integer, and only types 0 and 2 pass
                // the switch.
                string TmpShopCondition = GlobalValues.GameValues.ShopDataArr[ShopI].ConditionList[ShopConditionI];
                int TmpShopConditionType = int.Parse(TmpShopCondition.Split('_')[0]);

                switch (TmpShopConditionType)
                {
                    case 0:
                        break;

                    case 2:
                        break;

                    default:
                        UnityEngine.Debug.LogError("ShopData裡ID為[" + GlobalValues.GameValues.ShopDataArr[ShopI].ID + "]裡的List_ConditionList種類填錯,填成[" + TmpShopConditionType + "](目前只允許0和2)");
                        break;
                }
                //0 物品獲得
                //1 任務獲得
                //2 AVGResultID獲得
                if (TmpShopConditionType == 2)
                {
                    // For type 2, the part after the first underscore is an "&" and "or" list of
                    // AVG IDs, such as "2_10001&10002or10003". Unlike CheckAVGAndOrCondition, 0 is
                    // not accepted here, so every parsed ID must exist in AVGDataArr.
                    var TmpShopConditionAndArr = TmpShopCondition.Split('_')[1].Split('&');
                    int TmpShopConditionAndArrLength = TmpShopConditionAndArr.Length;
                    for (int TmpShopConditionAndArrI = 0; TmpShopConditionAndArrI < TmpShopConditionAndArrLength; TmpShopConditionAndArrI++)
                    {
                        int[] tmpOrIDArr = null;
                        try
                        {
                            tmpOrIDArr = Regex.Split(TmpShopConditionAndArr[TmpShopConditionAndArrI], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                        }
                        catch (Exception error)
                        {
                            tmpOrIDArr = new int[0];
                            var tmpErrorStr = $"{error.ToString()}\n格式有誤，請檢查ShopData.xlsx,ID為[{GlobalValues.GameValues.ShopDataArr[ShopI].ID}]的觸發條件參數有打錯[非中文字或多打&與or]";
                            GlobalFuncs.SystemMsgAddWords(tmpErrorStr, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            UnityEngine.Debug.LogError(tmpErrorStr);
                        }


                        int tmpOrIDLength = tmpOrIDArr.Length;
                        for (int tmpOrIDArrI = 0; tmpOrIDArrI < tmpOrIDLength; ++tmpOrIDArrI)
                        {
                            if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == tmpOrIDArr[tmpOrIDArrI]) == null)
                                UnityEngine.Debug.LogError("ShopData裡ID為[" + GlobalValues.GameValues.ShopDataArr[ShopI].ID + "]裡的List_ConditionList的AVG ID為[" + tmpOrIDArr[tmpOrIDArrI] + "]不存在於AVGData");
                        }
                    }
                }
            }
        }
        int QuestDataArrLength = GlobalValues.GameValues.QuestDataArr.Length;
        for (int QuestI = 0; QuestI < QuestDataArrLength; ++QuestI)
        {
            // Each quest's AVGID must exist in AVGDataArr. Its Color and Icon select the sprites
            // "quest_bg_" plus Color and "common_" plus Icon.
            if (System.Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.QuestDataArr[QuestI].AVGID) == null)
            {
                UnityEngine.Debug.LogError("QuestData裡ID為[" + GlobalValues.GameValues.QuestDataArr[QuestI].ID + "]裡的AVGID [" + GlobalValues.GameValues.QuestDataArr[QuestI].AVGID + "]不存在於AVGData");
            }
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey("quest_bg_" + GlobalValues.GameValues.QuestDataArr[QuestI].Color))
            {
                UnityEngine.Debug.LogError("QuestData的ID[" + GlobalValues.GameValues.QuestDataArr[QuestI].ID + "]裡欄位Color[quest_bg_" + GlobalValues.GameValues.QuestDataArr[QuestI].Color + "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            if (!GlobalValues.GameObjs.SprResLoadDic.ContainsKey("common_" + GlobalValues.GameValues.QuestDataArr[QuestI].Icon))
            {
                UnityEngine.Debug.LogError("QuestData的ID[" + GlobalValues.GameValues.QuestDataArr[QuestI].ID + "]裡欄位Icon[common_" + GlobalValues.GameValues.QuestDataArr[QuestI].Icon + "]的這張圖沒有在addressable的圖集管理器,有可能打錯或addreable沒有加入該圖片");
            }
            // Quest text needs both an "<ID>_title" field and an "<ID>_content" field in the
            // questinfo table.
            if (!GlobalValues.GameObjs.TextTableResLoadDic["QuestInfo".ToLower()].HasField(GlobalValues.GameValues.QuestDataArr[QuestI].ID + "_title"))
            {
                UnityEngine.Debug.LogError("QuestInfo語言表裡沒有" + GlobalValues.GameValues.QuestDataArr[QuestI].ID + "_title,這不是QuestData裡ID打錯就是語言表沒有該標題");
            }
            if (!GlobalValues.GameObjs.TextTableResLoadDic["QuestInfo".ToLower()].HasField(GlobalValues.GameValues.QuestDataArr[QuestI].ID + "_content"))
            {
                UnityEngine.Debug.LogError("QuestInfo語言表裡沒有" + GlobalValues.GameValues.QuestDataArr[QuestI].ID + "_content,這不是QuestData裡ID打錯就是語言表沒有該內容");
            }
        }

        int AdventureDataArrLength = GlobalValues.GameValues.AdventureDataArr.Length;
        for (int AdvetureI = 0; AdvetureI < AdventureDataArrLength; ++AdvetureI)
        {
            // Adventure NeedActionTime has the same upper bound as for jobs, and OpenWeek may be
            // at most 7.
            if (GlobalValues.GameValues.AdventureDataArr[AdvetureI].NeedActionTime > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length)
            {
                UnityEngine.Debug.LogError("AdventureData的ID[" + GlobalValues.GameValues.AdventureDataArr[AdvetureI].ID + "]裡欄位NeedActionTime [" + GlobalValues.GameValues.AdventureDataArr[AdvetureI].NeedActionTime + "]輸入超過上限,目前上限為" + GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length);
            }
            if (GlobalValues.GameValues.AdventureDataArr[AdvetureI].OpenWeek > 7)
            {
                UnityEngine.Debug.LogError("AdventureData的ID[" + GlobalValues.GameValues.AdventureDataArr[AdvetureI].ID + "]裡欄位OpenWeek [" + GlobalValues.GameValues.AdventureDataArr[AdvetureI].OpenWeek + "]輸入超過上限,目前上限為" + 7);
            }
            if (!GlobalValues.GameObjs.TextTableResLoadDic["AdventureInfo".ToLower()].HasField(GlobalValues.GameValues.AdventureDataArr[AdvetureI].ID + "_name"))
            {
                UnityEngine.Debug.LogError("AdventureInfo語言表裡沒有" + GlobalValues.GameValues.AdventureDataArr[AdvetureI].ID + "_name,這不是AdventureData裡ID打錯就是語言表沒有該名字");
            }
        }
        int AVGRoleIDWithFileDataArrLength = GlobalValues.GameValues.AVGRoleIDWithFileDataArr.Length;
        for (int AVGRoleIDWithFileI = 0; AVGRoleIDWithFileI < AVGRoleIDWithFileDataArrLength; ++AVGRoleIDWithFileI)
        {
            // Each role ID must match the id of an actor in the dialogue database.
            if (DialogueManager.masterDatabase.actors.Find(x => x.id == GlobalValues.GameValues.AVGRoleIDWithFileDataArr[AVGRoleIDWithFileI].ID) == null)
            {
                UnityEngine.Debug.LogError("AVGRoleIDWithFileData裡ID[" + GlobalValues.GameValues.AVGRoleIDWithFileDataArr[AVGRoleIDWithFileI].ID + "]不是Dialogue裡Actor的流水號");
            }
            int AVGRoleIDWithFile_FileNameListLength = GlobalValues.GameValues.AVGRoleIDWithFileDataArr[AVGRoleIDWithFileI].FileNameList.Count;
            for (int FileIndex = 0; FileIndex < AVGRoleIDWithFile_FileNameListLength; ++FileIndex)
            {
                // The file names "Robot" and "0" are exempt. Any other name in FileNameList must
                // be a key of AVGRoleResLoadDic.
                if (GlobalValues.GameValues.AVGRoleIDWithFileDataArr[AVGRoleIDWithFileI].FileNameList[FileIndex] != "Robot" && GlobalValues.GameValues.AVGRoleIDWithFileDataArr[AVGRoleIDWithFileI].FileNameList[FileIndex] != "0" && !GlobalValues.GameObjs.AVGRoleResLoadDic.ContainsKey(GlobalValues.GameValues.AVGRoleIDWithFileDataArr[AVGRoleIDWithFileI].FileNameList[FileIndex]))
                {
                    UnityEngine.Debug.LogError("AVGRoleIDWithFileDataa的ID[" + GlobalValues.GameValues.AVGRoleIDWithFileDataArr[AVGRoleIDWithFileI].ID + "]裡欄位FileNameList[" + GlobalValues.GameValues.AVGRoleIDWithFileDataArr[AVGRoleIDWithFileI].FileNameList[FileIndex] + "]的這個角色沒有在addressable的AVG角色管理器,有可能打錯或addreable沒有加入該圖片");
                }
            }
        }
    }

    /// <summary>
    /// Called when the fade tween starts. It holds LoadingPercent at 1 while the panel fades out.
    /// </summary>
    private void LoadingPanelOnStart()
    {
        GlobalValues.GameValues.LoadingPercent = 1;
    }

    /// <summary>
    /// Called when the fade ends. It switches the loading panel off; because the panel is shared
    /// through AllSceneLoadingPanel, Awake reactivates this same panel on the next scene load.
    /// </summary>
    private void LoadingPanelOnComplete()
    {
        GlobalValues.GameValues.LoadingPercent = 1;
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Loading].SetActive(false);
    }
}
