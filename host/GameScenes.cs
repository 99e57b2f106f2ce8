using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What the missing scene assets held: the root objects of the "Logo" and "InGame" scenes and the
/// project settings they carried. The host and the tests register the scenes through this class.
/// </summary>
public static partial class GameScenes
{
    /// <summary>
    /// Registers both scenes with the engine stand-in.
    /// </summary>
    public static void Register()
    {
        // The game's data folder, as the installed player has it: the save slots and the logs.
        Directory.CreateDirectory(GlobalValues.SYSTEM_PARAMETER.FILE_PATH + "SaveFile");
        Directory.CreateDirectory(GlobalValues.SYSTEM_PARAMETER.FILE_PATH + "Logs");
        // The Soundy database asset: the sounds the code and the dialogue play, by kind.
        AddSounds("BGM", GlobalValues.GAME_PARAMETER.BGM_START_MENU, GlobalValues.GameValues.NowBGMName);
        AddSounds("Sound", "Sound_Normal", "Sound_Success", "Sound_Fail");
        SceneManager.RegisterScene("Logo", BuildLogo);
        SceneManager.RegisterScene("InGame", BuildInGame);
    }

    /// <summary>
    /// The first scene (build index 0): the loading panel, the Steam check and the logo loader.
    /// </summary>
    static void BuildLogo()
    {
        var loadingPanel = GameObject.CreatePlaceholder("AllSceneLoadingPanel");
        loadingPanel.AddComponent<LoadingPercent>();
        loadingPanel.AddComponent<AlwaysInTheScene>();
        GameObject.CreatePlaceholder("CheckSteam").AddComponent<CheckSteam>();
        var logoInit = GameObject.CreatePlaceholder("LogoInit").AddComponent<LogoInit>();
        logoInit.AllSceneLoadingPanel = loadingPanel;
    }

    /// <summary>
    /// The start menu and game scene, with its managers in the order their Awake runs.
    /// </summary>
    static void BuildInGame()
    {
        GameObject.CreatePlaceholder("AwakeActiveSetting").AddComponent<AwakeActiveSetting>();
        var dialogueSystem = GameObject.CreatePlaceholder("DialogueManager");
        var gameInit = GameObject.CreatePlaceholder("GameInit").AddComponent<GameInit>();
        gameInit.DialogueSystemObj = dialogueSystem;
        gameInit.dataManager = gameInit.gameObject.AddComponent<DataManager>();
        var startMenuInit = GameObject.CreatePlaceholder("StartMenuInit").AddComponent<StartMenuInit>();
        startMenuInit.UITextTextTable = LoadTextTable("UIText");
        startMenuInit.AllSceneLoadingPanel = GlobalValues.GameObjs.AllSceneLoadingPanel;
        NestPanels(gameInit);
        HidePanels(gameInit);
        ShowNumbers(gameInit);
        SetUpStory(gameInit);
        SetUpActions(gameInit);
        SetUpSystem(gameInit);
        GameObject.CreatePlaceholder("FontDictInit").AddComponent<FontDictInit>();
        GameObject.CreatePlaceholder("MyLuaFunctions").AddComponent<MyLuaFunctions>();
        GameObject.CreatePlaceholder("StartMenuUpdateManager").AddComponent<StartMenuUpdateManager>();
    }

    /// <summary>
    /// What the scene held for the story scenes and the day loop (GameScenes.Story.cs).
    /// </summary>
    static partial void SetUpStory(GameInit gameInit);

    /// <summary>
    /// What the scene held for the action panels: jobs, equipment, inventions, shop, adventures... (GameScenes.Actions.cs).
    /// </summary>
    static partial void SetUpActions(GameInit gameInit);

    /// <summary>
    /// What the scene held for saves, settings, albums, endings and the tools (GameScenes.System.cs).
    /// </summary>
    static partial void SetUpSystem(GameInit gameInit);

    /// <summary>
    /// Adds a Soundy sound database of that kind with those sound names.
    /// </summary>
    static void AddSounds(string kind, params string[] names)
    {
        var database = new Doozy.Engine.Soundy.SoundDatabase { name = "SoundDatabase_" + kind };
        database.SoundNames.AddRange(names);
        Doozy.Engine.Soundy.SoundySettings.Database.SoundDatabases.Add(database);
    }

