/*
 * Drives the game's system features through their real UI objects and checks the outcomes against
 * saved settings, save files, achievement records, player data and the system log. Each test sets
 * up state through the TestGame, TestStory and TestSystem helpers, fires button clicks, toggles or
 * simulated input, runs frames so the game can react, and then asserts. Many tests store the
 * Debug.history count before acting and pass it to NoExceptionSince, so only entries logged after
 * that point are considered. The tests share the game's static state, so Dispose closes the panels
 * a test leaves open before the next test runs.
 */
using System.Linq;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Saves and loads, settings, albums, achievements, endings, story controls, quitting and the developer tools.
/// </summary>
public class SystemTests : System.IDisposable
{
    /// <summary>After each test the player closes the system panel, the album and the exit question, so the next test finds the game without them.</summary>
    public void Dispose()
    {
        // Both setting toggles, the main one and the story-screen one, are switched off because
        // either could have been opened.
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<Toggle>().isOn = false;
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].GetComponentInChildren<Toggle>().isOn = false;
        GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.PanelAlbum].SetActive(false);
        StartMenuInit.EndConfirmPanel.SetActive(false);
    }

    // Settings

    [Fact]
    public void SettingsChangedOnThePanelAreWrittenForTheNextStart()
    {
        SettingOtherPanel panel = TestSystem.OpenSettings();
        // The count is taken after the panel opens, so entries logged while opening it are not
        // checked.
        int mark = Debug.history.Count;
        panel.SliderVolume.value = 0.3f;
        panel.SliderBGM.value = 0.6f;
        panel.SliderSound.value = 0.8f;
        panel.SliderSpeed.value = 0.25f;
        panel.SliderDialogue.value = 0.7f;
        panel.SliderAutoWait.value = 0.9f;
        panel.BtnResolutionRight.onClick.Invoke();
        panel.BtnLanguageLeft.onClick.Invoke();
        // The mute flag is read before the click, so the expected value is its opposite and the
        // test passes from either starting state.
        bool muted = TestSystem.SavedString("IsAudioMute") == "1";
        GameObject.Find("BtnMute").GetComponent<Button>().onClick.Invoke();

        Assert.Equal(0.3f, TestSystem.SavedFloat("VOLUME_ALL"));
        Assert.Equal(0.6f, TestSystem.SavedFloat("VOLUME_BGM"));
        Assert.Equal(0.8f, TestSystem.SavedFloat("VOLUME_SOUND"));
        Assert.Equal(0.25f, TestSystem.SavedFloat("TALK_SPEED"));
        // The test expects 16 for the stored character rate once the talk speed slider is set to
        // 0.25; the reset test expects 30 at 0.5.
        Assert.Equal(16f, TestSystem.SavedFloat("TALK_CPS"));
        Assert.Equal(0.7f, TestSystem.SavedFloat("TALK_FRAME_ALPHA"));
        Assert.Equal(0.9f, TestSystem.SavedFloat("AUTO_WAIT_SPEED"));
        Assert.Equal(1, TestSystem.SavedInt("RESOLUTION_INDEX"));
        // One press of the left language arrow is expected to store zh-CN; the reset test expects
        // en as the default.
        Assert.Equal("zh-CN", TestSystem.SavedString("LANGUAGE"));
        Assert.Equal(muted ? "0" : "1", TestSystem.SavedString("IsAudioMute"));
        // The first audio controller's mute must match the saved flag, so the button changes
        // playback as well as storage.
        Assert.Equal(!muted, AudioValues.AudioPlayerObj.GetComponent<AudioPlayer>().audioCtrl[0].mute);
        Assert.Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
        TestSystem.NoExceptionSince(mark);
        // Resetting and pressing mute again put the settings and the mute state back for the tests
        // that follow.
        panel.transform.parent.GetComponentInChildren<BtnSettingReset>().GetComponent<Button>().onClick.Invoke();
        GameObject.Find("BtnMute").GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void ResetPutsTheSettingsBackToTheirDefaults()
    {
        SettingOtherPanel panel = TestSystem.OpenSettings();
        panel.SliderVolume.value = 0.2f;
        panel.SliderSpeed.value = 1f;
        panel.BtnResolutionRight.onClick.Invoke();

        panel.transform.parent.GetComponentInChildren<BtnSettingReset>().GetComponent<Button>().onClick.Invoke();
        // Frames run after the reset so the screen mode and the slider values can settle before
        // they are read.
        TestGame.RunFrames(10);

        Assert.Equal((1f, 0.5f, 30f), (TestSystem.SavedFloat("VOLUME_ALL"), TestSystem.SavedFloat("TALK_SPEED"), TestSystem.SavedFloat("TALK_CPS")));
        Assert.Equal((0, "en"), (TestSystem.SavedInt("RESOLUTION_INDEX"), TestSystem.SavedString("LANGUAGE")));
        // The sliders must show the defaults as well, not only the stored values.
        Assert.Equal((1f, 0.5f), (panel.SliderVolume.value, panel.SliderSpeed.value));
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
    }

    // Saving and loading

    [Fact]
    public void SavingToASlotWritesTheSlotFileAfterTheYesBox()
    {
        TestStory.NewGame();
        TestStory.ToActionSlot();
        int mark = Debug.history.Count;
        // The note is typed before the save, so it is expected to be written into the slot under
        // Note.
        GameObjs.SavePanelObjsDict[GameObjs.SavePanelObjsDict_ENUM.SaveInfo].GetComponent<InputField>().text = "day one";
        TestSystem.SaveToSlot(3);

        string saved = DataManager.MyLoadFile("SaveFile/Save_3");
        // The save file holds a JSON array whose first element is the slot record.
        SimpleJSON.JSONNode slot = SimpleJSON.JSON.Parse(saved)[0];
        Assert.Equal(GameValues.PlayerData.Money.ToString(), (string)slot["Money"]);
        Assert.Equal(TestStory.PlayerName, (string)slot["DialogueVarDict"]["PlayerName"]);
        Assert.Equal("day one", (string)slot["Note"]);
        // The saved date must match one of the texts on the save panel, so the slot's label is
        // refreshed after writing.
        Assert.Contains((string)slot["Date"], GameObjs.SavePanelObjsDict[GameObjs.SavePanelObjsDict_ENUM.SavePanel].GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text));
        TestSystem.NoExceptionSince(mark);
    }

    [Fact]
    public void LoadingASlotInGameBringsTheSavedRunBack()
    {
        TestStory.NewGame();
        TestStory.ToActionSlot();
        int mark = Debug.history.Count;
        TestSystem.SaveToSlot(4);
        int money = GameValues.PlayerData.Money;
        // Money is changed after saving, so the later check can only pass if loading brings back
        // the saved value.
        GameValues.PlayerData.Money = money + 500;

        TestSystem.LoadSlots()[4].onClick.Invoke();
        // Choice 0 on the yes/no box confirms the load.
        TestSystem.Answer(GameObjs.MsgBoxObjsDict[GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo], 0);

        Assert.Equal(money, GameValues.PlayerData.Money);
        Assert.Equal(TestStory.PlayerName, GameValues.PlayerData.DialogueVarDict["PlayerName"]);
        TestSystem.NoExceptionSince(mark);
    }

    [Fact]
    public void LoadingFromTheStartMenuAfterARestartEntersTheSavedRun()
    {
        TestStory.NewGame();
        TestStory.ToActionSlot();
        int mark = Debug.history.Count;
        TestSystem.SaveToSlot(5);
        int turns = GameValues.PlayerData.Turns;
        // After a restart, the cached copy of slot 5 is dropped and CheckSaveFile is run again, so
        // the slot is rebuilt from the file on disk.
        GlobalFuncs.ReStart();
        GameValues.SaveFileJSONNodeArr[5] = null;
        DataManager.CheckSaveFile();
        // A fresh PlayerData means the name and turn count asserted below can only come from the
        // save file.
        GameValues.PlayerData = new PlayerData();

        TestSystem.Units(TestSystem.Open(GameObjs.StartMenuLoadPanelObj))[5].onClick.Invoke();
        TestSystem.Answer(GameObjs.StartMenuLoadConfirmPanelObj, 0);
        // Sixty frames give the start menu time to close and the story scene time to come up
        // before the checks.
        TestGame.RunFrames(60);

        Assert.Equal(TestStory.PlayerName, GameValues.PlayerData.DialogueVarDict["PlayerName"]);
        Assert.Equal(turns, GameValues.PlayerData.Turns);
        Assert.False(GameObjs.StartMenuObj.activeSelf);
        // The opening block must stay inactive, so a loaded run skips the opening.
        Assert.False(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.OPBlock].activeSelf);
        TestSystem.NoExceptionSince(mark);
    }

    [Fact]
    public void TheExecuteButtonsSaveAndLoadTheChosenSlot()
    {
        TestStory.NewGame();
        TestStory.ToActionSlot();
        int mark = Debug.history.Count;
        GameObject box = GameObjs.MsgBoxObjsDict[GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo];
        TestSystem.SaveSlots()[6].onClick.Invoke();
        // Choice 1 closes the box without writing; the missing file checked below shows that
        // nothing was saved yet.
        TestSystem.Answer(box, 1);
        TestGame.RunFrames(60);
        Assert.False(box.activeSelf);
        Assert.False(System.IO.File.Exists(SYSTEM_PARAMETER.FILE_PATH + "SaveFile/Save_6.file"));
        // The execute button then writes the slot that was selected with the earlier click.
        GameObjs.SavePanelObjsDict[GameObjs.SavePanelObjsDict_ENUM.SaveBtnExecute].GetComponent<Button>().onClick.Invoke();
        int money = GameValues.PlayerData.Money;
        GameValues.PlayerData.Money = money + 500;

        GameObject loadPanel = GameObjs.LoadPanelObjsDict[GameObjs.LoadPanelObjsDict_ENUM.LoadPanel];
        TestSystem.LoadSlots()[6].onClick.Invoke();
        // Choice 1 again declines the immediate load, so the load comes from the execute button on
        // the next line.
        TestSystem.Answer(box, 1);
        GameObjs.LoadPanelObjsDict[GameObjs.LoadPanelObjsDict_ENUM.LoadBtnExecute].GetComponent<Button>().onClick.Invoke();

        Assert.Equal(money, GameValues.PlayerData.Money);
        Assert.False(loadPanel.activeSelf);
        TestSystem.NoExceptionSince(mark);
    }

    [Fact]
    public void AnEmptySlotCanBeSavedToButNotLoaded()
    {
        TestGame.Start();
        // IndexOf gives the first slot whose cached save is null, which is taken as an empty slot.
        int empty = System.Array.IndexOf(GameValues.SaveFileJSONNodeArr, null);

        Button[] load = TestSystem.Units(TestSystem.Open(GameObjs.StartMenuLoadPanelObj));
        Button[] save = TestSystem.SaveSlots();

        // The start-menu load panel is expected to list 100 slots.
        Assert.Equal(100, load.Length);
        Assert.False(load[empty].interactable);
        // An empty slot can still be chosen for saving, while its load button stays disabled.
        Assert.True(save[empty].interactable);
    }

    // Story controls

    [Fact]
    public void AutoPlayContinuesTheStoryWithoutAClick()
    {
        TestStory.PressNewGame();
        TestSystem.PlayUntil("Story/10101");
        int mark = Debug.history.Count;
        Toggle auto = GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponent<Toggle>();

        auto.isOn = true;
        // RunUntil returns whether the condition held within the frame limit, here 600 frames, so
        // a stalled auto-play fails the assert.
        bool toLastLine = TestGame.RunUntil(() => TestSystem.LineId() == 3, 600);
        // Auto-play is switched off before the asserts so it does not keep running into later
        // tests.
        auto.isOn = false;

        Assert.True(toLastLine);
        TestSystem.NoExceptionSince(mark);
    }

    [Fact]
    public void FastForwardIsSwitchedOnByItsToggleAndOffByTheBacklog()
    {
        TestStory.PressNewGame();
        TestSystem.PlayUntil("Opening/10004");
        Toggle fastForward = GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponent<Toggle>();
        int line = TestSystem.LineId();
        fastForward.isOn = true;
        // Turning the toggle on sets the global fast-forward flag straight away, without waiting a
        // frame.
        Assert.True(GameValues.KeyCtrlFastForwardOn);
        Assert.True(TestGame.RunUntil(() => TestSystem.LineId() != line, 600));

        GameObject log = GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Panel_Log];
        // Opening the backlog is expected to switch fast-forward off, both the flag and the
        // toggle.
        log.SetActive(true);
        TestGame.RunFrames(1);

        Assert.False(GameValues.KeyCtrlFastForwardOn);
        Assert.False(fastForward.isOn);
        string[] shown = log.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text).ToArray();
        // The backlog must show the newest logged line and have one child per entry in AVGLogList.
        Assert.Contains(GameValues.AVGLogList.Last().Item2, shown);
        Assert.Equal(GameValues.AVGLogList.Count, log.GetComponent<LogPanel>().list_group_obj.transform.childCount);
        log.SetActive(false);
    }

    [Fact]
    public void ClickingTheStoryScreenContinuesTheStory()
    {
        TestStory.PressNewGame();
        TestSystem.PlayUntil("Story/10101");
        int line = TestSystem.LineId();

        // A left-click event is passed straight to the talk frame's click handler, without going
        // through the event system.
        GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Talk_Frame].GetComponent<MouseClickEventVision>().OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left });

        Assert.NotEqual(line, TestSystem.LineId());
    }

    [Fact]
    public void TheTextBoxHidesAndShowsWithItsButtons()
    {
        TestStory.PressNewGame();
        TestSystem.PlayUntil("Story/10101");
        GameObject avgSetting = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG];
        // Auto-play is turned on first so the test can check that closing the text box turns it
        // off.
        GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.ToggleAuto].GetComponent<Toggle>().isOn = true;

        GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.BtnClose].GetComponent<Button>().onClick.Invoke();
        Assert.True(GameValues.IsAVGScreenClose);
        Assert.False(GameValues.IsAutoPlay);
        Assert.False(avgSetting.activeSelf);

        // The button in the action scene brings the text box back and shows the story-screen
        // setting button again.
        GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.ActScene].GetComponentInChildren<BtnScreenToShowAVGTalk>().GetComponent<Button>().onClick.Invoke();
        Assert.False(GameValues.IsAVGScreenClose);
        Assert.True(avgSetting.activeSelf);
    }

    [Fact]
    public void TheSettingsInAStoryOpenWithTheirButtonAndCloseWithARightClick()
    {
        TestStory.PressNewGame();
        TestSystem.PlayUntil("Story/10101");
        GameObject panel = GameObjs.SettingPanelObjsDict[GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting];
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.BtnSettingAVG].GetComponentInChildren<Toggle>().isOn = true;
        Assert.True(GameValues.IsAVGSetting);
        Assert.True(panel.activeSelf);
        // The right-click handler component on the setting group must be enabled while the
        // settings are open.
        Assert.True(GameObjs.SettingPanelObjsDict[GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].GetComponent<AVGSettingMouseClickEventUpdate>().enabled);

        // The right mouse button is held for one frame, and three frames then give the handler
        // time to close the panel.
        Input.PressKeyForOneFrame(KeyCode.Mouse1);
        TestGame.RunFrames(3);

        Assert.False(GameValues.IsAVGSetting);
        Assert.False(panel.activeSelf);
    }

    // Endings

    [Fact]
    public void TheGoodEndingScoresTheRunAndReturnsToTheStartMenu()
    {
        TestSystem.PlayToEnding(50);
        int mark = Debug.history.Count;
        // PASS_TIME is read before the result is scored, so the expected value is one more than
        // this.
        int passTime = GlobalFuncs.GetSettingValue<int>(SETTING_PARAMETER.GET_VALUE_ENUM.PASS_TIME);
        GameObject ending = TestSystem.EndingScreen();
        Assert.True(ending.activeSelf);
        // One frame lets the good-ending animation start before its flag is checked.
        TestGame.RunFrames(1);
        Assert.True(GameValues.IsGoodEndAnimating);
        TestSystem.ClickEndingResult();

        TestGame.RunFrames(60);
        // The test expects the result screen to show 92 turns for this scripted run and the log to
        // report a total of 3250.
        Assert.Equal("92", GameObjs.EnddingObjsDict[GameObjs.EnddingObjsDict_ENUM.Text_Turns].GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.False(GameValues.IsInAinoTalk);
        Assert.Contains("是:3250", TestSystem.SystemLog());
        Assert.Equal(passTime + 1, TestSystem.SavedInt("PASS_TIME"));
        // PASS_MONEY must equal the money the run ended with, which the second-run test inherits.
        Assert.Equal(GameValues.PlayerData.Money, TestSystem.SavedInt("PASS_MONEY"));
        Assert.True(GameObjs.AchievementSetActivePanelObjsDict[GameObjs.AchievementSetActivePanelObjsDict_ENUM.Active_Btn_Members].activeSelf);
        // The unlocked members button is stored in the achievement file as the string True.
        Assert.Equal("True", (string)SimpleJSON.JSON.Parse(DataManager.MyLoadFile("AchievementData"))[0]["SetActiveDict"]["Active_Btn_Members"]);
        Assert.Contains("ACH_SCORE_1000", Steamworks.SteamUserStats.Achievements);

        TestSystem.ReturnFromEnding();
        Assert.True(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2].activeSelf);
        // After returning, the start animation is expected to be in the AinoFloat_2 state, along
        // with the second start button.
        Assert.True(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartAnimeObj].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("AinoFloat_2"));
        TestSystem.NoExceptionSince(mark);
    }

    [Fact]
    public void TheBadEndingReturnsToTheStartMenu()
    {
        TestSystem.PlayToEnding(0);
        TestGame.RunFrames(60);

        // The bad ending is expected to record story 20413 as seen and mark the game as over.
        Assert.Contains(20413, GameValues.PlayerData.HasAVGList);
        Assert.True(GameValues.isGameOver);
        // The opening block is shown and the ending screen stays hidden, so no result screen
        // follows this ending.
        Assert.True(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.OPBlock].activeSelf);
        Assert.False(GameObjs.EnddingObjsDict[GameObjs.EnddingObjsDict_ENUM.EnddingObj].activeSelf);
    }

    [Fact]
    public void ASecondRunAfterTheGoodEndingInheritsAFifthOfTheMoney()
    {
        TestSystem.PlayToEnding(50);
        TestSystem.FinishGoodEnding();
        int passMoney = TestSystem.SavedInt("PASS_MONEY");

        GameObject start2 = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2];
        start2.GetComponent<Button>().onClick.Invoke();
        // The second-run button opens a child button, and that child is what starts the new run.
        start2.transform.GetChild(0).GetComponent<Button>().onClick.Invoke();

        // Starting money is 1000 plus a fifth of PASS_MONEY, rounded; with a PASS_MONEY of 3000
        // that is 1000 + 600 = 1600.
        Assert.Equal(1000 + (int)System.Math.Round(passMoney * 0.2f), GameValues.PlayerData.Money);
        Assert.True(GameValues.isGameStart);
    }

    [Fact]
    public void TheEndingScoreAddsTheTurnBranchAndAbilityGradesToTheAssessment()
    {
        TestSystem.PlayToEnding(50);
        PlayerData player = GameValues.PlayerData;
        // Two story ids are added and four abilities and the assessment are set before scoring, so
        // the bonus in the log depends only on these values.
        player.HasAVGList.AddRange(new[] { 11169, 11104 });
        (player.Strength, player.Drive, player.Calculation, player.Performance) = (3000, 2000, 1200, 1000);
        player.Assessment = 10000;

        TestSystem.ClickEndingResult();

        // The expected log line adds the bonus of 5300 to the assessment of 10000, giving 15300.
        Assert.Contains("\n總分數(加成分數:5300+玩家評價:10000)是:15300", TestSystem.SystemLog());
        // The same values are expected to give the level grade sprite ending in 2.
        Assert.Equal("result_level_grade_2", GameObjs.EnddingObjsDict[GameObjs.EnddingObjsDict_ENUM.Image_Result_Level_Grade].GetComponent<Image>().sprite.name);
        TestSystem.ReturnFromEnding();
    }

    // Achievements and albums

    [Fact]
    public void OpeningStoriesAndPicturesAreRecordedAsAchievements()
    {
        TestStory.NewGame();

        SimpleJSON.JSONNode record = SimpleJSON.JSON.Parse(DataManager.MyLoadFile("AchievementData"))[0];
        // The lists are checked through their JSON text, so the quotes mean the ids are stored as
        // strings.
        Assert.Contains("\"10004\"", record["AVGList"].ToString());
        Assert.Contains("\"CG_1_0\"", record["CGList"].ToString());
        Assert.Contains("ACH_OPENING", Steamworks.SteamUserStats.Achievements);
    }

    [Fact]
    public void TheCGAlbumShowsTheUnlockedPicturesOfASet()
    {
        TestSystem.PlayToEnding(50);
        TestSystem.FinishGoodEnding();
        int mark = Debug.history.Count;
        TestSystem.PressStartMenu("BtnAlbum");
        GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.PanelAlbum].SetActive(true);
        Button[] sets = TestSystem.Units(TestSystem.Open(GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.PanelCG]));
        // After one good ending, only the first of the three CG sets is unlocked.
        Assert.Equal(new[] { true, false, false }, sets.Select(b => b.interactable));

        sets[0].onClick.Invoke();
        var show = GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.Panel_SliderShow_CG].GetComponent<CGSliderShowPanel>();
        // The first set opens on its first picture, with page 1 of 2.
        Assert.Equal(("cg_1_1", "1", "2"), (show.CGImage.sprite.name, show.TextPageNow.text, show.TextPageMax.text));
        show.BtnRight.onClick.Invoke();
        Assert.Equal(("cg_1_2", "2"), (show.CGImage.sprite.name, show.TextPageNow.text));
        // A left click on the slideshow closes it once frames have run.
        show.OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Left });
        TestGame.RunFrames(60);

        Assert.False(show.gameObject.activeSelf);
        // Shown again, it starts at the first picture with only the right arrow on.
        sets[0].onClick.Invoke();
        Assert.Equal(("cg_1_1", false, true), (show.CGImage.sprite.name, show.BtnLeft.interactable, show.BtnRight.interactable));
        TestSystem.NoExceptionSince(mark);
    }

    [Fact]
    public void AMemoryReplaysItsStoryUntilTheAlbumIsClosed()
    {
        TestStory.NewGame();
        GlobalFuncs.ReStart();
        // Leftover conversations from the new game are ended so the album replay is the only
        // conversation running.
        TestStory.EndLeftovers();
        TestGame.RunFrames(30);
        int mark = Debug.history.Count;
        TestSystem.PressStartMenu("BtnAlbum");
        GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.PanelAlbum].SetActive(true);
        // A grid paged to the right with no fixed row or page size lays its units out too.
        GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.PanelMemory].GetComponent<AlbumMemoryPanel>().list_type = CreateListParent.ListType.Grid;
        Button[] memories = TestSystem.Units(TestSystem.Open(GameObjs.AlbumObjsDict[GameObjs.AlbumObjsDict_ENUM.PanelMemory]));

        // The memory in slot 1 is expected to replay the opening story Opening/10004.
        memories[1].onClick.Invoke();
        TestGame.RunFrames(30);
        Assert.Equal("Opening/10004", TestStory.ConversationTitle());
        Assert.False(GameObjs.StartMenuObj.activeSelf);
        GameObject close = GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.BtnBtnAlbumModeClose];
        // While a memory replays, the album-mode close button is shown on the story screen.
        Assert.True(close.activeSelf);

        close.GetComponent<Button>().onClick.Invoke();
        TestGame.RunFrames(30);
        // Closing stops the conversation and shows the start menu again.
        Assert.False(DialogueManager.IsConversationActive);
        Assert.True(GameObjs.StartMenuObj.activeSelf);
        TestSystem.NoExceptionSince(mark);
    }

    [Fact]
    public void TheMembersButtonPlaysTheMembersStoryAndItsLinksOpen()
    {
        TestSystem.PlayToEnding(50);
        TestSystem.FinishGoodEnding();
        int mark = Debug.history.Count;
        GameObjs.AchievementSetActivePanelObjsDict[GameObjs.AchievementSetActivePanelObjsDict_ENUM.Active_Btn_Members].GetComponent<Button>().onClick.Invoke();
        TestGame.RunFrames(5);
        Assert.Equal("Menu/10000000", TestStory.ConversationTitle());
        GameObject links = GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Group_Btns_MembersLink];
        var link = links.GetComponentInChildren<BtnOpenURLLink>(true);
        // The link's url is replaced before the click, so the check depends only on the button
        // passing its own url on.
        link.url = "https://example.com/members";
        link.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("https://example.com/members", Application.lastOpenedURL);

        Assert.True(TestGame.RunUntil(() =>
        {
            // Each frame the conversation is stepped forward until it ends; afterwards album mode
            // must be off and the link buttons hidden.
            TestStory.Step();
            return !DialogueManager.IsConversationActive;
        }));
        Assert.False(GameValues.IsAlbumMood);
        Assert.False(links.activeSelf);
        TestSystem.NoExceptionSince(mark);
    }

    // Quitting

    [Fact]
    public void EscapeOnTheStartMenuAsksAndTheExitButtonQuits()
    {
        TestGame.Start();
        Input.PressKeyForOneFrame(KeyCode.Escape);
        // Two frames let the Escape handler open the exit question.
        TestGame.RunFrames(2);
        GameObject confirm = StartMenuInit.EndConfirmPanel;
        Assert.True(confirm.activeSelf);

        confirm.GetComponentInChildren<BtnExitGame>().GetComponent<Button>().onClick.Invoke();

        // The exit button asks the application to quit.
        Assert.True(Application.quitRequested);
    }

    // Developer tools

    [Fact]
    public void TheParameterPanelSetsPlayerValues()
    {
        TestStory.NewGame();
        int mark = Debug.history.Count;
        BtnSetParameter money = TestSystem.ParameterRow("Money");
        money.parameterInputField.GetComponent<InputField>().text = "2500";

        money.GetComponent<Button>().onClick.Invoke();
        BtnSetParameter concepts = TestSystem.ParameterRow("HasConceptList");
        // Lists are entered as comma-separated ids.
        concepts.parameterInputField.GetComponent<InputField>().text = "2001,2003,2005";
        concepts.GetComponent<Button>().onClick.Invoke();

        Assert.Equal(2500, GameValues.PlayerData.Money);
        // The ids are sorted before comparing, so the order they are stored in does not matter.
        Assert.Equal(new[] { 2001, 2003, 2005 }, GameValues.PlayerData.HasConceptList.OrderBy(id => id));
        // The player-data view must be refreshed and show the new money value.
        Assert.Contains("Money:2500", GameObjs.PlayerDataScrollViewObj.GetComponent<ScrollRect>().content.GetComponent<Text>().text);
        Assert.EndsWith("參數設定完畢</color></i>", TestSystem.SystemLog());
        TestSystem.NoExceptionSince(mark);
    }

    [Fact]
    public void TheParameterPanelRefusesWhatCannotBeSet()
    {
        TestStory.NewGame();
        int money = GameValues.PlayerData.Money;
        Assert.Null(TestSystem.ParameterRow("Date"));
        BtnSetParameter row = TestSystem.ParameterRow("Money");
        // Text that cannot be read as a number must leave money unchanged and add a refusal
        // message to the system log.
        row.parameterInputField.GetComponent<InputField>().text = "lots";

        row.GetComponent<Button>().onClick.Invoke();

        Assert.Equal(money, GameValues.PlayerData.Money);
        Assert.Contains("你不能這樣設定參數", TestSystem.SystemLog());
    }

    [Fact]
    public void AFullSystemLogIsWrittenToALogFileAndCleared()
    {
        TestGame.Start();
        // Five messages of 4000 characters each, 20000 in total, are added so the system log fills
        // up and gets cleared.
        string words = new string('x', 4000);
        for (int i = 0; i < 5; i++)
        {
            GlobalFuncs.SystemMsgAddWords(words);
        }

        // Single requires exactly one log file that ends with two of the messages joined by a
        // blank line, the content written when the log was cleared.
        string file = System.IO.Directory.GetFiles(SYSTEM_PARAMETER.FILE_PATH + "Logs").Single(f => System.IO.File.ReadAllText(f).EndsWith(words + "\n\n" + words));
        Assert.StartsWith("PrototypeClearLog_", System.IO.Path.GetFileName(file));
        Assert.StartsWith("<color='#3bcdb2'>[資料清空]", TestSystem.SystemLog());
        // After clearing, the log starts with the clearing marker and keeps the newest message.
        Assert.EndsWith(words, TestSystem.SystemLog());
    }

    [Fact]
    public void TheDataCheckFindsEveryStoryItsConversation()
    {
        TestGame.Start();
        int mark = Debug.history.Count;

        GameObject.Find("GameInit").GetComponent<GameInit>().CheckFile();

        // Only error and exception entries added while CheckFile ran are kept.
        string[] errors = Debug.history.Skip(mark).Where(line => line.StartsWith("[Error]") || line.StartsWith("[Exception]")).ToArray();
        // None of them may end with the message suffix that CheckFile's missing-conversation
        // report is matched by.
        Assert.DoesNotContain(errors, line => line.EndsWith("]沒有在DialogueSystem"));
    }

    [Fact]
    public void TheTestConversationToolPlaysTheChosenStory()
    {
        TestGame.Start();
        TestStory.EndLeftovers();
        // The test database copies the master database's actors, variables and conversations, so
        // the tool can find story 10101.
        var testDatabase = new DialogueDatabase();
        testDatabase.actors.AddRange(DialogueManager.masterDatabase.actors);
        testDatabase.variables.AddRange(DialogueManager.masterDatabase.variables);
        testDatabase.conversations.AddRange(DialogueManager.masterDatabase.conversations);
        var tool = new GameObject("TestConversation");
        // The object stays inactive until the fields are set, because Unity runs a component's
        // Awake and OnEnable when its object is activated.
        tool.SetActive(false);
        var test = tool.AddComponent<TestConversation>();
        test.IsTest = true;
        test.TestDatabase = testDatabase;
        test.TestTitle = "10101";
        test.Language = GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);

        tool.SetActive(true);
        bool played = TestGame.RunUntil(() => TestStory.ConversationTitle() == "Story/10101", 180);
        // Test mode is read while the story is still playing, before it is reset below.
        bool testMode = GameValues.IsConversationTest;
        TestGame.RunUntil(() =>
        {
            TestStory.Step();
            return !DialogueManager.IsConversationActive;
        });
        // Test mode is switched off and the tool destroyed before the asserts, so this cleanup
        // runs even when an assert fails.
        GameValues.IsConversationTest = false;
        Object.Destroy(tool);

        Assert.True(played);
        Assert.True(testMode);
        // Playing through the tool records the story as seen in the player's data.
        Assert.Contains(10101, GameValues.PlayerData.HasAVGList);
    }
}
