using System.Collections.Generic;
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestActions;

/// <summary>
/// The player's actions in a time slot (work, invent, equip, shop, adventure) and what hangs on them (robot talk,
/// tutorials, backpack, quests, stability and debuffs, tooltips), each from a new game through the host's scenes.
/// </summary>
public class ActionTests
{
    static PlayerData Player
    {
        get { return GameValues.PlayerData; }
    }

    [Fact]
    public void WorkingJobsPaysForEachSuccessAndUsesTheirTime()
    {
        NewGameInActionSlot();
        int money = Player.Money, bugs = Player.Bugs;
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen]);
        GameObject[] jobs = GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units;
        Button execute = GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponent<Button>();

        // Street Singer (pay 250, two slots, no help skill): 250 a success, or half the pay when both fail.
        Click(jobs[2]);
        Click(execute.gameObject);
        WaitResult();
        int good = Player.HasJobList.Find(x => x.ID == 3).GoodTime;
        Assert.Equal(money + (good == 0 ? 125 : good * 250), Player.Money);
        Assert.Equal(bugs - (2 - good), Player.Bugs);
        ConfirmResult();
        Assert.Equal(5, Player.TimeNow);

        // At dusk Shop Clerk's three slots no longer fit; Delivery Helper's one does.
        money = Player.Money;
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen]);
        Click(jobs[1]);
        Assert.False(execute.interactable);
        Assert.Equal(Text("UIText", "Job_NoTime"), execute.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Click(jobs[0]);
        Click(execute.gameObject);
        WaitResult();
        int pay = Player.HasJobList.Find(x => x.ID == 1).GoodTime == 1 ? 100 + GameValues.AllGoodBonusMoney : 50;
        Assert.Equal(money + pay, Player.Money);
        Assert.Contains(10201, Player.HasAVGList);
        ConfirmResult();
        Assert.Equal(6, Player.TimeNow);
        NoExceptions();
    }

    [Fact]
    public void InventingBuildsTheEquipmentForItsMoneyAndRaisesTheAssessment()
    {
        NewGameInActionSlot();
        int money = Player.Money;

        // Scholar Visor (head, 200, needs concept 2001): two slots, quality 1 gives assessment 5.
        Invent(0, 0);
        Assert.Equal(money - 200, Player.Money);
        Assert.Contains(Player.HasEquipmentList, x => x.ID == 10002);
        Assert.Equal(5, Player.Assessment);
        Assert.Equal(1, Player.InventionTime);
        Assert.Contains(10202, Player.HasAVGList);
        ConfirmResult();
        Assert.Equal(5, Player.TimeNow);

        // Armor Shell (body, 300) also needs concept 2005, bought in the shop first.
        Buy(1);
        ConfirmResult();
        Invent(1, 0);
        Assert.Equal(money - 200 - 200 - 300, Player.Money);
        Assert.Contains(Player.HasEquipmentList, x => x.ID == 11002);
        Assert.Equal(5 + 10, Player.Assessment);
        Assert.Equal(2, Player.InventionTime);
        ConfirmResult();

        // Scholar Visor is now among the owned parts and can't be built again.
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnInventOpen]);
        Click(InventionRows(0)[0]);
        Assert.False(InventExecute.interactable);
        Assert.Equal(Text("UIText", "InventBtnHad"), InventExecute.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        NoExceptions();
    }

    [Fact]
    public void InventingIsRefusedWithoutTheConceptsTheMoneyOrTheTime()
    {
        NewGameInActionSlot();
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnInventOpen]);
        TMPro.TextMeshProUGUI label = InventExecute.GetComponentInChildren<TMPro.TextMeshProUGUI>();

        // Armor Shell lacks concept 2005 (Gear Crown, with none of its concepts, is not even listed); Power Grips costs 5000.
        Assert.Equal(new[] { 1 }, GameValues.HasInventionListWithTypeArr[0]);
        Click(InventionRows(1)[0]);
        Assert.False(InventExecute.interactable);
        Assert.Equal(Text("UIText", "InventBtnNoConcept"), label.text);
        Click(InventionRows(2)[0]);
        Assert.False(InventExecute.interactable);
        Assert.Equal(Text("UIText", "InventBtnNoMoney"), label.text);

        // In the last action slot the two slots an invention takes don't fit, though it could be built before.
        Click(InventionRows(0)[0]);
        Assert.True(InventExecute.interactable);
        Player.ActionTimeNow = 4;
        Click(InventionRows(0)[0]);
        Assert.False(InventExecute.interactable);
        Assert.Equal(Text("UIText", "InventBtnNoTime"), label.text);
        NoExceptions();
    }

    static Button InventExecute
    {
        get { return GameObjs.InventionPanelObjsDict[GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute].GetComponent<Button>(); }
    }

    /// <summary>Picks the type tab of the open invention panel and returns the units of its list.</summary>
    static GameObject[] InventionRows(int type)
    {
        Click(GameObjs.InventionPanelObjsDict[GameObjs.InventionPanelObjsDict_ENUM.InventionBtnTypeList].transform.GetChild(type).gameObject);
        return GameObjs.InventionPanelObjsDict[GameObjs.InventionPanelObjsDict_ENUM.InventionListPanel].transform.GetChild(type).GetComponent<InventionPanel>().custom_create_units;
    }

    [Fact]
    public void ChangingEquipmentSetsTheNewPartsAndCostsStability()
    {
        NewGameInActionSlot();
        Button execute = GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>();
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnEquipOpen]);

        // Cloth Cap (head): the change's story scene raises stability (already full), the change then costs 1 to 4.
        Click(EquipmentRows(0)[1]);
        Click(execute.gameObject);
        Assert.EndsWith(GameValues.EquipDownBugs.ToString(), WaitResult());
        Assert.InRange(GameValues.EquipDownBugs, 1, 4);
        Assert.Equal(100 - GameValues.EquipDownBugs, Player.Bugs);
        ConfirmResult();
        Assert.Equal(new[] { 10004, 11001, 12001 }, Player.EquipNowList);
        Assert.Equal(10 + 6 + 3 + 2, Player.Performance);

        // Dancer Legs (limbs) costs stability again, without the scene; it takes no time.
        int bugs = Player.Bugs;
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnEquipOpen]);
        Click(EquipmentRows(2)[1]);
        Click(execute.gameObject);
        WaitResult();
        Assert.Equal(bugs - GameValues.EquipDownBugs, Player.Bugs);
        ConfirmResult();
        Assert.Equal(new[] { 10004, 11001, 12003 }, Player.EquipNowList);
        Assert.Equal(10 + 6 + 3 + 7, Player.Performance);
        Assert.Equal(2, Player.TimeNow);
        NoExceptions();
    }

    [Fact]
    public void EquipmentChangesOnlyToADifferentChoiceAndClosingDropsTheChoice()
    {
        NewGameInActionSlot();
        Button execute = GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute].GetComponent<Button>();
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnEquipOpen]);
        GameObject[] heads = EquipmentRows(0);
        Assert.False(heads[0].GetComponent<Button>().interactable);
        Click(heads[1]);
        Assert.True(execute.interactable);
        Click(heads[0]);
        Assert.False(execute.interactable);
        Click(heads[1]);
        Click(GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel].transform.Find("BtnClose").gameObject);
        Assert.Equal(Player.EquipNowList, GameValues.EquipmentPanelLastChooseIDList);
        Assert.Equal(new[] { 10001, 11001, 12001 }, Player.EquipNowList);
        Assert.False(execute.interactable);
        Assert.Equal(100, Player.Bugs);
        NoExceptions();
    }

    /// <summary>Picks the type label of the open equipment panel and returns the units of its list.</summary>
    static GameObject[] EquipmentRows(int type)
    {
        Click(GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel].transform.Find("Labels").GetChild(type).gameObject);
        return GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentListPanel].transform.GetChild(type).GetComponent<EquipmentPanel>().custom_create_units;
    }

    [Fact]
    public void BuyingInTheShopPaysAndGrantsByTheGoodsType()
    {
        NewGameInActionSlot();
        int money = Player.Money, strength = Player.Strength;

        // An item (Lunch Box, 50), a concept (Armor Idea, 200) and an attribute good (Power Drink, 300, strength +5),
        // whose message tells the change.
        var messages = new List<string>();
        foreach (int row in new[] { 0, 1, 2 })
        {
            messages.Add(Buy(row));
            ConfirmResult();
        }
        Assert.Equal("Thanks for buying!", messages[0]);
        Assert.Equal("Strength up by 5\nStrength now: " + (strength + 5), messages[2]);
        ShopBuyListPanel shop = GameObjs.ShopPanelObjsDict[GameObjs.ShopPanelObjsDict_ENUM.ShopBuyListPanel].GetComponent<ShopBuyListPanel>();
        Assert.Equal(money - 50 - 200 - 300, Player.Money);
        Assert.Contains(3001, Player.HasBackpackItemList);
        Assert.Contains(2005, Player.HasConceptList);
        Assert.Equal(strength + 5, Player.Strength);
        Assert.Equal(new[] { 2, 0, 1 }, Player.HasShopList.Take(3).Select(x => x.Inventory));
        Assert.Equal("2", shop.custom_create_units[0].transform.Find("textMesh_inventory").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(2, Player.TimeNow);
        NoExceptions();
    }

    [Fact]
    public void TheShopRefusesGoodsOutOfStockOrBeyondTheMoney()
    {
        NewGameInActionSlot();
        ShopBuyListPanel shop = GameObjs.ShopPanelObjsDict[GameObjs.ShopPanelObjsDict_ENUM.ShopBuyListPanel].GetComponent<ShopBuyListPanel>();
        Button execute = GameObjs.ShopPanelObjsDict[GameObjs.ShopPanelObjsDict_ENUM.ShopBtnExecute].GetComponent<Button>();

        // The only Armor Idea is sold out once bought.
        Buy(1);
        ConfirmResult();
        Click(GameObjs.ShopPanelObjsDict[GameObjs.ShopPanelObjsDict_ENUM.MenuBtn]);
        Click(shop.custom_create_units[1]);
        Assert.False(execute.interactable);

        // Page 2: the Gold Medal (99999) is beyond the money; the Toolkit, on sale after scene 10101, is not.
        Click(shop.btn_right_obj);
        Assert.Equal(2, shop.GetNowPage());
        Click(shop.custom_create_units[0]);
        Assert.False(execute.interactable);
        Click(shop.custom_create_units[1]);
        Assert.True(execute.interactable);
        Assert.Equal(6, GameValues.ShopBuyShowList.Count);
        NoExceptions();
    }

    [Fact]
    public void GoingOnAnAdventurePlaysThePlacesSceneAndUsesItsTime()
    {
        NewGameInActionSlot();
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnAdventureOpen]);
        Transform places = GameObjs.AdventurePanelObjsDict[GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].GetComponent<AdventurePanel>().list_group_obj.transform;

        // City Park (one slot): its first visit gives concept 2002.
        Click(places.GetChild(0).gameObject);
        TestStory.ToActionSlot();
        Assert.Contains(10302, Player.HasAVGList);
        Assert.Contains(2002, Player.HasConceptList);
        Assert.Equal(3, Player.TimeNow);

        // Night Market (Mondays) takes the rest of the day.
        int popularity = Player.Popularity;
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnAdventureOpen]);
        Click(places.GetChild(1).gameObject);
        TestStory.ToActionSlot();
        Assert.Equal(popularity + 5, Player.Popularity);
        Assert.Equal(2, Player.Turns);
        NoExceptions();
    }

    [Fact]
    public void TheRobotTalksWhenClickedAndAtTheEndOfAnAction()
    {
        NewGameInActionSlot();
        GameObject robot = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.Robot];
        TMPro.TextMeshProUGUI talk = GameObjs.RobotObjsDict[GameObjs.RobotObjsDict_ENUM.AinoTalkTextMesh].GetComponent<TMPro.TextMeshProUGUI>();

        // A click plays talk 1002 in the robot's text; opening a panel ends it.
        Click(robot);
        Assert.True(GameValues.IsInAinoTalk);
        Assert.Equal("Yes? I'm listening.", talk.text);
        Assert.Contains(1002, Player.HasAinoTalkList);
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnAdventureOpen]);
        Assert.False(PixelCrushers.DialogueSystem.DialogueManager.IsConversationActive);

        // After an action, talk 1001 plays once; its end opens the equipment tutorial.
        WorkJob(0);
        ConfirmResult();
        Assert.Contains(1001, Player.HasAinoTalkList);
        Assert.Contains("1111110", Player.HasTutorialList);

        // A talk closes by itself AUTO_CLOSE_TIME after its line.
        Click(robot);
        TestGame.RunFrames((int)(ROBOTACTION_PARAMETER.AUTO_CLOSE_TIME * 60) + 10);
        Assert.False(GameValues.IsInAinoTalk);
        Assert.False(PixelCrushers.DialogueSystem.DialogueManager.IsConversationActive);
        NoExceptions();
    }

    [Fact]
    public void TheHelpButtonPlaysItsTutorialUntilContinued()
    {
        NewGameInActionSlot();
        GameObject help = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Panel_MainMenu].transform.Find("BtnTutorial").gameObject;
        Click(help);
        Assert.True(GameValues.IsInTutorial);
        Assert.Equal("This is your room. Each part of the day you pick one action.", GameObjs.TutorialObjsDict[GameObjs.TutorialObjsDict_ENUM.TalkTextMesh].GetComponent<TMPro.TextMeshProUGUI>().text);

        // The help button does nothing while a tutorial runs; its continue button ends it.
        Click(help);
        Click(GameObjs.TutorialObjsDict[GameObjs.TutorialObjsDict_ENUM.BtnContinue]);
        TestGame.RunFrames(30);
        Assert.False(GameValues.IsInTutorial);
        Assert.False(PixelCrushers.DialogueSystem.DialogueManager.IsConversationActive);
        Assert.True(GameValues.isCouldBtnTutorialClick);
        NoExceptions();
    }

    [Fact]
    public void TheBackpackListsConceptsAndItemsWithTheirDescriptions()
    {
        NewGameInActionSlot();
        Buy(0);
        ConfirmResult();
        Click(GameObjs.BackpackPanelObjsDict[GameObjs.BackpackPanelObjsDict_ENUM.MenuBtn]);
        Transform lists = GameObjs.BackpackPanelObjsDict[GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel].transform;
        GameObject[] concepts = lists.GetChild(0).GetComponent<BackpackPanel>().custom_create_units;
        GameObject[] items = lists.GetChild(1).GetComponent<BackpackPanel>().custom_create_units;
        TMPro.TextMeshProUGUI description = GameObjs.BackpackPanelObjsDict[GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].GetComponent<TMPro.TextMeshProUGUI>();

        // Concepts 2001, 2003 and 2004 (from the first story scene), then an empty slot; one item, the Lunch Box.
        Assert.Equal(new[] { "Sensor Idea", "Frame Idea", "Grip Idea" }, concepts.Take(3).Select(u => u.transform.Find("textMesh_name").GetComponent<TMPro.TextMeshProUGUI>().text));
        Assert.False(concepts[3].activeSelf);
        Assert.True(items[0].activeSelf);
        Assert.False(items[1].activeSelf);
        Click(concepts[1]);
        Assert.Equal("A light and strong body frame.", description.text);
        Click(items[0]);
        Assert.Equal("Still warm. Good for a long day.", description.text);
        NoExceptions();
    }

    [Fact]
    public void QuestsFillTheirSlotsFromStoryScenesAndShowTheirContent()
    {
        NewGameInActionSlot();
        GameObject panel = GameObjs.QuestPanelObjsDict[GameObjs.QuestPanelObjsDict_ENUM.QuestPanel];
        GameObject[] rows = panel.GetComponent<QuestPanel>().custom_create_units;

        // The opening's quest 1 was replaced in slot 1 by quest 2 of the first story scene (10101).
        Assert.Equal(new[] { 2, 0, 0 }, Player.HasQuestList);
        Assert.True(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].activeSelf);
        panel.GetComponent<Doozy.Engine.UI.UIView>().Show();
        TestGame.RunFrames(3);
        Assert.Equal(new[] { "Earn a living", QUEST_PARAMETER.NO_DATA_STR }, rows.Take(2).Select(u => u.transform.Find("textMesh_title").GetComponent<TMPro.TextMeshProUGUI>().text));
        Assert.False(rows[1].GetComponent<Button>().interactable);
        rows[0].GetComponent<BtnQuestUnit>().OnMouseOver();
        Assert.Equal("Work a job or two and save some money.", GameObjs.QuestPanelObjsDict[GameObjs.QuestPanelObjsDict_ENUM.DescriptionContent].GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.False(GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].activeSelf);

        // Scene 11029 (day 2, tea time, after an action other than an adventure) gives quest 4 in slot 3.
        Click(Place(1));
        TestStory.ToActionSlot();
        Click(Place(0));
        TestStory.ToActionSlot();
        WorkJob(0);
        ConfirmResult();
        Assert.Equal(new[] { 2, 0, 4 }, Player.HasQuestList);
        Assert.Equal(new[] { 0, 0, 1 }, Player.HasQuestNewTipList);
        panel.GetComponent<Doozy.Engine.UI.UIView>().Show();
        TestGame.RunFrames(3);
        Assert.Equal("Hill walk", rows[2].transform.Find("textMesh_title").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.True(rows[2].transform.Find("NewTip").gameObject.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void AdventuresOfferOnlyOwnedPlacesOpenThisWeekThatFitTheTimeLeft()
    {
        NewGameInActionSlot();
        GameObject adventures = GameObjs.AdventurePanelObjsDict[GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel];

        // Monday: City Park and Night Market; Hill Road is not open to the player (and only on Sundays).
        Place(2);
        Assert.Equal(new[] { true, true, false }, adventures.GetComponent<AdventurePanel>().list_group_obj.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf));

        // A Sunday in the last action slot: Hill Road is shown, but its two slots don't fit.
        Click(adventures.transform.Find("BtnClose").gameObject);
        Player.HasAdventureList.Add(3);
        Player.Week = 7;
        Player.ActionTimeNow = 4;
        GameObject hill = Place(2);
        Assert.True(hill.activeSelf);
        Assert.False(hill.GetComponent<Button>().interactable);
        Assert.False(Place(1).activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TheJobButtonClosesOnSundaysWithoutJobsAndWhenTheRobotIsBroken()
    {
        NewGameInActionSlot();
        GameObject menu = GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.MenuBtn];
        Button open = GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen].GetComponent<Button>();
        Player.Week = 7;
        GlobalFuncs.CheckJobBtn();
        Assert.False(menu.activeSelf);
        Assert.True(GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.MenuBtnHoloday].activeSelf);
        Player.Week = 1;
        GlobalFuncs.CheckJobBtn();
        Assert.True(menu.activeSelf);
        Assert.True(open.interactable);
        Player.HasDebuffList.Add((int)DEBUFF_PARAMETER.TYPE_ENUM.JOB_CLOSE);
        GlobalFuncs.CheckJobBtn();
        Assert.False(open.interactable);
        Player.HasDebuffList.Clear();
        Player.HasJobList.Clear();
        GlobalFuncs.CheckJobBtn();
        Assert.False(open.interactable);
        NoExceptions();
    }

    [Fact]
    public void TheJobRateNeedsEveryAttributeGrowsWithThePassAttributeAndDropsWithTheDebuff()
    {
        NewGameInActionSlot();

        // Shop Clerk: needs Drive 10 and Calculation 15 (the player has 20 and 19), passes on Calculation, RateVar1 1.5.
        GameValues.PlayerJobIndex = 1;
        Assert.Equal(0.5f + (19 - 15) * 0.0025f / 1.5f, JobExecute.GetRate(), 5);
        Player.HasDebuffList.Add((int)DEBUFF_PARAMETER.TYPE_ENUM.JOB_FAIL);
        Assert.Equal(0.2f + (19 - 15) * 0.0025f / 1.5f, JobExecute.GetRate(), 5);
        Player.HasDebuffList.Clear();
        Player.Calculation = 1000;
        Assert.Equal(0.95f, JobExecute.GetRate(), 5);
        Player.Calculation = 14;
        Assert.Equal(0f, JobExecute.GetRate(), 5);
        NoExceptions();
    }

    [Fact]
    public void AJobThatAlwaysFailsPaysHalfAndTheMoneyDebuffHalvesThatAgain()
    {
        NewGameInActionSlot();

        // Stability 80 brings one debuff, drawn at random: drawn again until it is the money debuff.
        while (!Player.HasDebuffList.SequenceEqual(new[] { (int)DEBUFF_PARAMETER.TYPE_ENUM.JOB_MONEY_LOST }))
        {
            Player.Bugs = 100;
            TestGame.RunFrames(60);
            Player.Bugs = 80;
            TestGame.RunFrames(60);
        }

        // Street Singer below its Performance need of 15 never succeeds: half of 250, halved again (62.5 rounds to 62).
        int money = Player.Money;
        Player.Performance = 14;
        WorkJob(2);
        Assert.Equal(0, Player.HasJobList.Find(x => x.ID == 3).GoodTime);
        Assert.Equal(money + 62, Player.Money);
        Assert.Equal(80 + 2 * JOB_PARAMETER.JOB_FAIL_ADD_BUG, Player.Bugs);
        ConfirmResult();
        NoExceptions();
    }

    [Fact]
    public void LowStabilityBringsDebuffsAndAtTheBottomCountsDownToTheBadEnding()
    {
        NewGameInActionSlot();
        Transform icons = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform;

        // Stability 60 is in the second band: two debuffs, each with its icon.
        Player.Bugs = 60;
        TestGame.RunFrames(60);
        Assert.Equal(2, Player.HasDebuffList.Distinct().Count());
        Assert.Equal(2, icons.childCount);
        Assert.Equal(-1, Player.DebuffGameOverCountdown);

        // At 10 all five: the job button closes and the countdown starts.
        Player.Bugs = 10;
        TestGame.RunFrames(60);
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Player.HasDebuffList.OrderBy(x => x));
        Assert.Equal(5, icons.childCount);
        Assert.False(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen].GetComponent<Button>().interactable);
        Assert.Equal(DEBUFF_PARAMETER.GAMEOVER_TURN, Player.DebuffGameOverCountdown);

        // Each morning counts down; at 0 conversation 11083 plays.
        Click(Place(1));
        TestStory.ToActionSlot();
        Assert.Equal(1, Player.DebuffGameOverCountdown);
        for (int i = 0; i < 4; i++)
        {
            Click(Place(0));
            Assert.True(TestGame.RunUntil(() =>
            {
                TestStory.Step();
                return TestStory.InActionSlot() || Conversation() == "Ending/11083";
            }));
        }
        Assert.Equal("Ending/11083", Conversation());
        Assert.Equal(0, Player.DebuffGameOverCountdown);

        // Its end records the ending and returns to the start menu.
        Assert.True(TestGame.RunUntil(() =>
        {
            TestStory.Step();
            return Conversation() == null;
        }));
        TestGame.RunFrames(30);
        Assert.Contains(DEBUFF_PARAMETER.GAMEOVER_AVG_ID, Player.HasAVGList);
        Assert.True(GameObjs.StartMenuObj.activeSelf);
        NoExceptions();
    }

    [Fact]
    public void TooltipsShowTheHoveredSkillConceptDebuffAndPlace()
    {
        NewGameInActionSlot();
        TMPro.TextMeshProUGUI tip = GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.Tip].GetComponentInChildren<TMPro.TextMeshProUGUI>();

        // A job's help skill: the parts that carry it (skill 1 is on the Basic Frame).
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen]);
        Click(GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[0]);
        TestGame.RunFrames(60);
        GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobSkillPanel].GetComponent<JobSkillPanel>().list_group_obj.transform.GetChild(0).GetComponent<JobSkillMouseOverEvent>().OnMouseEnter();
        Assert.Contains("Basic Frame", tip.text);

        // An invention's concept: its description.
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnInventOpen]);
        Click(InventionRows(0)[0]);
        TestGame.RunFrames(60);
        GameObjs.InventionPanelObjsDict[GameObjs.InventionPanelObjsDict_ENUM.Group_InventionConcept].transform.GetChild(0).GetComponent<InventionConceptMouseOverEvent>().OnMouseEnter();
        Assert.Contains("A plan for sharper eyes.", tip.text);

        // A debuff icon: its title.
        Player.Bugs = 80;
        TestGame.RunFrames(60);
        GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Group_Debuff].transform.GetChild(0).GetComponent<DebuffMouseEvent>().OnMouseEnter();
        Assert.Contains(Text("EquipmentInfo", "Debuff_Title_" + Player.HasDebuffList[0]), tip.text);

        // A place: its name where the panel shows the location.
        Place(0).GetComponent<BtnAdventureUnitCtrl>().MouseEnter();
        Assert.Equal("City Park", GameObjs.AdventurePanelObjsDict[GameObjs.AdventurePanelObjsDict_ENUM.Location].GetComponent<TMPro.TextMeshProUGUI>().text);
        NoExceptions();
    }

    /// <summary>The title of the conversation running, or null.</summary>
    static string Conversation()
    {
        var state = PixelCrushers.DialogueSystem.DialogueManager.currentConversationState;
        return state == null ? null : PixelCrushers.DialogueSystem.DialogueManager.masterDatabase.GetConversation(state.subtitle.dialogueEntry.conversationID).Title;
    }

    /// <summary>Opens the job panel, works the job of that row and waits for its result.</summary>
    static void WorkJob(int row)
    {
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen]);
        Click(GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[row]);
        Click(GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute]);
        WaitResult();
    }

    /// <summary>Opens the shop, turns to the page of that row of goods, buys it and returns the result message.</summary>
    static string Buy(int row)
    {
        Click(GameObjs.ShopPanelObjsDict[GameObjs.ShopPanelObjsDict_ENUM.MenuBtn]);
        ShopBuyListPanel shop = GameObjs.ShopPanelObjsDict[GameObjs.ShopPanelObjsDict_ENUM.ShopBuyListPanel].GetComponent<ShopBuyListPanel>();
        int units = shop.custom_create_units.Length;
        while (shop.GetNowPage() != row / units + 1)
        {
            Click(shop.GetNowPage() > row / units + 1 ? shop.btn_left_obj : shop.btn_right_obj);
        }
        Click(shop.custom_create_units[row % units]);
        Click(GameObjs.ShopPanelObjsDict[GameObjs.ShopPanelObjsDict_ENUM.ShopBtnExecute]);
        return WaitResult();
    }

    /// <summary>Opens the adventure panel and returns the unit of that place.</summary>
    static GameObject Place(int index)
    {
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnAdventureOpen]);
        return GameObjs.AdventurePanelObjsDict[GameObjs.AdventurePanelObjsDict_ENUM.AdventurePanel].GetComponent<AdventurePanel>().list_group_obj.transform.GetChild(index).gameObject;
    }

    /// <summary>Opens the invention panel, picks the type tab and its row, builds it and waits for the result.</summary>
    static void Invent(int type, int row)
    {
        Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnInventOpen]);
        Click(InventionRows(type)[row]);
        Click(GameObjs.InventionPanelObjsDict[GameObjs.InventionPanelObjsDict_ENUM.InventionBtnExecute]);
        WaitResult();
    }

    /// <summary>The text of that field in the text table, in the language set.</summary>
    static string Text(string table, string field)
    {
        return GameObjs.TextTableResLoadDic[table.ToLower()].GetFieldTextForLanguage(field, GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE));
    }
}
