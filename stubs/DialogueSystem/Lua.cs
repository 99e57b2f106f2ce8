// Stands in for the Dialogue System's Lua layer (Language.Lua.LuaValue, Lua, DialogueLua, SymbolExtensions).
// Working replacement without a Lua interpreter: variables and actor fields are kept in dictionaries,
// registered functions are stored as (target, method). Entry scripts may hold only statements of the forms
// Variable["X"] = value and Func(arg, ...), with values "text", numbers, true/false, nil or Variable["Y"].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Language.Lua
{
    /// <summary>A Lua value: nil, a number (double), a string or a Boolean.</summary>
    public class LuaValue
    {
        internal readonly object value;

        internal LuaValue(object value)
        {
            this.value = value;
        }

        /// <summary>The value as Lua prints it ("nil", "true", "3", "2.5", text).</summary>
        public override string ToString()
        {
            if (value == null)
            {
                return "nil";
            }
            if (value is bool b)
            {
                return b ? "true" : "false";
            }
            return value is double d ? d.ToString(CultureInfo.InvariantCulture) : value.ToString();
        }
    }
}

namespace PixelCrushers.DialogueSystem
{
    using Language.Lua;

    /// <summary>The Lua environment: results and registered functions.</summary>
    public static class Lua
    {
        /// <summary>The result of reading a Lua value.</summary>
        public struct Result
        {
            /// <summary>The value read.</summary>
            public LuaValue luaValue;

            internal Result(object value)
            {
                luaValue = new LuaValue(value);
            }

            /// <summary>The value as an int (numbers truncated, numeric text parsed, else 0).</summary>
            public int asInt
            {
                get { return (int)asFloat; }
            }

            /// <summary>The value as a float (numeric text parsed, true is 1, else 0).</summary>
            public float asFloat
            {
                get
                {
                    var value = luaValue == null ? null : luaValue.value;
                    if (value is double d)
                    {
                        return (float)d;
                    }
                    if (value is bool b)
                    {
                        return b ? 1f : 0f;
                    }
                    return float.TryParse(value as string, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : 0f;
                }
            }
        }

        private static readonly Dictionary<string, KeyValuePair<object, MethodInfo>> functions = new Dictionary<string, KeyValuePair<object, MethodInfo>>();

        /// <summary>Makes the method callable from entry scripts under the name.</summary>
        public static void RegisterFunction(string functionName, object target, MethodInfo method)
        {
            functions[functionName] = new KeyValuePair<object, MethodInfo>(target, method);
        }

        /// <summary>Removes a registered function.</summary>
        public static void UnregisterFunction(string functionName)
        {
            functions.Remove(functionName);
        }

        /// <summary>Runs an entry script (see the file comment for the statements understood).</summary>
        internal static void Run(string luaCode)
        {
            foreach (var statement in Split(luaCode, ';', '\n'))
            {
                var code = statement.Trim();
                Match match;
                if (code.Length == 0)
                {
                    continue;
                }
                if ((match = Regex.Match(code, "^Variable\\[\\s*\"(.+?)\"\\s*\\]\\s*=\\s*(.+)$")).Success)
                {
                    DialogueLua.SetVariable(match.Groups[1].Value, Evaluate(match.Groups[2].Value));
                }
                else if ((match = Regex.Match(code, "^(\\w+)\\s*\\((.*)\\)$", RegexOptions.Singleline)).Success && functions.TryGetValue(match.Groups[1].Value, out var function))
                {
                    try
                    {
                        Call(function.Key, function.Value, Split(match.Groups[2].Value, ','));
                    }
                    catch (TargetInvocationException e)
                    {
                        UnityEngine.Debug.LogError("Dialogue System: Lua code '" + code + "' threw: " + e.InnerException);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogWarning("Dialogue System: the Lua stand-in can't run: " + code);
                }
            }
        }

        private static void Call(object target, MethodInfo method, List<string> argTexts)
        {
            var parameters = method.GetParameters();
            var args = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                var value = i < argTexts.Count ? Evaluate(argTexts[i]) : null;
                var type = parameters[i].ParameterType;
                args[i] = type == typeof(string) ? (value == null ? null : new LuaValue(value).ToString())
                    : value == null ? (type.IsValueType ? Activator.CreateInstance(type) : null)
                    : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            method.Invoke(method.IsStatic ? null : target, args);
        }

        /// <summary>The value of a literal or of Variable["X"].</summary>
        private static object Evaluate(string expression)
        {
            var text = expression.Trim();
            Match match;
            if (text.Length >= 2 && (text[0] == '"' || text[0] == '\'') && text[text.Length - 1] == text[0])
            {
                return text.Substring(1, text.Length - 2);
            }
            if (text == "true" || text == "false")
            {
                return text == "true";
            }
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                return number;
            }
            if ((match = Regex.Match(text, "^Variable\\[\\s*\"(.+?)\"\\s*\\]$")).Success)
            {
                return DialogueLua.GetVariable(match.Groups[1].Value).luaValue.value;
            }
            if (text != "nil")
            {
                UnityEngine.Debug.LogWarning("Dialogue System: the Lua stand-in can't evaluate: " + text);
            }
            return null;
        }

