/*
 * Builds small UI components on scene objects, or takes them from the running game's panels, and
 * drives them with frames, pointer events and clicks. Each test then checks what is visible: text
 * values, sprites, alpha, positions, which objects are active, the playing music clip and the log.
 * Most tests begin with TestGame.Start or a TestStory/TestActions helper that brings up a game.
 * Log checks count only the Debug.history lines written after a marker taken beforehand. Objects
 * built here are created inactive through SceneObject, and their fields are set before they are
 * turned on.
 */
using System.Linq;
using Doozy.Engine.UI;
using GlobalValues;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The small UI parts (job 23): number and slider animations, the typewriter, the long press, sound and panel
/// buttons, tooltips from a text table. Each sits on a scene object as the scene would hold it (a placeholder of
/// the host's scene, or an object made here with its Inspector fields set), driven by frames, pointer events and
/// clicks.
/// </summary>
public class MinorUiTests
{
    /// <summary>
    /// Read on each use, so it returns whichever record GameValues holds at that moment rather than
    /// one captured earlier.
    /// </summary>
    static PlayerData Player
    {
        get { return GameValues.PlayerData; }
    }

    /// <summary>An object of the scene made inactive, so its Inspector fields are set before its Awake runs.</summary>
    static GameObject SceneObject(string name)
    {
        var obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    /// <summary>The text of a TextMeshPro object.</summary>
    static string Text(GameObject obj)
    {
        return obj.GetComponent<TMPro.TextMeshProUGUI>().text;
    }

    [Fact]
    public void MoneyCountsUpOnItsTextInStepsAlsoWhileHidden()
    {
        TestStory.NewGame();
        GameObject money = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Text_Player_Money];
        // Sixty frames let any count already running settle, so the text starts equal to the
        // current money.
        TestGame.RunFrames(60);
        int start = Player.Money;
        Assert.Equal(start.ToString(), Text(money));
        Player.Money = start + 1000;
        // Five frames after a +1000 change, the text is expected strictly between the old and the
        // new value, which shows it steps rather than jumps.
        TestGame.RunFrames(5);
        Assert.InRange(int.Parse(Text(money)), start + 1, start + 999);
        Assert.True(TestGame.RunUntil(() => Text(money) == (start + 1000).ToString(), 60));

        // A hidden text counts once it is shown again.
        money.SetActive(false);
        Player.Money = start;
        TestGame.RunFrames(30);
        // After 30 hidden frames the text still shows start + 1000: it has not moved toward the
        // lowered value while inactive.
        Assert.Equal((start + 1000).ToString(), Text(money));
        money.SetActive(true);
        Assert.True(TestGame.RunUntil(() => Text(money) == start.ToString(), 60));
    }

