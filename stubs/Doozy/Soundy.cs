// Stands in for DoozyUI 3 Soundy (Doozy.Engine.Soundy). Plain stand-in: nothing is heard. SoundyManager.Play gives a
// SoundyController (a child of the manager with an AudioSource whose clip is named after the sound), one per sound
// name, reused. SoundySettings.Database starts empty (its contents lived in the missing Soundy asset).
using System.Collections.Generic;
using UnityEngine;

namespace Doozy.Engine.Soundy
{
    /// <summary>A min/max range.</summary>
    [System.Serializable]
    public struct RangedFloat
    {
        /// <summary>Lower bound.</summary>
        public float MinValue;

        /// <summary>Upper bound.</summary>
        public float MaxValue;
    }

    /// <summary>One audio file of a sound group.</summary>
    [System.Serializable]
    public class AudioData
    {
    }

    /// <summary>A named sound: its audio files and volume.</summary>
    [System.Serializable]
    public class SoundGroupData
    {
        /// <summary>Volume range in dB.</summary>
        public RangedFloat Volume;

        /// <summary>The audio files.</summary>
        public List<AudioData> Sounds = new List<AudioData>();

        /// <summary>Whether there is any audio file.</summary>
        public bool HasSound
        {
            get { return Sounds.Count > 0; }
        }
    }

    /// <summary>A database of named sounds.</summary>
    public class SoundDatabase : ScriptableObject
    {
        /// <summary>The sound names.</summary>
        public List<string> SoundNames = new List<string>();

        private readonly Dictionary<string, SoundGroupData> data = new Dictionary<string, SoundGroupData>();

        /// <summary>The data of a sound listed in SoundNames, or null.</summary>
        public SoundGroupData GetData(string soundName)
        {
            if (!SoundNames.Contains(soundName))
            {
                return null;
            }
            if (!data.TryGetValue(soundName, out SoundGroupData group))
            {
                group = new SoundGroupData();
                data[soundName] = group;
            }
            return group;
        }
    }

    /// <summary>All sound databases.</summary>
    public class SoundyDatabase
    {
        /// <summary>The databases (SoundDatabase.name is e.g. "SoundDatabase_BGM").</summary>
        public List<SoundDatabase> SoundDatabases = new List<SoundDatabase>();
    }

    /// <summary>Soundy settings.</summary>
    public static class SoundySettings
    {
        /// <summary>The sound databases.</summary>
        public static SoundyDatabase Database { get; } = new SoundyDatabase();
    }

    /// <summary>Plays one sound through its AudioSource.</summary>
    public class SoundyController : MonoBehaviour
    {
        /// <summary>The AudioSource on this object.</summary>
        public AudioSource AudioSource
        {
            get { return GetComponent<AudioSource>(); }
        }

        /// <summary>Plays (silently here).</summary>
        public void Play()
        {
            AudioSource.Play();
        }

        /// <summary>Stops.</summary>
        public void Stop()
        {
            AudioSource.Stop();
        }
    }

    /// <summary>Plays sounds by database and name.</summary>
    public class SoundyManager : MonoBehaviour
    {
        private static SoundyManager instance;

        /// <summary>The manager (made on first use, kept across scenes); controllers are its children.</summary>
        public static SoundyManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("SoundyManager");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<SoundyManager>();
                }
                return instance;
            }
        }

        /// <summary>Plays the sound: returns the controller for that sound name, made on first use.</summary>
        public static SoundyController Play(string databaseName, string soundName)
        {
            foreach (Transform child in Instance.transform)
            {
                SoundyController existing = child.GetComponent<SoundyController>();
                if (existing != null && existing.AudioSource.clip.name == soundName)
                {
                    existing.Play();
                    return existing;
                }
            }
            GameObject go = new GameObject(soundName);
            go.transform.SetParent(Instance.transform, false);
            go.AddComponent<AudioSource>().clip = new AudioClip { name = soundName };
            SoundyController controller = go.AddComponent<SoundyController>();
            controller.Play();
            return controller;
        }
    }
}
