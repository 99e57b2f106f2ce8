using System;
using System.Linq;
using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.UI;
using static GlobalValues.GameObjs;

/// <summary>
/// What the InGame scene held for the action panels (jobs, equipment, inventions, shop, adventures, backpack,
/// quests), the robot, the tutorial buttons and the job animation.
/// </summary>
public static partial class GameScenes
{
    static partial void SetUpActions(GameInit gameInit)
    {
        // The robot: clicking it talks; its talk and the tutorials show their lines in their own text.
        BtnClickRobot robot = gameInit.RobotObjsDict[RobotObjsDict_ENUM.Robot].GetComponent<BtnClickRobot>();
        robot.GetComponent<Button>().onClick.AddListener(robot.OnBtn);
        Subtitles(gameInit.RobotObjsDict[RobotObjsDict_ENUM.AinoTalkDialogueUI], gameInit.RobotObjsDict[RobotObjsDict_ENUM.AinoTalkTextMesh]);
        // The robot's talk does not wait for a continue: each line ends after its time.
        gameInit.RobotObjsDict[RobotObjsDict_ENUM.AinoTalkDialogueUI].GetComponent<PixelCrushers.DialogueSystem.StandardDialogueUI>().waitForContinue = false;
        Subtitles(gameInit.TutorialObjsDict[TutorialObjsDict_ENUM.DialogueUI], gameInit.TutorialObjsDict[TutorialObjsDict_ENUM.TalkTextMesh]);

        // Jobs: one fixed button per job; the skill rows are made from a template.
        GameObject jobView = gameInit.JobPanelObjsDict[JobPanelObjsDict_ENUM.JobPanel];
        CustomList<JobPanel, BtnJobUnitCtrl>(jobView, 3, false, "textMesh_title", "Images_bg", "unkown", "forBtnChange_LV1", "forBtnChange_LV2", "forBtnChange_LV3");
        Wire<BtnJobExecute>(gameInit.JobPanelObjsDict[JobPanelObjsDict_ENUM.JobBtnExecute], null);
        // The chosen job's description lies in the description view.
        Under(gameInit.JobPanelObjsDict[JobPanelObjsDict_ENUM.DescriptionUIViewObj], gameInit.JobPanelObjsDict[JobPanelObjsDict_ENUM.Job_Description]);
        GameObject skillPanel = Under(jobView, gameInit.JobPanelObjsDict[JobPanelObjsDict_ENUM.JobSkillPanel]);
        skillPanel.SetActive(false);
        JobSkillPanel skills = skillPanel.GetComponent<JobSkillPanel>();
        skills.list_type = CreateListParent.ListType.InLine;
        skills.unit_type = CreateListParent.UnitType.Image;
        skills.create_unit = Template("SkillUnit", "Image_Icon", "TextMesh_Skill");
        skills.create_unit.GetComponent<JobSkillMouseOverEvent>(); // each row's tooltip
        GameObject jobClose = Child(jobView, "BtnClose");
        jobClose.GetComponent<Button>().onClick.AddListener(jobClose.GetComponent<JobPanelClose>().ResetBtnSprite);
        jobClose.GetComponent<Button>().onClick.AddListener(jobClose.GetComponent<BtnToRevertActionTimeImage>().OnBtn);
        jobClose.GetComponent<Button>().onClick.AddListener(() => jobView.GetComponent<UIView>().Hide());
        MenuButton(Under(gameInit.JobPanelObjsDict[JobPanelObjsDict_ENUM.MenuBtn], gameInit.SetActivePanelObjsDict[SetActivePanelObjsDict_ENUM.BtnJobOpen]), jobView, robot);

        // Equipment: a list per equipment type, chosen by the type labels.
        GameObject equipView = gameInit.EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentPanel];
        GameObject equipLists = Under(equipView, gameInit.EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentListPanel]);
        for (int i = 0; i < 3; i++)
        {
            CustomList<EquipmentPanel, BtnEquipmentUnit>(Child(equipLists, "EquipmentList" + i), 4, true, "textMesh_name", "textMesh_Set");
        }
        Labels<BtnEquipmentLabel>(Child(equipView, "Labels"), equipLists);
        foreach (EquipmentPanelObjsDict_ENUM slider in new[] { EquipmentPanelObjsDict_ENUM.MoveSlider_Strength, EquipmentPanelObjsDict_ENUM.MoveSlider_Drive, EquipmentPanelObjsDict_ENUM.MoveSlider_Calculation, EquipmentPanelObjsDict_ENUM.MoveSlider_Performance })
        {
            gameInit.EquipmentPanelObjsDict[slider].GetComponent<MoveSliderControl>().MaxValue = GlobalValues.GAME_PARAMETER.ATTR_MOVE_SLIDER_VALUE_MAX;
        }
        // Equip (and the shop's Buy) start not clickable, as after their use, until a different part (a good) is chosen.
        Wire<BtnEquipExecute>(gameInit.EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentBtnExecute], null).GetComponent<Button>().interactable = false;
        Wire<BtnCloseEquipmentPanel>(Child(equipView, "BtnClose"), equipView);
        MenuButton(Under(gameInit.EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.MenuBtn], gameInit.SetActivePanelObjsDict[SetActivePanelObjsDict_ENUM.BtnEquipOpen]), equipView, robot);

        // Inventions: a list per equipment type, chosen by the type buttons.
        GameObject inventView = gameInit.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.InventionPanel];
        GameObject inventLists = Under(inventView, gameInit.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.InventionListPanel]);
        for (int i = 0; i < 3; i++)
        {
            CustomList<InventionPanel, BtnInventionUnit>(Child(inventLists, "InventionList" + i), 4, true, "textMesh_name", "imageShow_Spot", "image_ATTR");
        }
        Labels<BtnInventionLabel>(Under(inventView, gameInit.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.InventionBtnTypeList]), inventLists);
        Wire<BtnInventExecute>(gameInit.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.InventionBtnExecute], null);
        Under(gameInit.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.PageNoData], gameInit.UITextObjsDict[UITextObjsDict_ENUM.Text_InventionPanel_NoData]);
        Wire<BtnCloseInvention>(Child(inventView, "BtnClose"), inventView);
        // Two concept slots (child 1 the icon, child 2 the name), each with its tooltip.
        Transform concepts = Under(inventView, gameInit.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.Group_InventionConcept]).transform;
        for (int i = 0; i < 2; i++)
        {
            concepts.GetChild(i).GetChild(2);
            concepts.GetChild(i).GetComponent<InventionConceptMouseOverEvent>();
        }
        MenuButton(Under(gameInit.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.MenuBtn], gameInit.SetActivePanelObjsDict[SetActivePanelObjsDict_ENUM.BtnInventOpen]), inventView, robot);

        // Shop: the goods list inside the shop panel.
        GameObject shopView = gameInit.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopPanel];
        CustomList<ShopBuyListPanel, BtnShopBuyUnit>(Under(shopView, gameInit.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopBuyListPanel]), 4, true, "textMesh_name", "textMesh_cost", "textMesh_inventory", "Image_Icon").gameObject.SetActive(true);
        Wire<BtnShopBuyExecute>(gameInit.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopBtnExecute], null).GetComponent<Button>().interactable = false;
        Wire<BtnCloseShop>(Child(shopView, "BtnClose"), shopView);
        MenuButton(gameInit.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.MenuBtn], shopView, robot);

        // Adventures: a place button per place, made from a template with the unit's button script.
        GameObject adventureView = gameInit.AdventurePanelObjsDict[AdventurePanelObjsDict_ENUM.AdventurePanel];
        AdventurePanel places = adventureView.GetComponent<AdventurePanel>();
        places.list_type = CreateListParent.ListType.InLine;
        places.create_unit = Template("PlaceUnit", "image_mark", "FX_Mark", "FX_Node", "FX_H");
        places.on_btn_script = new[] { new TextAsset("") { name = nameof(BtnAdventureUnitCtrl) } };
        // The place unit carries its script, whose MouseEnter/MouseExit its event trigger calls as the pointer comes and goes.
        var place = places.create_unit.AddComponent<BtnAdventureUnitCtrl>();
        OnPointer(places.create_unit, UnityEngine.EventSystems.EventTriggerType.PointerEnter, place, nameof(BtnAdventureUnitCtrl.MouseEnter));
        OnPointer(places.create_unit, UnityEngine.EventSystems.EventTriggerType.PointerExit, place, nameof(BtnAdventureUnitCtrl.MouseExit));
        Wire<BtnAdventureClose>(Child(adventureView, "BtnClose"), adventureView);
        MenuButton(Under(gameInit.AdventurePanelObjsDict[AdventurePanelObjsDict_ENUM.MenuBtn], gameInit.SetActivePanelObjsDict[SetActivePanelObjsDict_ENUM.BtnAdventureOpen]), adventureView, robot);

        // Backpack: the concepts list and the items list.
        GameObject backpackView = gameInit.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.BackpackPanel];
        GameObject backpackLists = Under(backpackView, gameInit.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.BackpackListPanel]);
        backpackLists.SetActive(true);
        for (int i = 0; i < 2; i++)
        {
            CustomList<BackpackPanel, BtnBackpackUnit>(Child(backpackLists, "BackpackList" + i), 4, true, "textMesh_name", "Image_Icon");
        }
        Wire<BtnCloseBackpack>(Child(backpackView, "BtnClose"), backpackView);
        MenuButton(gameInit.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.MenuBtn], backpackView, robot);

        // Quests: a row per quest slot; the plan button of the main menu shows them.
        GameObject questView = gameInit.QuestPanelObjsDict[QuestPanelObjsDict_ENUM.QuestPanel];
        CustomList<QuestPanel, BtnQuestUnit>(questView, 3, false, "textMesh_title", "image_bg", "image_icon", "NewTip");
        GameObject questOpen = Child(gameInit.MainPanelObjsDict[MainPanelObjsDict_ENUM.Panel_MainMenu], "BtnQuestOpen");
        MenuButton(questOpen, questView, robot);
        Child(questView, "BtnClose").GetComponent<Button>().onClick.AddListener(() => questView.GetComponent<UIView>().Hide());

        // The main menu holds its buttons, named as the scene named them, with their labels. The title's blocker, a
        // tutorial's line, the story's stage, a result message, the ending screen and the title lie over it, the robot, the
        // game's panels and the debuff icons while shown, the last two over the settings button too; the name entry lies
        // over the story's stage.
        GameObject mainMenu = gameInit.MainPanelObjsDict[MainPanelObjsDict_ENUM.Panel_MainMenu];
        foreach (GameObject button in new[] { gameInit.JobPanelObjsDict[JobPanelObjsDict_ENUM.MenuBtn], gameInit.JobPanelObjsDict[JobPanelObjsDict_ENUM.MenuBtnHoloday], gameInit.EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.MenuBtn], gameInit.InventionPanelObjsDict[InventionPanelObjsDict_ENUM.MenuBtn], gameInit.AdventurePanelObjsDict[AdventurePanelObjsDict_ENUM.MenuBtn], gameInit.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.MenuBtn], gameInit.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.MenuBtn] })
        {
            Under(mainMenu, button);
        }
        GameObject[] game = { mainMenu, robot.gameObject, jobView, equipView, inventView, shopView, adventureView, backpackView, questView, gameInit.MainPanelObjsDict[MainPanelObjsDict_ENUM.Group_Debuff] };
        foreach (GameObject blocker in new[] { gameInit.MainPanelObjsDict[MainPanelObjsDict_ENUM.OPBlock], gameInit.TutorialObjsDict[TutorialObjsDict_ENUM.TalkTextMesh], gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.ActScene], gameInit.MainTextObjsDict[MainTextObjsDict_ENUM.ResultMessage] })
        {
            Player.Blockers[blocker] = game;
        }
        GameObject[] screen = game.Append(gameInit.MainPanelObjsDict[MainPanelObjsDict_ENUM.BtnSetting]).ToArray();
        Player.Blockers[gameInit.EnddingObjsDict[EnddingObjsDict_ENUM.EnddingObj]] = screen;
        Player.Blockers[GameObject.Find("StartMenuInit").GetComponent<StartMenuInit>().StartMenuObj] = screen;
        Player.Blockers[gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.ActScene].transform.Find("NameInput").gameObject] = new[] { gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.ActScene] };
        gameInit.ShopPanelObjsDict[ShopPanelObjsDict_ENUM.MenuBtn].name = "BtnShopOpen";
        gameInit.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.MenuBtn].name = "BtnBackpackOpen";
        var labels = gameInit.UITextObjsDict;
        Under(gameInit.SetActivePanelObjsDict[SetActivePanelObjsDict_ENUM.BtnJobOpen], labels[UITextObjsDict_ENUM.BtnJob]);
        Under(gameInit.SetActivePanelObjsDict[SetActivePanelObjsDict_ENUM.BtnEquipOpen], labels[UITextObjsDict_ENUM.BtnEquip]);
        Under(gameInit.SetActivePanelObjsDict[SetActivePanelObjsDict_ENUM.BtnInventOpen], labels[UITextObjsDict_ENUM.BtnInvent]);
        Under(gameInit.SetActivePanelObjsDict[SetActivePanelObjsDict_ENUM.BtnAdventureOpen], labels[UITextObjsDict_ENUM.BtnAdventure]);
        Under(gameInit.BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.MenuBtn], labels[UITextObjsDict_ENUM.BtnBackpack]);
        Under(questOpen, labels[UITextObjsDict_ENUM.BtnSchedule]);
        Under(gameInit.JobPanelObjsDict[JobPanelObjsDict_ENUM.MenuBtnHoloday], labels[UITextObjsDict_ENUM.BtnHolidayLock]);

        // Tutorials: the help button and the tutorial's continue button.
        Wire<BtnExecuteTutorial>(Child(gameInit.MainPanelObjsDict[MainPanelObjsDict_ENUM.Panel_MainMenu], "BtnTutorial"), null).TutorialKey = "1000000";
        TutorialBtnContinue next = gameInit.TutorialObjsDict[TutorialObjsDict_ENUM.BtnContinue].GetComponent<TutorialBtnContinue>();
        next.TutorialIDArr = new[] { "1000000", "1111100", "1111110" };
        next.GetComponent<Button>().onClick.AddListener(next.OnBtn);

        // The result message's OK button waits for the message to be typed out.
        gameInit.MainTextObjsDict[MainTextObjsDict_ENUM.ResultMessage].GetComponent<Button>().interactable = false;

        // The main UI graph's "In Game Main Menu" node hides the action panels.
        Doozy.Engine.Nody.Models.Graph graph = Doozy.Engine.Nody.GraphController.Get("MainGameUI").Graph;
        if (graph.GetNodeNameFromNodeId("In Game Main Menu") == null)
        {
            graph.AddNode("In Game Main Menu", () => Array.ForEach(new[]
            {
                JobPanelObjsDict[JobPanelObjsDict_ENUM.JobPanel], EquipmentPanelObjsDict[EquipmentPanelObjsDict_ENUM.EquipmentPanel],
                InventionPanelObjsDict[InventionPanelObjsDict_ENUM.InventionPanel], ShopPanelObjsDict[ShopPanelObjsDict_ENUM.ShopPanel],
                AdventurePanelObjsDict[AdventurePanelObjsDict_ENUM.AdventurePanel], BackpackPanelObjsDict[BackpackPanelObjsDict_ENUM.BackpackPanel],
                QuestPanelObjsDict[QuestPanelObjsDict_ENUM.QuestPanel],
            }, view => view.GetComponent<UIView>().Hide()));
        }
    }

    /// <summary>
    /// A list panel with its fixed units (is_custom): count units under list_group_obj, each a button that runs the
    /// unit script T, with the named children that the units' keys fill.
    /// </summary>
    static TPanel CustomList<TPanel, T>(GameObject panelObj, int count, bool paged, params string[] children) where TPanel : CreateListParent where T : BtnCtrlParent
    {
        TPanel panel = panelObj.GetComponent<TPanel>();
        panel.is_custom = true;
        panel.is_page = paged;
        panel.custom_create_units = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            panel.custom_create_units[i] = Child(panel.list_group_obj, "Unit" + i, children);
            Wire<T>(panel.custom_create_units[i], null);
        }
        return panel;
    }

    /// <summary>An entry of the object's event trigger: on that pointer event it calls the target's method.</summary>
    static void OnPointer(GameObject obj, UnityEngine.EventSystems.EventTriggerType type, UnityEngine.Object target, string method)
    {
        var entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = type };
        entry.callback.AddPersistentListener(target, method);
        obj.GetComponent<UnityEngine.EventSystems.EventTrigger>().triggers.Add(entry);
    }

    /// <summary>A dialogue UI with one subtitle panel that writes the lines into the text.</summary>
    static void Subtitles(GameObject dialogueUI, GameObject text)
    {
        var panel = Child(dialogueUI, "SubtitlePanel").AddComponent<PixelCrushers.DialogueSystem.StandardUISubtitlePanel>();
        panel.subtitleText.textMeshProUGUI = text.GetComponent<TMPro.TextMeshProUGUI>();
        dialogueUI.GetComponent<PixelCrushers.DialogueSystem.StandardDialogueUI>().conversationUIElements.subtitlePanels = new[] { panel };
    }

    /// <summary>Type labels (children of the group) that run T and show the list of their index.</summary>
    static void Labels<T>(GameObject group, GameObject lists) where T : BtnCtrlParent
    {
        for (int i = 0; i < lists.transform.childCount; i++)
        {
            int index = i;
            Wire<T>(group.transform.GetChild(i).gameObject, null).GetComponent<Button>().onClick.AddListener(() =>
            {
                for (int j = 0; j < lists.transform.childCount; j++)
                {
                    lists.transform.GetChild(j).gameObject.SetActive(j == index);
                }
            });
            lists.transform.GetChild(i).gameObject.SetActive(i == 0);
        }
    }

    /// <summary>A main menu button: leaves the main menu (ends a robot talk) and shows the panel's view.</summary>
    static void MenuButton(GameObject button, GameObject view, BtnClickRobot robot)
    {
        button.GetComponent<Button>().onClick.AddListener(() =>
        {
            robot.LeaveMainMenuEvent();
            view.GetComponent<UIView>().Show();
        });
    }

    /// <summary>The button's script T, run by its onClick; then the view (if any) hides, as a close button does.</summary>
    static T Wire<T>(GameObject obj, GameObject hiddenView) where T : BtnCtrlParent
    {
        T script = obj.GetComponent<T>();
        obj.GetComponent<Button>().onClick.AddListener(script.OnBtn);
        if (hiddenView != null)
        {
            obj.GetComponent<Button>().onClick.AddListener(() => hiddenView.GetComponent<UIView>().Hide());
        }
        return script;
    }

    /// <summary>A unit template (a prefab: in no scene) with the named children.</summary>
    static GameObject Template(string name, params string[] children)
    {
        GameObject template = GameObject.CreatePlaceholderAsset(name);
        foreach (string child in children)
        {
            Child(template, child);
        }
        return template;
    }

    /// <summary>A new scene object under the parent, with the named children.</summary>
    static GameObject Child(GameObject parent, string name, params string[] children)
    {
        GameObject obj = GameObject.CreatePlaceholder(name);
        obj.transform.SetParent(parent.transform, false);
        foreach (string child in children)
        {
            Child(obj, child);
        }
        return obj;
    }

    /// <summary>Puts the object under the parent, where the scene held it.</summary>
    static GameObject Under(GameObject parent, GameObject obj)
    {
        obj.transform.SetParent(parent.transform, false);
        return obj;
    }
}
