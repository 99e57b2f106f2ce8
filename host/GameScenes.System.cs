using Doozy.Engine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static GlobalValues.GameObjs;

/// <summary>
/// What the "InGame" scene held for saves, loads, settings, albums, the backlog, the ending and the developer tools
/// (Child, Template and Wire are in GameScenes.Actions.cs).
/// </summary>
public static partial class GameScenes
{
    /// <summary>
    /// The list panels with their unit prefabs, the Yes/No boxes, the setting panel's controls and the scene buttons.
    /// </summary>
    static partial void SetUpSystem(GameInit gameInit)
    {
        var startMenu = GameObject.Find("StartMenuInit").GetComponent<StartMenuInit>();
        // Save and load slots, in game and on the start menu: a slot shows its number and its save date.
        string[] slotTexts = { "TextmeshNotChangeFont_name", "textmesh_noData", "TextmeshNotChangeFont_number" };
        ListPanel<SavePanel, BtnSaveUnit>(gameInit.SavePanelObjsDict[SavePanelObjsDict_ENUM.SavePanel], slotTexts);
        ListPanel<LoadPanel, BtnLoadUnit>(gameInit.LoadPanelObjsDict[LoadPanelObjsDict_ENUM.LoadPanel], slotTexts);
        startMenu.LoadPanelObj.SetActive(false);
        ListPanel<LoadPanel, BtnLoadUnit>(startMenu.LoadPanelObj, slotTexts).isFromStartMenu = true;
        Wire<BtnSaveExecute>(gameInit.SavePanelObjsDict[SavePanelObjsDict_ENUM.SaveBtnExecute], null);
        gameInit.SavePanelObjsDict[SavePanelObjsDict_ENUM.SaveInfo].GetComponent<InputField>(); // the save's note
        Wire<BtnLoadExecute>(gameInit.LoadPanelObjsDict[LoadPanelObjsDict_ENUM.LoadBtnExecute], null);
        foreach (GameObject box in new[] { gameInit.MsgBoxObjsDict[MsgBoxObjsDict_ENUM.SettingYesOrNo], startMenu.LoadConfirmPanelObj })
        {
            box.SetActive(false);
            box.GetComponent<MsgBoxGetButton>().BtnArr = new[] { Child(box, "BtnYes").GetComponent<Button>(), Child(box, "BtnNo").GetComponent<Button>() };
        }

        // The system panel: the settings buttons (in game, in a story) open it, its tab buttons show the settings, save or
        // load tab, a right click closes it.
        GameObject group = gameInit.SettingPanelObjsDict[SettingPanelObjsDict_ENUM.GroupPanelSetting];
        group.SetActive(false);
        group.AddComponent<SettingPanel>();
        group.AddComponent<NormalSettingMouseClickEventUpdate>().rightClick.AddListener(() => SettingToggle(gameInit, MainPanelObjsDict_ENUM.BtnSetting).isOn = false);
        group.AddComponent<AVGSettingMouseClickEventUpdate>().rightClick.AddListener(() => SettingToggle(gameInit, MainPanelObjsDict_ENUM.BtnSettingAVG).isOn = false);
        Toggle setting = SettingToggle(gameInit, MainPanelObjsDict_ENUM.BtnSetting);
        setting.onValueChanged.AddListener(setting.gameObject.AddComponent<ToggleSetting>().OnBtn);
        setting.onValueChanged.AddListener(group.SetActive);
        Toggle avgSetting = SettingToggle(gameInit, MainPanelObjsDict_ENUM.BtnSettingAVG);
        avgSetting.onValueChanged.AddListener(avgSetting.gameObject.AddComponent<ToggleAVGSetting>().OnBtn);
        avgSetting.onValueChanged.AddListener(group.SetActive);
        GameObject[] tabs = { gameInit.SettingPanelObjsDict[SettingPanelObjsDict_ENUM.SettingPanel], gameInit.SavePanelObjsDict[SavePanelObjsDict_ENUM.SavePanel], gameInit.LoadPanelObjsDict[LoadPanelObjsDict_ENUM.LoadPanel] };
        SettingPanelObjsDict_ENUM[] tabButtons = { SettingPanelObjsDict_ENUM.BtnSetting, SettingPanelObjsDict_ENUM.BtnSave, SettingPanelObjsDict_ENUM.BtnLoad };
        UITextObjsDict_ENUM[] tabLabels = { UITextObjsDict_ENUM.Textmesh_set, UITextObjsDict_ENUM.Textmesh_save, UITextObjsDict_ENUM.Textmesh_load };
        for (int i = 0; i < tabs.Length; i++)
        {
            Under(gameInit.SettingPanelObjsDict[tabButtons[i]], gameInit.UITextObjsDict[tabLabels[i]]);
            tabs[i].transform.SetParent(group.transform, false);
            GameObject shown = tabs[i];
            gameInit.SettingPanelObjsDict[tabButtons[i]].GetComponent<Button>().onClick.AddListener(() => System.Array.ForEach(tabs, tab => tab.SetActive(tab == shown)));
        }
        var other = Child(tabs[0], "SettingOtherPanel").AddComponent<SettingOtherPanel>();
        other.BtnLanguageLeft.onClick.AddListener(other.OnBtnLanguageLeft);
        other.BtnLanguageRight.onClick.AddListener(other.OnBtnLanguageRight);
        other.BtnScreenLeft.onClick.AddListener(other.OnBtnScreenLeft);
        other.BtnScreenRight.onClick.AddListener(other.OnBtnScreenRight);
        other.BtnResolutionLeft.onClick.AddListener(other.OnBtnResolutionLeft);
        other.BtnResolutionRight.onClick.AddListener(other.OnBtnResolutionRight);
        other.SliderVolume.onValueChanged.AddListener(other.SliderVolume.gameObject.AddComponent<SettingSliderVolumeAll>().OnSliderValueChanged);
        other.SliderBGM.onValueChanged.AddListener(other.SliderBGM.gameObject.AddComponent<SettingSliderVolumeBGM>().OnSliderValueChanged);
        other.SliderSound.onValueChanged.AddListener(other.SliderSound.gameObject.AddComponent<SettingSliderVolumeSound>().OnSliderValueChanged);
        other.SliderSpeed.onValueChanged.AddListener(other.TalkSpeedOnSliderValueChanged);
        other.SliderDialogue.onValueChanged.AddListener(other.TalkFrameOnSliderValueChanged);
        other.SliderAutoWait.onValueChanged.AddListener(other.AutoWaitOnSliderValueChanged);
        // The sample line types at the text speed; the sliders' event triggers: releasing one dings, and the speed
        // sliders replay the sample line.
        UnityEngine.Object.DestroyImmediate(other.TalkTextEffect.gameObject);
        other.TalkTextEffect = gameInit.UITextObjsDict[UITextObjsDict_ENUM.Textmesh_example].AddComponent<PixelCrushers.DialogueSystem.TextMeshProTypewriterEffect>();
        OnPointer(other.SliderVolume.gameObject, EventTriggerType.PointerUp, other.SliderVolume.GetComponent<SettingSliderVolumeAll>(), nameof(SettingSliderVolumeAll.PointerUp));
        OnPointer(other.SliderBGM.gameObject, EventTriggerType.PointerUp, other, nameof(SettingOtherPanel.SliderPointerUp));
        OnPointer(other.SliderSound.gameObject, EventTriggerType.PointerUp, other.SliderSound.GetComponent<SettingSliderVolumeSound>(), nameof(SettingSliderVolumeSound.PointerUp));
        OnPointer(other.SliderSpeed.gameObject, EventTriggerType.PointerUp, other, nameof(SettingOtherPanel.TalkSpeedSliderPointerUp));
        OnPointer(other.SliderDialogue.gameObject, EventTriggerType.PointerUp, other, nameof(SettingOtherPanel.SliderPointerUp));
        OnPointer(other.SliderAutoWait.gameObject, EventTriggerType.PointerUp, other, nameof(SettingOtherPanel.AutoWaitSliderPointerUp));
        var reset = Wire<BtnSettingReset>(Child(tabs[0], "BtnSettingReset"), null);
        UnityEngine.Object.DestroyImmediate(reset.panel.gameObject);
        reset.panel = other;
        Under(reset.gameObject, gameInit.UITextObjsDict[UITextObjsDict_ENUM.Text_Btn_Reset]);
        // The mute button restores the saved mute state on the audio player's sources when the scene loads.
        startMenu.AudioPlayerObj.GetComponent<AudioPlayer>().audioCtrl = new[] { startMenu.AudioPlayerObj.GetComponent<AudioSource>() };
        var mute = GameObject.CreatePlaceholder("BtnMute").AddComponent<BtnMute>();
        mute.btnImageArr = new[] { new Sprite { name = "Mute_Off" }, new Sprite { name = "Mute_On" } };
        mute.GetComponent<Button>().onClick.AddListener(mute.OnBtn);

        // Albums: the CG and memory lists, the CG slide show, the album and member buttons of the start menu.
        foreach (AlbumObjsDict_ENUM panel in new[] { AlbumObjsDict_ENUM.PanelCG, AlbumObjsDict_ENUM.PanelMemory, AlbumObjsDict_ENUM.Panel_SliderShow_CG })
        {
            gameInit.AlbumObjsDict[panel].transform.SetParent(gameInit.AlbumObjsDict[AlbumObjsDict_ENUM.PanelAlbum].transform, false);
            gameInit.AlbumObjsDict[panel].SetActive(false);
        }
        ListPanel<AlbumCGPanel, BtnCGUnit>(gameInit.AlbumObjsDict[AlbumObjsDict_ENUM.PanelCG], "image_thumbnail");
        ListPanel<AlbumMemoryPanel, BtnMemoryUnit>(gameInit.AlbumObjsDict[AlbumObjsDict_ENUM.PanelMemory], "image_thumbnail");
        var slideShow = gameInit.AlbumObjsDict[AlbumObjsDict_ENUM.Panel_SliderShow_CG].AddComponent<CGSliderShowPanel>();
        slideShow.thisPanelUIView = slideShow.GetComponent<UIView>();
        slideShow.leftClick.AddListener(slideShow.MouseLeftClick);
        slideShow.rightClick.AddListener(() => slideShow.thisPanelUIView.Hide(false));
        slideShow.BtnLeft.onClick.AddListener(slideShow.OnBtnLeft);
        slideShow.BtnRight.onClick.AddListener(slideShow.OnBtnRight);
        var titleLabels = startMenu.StartMenuUITextObjsDict;
        GameObject album = gameInit.AlbumObjsDict[AlbumObjsDict_ENUM.PanelAlbum];
        BtnAlbum albumButton = Wire<BtnAlbum>(Child(startMenu.StartMenuObj, "BtnAlbum"), null);
        albumButton.GetComponent<Button>().onClick.AddListener(() => album.SetActive(true));
        Player.Blockers[album] = new[] { startMenu.StartMenuObj };
        Under(albumButton.gameObject, titleLabels[StartMenuUITextObjsDict_ENUM.Text_Btn_Memory]);
        // The album's buttons show its pictures or its memories, or close it.
        foreach ((string name, UITextObjsDict_ENUM label, AlbumObjsDict_ENUM shown) in new[] { ("BtnCG", UITextObjsDict_ENUM.AlbumBtnTextCG, AlbumObjsDict_ENUM.PanelCG), ("BtnMemory", UITextObjsDict_ENUM.AlbumBtnTextMemory, AlbumObjsDict_ENUM.PanelMemory) })
        {
            LabelledButton(album, name, gameInit.UITextObjsDict[label], () =>
            {
                gameInit.AlbumObjsDict[AlbumObjsDict_ENUM.PanelCG].SetActive(shown == AlbumObjsDict_ENUM.PanelCG);
                gameInit.AlbumObjsDict[AlbumObjsDict_ENUM.PanelMemory].SetActive(shown == AlbumObjsDict_ENUM.PanelMemory);
            });
        }
        LabelledButton(album, "BtnBack", gameInit.UITextObjsDict[UITextObjsDict_ENUM.AlbumBtnTexBackStartMenu], () => album.SetActive(false));
        GameObject members = gameInit.AchievementSetActivePanelObjsDict[AchievementSetActivePanelObjsDict_ENUM.Active_Btn_Members];
        members.transform.SetParent(startMenu.StartMenuObj.transform, false);
        Under(members, titleLabels[StartMenuUITextObjsDict_ENUM.Text_Btn_Members]);
        Wire<BtnMember>(members, null).GetComponent<Button>().onClick.AddListener(() => gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.Group_Btns_MembersLink].SetActive(true));
        Wire<BtnAlbumModeClose>(gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.BtnBtnAlbumModeClose], null);

        // The story's backlog, its fast-forward, auto and hide buttons, and a click on the story screen continuing it.
        ListPanel<LogPanel, RectTransform>(gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.Panel_Log], "TextMesh_name", "TextMesh_dialogue");
        Toggle fastForward = gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.ToggleFastForward].GetComponent<Toggle>();
        fastForward.onValueChanged.AddListener(fastForward.gameObject.AddComponent<ToggleAVGFastForward>().OnBtn);
        Toggle auto = gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.ToggleAuto].GetComponent<Toggle>();
        auto.onValueChanged.AddListener(auto.gameObject.AddComponent<ToggleAVGAuto>().OnBtn);
        // The hide button hides the text box and its menu; then a click on the stage shows them again.
        GameObject[] textBox = { gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.MenuAndTalkFrame], gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.Panel_Dialogue] };
        var screenClose = gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.BtnClose].AddComponent<BtnAVGScreenClose>();
        var screenShow = Child(gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.ActScene], "BtnScreenToShowAVGTalk").AddComponent<BtnScreenToShowAVGTalk>();
        screenClose.GetComponent<Button>().onClick.AddListener(screenClose.OnBtn);
        screenClose.GetComponent<Button>().onClick.AddListener(() => { System.Array.ForEach(textBox, box => box.SetActive(false)); screenShow.gameObject.SetActive(true); });
        screenShow.GetComponent<Button>().onClick.AddListener(screenShow.OnBtn);
        screenShow.GetComponent<Button>().onClick.AddListener(() => { System.Array.ForEach(textBox, box => box.SetActive(true)); screenShow.gameObject.SetActive(false); });
        screenShow.gameObject.SetActive(false);
        // The backlog button opens the backlog; a right click closes it.
        GameObject backlog = gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.Panel_Log];
        gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.BtnLog].GetComponent<Button>().onClick.AddListener(() => backlog.SetActive(true));
        backlog.AddComponent<MouseClickEventUpdate>().rightClick.AddListener(() => backlog.SetActive(false));
        var storyClick = gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.Talk_Frame].AddComponent<MouseClickEventVision>();
        storyClick.leftClick.AddListener(() => gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<PixelCrushers.DialogueSystem.StandardDialogueUI>().OnContinueConversation());

        // The title's load, options and quit buttons open their panels; the title's load panel has a back button.
        LabelledButton(startMenu.StartMenuObj, "BtnGameStartLoad", titleLabels[StartMenuUITextObjsDict_ENUM.Text_Btn_GameStartLoad], () => startMenu.LoadPanelObj.SetActive(true));
        LabelledButton(startMenu.StartMenuObj, "BtnGameStartSetting", titleLabels[StartMenuUITextObjsDict_ENUM.Text_Btn_GameStartSetting], () =>
        {
            SettingToggle(gameInit, MainPanelObjsDict_ENUM.BtnSetting).isOn = true;
            gameInit.SettingPanelObjsDict[SettingPanelObjsDict_ENUM.BtnSetting].GetComponent<Button>().onClick.Invoke();
        });
        LabelledButton(startMenu.StartMenuObj, "BtnGameStartExit", titleLabels[StartMenuUITextObjsDict_ENUM.Text_Btn_GameStartExit], () => startMenu.ThisEndConfirmPanel.GetComponent<UIView>().Show());
        LabelledButton(startMenu.LoadPanelObj, "BtnReturn", titleLabels[StartMenuUITextObjsDict_ENUM.StartMenu_Load_Return], () => startMenu.LoadPanelObj.SetActive(false));
        LabelledButton(startMenu.ThisEndConfirmPanel, "BtnNo", titleLabels[StartMenuUITextObjsDict_ENUM.Textmesh_ReturnStartMenu_No], () => startMenu.ThisEndConfirmPanel.GetComponent<UIView>().Hide());

        // The ending's result button; quitting, the exit confirmation and a link.
        Under(Wire<BtnEnddingReault>(Child(gameInit.EnddingObjsDict[EnddingObjsDict_ENUM.EnddingObj], "BtnEnddingReault"), null).gameObject, gameInit.UITextObjsDict[UITextObjsDict_ENUM.Text_Click_Here]);
        startMenu.ThisEndConfirmPanel.SetActive(false);
        Under(Wire<BtnExitGame>(Child(startMenu.ThisEndConfirmPanel, "BtnExitGame"), null).gameObject, titleLabels[StartMenuUITextObjsDict_ENUM.Textmesh_ReturnStartMenu_Yes]);
        Wire<BtnOpenURLLink>(Child(gameInit.AVGPanelObjsDict[AVGPanelObjsDict_ENUM.Group_Btns_MembersLink], "BtnOpenURLLink"), null);

        // The developer's overlay: the message log, the player data and the parameter panel, which its button opens.
        gameInit.SystemMsgScrollViewObj.transform.SetParent(gameInit.GodModeObj.transform, false);
        gameInit.PlayerDataScrollViewObj.transform.SetParent(gameInit.GodModeObj.transform, false);
        GameObject parameters = Child(gameInit.GodModeObj, "SetParameterPanel");
        parameters.SetActive(false);
        var setParameter = ListPanel<SetParameterPanel, BtnSetParameter>(parameters, "text_parameterNameAndNowValue", "InputField_value");
        parameters.GetComponent<SetParameterPanel>().btn_type = CreateListParent.BtnType.Mydata;
        setParameter.parameterNameText = setParameter.transform.Find("text_parameterNameAndNowValue").gameObject;
        setParameter.parameterInputField = setParameter.transform.Find("InputField_value").gameObject;
        Child(gameInit.GodModeObj, "BtnSetParameterPanel").GetComponent<Button>().onClick.AddListener(() => parameters.SetActive(!parameters.activeSelf));

        // The developer's test launcher (its button plays the test story again). A published build by default; its
        // Inspector values for a developer's run come from GAME_TEST_TITLE (the story to play, from a copy of the
        // dialogue database) and GAME_CHECK_FILE (check the data files at start).
        var test = Child(gameInit.GodModeObj, "TestConversation").AddComponent<TestConversation>();
        test.TestTitle = System.Environment.GetEnvironmentVariable("GAME_TEST_TITLE");
        test.IsTest = test.TestTitle != null;
        test.IsCheckFile = System.Environment.GetEnvironmentVariable("GAME_CHECK_FILE") != null;
        test.isPublished = !test.IsTest && !test.IsCheckFile;
        test.Language = GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
        test.TestDatabase = new PixelCrushers.DialogueSystem.DialogueDatabase();
        test.TestDatabase.actors.AddRange(PixelCrushers.DialogueSystem.DialogueManager.masterDatabase.actors);
        test.TestDatabase.variables.AddRange(PixelCrushers.DialogueSystem.DialogueManager.masterDatabase.variables);
        test.TestDatabase.conversations.AddRange(PixelCrushers.DialogueSystem.DialogueManager.masterDatabase.conversations);
        test.GetComponent<Button>().onClick.AddListener(test.OnBtn);
    }

    /// <summary>A button of a panel, with its label, that does what the scene's button did.</summary>
    static void LabelledButton(GameObject panel, string name, GameObject label, UnityEngine.Events.UnityAction onClick)
    {
        GameObject button = Child(panel, name);
        Under(button, label);
        button.GetComponent<Button>().onClick.AddListener(onClick);
    }

    /// <summary>
    /// Adds the list component to the panel with an in-line unit prefab holding the named child objects and the unit script.
    /// </summary>
    static TUnit ListPanel<TList, TUnit>(GameObject panel, params string[] children) where TList : CreateListParent where TUnit : Component
    {
        var list = panel.AddComponent<TList>();
        list.list_type = CreateListParent.ListType.InLine;
        list.create_unit = Template(typeof(TUnit).Name + "Unit", children);
        return list.create_unit.AddComponent<TUnit>();
    }

    /// <summary>
    /// The toggle of a setting button of the main panel.
    /// </summary>
    static Toggle SettingToggle(GameInit gameInit, MainPanelObjsDict_ENUM button)
    {
        return gameInit.MainPanelObjsDict[button].GetComponentInChildren<Toggle>();
    }
}
