using System;
using System.Linq;
using GlobalValues;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Steps of the player's actions in a time slot, played as the player would.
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
    /// Plays on through the action's clips and scenes (story scenes, tutorials) until its result message is typed out,
    /// and returns that message.
    /// </summary>
    public static string WaitResult()
    {
        Button ok = ResultMessage.GetComponentInChildren<Button>();
        Assert.True(TestGame.RunUntil(() =>
        {
            TestStory.Step();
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
}
