using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays the Unity player's part. It loads the "Logo" scene, runs frames until the
/// start menu is ready, prints what the start menu shows, then plays the player's typed lines (Player).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        bool earlierRun = System.IO.File.Exists(System.IO.Path.Combine(Application.dataPath, "PlayerPrefs.json"));
        Console.WriteLine("Data folder: " + Application.dataPath + (earlierRun ? " (settings and saves from an earlier run)" : " (first run)"));
        GameScenes.Register();
        SceneManager.LoadScene("Logo");
        int frames = 0;
        while (!GlobalValues.GameValues.IsInitFinish && frames < 3600)
        {
            PlayerLoop.RunFrame();
            frames++;
        }
        // A few more frames let the loading panel's fade finish.
        for (int i = 0; i < 120; i++)
        {
            PlayerLoop.RunFrame();
        }
        if (!GlobalValues.GameValues.IsInitFinish)
        {
            Console.WriteLine("The start menu did not get ready in " + frames + " frames.");
            return 1;
        }
        Console.WriteLine("Start menu ready after " + frames + " frames; loading reached "
            + GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponent<LoadingPercent>().NumberObj.GetComponent<TMPro.TextMeshProUGUI>().text);
        Console.WriteLine("Language: " + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
        foreach (KeyValuePair<GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM, GameObject> kvp in GlobalValues.GameObjs.StartMenuUITextObjsDict)
        {
            Console.WriteLine("  " + kvp.Key + ": " + kvp.Value.GetComponent<TMPro.TextMeshProUGUI>().text);
        }
        Console.WriteLine("Load log:");
        Console.WriteLine(GlobalValues.GameObjs.SystemMsgScrollViewObj.GetComponent<UnityEngine.UI.ScrollRect>().content.GetComponent<UnityEngine.UI.Text>().text);
        Player.Play(Console.In);
        return 0;
    }
}
