// Stands in for the Dialogue System's database model (DialogueDatabase, Asset, Actor, Variable, Conversation,
// DialogueEntry, DatabaseManager). Working replacement: the database is the plain JSON file
// Assets/Dialogue/Database.json: {"actors": [{"id", "Name", "Display Name", "Display Name <lang>", "IsPlayer"}],
// "variables": [{"Name", "Type": "Text|Number|Boolean", "InitialValue"}], "conversations": [{"id", "Title", "entries":
// [{"id", "Title" ("START" first), "ActorID", "ConversantID", "DialogueText", "DialogueText <lang>", "MenuText",
// "Sequence", "Script", "Links": [entryId | {"ConversationID", "EntryID"}]}]}]}. Other fields are kept and ignored.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>Field types of database variables.</summary>
    public enum FieldType
    {
        Text,
        Number,
        Boolean
    }

    /// <summary>A database record: an id and named text fields.</summary>
    public class Asset
    {
        /// <summary>Record id.</summary>
        public int id;

        internal Dictionary<string, string> fields = new Dictionary<string, string>();

        /// <summary>The "Name" field.</summary>
        public string Name
        {
            get { return Field("Name"); }
        }

        internal string Field(string field)
        {
            return fields.TryGetValue(field, out var value) ? value : string.Empty;
        }

        /// <summary>Reads every JSON property but "id" into fields (non-strings as their JSON text).</summary>
        internal void Read(JsonElement json, params string[] skip)
        {
            foreach (var property in json.EnumerateObject())
            {
                if (property.Name == "id")
                {
                    id = property.Value.GetInt32();
                }
                else if (System.Array.IndexOf(skip, property.Name) < 0)
                {
                    fields[property.Name] = property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() : property.Value.GetRawText();
                }
            }
        }
    }

    /// <summary>An actor ("Name", "Display Name", "Display Name &lt;lang&gt;", "IsPlayer").</summary>
    public class Actor : Asset
    {
        internal bool IsPlayer
        {
            get { return Field("IsPlayer") == "true"; }
        }
    }

    /// <summary>A variable ("Name", "Type", "InitialValue").</summary>
    public class Variable : Asset
    {
        /// <summary>The variable's type.</summary>
        public FieldType Type
        {
            get
            {
                return Field("Type") == "Number" ? FieldType.Number : Field("Type") == "Boolean" ? FieldType.Boolean : FieldType.Text;
            }
        }

        /// <summary>The initial value as text.</summary>
        public string InitialValue
        {
            get { return Field("InitialValue"); }
        }

        /// <summary>The initial value as a number (0 if not a number).</summary>
        public float InitialFloatValue
        {
            get { return float.TryParse(InitialValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f; }
        }

        /// <summary>The initial value as a Boolean.</summary>
        public bool InitialBoolValue
        {
            get { return string.Equals(InitialValue, "true", System.StringComparison.OrdinalIgnoreCase); }
        }

        internal object InitialLuaValue
        {
            get { return Type == FieldType.Number ? (object)(double)InitialFloatValue : Type == FieldType.Boolean ? (object)InitialBoolValue : InitialValue; }
        }
    }

    /// <summary>A link from one entry to another, possibly in another conversation.</summary>
    internal class Link
    {
        internal int destinationConversationID;
        internal int destinationDialogueID;
    }

    /// <summary>A conversation: a title and its entries.</summary>
    public class Conversation : Asset
    {
        /// <summary>The conversation's entries.</summary>
        public List<DialogueEntry> dialogueEntries = new List<DialogueEntry>();

        /// <summary>The "Title" field, e.g. "Main/10001".</summary>
        public string Title
        {
            get { return Field("Title"); }
        }

        internal DialogueEntry GetEntry(int entryID)
        {
            return dialogueEntries.Find(e => e.id == entryID);
        }
    }

    /// <summary>A dialogue entry (node) of a conversation.</summary>
    public class DialogueEntry
    {
        /// <summary>Entry id, unique within its conversation.</summary>
        public int id;

        /// <summary>Id of the conversation that holds the entry.</summary>
        public int conversationID;

        internal Dictionary<string, string> fields = new Dictionary<string, string>();
        internal List<Link> outgoingLinks = new List<Link>();

        /// <summary>The speaking actor's id.</summary>
        public int ActorID
        {
            get { return FieldInt("ActorID"); }
        }

        internal int ConversantID
        {
            get { return FieldInt("ConversantID"); }
        }

        /// <summary>The entry's title ("START" for the first entry).</summary>
        public string Title
        {
            get { return Field("Title"); }
        }

        /// <summary>The sequence, e.g. "SetRole(...); AudioPlay(kind=BGM, name=x)@0.5" (never null).</summary>
        public string Sequence
        {
            get { return Field("Sequence"); }
        }

        /// <summary>The text in the current language (DialogueManager.SetLanguage), else the default text.</summary>
        public string currentDialogueText
        {
            get { return Localized("DialogueText"); }
        }

        /// <summary>The text in the current language, else the default text.</summary>
        public string currentLocalizedDialogueText
        {
            get { return Localized("DialogueText"); }
        }

        internal string currentMenuText
        {
            get { return Localized("MenuText"); }
        }

        internal string Field(string field)
        {
            return fields.TryGetValue(field, out var value) ? value : string.Empty;
        }

        private int FieldInt(string field)
        {
            return int.TryParse(Field(field), out var value) ? value : -1;
        }

        private string Localized(string field)
        {
            var text = Field(field + " " + DialogueManager.language);
            return text != string.Empty ? text : Field(field);
        }
    }

    /// <summary>A dialogue database: actors, variables and conversations.</summary>
    public class DialogueDatabase : UnityEngine.Object
    {
        /// <summary>The actors.</summary>
        public List<Actor> actors = new List<Actor>();

        /// <summary>The variables.</summary>
        public List<Variable> variables = new List<Variable>();

        /// <summary>The conversations.</summary>
        public List<Conversation> conversations = new List<Conversation>();

        /// <summary>The conversation with the id, or null.</summary>
        public Conversation GetConversation(int conversationID)
        {
            return conversations.Find(c => c.id == conversationID);
        }

        /// <summary>The actor with the name, or null.</summary>
        public Actor GetActor(string actorName)
        {
            return actors.Find(a => a.Name == actorName);
        }

        internal Conversation GetConversation(string title)
        {
            return conversations.Find(c => c.Title == title);
        }

        internal Actor GetActor(int actorID)
        {
            return actors.Find(a => a.id == actorID);
        }

        /// <summary>Reads a database from its JSON text.</summary>
        internal static DialogueDatabase FromJson(string name, string json)
        {
            var database = new DialogueDatabase();
            database.name = name;
            using (var doc = JsonDocument.Parse(json))
            {
                var root = doc.RootElement;
                foreach (var item in root.GetProperty("actors").EnumerateArray())
                {
                    var actor = new Actor();
                    actor.Read(item);
                    database.actors.Add(actor);
                }
                foreach (var item in root.GetProperty("variables").EnumerateArray())
                {
                    var variable = new Variable();
                    variable.Read(item);
                    database.variables.Add(variable);
                }
                foreach (var item in root.GetProperty("conversations").EnumerateArray())
                {
                    var conversation = new Conversation();
                    conversation.Read(item, "entries");
                    foreach (var entryJson in item.GetProperty("entries").EnumerateArray())
                    {
                        conversation.dialogueEntries.Add(ReadEntry(entryJson, conversation.id));
                    }
                    database.conversations.Add(conversation);
                }
            }
            return database;
        }

        private static DialogueEntry ReadEntry(JsonElement json, int conversationID)
        {
            var entry = new DialogueEntry();
            entry.conversationID = conversationID;
            foreach (var property in json.EnumerateObject())
            {
                if (property.Name == "id")
                {
                    entry.id = property.Value.GetInt32();
                }
                else if (property.Name == "Links")
                {
                    // A link is an entry id in this conversation, or {"ConversationID": c, "EntryID": e}.
                    foreach (var link in property.Value.EnumerateArray())
                    {
                        entry.outgoingLinks.Add(link.ValueKind == JsonValueKind.Number
                            ? new Link { destinationConversationID = conversationID, destinationDialogueID = link.GetInt32() }
                            : new Link { destinationConversationID = link.GetProperty("ConversationID").GetInt32(), destinationDialogueID = link.GetProperty("EntryID").GetInt32() });
                    }
                }
                else
                {
                    entry.fields[property.Name] = property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() : property.Value.GetRawText();
                }
            }
            return entry;
        }

        internal void Add(DialogueDatabase database)
        {
            actors.AddRange(database.actors);
            variables.AddRange(database.variables);
            conversations.AddRange(database.conversations);
        }
    }

    /// <summary>Holds the master database that conversations run from.</summary>
    public class DatabaseManager
    {
        private readonly DialogueDatabase master = new DialogueDatabase();

        /// <summary>The database of every loaded database's content.</summary>
        public DialogueDatabase masterDatabase
        {
            get { return master; }
        }

        /// <summary>Empties the master database.</summary>
        public void Clear()
        {
            master.actors.Clear();
            master.variables.Clear();
            master.conversations.Clear();
        }
    }
}
