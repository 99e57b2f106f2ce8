// Stands in for SimpleJSON (JSON.Parse, JSONNode and its node kinds). Working replacement written from the
// callers in DataManager/LoadPanel/SavePanel/BtnLoadExecute: parses JSON text into nodes, builds nodes,
// converts them to string/int/float/double and serializes them back to compact JSON with ToString().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

#pragma warning disable CS0660, CS0661 // == compares values the way the callers expect; Equals stays by reference
namespace SimpleJSON
{
    /// <summary>Entry point: parses JSON text.</summary>
    public static class JSON
    {
        /// <summary>Parses JSON text into a node tree; empty text gives null, malformed text throws FormatException.</summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return null;
            }
            int pos = 0;
            JSONNode node = ParseValue(aJSON, ref pos);
            SkipSpace(aJSON, ref pos);
            if (pos != aJSON.Length)
            {
                throw Error(aJSON, pos, "unexpected text after the value");
            }
            return node;
        }

        private static JSONNode ParseValue(string s, ref int pos)
        {
            SkipSpace(s, ref pos);
            if (pos >= s.Length)
            {
                throw Error(s, pos, "unexpected end");
            }
            char c = s[pos];
            if (c == '{')
            {
                JSONObject obj = new JSONObject();
                pos++;
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == '}')
                {
                    pos++;
                    return obj;
                }
                while (true)
                {
                    SkipSpace(s, ref pos);
                    if (pos >= s.Length || s[pos] != '"')
                    {
                        throw Error(s, pos, "expected a key string");
                    }
                    string key = ParseString(s, ref pos);
                    SkipSpace(s, ref pos);
                    Expect(s, ref pos, ':');
                    obj.Add(key, ParseValue(s, ref pos));
                    SkipSpace(s, ref pos);
                    if (pos < s.Length && s[pos] == ',')
                    {
                        pos++;
                        continue;
                    }
                    Expect(s, ref pos, '}');
                    return obj;
                }
            }
            if (c == '[')
            {
                JSONArray arr = new JSONArray();
                pos++;
                SkipSpace(s, ref pos);
                if (pos < s.Length && s[pos] == ']')
                {
                    pos++;
                    return arr;
                }
                while (true)
                {
                    arr.Add(ParseValue(s, ref pos));
                    SkipSpace(s, ref pos);
                    if (pos < s.Length && s[pos] == ',')
                    {
                        pos++;
                        continue;
                    }
                    Expect(s, ref pos, ']');
                    return arr;
                }
            }
            if (c == '"')
            {
                return new JSONString(ParseString(s, ref pos));
            }
            if (Literal(s, ref pos, "true"))
            {
                return new JSONBool(true);
            }
            if (Literal(s, ref pos, "false"))
            {
                return new JSONBool(false);
            }
            if (Literal(s, ref pos, "null"))
            {
                return new JSONNull();
            }
            int start = pos;
            while (pos < s.Length && "+-.0123456789eE".IndexOf(s[pos]) >= 0)
            {
                pos++;
            }
            if (pos == start || !double.TryParse(s.AsSpan(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            {
                throw Error(s, start, "unexpected character");
            }
            return new JSONNumber(number);
        }

        private static string ParseString(string s, ref int pos)
        {
            StringBuilder sb = new StringBuilder();
            pos++;
            while (true)
            {
                if (pos >= s.Length)
                {
                    throw Error(s, pos, "unterminated string");
                }
                char c = s[pos++];
                if (c == '"')
                {
                    return sb.ToString();
                }
                if (c != '\\')
                {
                    sb.Append(c);
                    continue;
                }
                if (pos >= s.Length)
                {
                    throw Error(s, pos, "unterminated escape");
                }
                char e = s[pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (pos + 4 > s.Length || !int.TryParse(s.AsSpan(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
                        {
                            throw Error(s, pos, "bad \\u escape");
                        }
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default: sb.Append(e); break;
                }
            }
        }

        private static bool Literal(string s, ref int pos, string word)
        {
            if (string.CompareOrdinal(s, pos, word, 0, word.Length) != 0)
            {
                return false;
            }
            pos += word.Length;
            return true;
        }

        private static void Expect(string s, ref int pos, char c)
        {
            if (pos >= s.Length || s[pos] != c)
            {
                throw Error(s, pos, "expected '" + c + "'");
            }
            pos++;
        }

        private static void SkipSpace(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos]))
            {
                pos++;
            }
        }

        private static FormatException Error(string s, int pos, string what)
        {
            return new FormatException("JSON parse error at " + pos + ": " + what);
        }
    }

    /// <summary>A JSON value. A key or index that is absent gives a "missing" node that equals null and reads as 0 / null.</summary>
    public abstract class JSONNode
    {
        /// <summary>The value by key (objects); absent keys give a missing node.</summary>
        public virtual JSONNode this[string aKey]
        {
            get { return new JSONMissing(); }
            set { }
        }

        /// <summary>The value by position (arrays); out of range gives a missing node.</summary>
        public virtual JSONNode this[int aIndex]
        {
            get { return new JSONMissing(); }
        }

        /// <summary>Number of children (0 for values).</summary>
        public virtual int Count
        {
            get { return 0; }
        }

        /// <summary>True for an array.</summary>
        public bool IsArray
        {
            get { return this is JSONArray; }
        }

        /// <summary>This node as an array, or null.</summary>
        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        /// <summary>Adds a child by key (objects; arrays append and ignore the key).</summary>
        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        /// <summary>Appends a child (arrays).</summary>
        public void Add(JSONNode aItem)
        {
            Add("", aItem);
        }

        /// <summary>The key/value pairs of an object (nothing for other nodes).</summary>
        public virtual IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            yield break;
        }

        /// <summary>Compact JSON text of this node.</summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        /// <summary>The plain text value (string content, number text); null for null/missing.</summary>
        internal virtual string Value
        {
            get { return null; }
        }

        /// <summary>The value as a number: numbers as they are, numeric strings parsed, anything else 0.</summary>
        internal virtual double AsDouble
        {
            get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0; }
        }

        internal abstract void Write(StringBuilder sb);

        /// <summary>Builds a string node (null gives a JSON null).</summary>
        public static implicit operator JSONNode(string s)
        {
            return s == null ? new JSONNull() : new JSONString(s);
        }

        /// <summary>The text value; null for a null or missing node.</summary>
        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        /// <summary>The value as an int (fraction cut off); 0 for missing or non-numeric.</summary>
        public static implicit operator int(JSONNode d)
        {
            return d is null ? 0 : (int)d.AsDouble;
        }

        /// <summary>The value as a float; 0 for missing or non-numeric.</summary>
        public static implicit operator float(JSONNode d)
        {
            return d is null ? 0 : (float)d.AsDouble;
        }

        /// <summary>The value as a double; 0 for missing or non-numeric.</summary>
        public static implicit operator double(JSONNode d)
        {
            return d is null ? 0 : d.AsDouble;
        }

        /// <summary>
        /// Value comparison: a null, JSON null or missing node equals null; a number node equals an equal number,
        /// a string node an equal string, a bool node an equal bool; other nodes only themselves.
        /// </summary>
        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            bool aNull = a is null || a is JSONNull || a is JSONMissing;
            if (b is null || b is JSONNull || b is JSONMissing)
            {
                return aNull;
            }
            if (aNull)
            {
                return false;
            }
            switch (b)
            {
                case string s:
                    return a is JSONString && a.Value == s;
                case bool flag:
                    return a is JSONBool jb && jb.Flag == flag;
                case sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal:
                    return a is JSONNumber && a.AsDouble == Convert.ToDouble(b, CultureInfo.InvariantCulture);
                default:
                    return false;
            }
        }

        /// <summary>Negation of ==.</summary>
        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }
    }

    /// <summary>A JSON object: keys in insertion order.</summary>
    public class JSONObject : JSONNode
    {
        private readonly OrderedDictionary<string, JSONNode> items = new OrderedDictionary<string, JSONNode>();

        /// <summary>The value by key; setting replaces or adds it.</summary>
        public override JSONNode this[string aKey]
        {
            get { return items.TryGetValue(aKey, out JSONNode v) ? v : new JSONMissing(); }
            set { items[aKey] = value ?? new JSONNull(); }
        }

        /// <summary>Number of keys.</summary>
        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>Adds the key, or replaces its value when it is already there.</summary>
        public override void Add(string aKey, JSONNode aItem)
        {
            items[aKey] = aItem ?? new JSONNull();
        }

        /// <summary>The key/value pairs in order.</summary>
        public override IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            bool first = true;
            foreach (KeyValuePair<string, JSONNode> kv in items)
            {
                if (!first)
                {
                    sb.Append(',');
                }
                first = false;
                JSONString.Quote(sb, kv.Key);
                sb.Append(':');
                kv.Value.Write(sb);
            }
            sb.Append('}');
        }
    }

    /// <summary>A JSON array.</summary>
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> items = new List<JSONNode>();

        /// <summary>The element at the index; out of range gives a missing node.</summary>
        public override JSONNode this[int aIndex]
        {
            get { return aIndex >= 0 && aIndex < items.Count ? items[aIndex] : new JSONMissing(); }
        }

        /// <summary>Number of elements.</summary>
        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>Appends the element (the key is not used by arrays).</summary>
        public override void Add(string aKey, JSONNode aItem)
        {
            items.Add(aItem ?? new JSONNull());
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(',');
                }
                items[i].Write(sb);
            }
            sb.Append(']');
        }
    }

    /// <summary>A JSON string; ToString gives it quoted.</summary>
    public class JSONString : JSONNode
    {
        private readonly string text;

        internal JSONString(string text)
        {
            this.text = text;
        }

        internal override string Value
        {
            get { return text; }
        }

        internal override void Write(StringBuilder sb)
        {
            Quote(sb, text);
        }

        /// <summary>Appends s as a JSON string literal (quotes, backslashes and control characters escaped).</summary>
        internal static void Quote(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }

    /// <summary>A JSON number.</summary>
    internal sealed class JSONNumber : JSONNode
    {
        private readonly double number;

        internal JSONNumber(double number)
        {
            this.number = number;
        }

        internal override string Value
        {
            get { return number.ToString("R", CultureInfo.InvariantCulture); }
        }

        internal override double AsDouble
        {
            get { return number; }
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append(Value);
        }
    }

    /// <summary>A JSON true/false; as a number it is 1/0.</summary>
    internal sealed class JSONBool : JSONNode
    {
        internal readonly bool Flag;

        internal JSONBool(bool flag)
        {
            Flag = flag;
        }

        internal override string Value
        {
            get { return Flag ? "true" : "false"; }
        }

        internal override double AsDouble
        {
            get { return Flag ? 1 : 0; }
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append(Value);
        }
    }

    /// <summary>A JSON null.</summary>
    internal sealed class JSONNull : JSONNode
    {
        internal override void Write(StringBuilder sb)
        {
            sb.Append("null");
        }
    }

    /// <summary>What an absent key or index gives: equals null, counts 0, reads as 0 or null.</summary>
    internal sealed class JSONMissing : JSONNode
    {
        internal override void Write(StringBuilder sb)
        {
            sb.Append("null");
        }
    }
}
