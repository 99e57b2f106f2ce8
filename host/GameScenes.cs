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
    /// The panels that the scene holds hidden until the player opens them.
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
