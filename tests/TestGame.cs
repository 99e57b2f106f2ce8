using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game once per test run, as the host does, in a fresh data folder, and runs frames.
/// </summary>
public static class TestGame
{
    static bool started;

    /// <summary>
    /// Loads the "Logo" scene and runs frames until the start menu is ready.
    /// </summary>
    public static void Start()
    {
        if (started)
        {
            return;
        }
        started = true;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        GameScenes.Register();
        SceneManager.LoadScene("Logo");
        Assert.True(RunUntil(() => GlobalValues.GameValues.IsInitFinish), "the start menu never got ready");
    }

    /// <summary>
    /// Runs frames until the condition holds; false if it never does within the limit.
    /// </summary>
    public static bool RunUntil(Func<bool> condition, int maxFrames = 3600)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition())
            {
                return true;
            }
            PlayerLoop.RunFrame();
        }
        return condition();
    }

    /// <summary>
    /// Runs that many frames.
    /// </summary>
    public static void RunFrames(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.RunFrame();
        }
    }
}
