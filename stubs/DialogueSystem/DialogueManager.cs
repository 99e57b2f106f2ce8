// Stands in for the Dialogue System's DialogueManager, DialogueSystemController, DisplaySettings, DialogueDebug,
// DialogueTime and DialogueSystemEvents. Working replacement for the run-time described in shared/DESIGN.md:
// the database Assets/Dialogue/Database.json is loaded the first time DialogueManager (or DialogueLua) is used;
// conversation messages go by SendMessage to the GameObject of the DialogueSystemController (the host puts one on
// the scene's Dialogue Manager object, next to MyDialogueEvent; if there is none, one is made).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>Static access to the dialogue database, settings and the running conversation.</summary>
    public static class DialogueManager
    {
        internal static string language = "Default";
        private static DatabaseManager database;
        private static readonly DisplaySettings settings = new DisplaySettings();
        private static IDialogueUI ui;
        private static ConversationController controller;
        private static DialogueSystemController manager;

        /// <summary>The master database.</summary>
        public static DialogueDatabase MasterDatabase
        {
            get { return databaseManager.masterDatabase; }
        }

        /// <summary>The master database.</summary>
        public static DialogueDatabase masterDatabase
        {
            get { return databaseManager.masterDatabase; }
        }

        /// <summary>Holds the master database.</summary>
        public static DatabaseManager databaseManager
        {
            get
            {
                EnsureLoaded();
                return database;
            }
        }

        /// <summary>The running conversation's state, or null when none runs (still valid in the end callbacks).</summary>
        public static ConversationState CurrentConversationState
        {
            get { return controller == null ? null : controller.currentState; }
        }

        /// <summary>The running conversation's state, or null.</summary>
        public static ConversationState currentConversationState
        {
            get { return CurrentConversationState; }
        }

        /// <summary>The running conversation, or null.</summary>
        public static ConversationController ConversationController
        {
            get { return controller; }
        }

        /// <summary>The running conversation's characters, or null.</summary>
        public static ConversationModel ConversationModel
        {
            get { return controller == null ? null : controller.model; }
        }

        /// <summary>The running conversation's characters, or null.</summary>
        public static ConversationModel conversationModel
        {
            get { return ConversationModel; }
        }

        /// <summary>True while a conversation runs.</summary>
        public static bool IsConversationActive
        {
            get { return controller != null; }
        }

        /// <summary>Display settings.</summary>
        public static DisplaySettings DisplaySettings
        {
            get { return settings; }
        }

        /// <summary>Display settings.</summary>
        public static DisplaySettings displaySettings
        {
            get { return settings; }
        }

        /// <summary>The UI that conversations started from now on use (also sets displaySettings.dialogueUI).</summary>
        public static IDialogueUI dialogueUI
        {
            get { return ui; }
            set
            {
                ui = value;
                var component = value as Component;
                settings.dialogueUI = component != null ? component.gameObject : null;
            }
        }

        /// <summary>Sets the language of entry texts and actor names ("Default", "zh-CN", "en").</summary>
        public static void SetLanguage(string language)
        {
            DialogueManager.language = string.IsNullOrEmpty(language) ? "Default" : language;
        }

        /// <summary>Adds a database's content to the master database and its variables to Lua.</summary>
        public static void AddDatabase(DialogueDatabase database)
        {
            if (database != null)
            {
                databaseManager.masterDatabase.Add(database);
                DialogueLua.AddDatabase(database);
            }
        }

        /// <summary>Closes any running conversation and starts the one with the title.</summary>
        public static void StartConversation(string title)
        {
            var conversation = masterDatabase.GetConversation(title);
            if (conversation == null)
            {
                Debug.LogWarning(DialogueDebug.Prefix + ": conversation '" + title + "' not found");
                return;
            }
            if (controller != null)
            {
                controller.Close();
            }
            controller = new ConversationController();
            controller.Begin(conversation);
        }

        /// <summary>Shows the current response menu again (e.g. after a language change).</summary>
        public static void UpdateResponses()
        {
            if (controller != null)
            {
                controller.UpdateResponses();
            }
        }

        /// <summary>Loads Assets/Dialogue/Database.json once.</summary>
        internal static void EnsureLoaded()
        {
            if (database != null)
            {
                return;
            }
            database = new DatabaseManager();
            var path = AppContext.BaseDirectory + "Assets/Dialogue/Database.json";
            if (File.Exists(path))
            {
                AddDatabase(DialogueDatabase.FromJson("Database", File.ReadAllText(path)));
            }
            else
            {
                Debug.LogWarning(DialogueDebug.Prefix + ": no dialogue database at " + path);
            }
        }

        /// <summary>The Dialogue Manager component (the last one awakened, else a new one).</summary>
        internal static DialogueSystemController instance
        {
            get
            {
                if (manager == null)
                {
                    manager = new GameObject("Dialogue Manager").AddComponent<DialogueSystemController>();
                }
                return manager;
            }
            set
            {
                manager = value;
            }
        }

        /// <summary>Sends a conversation message to the Dialogue Manager's GameObject.</summary>
        internal static void Send(string message, object argument)
        {
            instance.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Ended(ConversationController ended)
        {
            if (controller == ended)
            {
                controller = null;
            }
        }
    }

    /// <summary>The Dialogue Manager component: its GameObject receives the conversation messages.</summary>
    public class DialogueSystemController : MonoBehaviour
    {
        private void Awake()
        {
            DialogueManager.instance = this;
        }
    }

    /// <summary>Display settings.</summary>
    public class DisplaySettings
    {
        /// <summary>The GameObject of the current dialogue UI.</summary>
        public GameObject dialogueUI;

        /// <summary>Subtitle settings.</summary>
        public SubtitleSettings subtitleSettings = new SubtitleSettings();

        /// <summary>Subtitle settings.</summary>
        public class SubtitleSettings
        {
            /// <summary>Typing speed used for the durations of lines that do not wait for a continue.</summary>
            public float subtitleCharsPerSecond = 30f;

            /// <summary>The shortest time such a line shows.</summary>
            public float minSubtitleSeconds = 2f;
        }
    }

    /// <summary>Debug switches.</summary>
    public static class DialogueDebug
    {
        /// <summary>Prefix of log lines.</summary>
        public const string Prefix = "Dialogue System";

        /// <summary>Log info lines.</summary>
        public static bool LogInfo { get; set; }

        /// <summary>Log info lines.</summary>
        public static bool logInfo
        {
            get { return LogInfo; }
        }

        /// <summary>Log warnings.</summary>
        public static bool LogWarnings { get; set; } = true;

        /// <summary>Log warnings.</summary>
        public static bool logWarnings
        {
            get { return LogWarnings; }
        }
    }

    /// <summary>The Dialogue System's clock.</summary>
    public static class DialogueTime
    {
        /// <summary>Seconds since start (Time.time).</summary>
        public static float time
        {
            get { return Time.time; }
        }
    }

    /// <summary>Runs UnityEvents when its GameObject gets conversation messages.</summary>
    public class DialogueSystemEvents : MonoBehaviour
    {
        /// <summary>Conversation events.</summary>
        public ConversationEvents conversationEvents = new ConversationEvents();

        /// <summary>A UnityEvent with a Transform.</summary>
        [Serializable]
        public class TransformEvent : UnityEvent<Transform>
        {
        }

        /// <summary>Conversation events.</summary>
        [Serializable]
        public class ConversationEvents
        {
            /// <summary>Invoked when a conversation ends.</summary>
            public TransformEvent onConversationEnd = new TransformEvent();
        }

        private void OnConversationEnd(Transform actor)
        {
            conversationEvents.onConversationEnd.Invoke(actor);
        }
    }
}
