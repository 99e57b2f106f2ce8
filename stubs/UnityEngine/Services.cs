// Stand-in for Unity's engine core: Debug, Application, Screen, Input, JsonUtility, GUILayout and small enums.
// Plain stand-in: logs go to the console; the screen mode is kept in PlayerPrefs; nothing is pressed unless the host or a test presses it.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Logs to the console with a prefix (errors and exceptions to stderr) and keeps the messages.</summary>
    public static class Debug
    {
        /// <summary>Stand-in API (not Unity's): every message logged, prefixed "[Log] ", "[Warning] ", "[Error] " or "[Exception] ".</summary>
        public static readonly List<string> history = new List<string>();

        /// <summary>Stand-in API (not Unity's): set false to keep the console quiet (history is still kept).</summary>
        public static bool printToConsole = true;

        public static void Log(object message)
        {
            Write("[Log] ", message, false);
        }

        public static void LogWarning(object message)
        {
            Write("[Warning] ", message, false);
        }

        public static void LogError(object message)
        {
            Write("[Error] ", message, true);
        }

        /// <summary>An exception thrown by a script that the engine caught (Unity logs it and goes on).</summary>
        internal static void Exception(Exception e, string where)
        {
            Write("[Exception] ", where + ": " + e, true);
        }

        static void Write(string prefix, object message, bool error)
        {
            string line = prefix + (message ?? "Null");
            lock (history)
            {
                history.Add(line);
            }
            if (printToConsole)
            {
                (error ? Console.Error : Console.Out).WriteLine(line);
            }
        }
    }

    /// <summary>The player application.</summary>
    public static class Application
    {
        /// <summary>The program's folder (no trailing separator), or the environment variable GAME_DATA_PATH if set.</summary>
        public static string dataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                return !string.IsNullOrEmpty(env) ? env : AppContext.BaseDirectory.TrimEnd('/', '\\');
            }
        }

        /// <summary>The system language (English unless the host sets it; the setter is stand-in API).</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        /// <summary>Stand-in API (not Unity's): true once Quit was called.</summary>
        public static bool quitRequested { get; private set; }

        /// <summary>Stand-in API (not Unity's): the last URL passed to OpenURL.</summary>
        public static string lastOpenedURL { get; private set; }

        /// <summary>Records that the game asked to quit (the host ends its loop).</summary>
        public static void Quit()
        {
            quitRequested = true;
        }

        /// <summary>Records the URL (no browser is opened).</summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
        }
    }

    /// <summary>The window; keeps the resolution and full-screen flag.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1920;

        public static int height { get; private set; } = 1080;

        /// <summary>Full screen (else windowed); the player keeps the mode in PlayerPrefs, so it is back after a restart.</summary>
        public static bool fullScreen
        {
            get { return PlayerPrefs.GetInt("Screenmanager Fullscreen mode", 1) != 3; }
            set { PlayerPrefs.SetInt("Screenmanager Fullscreen mode", value ? 1 : 3); }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    /// <summary>Keys and mouse. Nothing is pressed unless PressKeyForOneFrame is used.</summary>
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> up = new HashSet<KeyCode>();
        static HashSet<KeyCode> next = new HashSet<KeyCode>();

        /// <summary>The mouse position in pixels (the setter is stand-in API).</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Stand-in API (not Unity's): the key (or mouse button) is held during the next frame and released in the one after.</summary>
        public static void PressKeyForOneFrame(KeyCode key)
        {
            next.Add(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>By Unity key name, e.g. "escape", "mouse 0".</summary>
        public static bool GetKey(string name)
        {
            return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode key) && GetKey(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        internal static void BeginFrame()
        {
            up = new HashSet<KeyCode>(held);
            up.ExceptWith(next);
            held = next;
            next = new HashSet<KeyCode>();
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }

    public enum SystemLanguage
    {
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        English = 10,
        Japanese = 22,
        Unknown = 43
    }

    /// <summary>JSON of public fields (System.Text.Json with fields included).</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions plain = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, plain);
        }

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : plain);
        }
    }

    /// <summary>Immediate-mode GUI (draws nothing).</summary>
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options)
        {
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }

    public enum VerticalWrapMode
    {
        Truncate,
        Overflow
    }
}
