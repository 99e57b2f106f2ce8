/*
 * Forces invariant culture on the current thread and initializes Steam, destroying its own game
 * object immediately if initialization fails.
 */
using Steamworks;
using System.Globalization;
using System.Threading;
using UnityEngine;

public class CheckSteam : MyMonoBehaviour
{
    void Awake()
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        bool isSteamInitSuccess = SteamAPI.Init();
        if (!isSteamInitSuccess)
        {
            DestroyImmediate(CachedGameObject());
        }

    }
}
