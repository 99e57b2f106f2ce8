// Stands in for PixelCrushers.TextTable (Pixel Crushers common library). Working replacement:
// fields by language, read from the JSON text of Assets/TextTable/<TableName>.json,
// format {"Default": {"Field": "text", ...}, "zh-CN": {...}, "en": {...}}.
using System.Collections.Generic;
using System.Text.Json;

namespace PixelCrushers
{
    /// <summary>A table of text fields, each with a text per language.</summary>
    public class TextTable : UnityEngine.Object
    {
        private readonly Dictionary<string, Dictionary<string, string>> languages = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>Builds a table named <paramref name="name"/> from its JSON text.</summary>
        public static TextTable FromJson(string name, string json)
        {
            var table = new TextTable();
            table.name = name;
            using (var doc = JsonDocument.Parse(json))
            {
                foreach (var language in doc.RootElement.EnumerateObject())
                {
                    var fields = new Dictionary<string, string>();
                    foreach (var field in language.Value.EnumerateObject())
                    {
                        fields[field.Name] = field.Value.ValueKind == JsonValueKind.String ? field.Value.GetString() : field.Value.GetRawText();
                    }
                    table.languages[language.Name] = fields;
                }
            }
            return table;
        }

        /// <summary>The field's text in the language, else its "Default" text, else "".</summary>
        public string GetFieldTextForLanguage(string fieldName, string language)
        {
            if (language != null && languages.TryGetValue(language, out var fields) && fields.TryGetValue(fieldName, out var text))
            {
                return text;
            }
            return languages.TryGetValue("Default", out var defaults) && defaults.TryGetValue(fieldName, out var defaultText) ? defaultText : string.Empty;
        }

        /// <summary>True if any language has the field.</summary>
        public bool HasField(string fieldName)
        {
            foreach (var fields in languages.Values)
            {
                if (fields.ContainsKey(fieldName))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
