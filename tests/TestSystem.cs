using System.IO;
using System.Linq;
using System.Text.Json;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Steps for the system panels (settings, save, load, albums) as the player clicks them, and what a restarted game
/// would read back from the files the game wrote.
/// </summary>
public static class TestSystem
{
    /// <summary>Opens the system panel with the main settings button and shows the tab of that tab button.</summary>
    public static GameObject OpenSystemTab(GameObjs.SettingPanelObjsDict_ENUM tabButton)
    {
        TestGame.Start();
        Toggle setting = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>();
        setting.isOn = false;
        setting.isOn = true;
        GameObjs.SettingPanelObjsDict[tabButton].GetComponent<Button>().onClick.Invoke();
        TestGame.RunFrames(1);
        return GameObjs.SettingPanelObjsDict[GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting];
    }

    /// <summary>Opens the settings tab of the system panel.</summary>
    public static SettingOtherPanel OpenSettings()
    {
        return OpenSystemTab(GameObjs.SettingPanelObjsDict_ENUM.BtnSetting).GetComponentInChildren<SettingOtherPanel>();
    }

    /// <summary>The settings as a restarted game reads them: the PlayerPrefs file parsed afresh.</summary>
    public static JsonElement SavedSettings()
    {
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(Application.dataPath, "PlayerPrefs.json"))).RootElement;
    }

    /// <summary>A float setting from the PlayerPrefs file.</summary>
    public static float SavedFloat(string key)
    {
        return SavedSettings().GetProperty("floats").GetProperty(key).GetSingle();
    }

    /// <summary>A string setting from the PlayerPrefs file.</summary>
    public static string SavedString(string key)
    {
        return SavedSettings().GetProperty("strings").GetProperty(key).GetString();
    }

    /// <summary>An int setting from the PlayerPrefs file.</summary>
    public static int SavedInt(string key)
    {
        return SavedSettings().GetProperty("ints").GetProperty(key).GetInt32();
    }

    /// <summary>The unit buttons a list panel made, in slot order.</summary>
    public static Button[] Units(CreateListParent list)
    {
        return list.list_group_obj.GetComponentsInChildren<Button>();
    }

    /// <summary>Presses the Yes (0) or No (1) button of a Yes/No box.</summary>
    public static void Answer(GameObject box, int button)
    {
        box.GetComponent<MsgBoxGetButton>().BtnArr[button].onClick.Invoke();
    }

    /// <summary>Opens a list panel (as its tab or menu button does) and lets its units start.</summary>
    public static CreateListParent Open(GameObject panel)
    {
        panel.SetActive(false);
        panel.SetActive(true);
        TestGame.RunFrames(1);
        return panel.GetComponent<CreateListParent>();
    }

    /// <summary>The slot buttons of the save tab, opened as the player opens it.</summary>
    public static Button[] SaveSlots()
    {
        return Units(OpenSystemTab(GameObjs.SettingPanelObjsDict_ENUM.BtnSave).GetComponentInChildren<SavePanel>());
    }

    /// <summary>The slot buttons of the in-game load tab, opened as the player opens it.</summary>
    public static Button[] LoadSlots()
    {
        return Units(OpenSystemTab(GameObjs.SettingPanelObjsDict_ENUM.BtnLoad).GetComponentInChildren<LoadPanel>());
    }

    /// <summary>Clicks the slot in the in-game save tab and answers Yes.</summary>
    public static void SaveToSlot(int slot)
    {
        SaveSlots()[slot].onClick.Invoke();
        Answer(GameObjs.MsgBoxObjsDict[GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo], 0);
    }

    /// <summary>Plays on (as TestStory.Step does) until the conversation with that title shows its first line typed out.</summary>
    public static void PlayUntil(string title)
    {
        Xunit.Assert.True(TestGame.RunUntil(() =>
        {
            if (TestStory.ConversationTitle().EndsWith(title) && LineId() > 0 && !Typewriter().isPlaying)
            {
                return true;
            }
            TestStory.Step();
            return false;
        }), "conversation " + title + " did not play");
    }

    /// <summary>The id of the running conversation's line.</summary>
    public static int LineId()
    {
        return DialogueManager.currentConversationState.subtitle.dialogueEntry.id;
    }

    /// <summary>The story's typewriter.</summary>
    public static TextMeshProTypewriterEffect Typewriter()
    {
        return GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProTypewriterEffect>();
    }

    /// <summary>Fails if an exception was logged after that many log lines (Debug.history.Count taken before the job).</summary>
    public static void NoExceptionSince(int mark)
    {
        Xunit.Assert.DoesNotContain(Debug.history.Skip(mark), line => line.StartsWith("[Exception]"));
    }

    /// <summary>
    /// A new game brought to the last midnight (turn 92, time slot 7) with that assessment; the day loop then checks
    /// the ending stories and plays the one that fits, and the player continues it to its end.
    /// </summary>
    public static void PlayToEnding(int assessment)
    {
        TestStory.NewGame();
        TestStory.ToActionSlot();
        PlayerData player = GameValues.PlayerData;
        player.Turns = GAME_PARAMETER.TURNS_MAX;
        player.Assessment = assessment;
        player.TimeNow = 7;
        GameValues.stateController.TimeStateNow = GameValues.stateController.flowTimeStateArr[6];
        GameValues.stateController.HandleTimeEvent();
        Xunit.Assert.True(TestGame.RunUntil(() =>
        {
            TestStory.Step();
            return TestStory.ConversationTitle().StartsWith("Ending/");
        }), "no ending played");
        Xunit.Assert.True(TestGame.RunUntil(() =>
        {
            TestStory.Step();
            return !DialogueManager.IsConversationActive;
        }), "the ending did not end");
    }

    /// <summary>The ending screen, which the good ending shows.</summary>
    public static GameObject EndingScreen()
    {
        return GameObjs.EnddingObjsDict[GameObjs.EnddingObjsDict_ENUM.EnddingObj];
    }

    /// <summary>Waits until the good ending's screen waits for its result button, clicks it and waits for the result screen.</summary>
    public static void ClickEndingResult()
    {
        Xunit.Assert.True(TestGame.RunUntil(() => GameValues.IsGoodEndAnimeEnd), "the ending screen did not wait for its result button");
        EndingScreen().GetComponentInChildren<BtnEnddingReault>().GetComponent<Button>().onClick.Invoke();
        Xunit.Assert.True(TestGame.RunUntil(() => !GameValues.IsGoodEndAnimeEnd), "no result screen");
    }

    /// <summary>Waits until the result screen returns to the start menu.</summary>
    public static void ReturnFromEnding()
    {
        Xunit.Assert.True(TestGame.RunUntil(() => !EndingScreen().activeSelf), "the ending did not return to the start menu");
        TestGame.RunFrames(30);
    }

    /// <summary>The developer's system message log.</summary>
    public static string SystemLog()
    {
        return GameObjs.SystemMsgScrollViewObj.GetComponent<ScrollRect>().content.GetComponent<Text>().text;
    }

    /// <summary>After the good ending's story: its result button, the result screen, then the return to the start menu.</summary>
    public static void FinishGoodEnding()
    {
        ClickEndingResult();
        ReturnFromEnding();
    }

    /// <summary>Presses a button the start menu holds, by its object's name.</summary>
    public static void PressStartMenu(string button)
    {
        GameObjs.StartMenuObj.GetComponentsInChildren<Button>(true).First(b => b.name == button).onClick.Invoke();
    }

    /// <summary>Opens the developer's parameter panel and returns its row (unit) for that member, or null if it has none.</summary>
    public static BtnSetParameter ParameterRow(string member)
    {
        GameObject panel = GameObjs.GodModeObj.transform.Find("SetParameterPanel").gameObject;
        Open(panel);
        return panel.GetComponentsInChildren<BtnSetParameter>().FirstOrDefault(row => row.parameterNameText.GetComponent<Text>().text == member);
    }
}
