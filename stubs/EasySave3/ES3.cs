// Stands in for Easy Save 3 (global-namespace ES3, ES3Settings). Working replacement: ES3.Save/Load keep values
// by key in the file at the given path, as a plain-text JSON object {"key": value, ...}; there is no encryption.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>Saves and loads values by key in files.</summary>
public static class ES3
{
    /// <summary>How a file is encrypted (files are written as plain text here whatever is chosen).</summary>
    public enum EncryptionType
    {
        None,
        AES
    }

    private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        WriteIndented = true
    };

    /// <summary>Writes value under key into the file at filePath (creating its folder), keeping its other keys.</summary>
    public static void Save<T>(string key, T value, string filePath, ES3Settings settings)
    {
        JsonObject map = File.Exists(filePath) ? (JsonObject)JsonNode.Parse(File.ReadAllText(filePath)) : new JsonObject();
        map[key] = JsonSerializer.SerializeToNode(value, Options);
        string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
        Directory.CreateDirectory(folder);
        File.WriteAllText(filePath, map.ToJsonString(Options));
    }

    /// <summary>Reads the value under key from the file at filePath; throws when the file or the key is absent.</summary>
    public static T Load<T>(string key, string filePath, ES3Settings settings)
    {
        if (!File.Exists(filePath))
        {
            throw new FileNotFoundException("File \"" + filePath + "\" could not be found.", filePath);
        }
        JsonObject map = (JsonObject)JsonNode.Parse(File.ReadAllText(filePath));
        if (!map.TryGetPropertyValue(key, out JsonNode value))
        {
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + filePath + "\".");
        }
        return value.Deserialize<T>(Options);
    }
}

/// <summary>Settings passed to ES3.Save/Load.</summary>
public class ES3Settings
{
    /// <summary>Takes the encryption type and password; nothing is encrypted here, so they are not used.</summary>
    public ES3Settings(ES3.EncryptionType encryptionType, string encryptionPassword)
    {
    }
}
