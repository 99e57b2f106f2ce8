using System;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.SequencerCommands;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Reusable steps for a new game and the day loop, played as the player would; the host's Animator controllers move
/// the before-scene, action and day-change clips on by themselves.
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
    /// Advances the day loop as the player would (plays story scenes, talks and tutorials through) until the player is
    /// in an action slot and can act (for a quarter second: a tutorial waiting for the scene's end comes 0.1 s later).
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
    /// One step of the player: a running conversation gets the name typed, its answer chosen or its line continued
    /// once typed out.
    /// </summary>
    public static void Step(string name = PlayerName, int answer = 0)
    {
        if (!DialogueManager.IsConversationActive)
        {
            return;
        }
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