        /// <summary>Splits at the separators that are outside quotes and brackets.</summary>
        private static List<string> Split(string text, params char[] separators)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            char quote = '\0';
            int depth = 0;
            foreach (var c in text ?? string.Empty)
            {
                if (quote != '\0')
                {
                    quote = c == quote ? '\0' : quote;
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                }
                else if (c == '(' || c == '[')
                {
                    depth++;
                }
                else if (c == ')' || c == ']')
                {
                    depth--;
                }
                else if (depth == 0 && Array.IndexOf(separators, c) >= 0)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            if (current.ToString().Trim().Length > 0)
            {
                parts.Add(current.ToString());
            }
            return parts;
        }
    }

    /// <summary>Dialogue variables and actor fields.</summary>
    public static class DialogueLua
    {
        private static readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        private static readonly Dictionary<string, Dictionary<string, object>> actors = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>Sets a variable (numbers are kept as double).</summary>
        public static void SetVariable(string variable, object value)
        {
            DialogueManager.EnsureLoaded();
            variables[variable] = ToLua(value);
        }

        /// <summary>Reads a variable (nil if unknown).</summary>
        public static Lua.Result GetVariable(string variable)
        {
            DialogueManager.EnsureLoaded();
            return new Lua.Result(variables.TryGetValue(variable, out var value) ? value : null);
        }

        /// <summary>Sets a field of an actor, e.g. ("0", "Display Name", "Alice").</summary>
        public static void SetActorField(string actor, string field, object value)
        {
            DialogueManager.EnsureLoaded();
            if (!actors.TryGetValue(actor, out var fields))
            {
                actors[actor] = fields = new Dictionary<string, object>();
            }
            fields[field] = ToLua(value);
        }

        internal static Lua.Result GetActorField(string actor, string field)
        {
            DialogueManager.EnsureLoaded();
            return new Lua.Result(actors.TryGetValue(actor, out var fields) && fields.TryGetValue(field, out var value) ? value : null);
        }

        /// <summary>Adds the database's variables (initial values) and actor fields that aren't set yet.</summary>
        internal static void AddDatabase(DialogueDatabase database)
        {
            foreach (var variable in database.variables)
            {
                if (!variables.ContainsKey(variable.Name))
                {
                    variables[variable.Name] = variable.InitialLuaValue;
                }
            }
            foreach (var actor in database.actors)
            {
                if (!actors.ContainsKey(actor.Name))
                {
                    var fields = new Dictionary<string, object>();
                    foreach (var field in actor.fields)
                    {
                        fields[field.Key] = field.Value;
                    }
                    actors[actor.Name] = fields;
                }
            }
        }

        private static object ToLua(object value)
        {
            if (value == null || value is string || value is bool || value is double)
            {
                return value;
            }
            return value is IConvertible && !(value is char) ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : value.ToString();
        }
    }

    /// <summary>Gets a MethodInfo from a lambda that calls the method.</summary>
    public static class SymbolExtensions
    {
        /// <summary>The method called in the lambda's body, e.g. () => SetTalk(string.Empty).</summary>
        public static MethodInfo GetMethodInfo(Expression<Action> expression)
        {
            return ((MethodCallExpression)expression.Body).Method;
        }
    }
}
