// Stands in for RotaryHeart "Serializable Dictionary Lite". Working replacement: SerializableDictionaryBase is a
// plain Dictionary (in Unity the inspector fills it; here code or the host does).
using System.Collections.Generic;

namespace RotaryHeart.Lib.SerializableDictionary
{
    /// <summary>A dictionary that project classes derive from.</summary>
    [System.Serializable]
    public class SerializableDictionaryBase<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
