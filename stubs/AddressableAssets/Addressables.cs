// Stands in for Unity Addressables (UnityEngine.AddressableAssets.Addressables, ResourceLocations.IResourceLocation).
// Working replacement: a label names the folder Assets/<label>/ next to the program; each file in it (hidden
// dot-files skipped) is one asset named after the file without its extension. TextAsset gets the file text,
// PixelCrushers.TextTable the parsed table, GameObject a placeholder prefab (in no scene) with the objects and
// components its file lists, other types a new object of the type.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;

namespace UnityEngine.ResourceManagement.ResourceLocations
{
    /// <summary>Where an asset is found.</summary>
    public interface IResourceLocation
    {
    }

    /// <summary>The stand-in location: a file under Assets/.</summary>
    internal sealed class FileLocation : IResourceLocation
    {
        internal readonly string Path;

        internal FileLocation(string path)
        {
            Path = path;
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    /// <summary>Loads assets by label from Assets/&lt;label&gt;/.</summary>
    public static class Addressables
    {
        /// <summary>The files under Assets/&lt;key&gt;/ (sorted by path); a missing folder gives an empty list.</summary>
        public static AsyncOperationHandle<IList<IResourceLocation>> LoadResourceLocationsAsync(object key, Type type = null)
        {
            return new AsyncOperationHandle<IList<IResourceLocation>>(Locate(key), AsyncOperationStatus.Succeeded);
        }

        /// <summary>Loads every asset of the label (or of the given locations) as TObject, calling callback for each.</summary>
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback)
        {
            List<TObject> assets = new List<TObject>();
            foreach (IResourceLocation location in key as IEnumerable<IResourceLocation> ?? Locate(key))
            {
                string path = ((FileLocation)location).Path;
                TObject asset = (TObject)Create(typeof(TObject), path);
                assets.Add(asset);
                callback?.Invoke(asset);
            }
            return new AsyncOperationHandle<IList<TObject>>(assets, AsyncOperationStatus.Succeeded);
        }

        private static List<IResourceLocation> Locate(object key)
        {
            List<IResourceLocation> locations = new List<IResourceLocation>();
            string folder = Path.Combine(AppContext.BaseDirectory, "Assets", key.ToString());
            if (Directory.Exists(folder))
            {
                List<string> files = new List<string>(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
                files.Sort(StringComparer.Ordinal);
                foreach (string file in files)
                {
                    if (!Path.GetFileName(file).StartsWith("."))
                    {
                        locations.Add(new FileLocation(file));
                    }
                }
            }
            return locations;
        }

        private static object Create(Type type, string path)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (type == typeof(TextAsset))
            {
                return new TextAsset(File.ReadAllText(path)) { name = name };
            }
            if (type == typeof(PixelCrushers.TextTable))
            {
                return PixelCrushers.TextTable.FromJson(name, File.ReadAllText(path));
            }
            if (type == typeof(GameObject))
            {
                return Prefab(name, path);
            }
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        /// <summary>
        /// A placeholder prefab; its file may list the prefab's objects, one a line: "Child/Grandchild: Component, ...".
        /// </summary>
        private static GameObject Prefab(string name, string path)
        {
            GameObject prefab = GameObject.CreatePlaceholderAsset(name);
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(':');
                Transform obj = prefab.transform;
                foreach (string step in parts[0].Trim().Split('/', StringSplitOptions.RemoveEmptyEntries))
                {
                    Transform child = obj.Find(step);
                    if (child == null)
                    {
                        child = GameObject.CreatePlaceholder(step).transform;
                        child.SetParent(obj, false);
                    }
                    obj = child;
                }
                foreach (string component in parts.Length > 1 ? parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries) : new string[0])
                {
                    obj.gameObject.AddComponent(GameObject.TypeByName(component.Trim()));
                }
            }
            return prefab;
        }
    }
}