    [Fact]
    public void TheDateDigitsShowMonthAndDayOfTheTurn()
    {
        TestStory.NewGame();
        GameObject monthObj = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Text_Turns_Month];
        GameObject dayObj = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.Text_Turns_Day];
        Sprite[] digitSprites = monthObj.GetComponentInChildren<NumbersCtrl>().numbers;
        // The ten digit sprites must all differ; otherwise the sprite comparisons below could not
        // tell one digit from another.
        Assert.Equal(10, digitSprites.Distinct().Count());
        Player.Turns = 45;
        Transform month = monthObj.GetComponentInChildren<NumbersCtrl>().groupObj.transform;
        Transform day = dayObj.GetComponentInChildren<NumbersCtrl>().groupObj.transform;
        // For turn 45 the month shows digit 7 in its first child and hides the second by alpha 0;
        // the day shows 5 in its first child and 1 in its second, both visible.
        Assert.Equal(digitSprites[7], month.GetChild(0).GetComponent<Image>().sprite);
        Assert.Equal(0f, month.GetChild(1).GetComponent<Image>().color.a);
        Assert.Equal(digitSprites[5], day.GetChild(0).GetComponent<Image>().sprite);
        Assert.Equal(digitSprites[1], day.GetChild(1).GetComponent<Image>().sprite);
        Assert.Equal(1f, day.GetChild(1).GetComponent<Image>().color.a);
    }

    [Fact]
    public void TheAttributeSliderMovesToTheStrengthShownOnTheEquipmentPanel()
    {
        TestActions.NewGameInActionSlot();
        Transform slider = GameObjs.EquipmentPanelObjsDict[GameObjs.EquipmentPanelObjsDict_ENUM.MoveSlider_Strength].transform;
        Player.Strength += 300; // as a story result raises it
        TestActions.Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnEquipOpen]);
        // Maps strength 0..1500 onto x from -403 to 0; for example, strength 600 gives -403 + 403
        // * 0.4 = -241.8.
        float goal = -403 + 403 * (Player.Strength / 1500f);
        // Just after the panel opens, the slider must still be short of the goal, which shows it
        // moves there over frames rather than being placed.
        Assert.InRange(slider.localPosition.x, -403, goal - 0.01f);
        Assert.True(TestGame.RunUntil(() => slider.localPosition.x == goal, 60), "slider at " + slider.localPosition.x + ", not " + goal);
        TestActions.NoExceptions();
    }

    [Fact]
    public void TheResultTypewriterShowsTheTextStepByStepWithItsTagsWholeAndClosed()
    {
        TestStory.NewGame();
        GameObject box = GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.ResultMessage];
        const string message = "<color='#ff0000'>Got <i>30</i></color> coins";
        bool closed = false;
        GlobalFuncs.MainMessage(box, message, () => { }, () => closed = true);
        var shown = new System.Collections.Generic.List<string>();
        Button ok = box.GetComponentInChildren<Button>();
        // Records each distinct text the box shows, frame by frame, until the OK button becomes
        // interactable, which marks the end of the typing.
        Assert.True(TestGame.RunUntil(() =>
        {
            string text = box.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
            if (shown.Count == 0 || shown[shown.Count - 1] != text)
            {
                shown.Add(text);
            }
            return ok.interactable;
        }, 120));
        // From the first letter on (before it, the box may still hold an earlier message): a step per letter.
        shown = shown.SkipWhile(text => text != "<color='#ff0000'>G</color>").ToList();
        Assert.Equal(message, shown[shown.Count - 1]);
        Assert.Contains("<color='#ff0000'>Got <i>3</i></color>", shown);
        Assert.Contains("<color='#ff0000'>Got <i>30</i></color> c", shown);
        // Twelve snapshots for the twelve visible letters of "Got 30 coins": tags add no steps,
        // and each partial text keeps its open tags closed, as in "<color='#ff0000'>Got
        // <i>3</i></color>".
        Assert.Equal("Got 30 coins".Length, shown.Count);
        ok.onClick.Invoke();
        // The second callback passed to MainMessage runs only after OK is pressed and the box has
        // closed.
        Assert.True(TestGame.RunUntil(() => closed, 120));
    }

    [Fact]
    public void ALongPressFiresAfterItsTimeAndSwallowsTheReleaseClick()
    {
        TestGame.Start();
        GameObject obj = SceneObject("BtnLongPress");
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        obj.AddComponent<BtnCtrlTest>();
        obj.SetActive(true);
        EventTrigger trigger = obj.GetComponent<EventTrigger>();
        // Marks the log position so that only lines written from here on are compared.
        int log = Debug.history.Count;

        // A short press clicks once.
        trigger.Fire(EventTriggerType.PointerDown, new PointerEventData());
        TestGame.RunFrames(10);
        trigger.Fire(EventTriggerType.PointerUp, new PointerEventData());
        button.onClick.Invoke();
        // Waits longer than the long-press time (seconds times 60 frames, as this test counts
        // them), so a long press would have fired by now if the short press had started one.
        TestGame.RunFrames((int)(BtnValues.LONG_PRESSED_SECOND * 60) + 10);
        Assert.Equal(new[] { "[Log] OnBtn" }, Debug.history.Skip(log));

        // Held down, the long press fires after LONG_PRESSED_SECOND, and the release does not click.
        log = Debug.history.Count;
        trigger.Fire(EventTriggerType.PointerDown, new PointerEventData());
        // Five frames short of the long-press time nothing is logged; ten frames later the long
        // press has fired once.
        TestGame.RunFrames((int)(BtnValues.LONG_PRESSED_SECOND * 60) - 5);
        Assert.Empty(Debug.history.Skip(log));
        TestGame.RunFrames(10);
        Assert.Equal(new[] { "[Log] enter longPressFunc()" }, Debug.history.Skip(log));
        trigger.Fire(EventTriggerType.PointerUp, new PointerEventData());
        button.onClick.Invoke();
        // The click that follows the release after a long press adds no OnBtn line.
        Assert.Equal(new[] { "[Log] enter longPressFunc()" }, Debug.history.Skip(log));
    }

    [Fact]
    public void TheTimeSliderCountsDownAndHoldsWhileStopped()
    {
        TestGame.Start();
        GameObject obj = SceneObject("TimeSlider");
        TimeSliderCount count = obj.AddComponent<TimeSliderCount>();
        count.timeSlider = new GameObject("Slider");
        Slider slider = count.timeSlider.AddComponent<Slider>();
        obj.SetActive(true);
        // After 61 frames the value is expected near the middle, so a full run takes about 120
        // frames; the 30 stopped frames leave it there, and the 70 frames after the restart are
        // enough to reach 0.
        TestGame.RunFrames(61);
        Assert.InRange(slider.normalizedValue, 0.45f, 0.55f);
        count.stopTimeSlider();
        TestGame.RunFrames(30);
        Assert.InRange(slider.normalizedValue, 0.45f, 0.55f);
        count.startTimeSlider();
        TestGame.RunFrames(70);
        Assert.Equal(0f, slider.normalizedValue);
        // getNowTime also ends at 0 and does not go below.
        Assert.Equal(0f, count.getNowTime());
    }

    [Fact]
    public void SoundButtonsAndAnimationsSwitchTheMusic()
    {
        TestGame.Start();
        string now = GameObjs.AudioBGMCtrl.AudioSource.clip.name;
        // Picks whichever of the two known tracks is not playing now, so each switch below can be
        // seen in the clip name.
        string other = now == GAME_PARAMETER.BGM_START_MENU ? GameValues.NowBGMName : GAME_PARAMETER.BGM_START_MENU;

        // A button that plays a sound (here music: the other one).
        GameObject btn = SceneObject("BtnMusic");
        btn.AddComponent<Image>();
        btn.AddComponent<Button>();
        BtnAudioPlayWithSoundy play = btn.AddComponent<BtnAudioPlayWithSoundy>();
        play.Kind = "BGM";
        play.AudioName = other;
        btn.SetActive(true);
        btn.GetComponent<Button>().onClick.AddListener(play.OnBtn);
        btn.GetComponent<Button>().onClick.Invoke();
        Assert.True(TestGame.RunUntil(() => GameObjs.AudioBGMCtrl.AudioSource.clip.name == other, 120));

        // An animation state that plays one when entered (its controller's default state, entered when shown).
        var anime = new GameObject("Anime").AddComponent<Animator>();
        anime.AddBehaviour(new AnimeNodeAudioPlay { Kind = "BGM", AudioName = now });
        // Setting the default state enters it, and that entry is what starts the clip named by the
        // behaviour.
        anime.defaultState = "Show";
        Assert.True(TestGame.RunUntil(() => GameObjs.AudioBGMCtrl.AudioSource.clip.name == now, 120));

        // An object that plays one each time it is shown.
        GameObject shown = SceneObject("AudioObj");
        AnimeResetAudioPlayWithSoundy reset = shown.AddComponent<AnimeResetAudioPlayWithSoundy>();
        reset.Kind = "BGM";
        reset.AudioName = other;
        shown.SetActive(true);
        Assert.True(TestGame.RunUntil(() => GameObjs.AudioBGMCtrl.AudioSource.clip.name == other, 120));

        // Without a sound name the button only reports it.
        int log = Debug.history.Count;
        play.AudioName = "";
        btn.GetComponent<Button>().onClick.Invoke();
        TestGame.RunFrames(60);
        Assert.Equal(other, GameObjs.AudioBGMCtrl.AudioSource.clip.name);
        Assert.Contains(Debug.history.Skip(log), line => line.Contains("Kind與AudioName不能為空字串"));
    }

    [Fact]
    public void APanelButtonFadesOnePanelOutAndTheOtherIn()
    {
        TestGame.Start();
        GameObject before = new GameObject("PanelBefore"), after = new GameObject("PanelAfter");
        before.AddComponent<CanvasGroup>();
        after.AddComponent<CanvasGroup>();
        // The panel to show starts inactive, so the test can check that the click turns it on at
        // once.
        after.SetActive(false);
        GameObject btn = SceneObject("BtnChangePanel");
        btn.AddComponent<Image>();
        btn.AddComponent<Button>();
        ChangePanelMonoCtrl change = btn.AddComponent<ChangePanelMonoCtrl>();
        change.values = new ChangePanelCtrlValues { change_method = ChangePanelCtrlValues.ChangeMethods.Default };
        change.values.panel_dis.Add(before);
        change.values.panel_act.Add(after);
        btn.SetActive(true);
        btn.GetComponent<Button>().onClick.AddListener(change.OnBtn);

        btn.GetComponent<Button>().onClick.Invoke();
        // The panel to show is active right after the click, while its alpha still fades in over
        // the following frames.
        Assert.True(after.activeSelf);
        TestGame.RunFrames(30);
        Assert.InRange(after.GetComponent<CanvasGroup>().alpha, 0.1f, 0.9f);
        // Thirty frames in, both panels are still active in mid-fade; after seventy, the old panel
        // is off and the new one is fully opaque and listed as displayed.
        Assert.True(before.activeSelf);
        TestGame.RunFrames(40);
        Assert.False(before.activeSelf);
        Assert.Equal(1f, after.GetComponent<CanvasGroup>().alpha);
        Assert.Contains(after, PanelValues.DisplayPanelNow);

        // A button without a panel to hide hides every panel on show, at once in the Temp way.
        GameObject other = SceneObject("PanelOther");
        btn = SceneObject("BtnToOther");
        btn.AddComponent<Image>();
        btn.AddComponent<Button>();
        change = btn.AddComponent<ChangePanelMonoCtrl>();
        change.values = new ChangePanelCtrlValues();
        // A null entry in panel_dis stands for having no panel to hide.
        change.values.panel_dis.Add(null);
        change.values.panel_act.Add(other);
        btn.SetActive(true);
        change.OnBtn();
        Assert.False(after.activeSelf);
        Assert.True(other.activeSelf);
        // Only the newly shown panel is left in DisplayPanelNow; the panel from the first part has
        // been turned off.
        Assert.Equal(new[] { other }, PanelValues.DisplayPanelNow);
    }

    [Fact]
    public void AnAlwaysSelectedButtonKeepsItsSelectedLookUntilShownAgain()
    {
        TestGame.Start();
        Sprite normal = new Sprite { name = "tab_normal" }, selected = new Sprite { name = "tab_selected" };
        GameObject btn = SceneObject("BtnTab");
        btn.AddComponent<Image>().sprite = normal;
        Button button = btn.AddComponent<Button>();
        button.transition = Selectable.Transition.SpriteSwap;
        button.spriteState = new SpriteState { selectedSprite = selected };
        BtnAlwaysSelect always = btn.AddComponent<BtnAlwaysSelect>();
        btn.SetActive(true);
        // AlwaysSelect runs on click and swaps in the selected sprite of the SpriteSwap state.
        button.onClick.AddListener(always.AlwaysSelect);
        button.onClick.Invoke();
        Assert.Equal(selected, button.image.sprite);
        btn.SetActive(false);
        // Turning the object off and on again restores the normal sprite.
        btn.SetActive(true);
        Assert.Equal(normal, button.image.sprite);
    }

    [Fact]
    public void ADestroyEventRemovesItsObjectAtTheFramesEnd()
    {
        TestGame.Start();
        var parent = new GameObject("Effects");
        var effect = new GameObject("Effect");
        effect.transform.SetParent(parent.transform, false);
        effect.AddComponent<DestroyEvent>().DoDestroy();
        // DoDestroy does not remove the object at once: it is still a child until the frame ends.
        Assert.Equal(1, parent.transform.childCount);
        TestGame.RunFrames(1);
        // Unity's overloaded == reports a destroyed object as null, so this checks the destruction
        // and not the variable.
        Assert.True(effect == null);
        Assert.Equal(0, parent.transform.childCount);
    }

    [Fact]
    public void TheJobPanelsCloseButtonPutsThePreviewedTimeSlotsBack()
    {
        TestActions.NewGameInActionSlot();
        TestActions.Click(GameObjs.SetActivePanelObjsDict[GameObjs.SetActivePanelObjsDict_ENUM.BtnJobOpen]);
        // Choosing a job previews the time slots it would take: slot 1 turns to the
        // actiontimenew_1 sprite.
        TestActions.Click(GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>().custom_create_units[0]);
        Image slot = GameObjs.MainPanelObjsDict[GameObjs.MainPanelObjsDict_ENUM.ActionTime1].GetComponent<Image>();
        Assert.Equal("actiontimenew_1", slot.sprite.name);
        TestActions.Click(GameObjs.JobPanelObjsDict[GameObjs.JobPanelObjsDict_ENUM.JobPanel].transform.Find("BtnClose").gameObject);
        // Closing the panel without confirming puts back the actiontimenow_1 sprite and leaves the
        // slot's UIView hidden.
        Assert.Equal("actiontimenow_1", slot.sprite.name);
        Assert.True(slot.GetComponent<UIView>().IsHidden);
        TestActions.NoExceptions();
    }

    [Fact]
    public void ATextTableTipShowsItsFieldOnHoverAndHidesOnLeave()
    {
        TestGame.Start();
        GameObject tip = GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.Tip];
        // The tip is turned off first so the hover is what must turn it on.
        tip.SetActive(false);
        GameObject icon = SceneObject("IconTip");
        TextTableMouseOverTipEvent hover = icon.AddComponent<TextTableMouseOverTipEvent>();
        hover.TextTableKey = "JobGood";
        hover.SetTipDeltaPos = new Vector3(30, -20, 0);
        icon.SetActive(true);
        // With the mouse at the screen centre, the tip is expected at exactly SetTipDeltaPos, with
        // nothing added from the mouse position.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        hover.OnPointerEnter(new PointerEventData());
        TestGame.RunFrames(30);
        Assert.True(tip.activeSelf);
        // The tip shows the JobGood field of the default text table.
        Assert.Equal("Good work! Earned ", tip.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Assert.Equal(new Vector2(30, -20), tip.GetComponent<RectTransform>().anchoredPosition);
        hover.OnPointerExit(new PointerEventData());
        TestGame.RunFrames(60);
        Assert.False(tip.activeSelf);

        // A table that is not loaded is reported and shows no tip.
        int log = Debug.history.Count;
        // A second hover component on the same icon, this time naming a table kind that is not
        // loaded.
        hover = icon.AddComponent<TextTableMouseOverTipEvent>();
        hover.TextTableKind = "NoSuchTable";
        hover.OnPointerEnter(new PointerEventData());
        Assert.False(tip.activeSelf);
        // The reported line names the missing kind in brackets, and the tip stays off.
        Assert.Contains(Debug.history.Skip(log), line => line.Contains("[NoSuchTable]"));
    }
}
