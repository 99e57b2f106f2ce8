// Stand-in for Unity's UnityEngine.SceneManagement. Plain stand-in: a scene is what the host registered for its name
// (a callback that makes the scene's root objects, as the missing scene asset would).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene.</summary>
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    /// <summary>
    /// Loads scenes the host registered. Loading destroys the previous scene's root objects (except DontDestroyOnLoad
    /// ones), runs the build callback with Awake/OnEnable held back, fills the null serialized references of every
    /// component made during the build with placeholders (children of a hidden root of the scene), then runs
    /// Awake/OnEnable on the active objects in creation order; Start follows before the next Update.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Queue<(string name, AsyncOperation op)> loads = new Queue<(string name, AsyncOperation op)>();
        static string activeName = "";

        /// <summary>Host API (not Unity's): the callback that builds the named scene's root objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(activeName);
        }

        /// <summary>Loads the scene now (the host starts the first scene with it).</summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
                return;
            }
            Load(sceneName);
        }

        /// <summary>Loads over the next frames: progress 0.9 at the next frame, then the scene activates at a frame start once allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            loads.Enqueue((sceneName, op));
            return op;
        }

        internal static void Step()
        {
            if (loads.Count == 0)
            {
                return;
            }
            (string name, AsyncOperation op) = loads.Peek();
            if (op.progress < 0.9f)
            {
                op.progress = 0.9f;
            }
            if (op.allowSceneActivation)
            {
                loads.Dequeue();
                Load(name);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        /// <summary>True while a scene's build callback runs.</summary>
        internal static bool building;

        static void Load(string name)
        {
            foreach (GameObject g in Lifecycle.objects.ToArray())
            {
                if (!g.destroyed && g.tf.parentTransform == null && !g.keepOnLoad && !g.asset)
                {
                    Lifecycle.DestroyNow(g);
                }
            }
            activeName = name;
            int first = Lifecycle.LastSerial;
            Lifecycle.defer++;
            building = true;
            try
            {
                scenes[name]();
            }
            catch (Exception e)
            {
                Debug.Exception(e, "building scene " + name);
            }
            building = false;
            foreach (GameObject g in Lifecycle.objects.ToArray())
            {
                if (g.serial > first && !g.destroyed && !g.IsInAsset())
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        SceneFill.Fill(c, new HashSet<Type> { c.GetType() });
                    }
                }
            }
            Lifecycle.defer--;
            Lifecycle.WakeAll();
        }
    }
}