    /// <summary>
    /// The scene's nesting that the screen shows: each panel's objects lie inside it, so they show and hide with it.
    /// </summary>
    static void NestPanels(GameInit gameInit)
    {
        Nest(gameInit.JobPanelObjsDict, GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel, GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtn, GlobalValues.GameObjs.JobPanelObjsDict_ENUM.MenuBtnHoloday);
        Nest(gameInit.EquipmentPanelObjsDict, GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel, GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.MenuBtn);
        Nest(gameInit.InventionPanelObjsDict, GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel, GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.MenuBtn);
        Nest(gameInit.AdventurePanelObjsDict, GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel, GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtn, GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip);
        Nest(gameInit.ShopPanelObjsDict, GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopPanel, GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.MenuBtn);
        Nest(gameInit.BackpackPanelObjsDict, GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackPanel, GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.MenuBtn);
        Nest(gameInit.QuestPanelObjsDict, GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.QuestPanel);
        Nest(gameInit.EnddingObjsDict, GlobalValues.GameObjs.EnddingObjsDict_ENUM.EnddingObj);
        Nest(gameInit.EnddingObjsDict, GlobalValues.GameObjs.EnddingObjsDict_ENUM.Group_Result);
        Nest(gameInit.SavePanelObjsDict, GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel);
        Nest(gameInit.LoadPanelObjsDict, GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel, GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadAnimation);
        Nest(gameInit.SettingPanelObjsDict, GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting);
        Nest(gameInit.TutorialObjsDict, GlobalValues.GameObjs.TutorialObjsDict_ENUM.Panel_Tutorial);
        Nest(gameInit.AnimePanelObjsDict, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel);
        Nest(gameInit.AnimePanelObjsDict, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel);
        Nest(gameInit.AVGPanelObjsDict, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene);
        // The story's dialogue panel holds the frame, the name and the line; the menu beside it holds the story's buttons;
        // the name entry shows while the opening asks for it.
        var avg = gameInit.AVGPanelObjsDict;
        foreach (GlobalValues.GameObjs.AVGPanelObjsDict_ENUM key in new[] { GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Talk_Frame, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Name, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Text_Talk })
        {
            avg[key].transform.SetParent(avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Dialogue].transform, false);
        }
        foreach (GlobalValues.GameObjs.AVGPanelObjsDict_ENUM key in new[] { GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnClose, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnLog, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto, GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.BtnContinue })
        {
            avg[key].transform.SetParent(avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame].transform, false);
        }
        GameObject nameInput = Child(avg[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.ActScene], "NameInput");
        foreach (GlobalValues.GameObjs.UITextObjsDict_ENUM key in new[] { GlobalValues.GameObjs.UITextObjsDict_ENUM.Text_InputTitle, GlobalValues.GameObjs.UITextObjsDict_ENUM.Placeholder_InputLimit, GlobalValues.GameObjs.UITextObjsDict_ENUM.AVG_Btn_OK_In_TextInput })
        {
            Under(nameInput, gameInit.UITextObjsDict[key]);
        }
        nameInput.SetActive(false);

        // The labels (UIText) lie in the panels and on the buttons they name; one settings panel serves the title and
        // the game, so the title's dictionary names the same setting labels.
        var main = gameInit.MainPanelObjsDict;
        var labels = gameInit.UITextObjsDict;
        var startMenu = GameObject.Find("StartMenuInit").GetComponent<StartMenuInit>();
        var titleLabels = startMenu.StartMenuUITextObjsDict;
        Route(labels, gameInit.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel], "Job_");
        Route(labels, gameInit.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel], "Equipment_");
        Route(labels, gameInit.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel], "Invent", "Text_InventionPanel");
        Route(labels, gameInit.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopPanel], "Shop");
        Route(labels, gameInit.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackPanel], "BackpackItem", "Basckpack");
        Route(labels, gameInit.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.QuestPanel], "Quest", "Panel_Schedule");
        Route(labels, gameInit.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum], "Album", "Text_Album");
        Route(labels, gameInit.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Group_Result], "Text_Assessment_", "Text_Turn_", "Text_Branch_", "Text_Attr_", "Text_Result");
        Route(labels, gameInit.MsgBoxObjsDict[GlobalValues.GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo], "Textmesh_Load_");
        Route(labels, main[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Ending_Game], "Textmesh_confirm_ending", "Textmesh_EndGame_", "ReturnStartMenu", "Textmesh_ReturnStartMenu_");
        Route(labels, main[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2].transform.GetChild(0).gameObject, "Textmesh_PassOnceStartMenuMessage_Yes");
        Route(labels, main[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2].transform.GetChild(1).gameObject, "Textmesh_PassOnceStartMenuMessage_No");
        Route(labels, gameInit.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.SettingPanel], "Setting_", "Text_Btn_Reset", "Textmesh_");
        Route(labels, main[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_AssessmentDay], "AssessmentDay");
        Route(labels, main[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_EndDay], "EndDay");
        foreach (GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM key in Enum.GetValues<GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM>())
        {
            if (Enum.TryParse(key.ToString(), out GlobalValues.GameObjs.UITextObjsDict_ENUM same) && labels[same].transform.parent == gameInit.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.SettingPanel].transform)
            {
                UnityEngine.Object.DestroyImmediate(titleLabels[key]);
                titleLabels[key] = labels[same];
            }
        }
        Route(titleLabels, main[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2], "Text_Btn_GameStart2", "PassOnceStartMenuMessage");
        Under(main[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1], titleLabels[GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM.Text_Btn_GameStart]);
        Route(titleLabels, startMenu.LoadPanelObj, "StartMenu_Load_");
        Route(titleLabels, startMenu.LoadConfirmPanelObj, "Textmesh_Load_");
        Route(titleLabels, startMenu.ThisEndConfirmPanel, "Textmesh_confirm_ending", "Textmesh_ReturnStartMenu_");
        Route(titleLabels, startMenu.StartMenuObj, "Text_Btn_");
        foreach (GlobalValues.GameObjs.MainPanelObjsDict_ENUM key in new[] { GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1, GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2, GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartAnimeObj })
        {
            main[key].transform.SetParent(startMenu.StartMenuObj.transform, false);
        }
    }

    /// <summary>Puts the labels whose keys start so (and that lie nowhere yet) inside the object.</summary>
    static void Route<TEnum>(IDictionary<TEnum, GameObject> labels, GameObject inside, params string[] prefixes)
    {
        foreach (KeyValuePair<TEnum, GameObject> kvp in labels)
        {
            if (kvp.Value.transform.parent != inside.transform && kvp.Value.transform.parent.parent == null && Array.Exists(prefixes, prefix => kvp.Key.ToString().StartsWith(prefix)))
            {
                kvp.Value.transform.SetParent(inside.transform, false);
            }
        }
    }

    /// <summary>Puts the dictionary's objects (but those the scene held elsewhere) inside its panel object.</summary>
    static void Nest<TEnum>(IDictionary<TEnum, GameObject> objects, TEnum panel, params TEnum[] elsewhere)
    {
        Transform inside = objects[panel].transform;
        foreach (KeyValuePair<TEnum, GameObject> kvp in objects)
        {
            if (kvp.Value.transform.parent == inside.parent && !kvp.Key.Equals(panel) && Array.IndexOf(elsewhere, kvp.Key) < 0)
            {
                kvp.Value.transform.SetParent(inside, false);
            }
        }
    }

    /// <summary>
    /// The panels, tabs and groups that the scene holds hidden until the player opens them or the code shows them.
    /// </summary>
    static void HidePanels(GameInit gameInit)
    {
        GameObject[] hidden =
        {
            gameInit.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel],
            gameInit.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel],
            gameInit.InventionPanelObjsDict[GlobalValues.GameObjs.InventionPanelObjsDict_ENUM.InventionPanel],
            gameInit.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel],
            gameInit.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopPanel],
            gameInit.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBuyListPanel],
            gameInit.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackPanel],
            gameInit.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel],
            gameInit.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.QuestPanel],
            gameInit.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel],
            gameInit.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel],
            gameInit.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.SettingPanel],
            gameInit.AlbumObjsDict[GlobalValues.GameObjs.AlbumObjsDict_ENUM.PanelAlbum],
            gameInit.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Log],
            gameInit.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.EnddingObj],
            gameInit.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Group_Result],
            gameInit.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSave],
            gameInit.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnLoad],
            gameInit.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Panel_Confirm_Ending_Game],
            gameInit.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Group_Btns_MembersLink],
            gameInit.TutorialObjsDict[GlobalValues.GameObjs.TutorialObjsDict_ENUM.Panel_Tutorial],
            gameInit.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2],
            gameInit.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage],
        };
        foreach (GameObject panel in hidden)
        {
            panel.SetActive(false);
        }
    }

    /// <summary>
    /// The number texts that count up to a new value (UITextMeshProNumberChange) start at "0".
    /// </summary>
    static void ShowNumbers(GameInit gameInit)
    {
        var numbers = new List<GameObject>();
        foreach (var kvp in gameInit.MainPanelObjsDict)
        {
            if (kvp.Key.ToString().StartsWith("Text_Player_") || kvp.Key == GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Bugs)
            {
                numbers.Add(kvp.Value);
            }
        }
        foreach (var kvp in gameInit.EquipmentPanelObjsDict)
        {
            if (kvp.Key.ToString().StartsWith("Text_Player_"))
            {
                numbers.Add(kvp.Value);
            }
        }
        foreach (var kvp in gameInit.EnddingObjsDict)
        {
            if (kvp.Key.ToString().StartsWith("Text_"))
            {
                numbers.Add(kvp.Value);
            }
        }
        foreach (GlobalValues.GameObjs.AnimePanelObjsDict_ENUM date in new[] { GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth, GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay })
        {
            numbers.Add(gameInit.AnimePanelObjsDict[date].transform.GetChild(0).gameObject);
            numbers.Add(gameInit.AnimePanelObjsDict[date].transform.GetChild(1).gameObject);
        }
        foreach (GameObject number in numbers)
        {
            number.AddComponent<TMPro.TextMeshProUGUI>().text = "0";
            number.AddComponent<UITextMeshProNumberChange>();
        }
    }

    /// <summary>
    /// The UIText table that the start menu's Inspector held, read from the shipped text tables.
    /// </summary>
    static PixelCrushers.TextTable LoadTextTable(string name)
    {
        string path = Path.Combine(AppContext.BaseDirectory, "Assets", "TextTable", name + ".json");
        return PixelCrushers.TextTable.FromJson(name, File.ReadAllText(path));
    }
}
