// Stands in for Steamworks.NET (SteamAPI, SteamUtils, SteamUserStats) and its sample SteamManager. Plain stand-in
// for a running Steam client: init succeeds, the UI language is English, achievements are recorded in a set.
using System.Collections.Generic;

namespace Steamworks
{
    /// <summary>The Steam API.</summary>
    public static class SteamAPI
    {
        /// <summary>Connects to the (stand-in) Steam client: always succeeds.</summary>
        public static bool Init()
        {
            return true;
        }
    }

    /// <summary>Steam client utilities.</summary>
    public static class SteamUtils
    {
        /// <summary>The Steam client's UI language.</summary>
        public static string GetSteamUILanguage()
        {
            return "english";
        }
    }

    /// <summary>Achievements and stats.</summary>
    public static class SteamUserStats
    {
        /// <summary>Achievement names set so far (stand-in record, not a Steamworks member).</summary>
        public static readonly HashSet<string> Achievements = new HashSet<string>();

        /// <summary>Unlocks the achievement: records its name.</summary>
        public static bool SetAchievement(string pchName)
        {
            Achievements.Add(pchName);
            return true;
        }

        /// <summary>Sends stats and achievements to the server: nothing to send here.</summary>
        public static bool StoreStats()
        {
            return true;
        }
    }
}

/// <summary>The Steamworks.NET sample manager (global namespace).</summary>
public class SteamManager
{
    /// <summary>Whether Steam is initialized: the stand-in client always is.</summary>
    public static bool Initialized
    {
        get { return true; }
    }
}
