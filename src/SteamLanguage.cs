/*
 * Maps the Steam client UI language to the game's language code: tchinese to Default, schinese to
 * zh-CN and english to en. Any other language, or Steam not initialised, returns
 * GlobalFuncs.GetDefaultLanguage().
 */
using UnityEngine;
using Steamworks;
using static GlobalValues.GAME_PARAMETER;

public class SteamLanguage
{

    //得到steam 語言
    public static string GetMyLanguage()
    {
        string nowLanguage = GlobalFuncs.GetDefaultLanguage();

        if (SteamManager.Initialized)
        {
            if (SteamUtils.GetSteamUILanguage() == "tchinese")
            {
                nowLanguage = "Default";
            }
            else if (SteamUtils.GetSteamUILanguage() == "schinese")
            {
                nowLanguage = "zh-CN";
            }
            else if (SteamUtils.GetSteamUILanguage() == "english")
            {
                nowLanguage = "en";
            }
        }
        return nowLanguage;
    }
}
