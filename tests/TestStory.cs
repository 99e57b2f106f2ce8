using System;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.SequencerCommands;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Reusable steps for a new game and the day loop, played as the player and the host would. The host plays the
/// Animator controllers' part: where a clip's end would move on, the next state is entered with Play:
/// BeforeAVGPanel "BeforeAVG_Entry_*" -> "BeforeAVGExit" (AVGAnimeStateMachine starts the story scene);
/// TimeActionPanel "Job_ID_Good/Bad" -> "Job_n_AllGood/AllBad" when that trigger is set (n: the job's row + 1),
/// else "ActionExit"; "Job_n_AllGood/AllBad" and "Invention_Act" -> "ActionExit" (TimeAnimeStateMachine ends the action);
/// ChangeTurnPanel shown at the day's end -> "ChangTurnExit" (TimeAnimeStateMachine starts the new day).
/// </summary>
public static class TestStory
{
    /// <summary>The name NewGame types by default.</summary>
    public const string PlayerName = "Robin";

    /// <summary>
    /// Starts the game if needed, presses New game and plays the opening through (continues the lines, types the
    /// name, picks the first answer) until the first time state has run.
    /// </summary>
    public static void NewGame(string name = PlayerName)
    {
        PressNewGame();
        Assert.True(TestGame.RunUntil(() =>
        {
            Step(name);
            return !GameValues.isGameStart;
        }), "the opening did not end");
    }

    /// <summary>
    /// Starts the game if needed, drops what an earlier test left running and presses New game on the start menu
    /// (the second start button, shown once a run was finished, answers "don't carry over"); the opening starts.
    /// </summary>
    public static void PressNewGame()
    {
        TestGame.Start();
        EndLeftovers();
        var main = GameObjs.MainPanelObjsDict;
        if (main[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].activeSelf)
        {
            main[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].GetComponent<Button>().onClick.Invoke();
        }
        else
        {
            GameObject start2 = main[GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2];
            start2.GetComponent<Button>().onClick.Invoke();
            start2.transform.GetChild(1).GetComponent<Button>().onClick.Invoke();
        }
        Assert.True(DialogueManager.IsConversationActive, "New game did not start the opening");
    }

    /// <summary>
    /// Advances the day loop as the player and the host would (plays story scenes, talks and tutorials through,
    /// enters the Animator states the controllers would) until the player is in an action slot and can act (for
    /// a quarter second: a tutorial waiting for the scene's end comes 0.1 s later).
    /// </summary>
    public static void ToActionSlot()
    {
        int calm = 0;
        Assert.True(TestGame.RunUntil(() =>
        {
            Step();
            calm = InActionSlot() ? calm + 1 : 0;
            return calm > 15;
        }), "no action slot reached; time slot " + GameValues.PlayerData.TimeNow);
    }

    /// <summary>True while the loop waits for the player's action in an action slot (nothing else running).</summary>
    public static bool InActionSlot()
    {
        var controller = GameValues.stateController;
        int time = GameValues.PlayerData.TimeNow;
        return controller != null
            && Array.IndexOf(TimeStateValues.ACTION_TIME_STATE_ARR, time) >= 0
            && controller.TimeStateNow == controller.flowTimeStateArr[time - 1]
            && GameValues.isCouldRightClick
            && !DialogueManager.IsConversationActive
            && !Panel(GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel).activeSelf
            && !Panel(GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel).activeSelf
            && !Panel(GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel).activeSelf;
    }

    /// <summary>
    /// One step of the player and the host: a running conversation gets the name typed, its answer chosen or its
    /// line continued once typed out; an Animator whose clip would have ended enters its next state.
    /// </summary>
    public static void Step(string name = PlayerName, int answer = 0)
    {
        if (DialogueManager.IsConversationActive)
        {
            if (DialogueManager.currentConversationState.subtitle.dialogueEntry.Sequence.Contains("TextInput("))
            {
                SequencerCommandTextInput.Submit(name);
                return;
            }
            if (GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.Text_Talk].GetComponent<TextMeshProTypewriterEffect>().isPlaying)
            {
                return;
            }
            var ui = (AbstractDialogueUI)DialogueManager.dialogueUI;
            var responses = DialogueManager.currentConversationState.pcResponses;
            ui.OnContinueConversation();
            if (responses.Length > 0)
            {
                ui.OnClick(responses[Math.Min(answer, responses.Length - 1)]);
            }
            return;
        }
        if (GameValues.isGameStart)
        {
            return;
        }
        Animator before = Panel(GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel).GetComponentInChildren<Animator>();
        AnimatorStateInfo state = before.GetCurrentAnimatorStateInfo(0);
        if (before.isActiveAndEnabled && (state.IsName("BeforeAVG_Entry_Nothing") || state.IsName("BeforeAVG_Entry_Special") || state.IsName("BeforeAVG_Entry_Normal")))
        {
            before.Play("BeforeAVGExit");
        }
        Animator time = GameValues.TimeAnimeAnime;
        state = time.GetCurrentAnimatorStateInfo(0);
        string job = "Job_" + GameValues.JobDataArr[GameValues.PlayerJobIndex].ID, jobResult = "Job_" + (GameValues.PlayerJobIndex + 1);
        if (time.isActiveAndEnabled && (state.IsName(job + "_Good") || state.IsName(job + "_Bad")))
        {
            string trigger = time.GetBool("AllGood") ? "AllGood" : time.GetBool("AllBad") ? "AllBad" : "Nothing";
            time.ResetTrigger(trigger);
            time.Play(trigger == "Nothing" ? "ActionExit" : jobResult + "_" + trigger);
        }
        else if (time.isActiveAndEnabled && (state.IsName(jobResult + "_AllGood") || state.IsName(jobResult + "_AllBad") || state.IsName("Invention_Act")))
        {
            time.Play("ActionExit");
        }
        GameObject changeTurn = Panel(GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel);
        if (changeTurn.activeInHierarchy && !changeTurn.GetComponentInChildren<Doozy.Engine.UI.UIView>().IsHiding)
        {
            changeTurn.GetComponentInChildren<Animator>().Play("ChangTurnExit");
        }
    }

    /// <summary>
    /// Drops what an earlier test left running: a conversation is closed without its continuations (as the return
    /// to the title does), the opening's pending next conversation is dropped and unfinished before-scene, action
    /// and day-change animations are put away.
    /// </summary>
    public static void EndLeftovers()
    {
        GlobalFuncs.StopMyAllCoroutine(GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.ActScene]);
        if (DialogueManager.ConversationController != null)
        {
            GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();
            DialogueManager.ConversationController.Close();
        }
        Panel(GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel).SetActive(false);
        Panel(GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel).SetActive(false);
        Panel(GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel).SetActive(false);
    }

    /// <summary>The title of the running conversation's current line ("" if none), e.g. "Opening/10001".</summary>
    public static string ConversationTitle()
    {
        return DialogueManager.IsConversationActive
            ? DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title
            : "";
    }

    static GameObject Panel(GameObjs.AnimePanelObjsDict_ENUM key)
    {
        return GameObjs.AnimePanelObjsDict[key];
    }
}
