using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What the missing scene assets held: the root objects of the "Logo" and "InGame" scenes and the
/// project settings they carried. The host and the tests register the scenes through this class.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Registers both scenes with the engine stand-in.
    /// </summary>
    public static void Register()
    {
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
        dialogueSystem.AddComponent<MyDialogueEvent>();
        var gameInit = GameObject.CreatePlaceholder("GameInit").AddComponent<GameInit>();
        gameInit.DialogueSystemObj = dialogueSystem;
        gameInit.dataManager = gameInit.gameObject.AddComponent<DataManager>();
        var startMenuInit = GameObject.CreatePlaceholder("StartMenuInit").AddComponent<StartMenuInit>();
        startMenuInit.UITextTextTable = LoadTextTable("UIText");
        startMenuInit.AllSceneLoadingPanel = GlobalValues.GameObjs.AllSceneLoadingPanel;
        GameObject.CreatePlaceholder("FontDictInit").AddComponent<FontDictInit>();
        GameObject.CreatePlaceholder("MyLuaFunctions").AddComponent<MyLuaFunctions>();
        GameObject.CreatePlaceholder("StartMenuUpdateManager").AddComponent<StartMenuUpdateManager>();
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
