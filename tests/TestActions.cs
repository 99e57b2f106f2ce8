using System;
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Steps of the player's actions in a time slot, played as the player and the host would.
/// The host plays the time animation controller's part (TimeActionPanel's Animator): a job clip
/// ("Job_&lt;ID&gt;_Good/_Bad") or the invention clip ("Invention_Act") ends in "ActionExit"; after the last job
/// clip of an action the "AllGood"/"AllBad" trigger first leads through "Job_&lt;n&gt;_AllGood/_AllBad".
/// </summary>
public static class TestActions
{
    static int logStart;

    /// <summary>Back to the main menu (closes the panels an earlier test left open), a new game played on to its first action
    /// slot (TestStory); the log is checked from here on.</summary>
    public static void NewGameInActionSlot()
    {
        GlobalFuncs.ReturnMainPanel();
        TestGame.RunFrames(3);
        TestStory.NewGame();
        TestStory.ToActionSlot();
        logStart = Debug.history.Count;
    }

    /// <summary>Nothing that ran since NewGameInActionSlot threw.</summary>
    public static void NoExceptions()
    {
        Assert.DoesNotContain(Debug.history.Skip(logStart), line => line.StartsWith("[Exception]"));
    }

    /// <summary>Presses the button (its onClick, as the scene wired it) and lets a few frames run.</summary>
    public static void Click(GameObject button)
    {
        button.GetComponent<Button>().onClick.Invoke();
        TestGame.RunFrames(3);
    }

    /// <summary>The result message that ends an action.</summary>
    public static GameObject ResultMessage
    {
        get { return GameObjs.MainTextObjsDict[GameObjs.MainTextObjsDict_ENUM.ResultMessage]; }
    }

    /// <summary>
    /// Runs the action's animations and scenes (time animation controller, story scenes, tutorials) until its
    /// result message is typed out, and returns that message.
    /// </summary>
    public static string WaitResult()
    {
        Button ok = ResultMessage.GetComponentInChildren<Button>();
        Assert.True(TestGame.RunUntil(() =>
        {
            if (!PlayTimeAnime())
            {
                TestStory.Step();
            }
            return ok.interactable;
        }), "no result message");
        return ResultMessage.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
    }

    /// <summary>Presses OK on the result message and plays on until the next action slot.</summary>
    public static void ConfirmResult()
    {
        Click(ResultMessage.GetComponentInChildren<Button>().gameObject);
        TestStory.ToActionSlot();
    }

    /// <summary>The controller's part at the end of a job or invention clip; false when no clip waits.</summary>
    static bool PlayTimeAnime()
    {
        Animator anime = GameValues.TimeAnimeAnime;
        AnimatorStateInfo state = anime.GetCurrentAnimatorStateInfo(0);
        string job = "Job_" + GameValues.JobDataArr[GameValues.PlayerJobIndex].ID;
        string jobResult = "Job_" + (GameValues.PlayerJobIndex + 1);
        if (state.IsName(job + "_Good") || state.IsName(job + "_Bad") || state.IsName("Invention_Act"))
        {
            foreach (string trigger in new[] { "AllGood", "AllBad", "Nothing" })
            {
                if (anime.GetBool(trigger))
                {
                    anime.ResetTrigger(trigger);
                    anime.Play(trigger == "Nothing" ? "ActionExit" : jobResult + "_" + trigger);
                    return true;
                }
            }
            anime.Play("ActionExit");
            return true;
        }
        if (state.IsName(jobResult + "_AllGood") || state.IsName(jobResult + "_AllBad"))
        {
            anime.Play("ActionExit");
            return true;
        }
        return false;
    }
}
