// Stands in for Unity Localization: Smart.Format (working: handed on to the SmartFormat NuGet package) and the
// LocalizedString pieces that the package sample under src/UnityEditor/Localization/Samples calls (plain stand-in:
// there are no string tables here, so a lookup completes as failed).
using UnityEngine.Localization.Tables;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.Localization.SmartFormat
{
    /// <summary>Smart string formatting.</summary>
    public static class Smart
    {
        /// <summary>Formats with SmartFormat (named placeholders read from the arguments, e.g. a dictionary).</summary>
        public static string Format(string format, params object[] args)
        {
            return global::SmartFormat.Smart.Format(format, args);
        }
    }
}

namespace UnityEngine.Localization.Tables
{
    /// <summary>Names a string table.</summary>
    public struct TableReference
    {
        private string name;

        /// <summary>A reference by table name.</summary>
        public static implicit operator TableReference(string s)
        {
            return new TableReference { name = s };
        }
    }

    /// <summary>Names an entry of a table.</summary>
    public struct TableEntryReference
    {
        private string key;

        /// <summary>A reference by entry key.</summary>
        public static implicit operator TableEntryReference(string s)
        {
            return new TableEntryReference { key = s };
        }
    }
}

namespace UnityEngine.Localization
{
    /// <summary>A reference to a localized string (table + entry).</summary>
    [System.Serializable]
    public class LocalizedString
    {
        /// <summary>The table.</summary>
        public TableReference TableReference { get; set; }

        /// <summary>The entry.</summary>
        public TableEntryReference TableEntryReference { get; set; }

        /// <summary>Looks the string up: no string tables exist here, so the operation is done and failed.</summary>
        public AsyncOperationHandle<string> GetLocalizedString()
        {
            return new AsyncOperationHandle<string>(null, AsyncOperationStatus.Failed);
        }
    }
}
