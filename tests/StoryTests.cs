/*
 * Plays a new game through its opening, one story scene and a day change, stepping the dialogue
 * each frame until a condition holds. It then tests AVGManager's rules directly on hand-made story
 * rows or on the loaded table. Those rules are condition strings checked by CheckConditionMatch,
 * result strings applied by DealAndGetAVGResultMSG and the story choice of CheckAndGetAVGEvent.
 * MatchesAt swaps a one-row table into GameValues.AVGDataArr and restores the real one even when
 * the check throws. Each test reads the global player record through Player, and NoExceptions
 * checks only the log lines written since its own test began.
 */
using System.Collections.Generic;
using System.Linq;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// New game, the opening and naming, the day loop and a story scene; then the rules they rest on: the story
/// conditions and results (AVGManager), the choice among fitting scenes, the day rollover and countdowns.
/// </summary>
public class StoryTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this marks where the log stood when that test
    /// began.
    /// </summary>
    readonly int logStart = Debug.history.Count;

    static PlayerData Player
    {
        get { return GameValues.PlayerData; }
    }

    [Fact]
    public void NewGameStartsTheOpeningWithTheNewPlayerRecord()
    {
        TestStory.NewGame("Someone");
        // Money is changed before the press so the assert below shows that a new game replaces the
        // record and its 1000 start money.
        Player.Money = 5;

        TestStory.PressNewGame();

        Assert.Equal("Opening/10001", TestStory.ConversationTitle());
        Assert.True(GameValues.isGameStart);
        Assert.Equal(1000, Player.Money);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { Player.Turns, Player.Week, Player.TimeNow });
        Assert.Equal("Player", DialogueLua.GetVariable("PlayerName").luaValue.ToString());
        Assert.Equal("Player", Player.DialogueVarDict["PlayerName"]);
        NoExceptions();
    }

    [Fact]
    public void ASecondRunCarriesPartOfTheLastMoneyAndTheHeirloomOverWhenChosen()
    {
        TestGame.Start();
        TestStory.EndLeftovers();
        // What a finished run leaves, and the start buttons GameInit.Awake then shows.
        GlobalFuncs.SetSettingValue<int>(SETTING_PARAMETER.GET_VALUE_ENUM.PASS_TIME, 1);
        GlobalFuncs.SetSettingValue<int>(SETTING_PARAMETER.GET_VALUE_ENUM.PASS_MONEY, 2000);
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].SetActive(false);
        GameObject start2 = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2];
        start2.SetActive(true);

        start2.GetComponent<Button>().onClick.Invoke();
        // The first child of the second start button carries the leftovers over, and the second
        // child does not.
        start2.transform.GetChild(0).GetComponent<Button>().onClick.Invoke();

        // A fifth of the 2000 carried over is 400, added to the new game's 1000 to give 1400.
        Assert.Equal(400, GameValues.LastPassMoneyPart);
        Assert.Contains("400", GameObjs.StartMenuUITextObjsDict[GameObjs.StartMenuUITextObjsDict_ENUM.PassOnceStartMenuMessage].GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(1400, Player.Money);
        Assert.Contains(Player.HasEquipmentList, e => e.ID == GAME_PARAMETER.HERIT_EQUIPMENT_ARR[0]);
        Assert.Equal("Opening/10001", TestStory.ConversationTitle());

        // Answering "don't carry over" starts with the new record only.
        TestStory.EndLeftovers();
        start2.GetComponent<Button>().onClick.Invoke();
        start2.transform.GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1000, Player.Money);
        Assert.DoesNotContain(Player.HasEquipmentList, e => e.ID == GAME_PARAMETER.HERIT_EQUIPMENT_ARR[0]);
    }

    [Fact]
    public void TheOpeningPlaysBothConversationsAsksTheNameAndStartsTheDay()
    {
        TestStory.PressNewGame();
        var seen = new HashSet<string>();
        bool typingName = false, backgroundSet = false, bothOnStage = false;
        // Each frame records the conversation title and the stage and naming flags, then steps the
        // dialogue, typing Robin when a name is asked; the loop ends when the opening clears
        // isGameStart.
        Assert.True(TestGame.RunUntil(() =>
        {
            seen.Add(TestStory.ConversationTitle());
            typingName |= GameValues.IsInPlayerTypeNameMode;
            backgroundSet |= Slot("AVG_POS_BG") > 0 && TestStory.ConversationTitle() == "Opening/10001";
            bothOnStage |= Slot("AVG_POS_CHA_1") > 0 && Slot("AVG_POS_CHA_2") > 0;
            TestStory.Step("Robin");
            return !GameValues.isGameStart;
        }));

        Assert.Contains("Opening/10001", seen);
        Assert.Contains("Opening/10004", seen);
        Assert.True(typingName);
        Assert.True(backgroundSet);
        Assert.True(bothOnStage);
        Assert.False(GameValues.IsInPlayerTypeNameMode);
        Assert.Equal("Robin", DialogueLua.GetVariable("PlayerName").luaValue.ToString());
        Assert.Equal("Robin", Player.DialogueVarDict["PlayerName"]);
        Assert.Equal("Robin", CharacterInfo.GetLocalizedDisplayNameInDatabase("0"));
        // Story 10003 is not among the first three seen: the opening goes from 10002 to 10004.
        Assert.Equal(new[] { 10001, 10002, 10004 }, Player.HasAVGList.Take(3));
        Assert.IsType<MorningAVGState>(GameValues.stateController.TimeStateNow);
        NoExceptions();
    }

    [Fact]
    public void AStoryWhoseConditionsFitPlaysItsSceneAndAppliesItsResults()
    {
        TestStory.NewGame();
        Animator before = GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<Animator>();
        TestGame.RunFrames(1);
        // After one frame, the before-story panel is in its Special entry animation, the one used
        // ahead of a story scene.
        Assert.True(before.GetCurrentAnimatorStateInfo(0).IsName("BeforeAVG_Entry_Special"));
        Assert.DoesNotContain(10101, Player.HasAVGList);

        bool onStage = false;
        string title = "";
        Assert.True(TestGame.RunUntil(() =>
        {
            // The title is only updated while a conversation runs, so it keeps the last story's
            // title after the conversation ends.
            title = DialogueManager.IsConversationActive ? TestStory.ConversationTitle() : title;
            onStage |= Slot("AVG_POS_CHA_1") > 0 && Slot("AVG_POS_BG") > 0;
            TestStory.Step();
            return Player.TimeNow == 2;
        }));

        Assert.Equal("Story/10101", title);
        Assert.True(onStage);
        Assert.Contains(10101, Player.HasAVGList);
        Assert.Contains(Player.HasJobList, j => j.ID == 3);
        Assert.Contains(2004, Player.HasConceptList);
        // Story 10101's results raise the start money of 1000 to 1100, besides granting job 3 and
        // concept 2004.
        Assert.Equal(1100, Player.Money);
        TestGame.RunFrames(1);
        // One frame after the story, the stage's character slot has been emptied.
        Assert.Equal(0, Slot("AVG_POS_CHA_1"));
        NoExceptions();
    }

    [Fact]
    public void EndingADayMovesTurnsWeekAndTheTimeSlotOn()
    {
        TestStory.NewGame();
        TestStory.ToActionSlot();

        // The Night Market takes the rest of the day.
        GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnAdventureOpen].GetComponent<Button>().onClick.Invoke();
        TestGame.RunFrames(30);
        AdventurePanel places = GameObjs.AdventurePanelObjsDict[GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].GetComponent<AdventurePanel>();
        // The second entry of the adventure list is the Night Market, which takes the rest of the
        // day.
        places.list_group_obj.transform.GetChild(1).GetComponent<Button>().onClick.Invoke();
        bool dayChange = false;
        Assert.True(TestGame.RunUntil(() =>
        {
            dayChange |= GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].activeSelf;
            TestStory.Step();
            return Player.Turns == 2 && TestStory.InActionSlot();
        }));

        Assert.True(dayChange);
        Assert.Contains(10303, Player.HasAVGList);
        // After the night, the day is the second turn, week 2 and time slot 2, with the action
        // count back at 1.
        Assert.Equal(new[] { 2, 2, 2, 1 }, new[] { Player.Turns, Player.Week, Player.TimeNow, Player.ActionTimeNow });
        NoExceptions();
    }

    [Fact]
    public void ConditionsNeedEveryEntryAndAnyIdOfAnOrList()
    {
        TestStory.NewGame();
        // With no action chosen, no action condition can fit, so only the other kinds decide.
        GameValues.PlayerActionNow = GAME_PARAMETER.PlayerAction_ENUM.NOTHING;

        Assert.True(Matches("2_10004"));
        Assert.False(Matches("2_10101"));
        // An or list needs one id to fit (10004 does), while & needs each part to fit, and 10101
        // does not.
        Assert.True(Matches("2_10101or10004"));
        Assert.False(Matches("2_10004&10101"));
        Assert.True(Matches("3_10001&11001or11002"));
        Assert.False(Matches("3_10004"));
        Assert.True(Matches("5_1or2"));
        Assert.False(Matches("5_2"));
        // Every entry in the list must fit: 2_10004 fits on its own, but 5_2 fails, so the two
        // together fail.
        Assert.False(Matches("2_10004", "5_2"));
        Assert.False(Matches("8_3001"));
        new UpdatePlayerBackpackItem().Add(ref GameValues.PlayerData, 3001);
        // Kind 8 checks the backpack: item 3001 fits only after it has been added.
        Assert.True(Matches("8_3001"));
        Assert.False(Matches("9_0"));
    }

    [Fact]
    public void AttributeAndJobConditionsCompareWithTheirThresholds()
    {
        TestStory.NewGame();

        Assert.True(Matches("4_1_" + Player.Strength));
        // The threshold is a minimum that is met at equality: the current strength fits, one more
        // does not.
        Assert.False(Matches("4_1_" + (Player.Strength + 1)));
        Assert.True(Matches("4_8_10"));
        Assert.False(Matches("4_8_100"));
        Assert.True(Matches("4_9_101"));
        // Attribute 9 holds the other way round: 101 fits and 100 does not.
        Assert.False(Matches("4_9_100"));
        Assert.False(Matches("6_2_1"));
        Player.HasJobList.Find(j => j.ID == 2).GoodTime = 1;
        // A job count condition fits once the job's GoodTime reaches the threshold; job 3, which
        // the player has not got, fails even at 0.
        Assert.True(Matches("6_2_1"));
        Assert.False(Matches("6_3_0"));
    }

    [Fact]
    public void ActionConditionsHoldOnlyForTheChosenActionInAnActionSlot()
    {
        TestStory.NewGame();
        GameValues.PlayerJobIndex = 1;

        GameValues.PlayerActionNow = GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
        Assert.False(Matches("1_1_2"));
        // Story 10205's conditions do not fit with no action chosen, even when only checking.
        Assert.True(AVGManager.CheckConditionMatch(Index(10205), true) == false);
        GameValues.PlayerActionNow = GAME_PARAMETER.PlayerAction_ENUM.JOB;
        Assert.True(Matches("1_1_2"));
        Assert.False(Matches("1_1_1"));
        // The same action condition fails in a row whose time slots are 1or2, outside the action
        // slots that Matches uses.
        Assert.False(MatchesAt("1or2", "1_1_2"));

        // Checking only (isCheck) assumes the row's action and puts the player's back.
        GameValues.PlayerActionNow = GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
        Assert.True(AVGManager.CheckConditionMatch(Index(10201), true) == false);
        // With job index 0, checking 10201 fits, and the player's action afterward is still
        // NOTHING, as it was before the check.
        GameValues.PlayerJobIndex = 0;
        Assert.True(AVGManager.CheckConditionMatch(Index(10201), true));
        Assert.Equal(GAME_PARAMETER.PlayerAction_ENUM.NOTHING, GameValues.PlayerActionNow);
    }

    [Fact]
    public void ResultsGrantAndChangeWhatTheyName()
    {
        TestStory.NewGame();
        int calculation = Player.Calculation, strength = Player.StrengthBase;
        var results = new[] { "1_3", "2_3001&3002", "3_10002", "4_3", "5_3-5", "5_5+1", "6_4", "7_2005", "8_7", "9_-50", "10_-3", "11_10103@2", "12_3002", "13_2" };

        // All fourteen results are applied in one call, which also returns the message describing
        // them.
        string message = new AVGManager().DealAndGetAVGResultMSG(Row(results));

        Assert.Contains(Player.HasJobList, j => j.ID == 3);
        Assert.Contains(3001, Player.HasBackpackItemList);
        // Item 3002 is added by 2_3001&3002 and then removed by 12_3002, so only 3001 remains.
        Assert.DoesNotContain(3002, Player.HasBackpackItemList);
        Assert.Contains(Player.HasEquipmentList, e => e.ID == 10002);
        Assert.Contains(3, Player.HasAdventureList);
        Assert.Equal(calculation - 5 + 1, Player.Calculation);
        Assert.Equal(strength + 1, Player.StrengthBase);
        // 9_-50 takes 50 from the 1000 start money, giving 950.
        Assert.Equal(new[] { 4, 7, 950, 97, 2 }, new[] { Player.Popularity, Player.Assessment, Player.Money, Player.Bugs, Player.MasterLove });
        Assert.Contains(2005, Player.HasConceptList);
        // 11_10103@2 puts story 10103 on a countdown of 2 turns.
        Assert.Equal(2, Player.CountdownAVGTurnDict[10103]);
        // The returned message is expected to include the text Street Singer.
        Assert.Contains("Street Singer", message);
    }

    [Fact]
    public void ResultsOnlyDescribeWhenCheckingAndStopAtAWrongAttribute()
    {
        TestStory.NewGame();

        // With the check flag set, the results are only described: money stays 1000 and no job is
        // added, but the message still mentions 500.
        string message = new AVGManager().DealAndGetAVGResultMSG(Row("9_500", "1_3"), true);
        Assert.Equal(1000, Player.Money);
        Assert.DoesNotContain(Player.HasJobList, j => j.ID == 3);
        Assert.Contains("500", message);

        // 5_6+1 stops the list: 9_10 is applied, 9_20 after it is not, so money ends at 1010.
        new AVGManager().DealAndGetAVGResultMSG(Row("9_10", "5_6+1", "9_20"));
        Assert.Equal(1010, Player.Money);

        new AVGManager().DealAndGetAVGResultMSG(Row("11_10103@2"));
        new AVGManager().DealAndGetAVGResultMSG(Row("11_10103@5"));
        // A second countdown for the same story does not replace the first: it stays at 2, not 5.
        Assert.Equal(2, Player.CountdownAVGTurnDict[10103]);
    }

    [Fact]
    public void TheFittingStoryOfLowestTypeIsChosenOnceAndClosedStoriesNever()
    {
        TestStory.NewGame();
        Player.Turns = 92;
        Player.TimeNow = 7;
        // At turn 92, time slot 7, story 20413 is chosen; raising Assessment to 50 makes 20416
        // fit, and it is chosen instead.
        Assert.Equal(20413, AVGManager.CheckAndGetAVGEvent().ID);
        Player.Assessment = 50;
        Assert.Equal(20416, AVGManager.CheckAndGetAVGEvent().ID);
        Player.HasAVGList.Add(20416);
        // Once 20416 is in the seen list, nothing is chosen at this turn and time.
        Assert.Null(AVGManager.CheckAndGetAVGEvent());

        Player.Turns = 2;
        Player.Week = 2;
        Assert.Equal(10102, AVGManager.CheckAndGetAVGEvent().ID);
        Player.TimeNow = 6;
        // At time slot 6 no story fits, though 10102 fits at slot 7 of turn 2, week 2.
        Assert.Null(AVGManager.CheckAndGetAVGEvent());
    }

    [Fact]
    public void ADueCountdownStoryPlaysAtItsTimeUnlessClosedOrOutranked()
    {
        TestStory.NewGame();
        Player.CountdownAVGTurnDict[10103] = 0;
        // A due countdown story is outranked by 10101, which fits as well; 10103 stays in the
        // countdown for later.
        Assert.Equal(10101, AVGManager.CheckAndGetAVGEvent().ID);
        Assert.True(Player.CountdownAVGTurnDict.ContainsKey(10103));

        Player.HasAVGList.Add(10101);
        Player.TimeNow = 4;
        // At time slot 4 the due story does not play; at slot 1 it does, and its entry is removed,
        // so it is not chosen a second time.
        Assert.Null(AVGManager.CheckAndGetAVGEvent());
        Player.TimeNow = 1;
        Assert.Equal(10103, AVGManager.CheckAndGetAVGEvent().ID);
        Assert.False(Player.CountdownAVGTurnDict.ContainsKey(10103));
        Assert.Null(AVGManager.CheckAndGetAVGEvent());

        Player.CountdownAVGTurnDict[10103] = 0;
        Player.HasAVGList.Add(10203);
        // With story 10203 in the seen list, the due 10103 is not chosen.
        Assert.Null(AVGManager.CheckAndGetAVGEvent());
    }

    [Fact]
    public void TheDayRolloverCountsDownWrapsTheWeekAndRestocksTheShop()
    {
        TestStory.NewGame();
        TestStory.ToActionSlot();
        Player.CountdownAVGTurnDict[10103] = 1;
        Player.CountdownAVGTurnDict[10011] = 0;
        Player.Week = 7;
        Player.HasShopList[0].Inventory = 0;
        Player.TimeNow = 7;
        Player.ActionTimeNow = 5;
        Player.AssessmentDay = 3;
        // Keeps the values before the rollover for the arithmetic asserted below.
        int turns = Player.Turns, assessmentDay = Player.AssessmentDay;

        // Midnight with no story: the day ends and the day-change animation starts.
        var controller = GameValues.stateController;
        // Index 6 of flowTimeStateArr is taken as the midnight state, whose time event ends the
        // day.
        controller.TimeStateNow = controller.flowTimeStateArr[6];
        controller.HandleTimeEvent();
        // The turn goes up by one, AssessmentDay goes down by one (3 to 2), and the time slot and
        // action count reset to 1.
        Assert.Equal(new[] { turns + 1, assessmentDay - 1, 1, 1 }, new[] { Player.Turns, Player.AssessmentDay, Player.TimeNow, Player.ActionTimeNow });
        // Week 7 is not wrapped yet at midnight; it reads 1 by the next action slot.
        Assert.Equal(7, Player.Week);
        Assert.True(GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].activeSelf);

        // The countdown comes due: the next morning plays its story, with its own conversation.
        string title = "";
        Assert.True(TestGame.RunUntil(() =>
        {
            title = TestStory.ConversationTitle();
            return title != "";
        }));
        Assert.Equal("Story/10103", title);
        TestStory.ToActionSlot();
        Assert.Equal(1, Player.Week);
        Assert.False(Player.CountdownAVGTurnDict.ContainsKey(10103));
        // 10103's countdown of 1 reaches 0 and plays, while 10011, already at 0, keeps its entry
        // at 0.
        Assert.Equal(0, Player.CountdownAVGTurnDict[10011]);
        // The shop's first entry is back at an inventory of 3 after the rollover.
        Assert.Equal(3, Player.HasShopList[0].Inventory);
        // The morning story takes slot 1, so the action slot is at time 2.
        Assert.Equal(2, Player.TimeNow);
    }

    /// <summary>Nothing the test drove threw.</summary>
    void NoExceptions()
    {
        Assert.DoesNotContain(Debug.history.Skip(logStart), line => line.StartsWith("[Exception]"));
    }

    /// <summary>Whether a story row of the action slots with these conditions fits now.</summary>
    static bool Matches(params string[] conditions)
    {
        // The time slots 2or3or5or6 match Row's default, the slots of the action slots.
        return MatchesAt("2or3or5or6", conditions);
    }

    /// <summary>Whether a story row of these time slots and conditions fits now (CheckConditionMatch on a one-row table).</summary>
    static bool MatchesAt(string timeState, params string[] conditions)
    {
        AVGData[] table = GameValues.AVGDataArr;
        AVGData row = Row();
        row.TimeState = timeState;
        row.ConditionList = conditions.ToList();
        GameValues.AVGDataArr = new[] { row };
        try
        {
            // Index 0 is the one row just swapped into the table.
            return AVGManager.CheckConditionMatch(0);
        }
        finally
        {
            // Puts the real table back even when the check throws, so later tests still see the
            // loaded stories.
            GameValues.AVGDataArr = table;
        }
    }

    /// <summary>A story row of an action slot with these results.</summary>
    static AVGData Row(params string[] results)
    {
        // Type 6 and turn "0" are the fixed values of every row built here; only the results vary.
        return new AVGData { ID = 1, Type = 6, Turn = "0", TimeState = "2or3or5or6", ResultList = results.ToList() };
    }

    static int Index(int id)
    {
        // Returns -1 when no story has that ID.
        return System.Array.FindIndex(GameValues.AVGDataArr, a => a.ID == id);
    }

    /// <summary>How many objects a scene placed in the stage slot.</summary>
    static int Slot(string name)
    {
        GameObject slot = GameObject.Find(name);
        // An empty or missing slot both give 0.
        return slot == null ? 0 : slot.transform.childCount;
    }
}
