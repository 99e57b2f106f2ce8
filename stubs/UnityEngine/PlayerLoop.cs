// Stand-in for Unity's engine core: the frame loop, Unity messages, coroutines, Time and AsyncOperation.
// Plain stand-in: it lets the game's scripts run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Runs frames for the host: the stand-in's replacement for Unity's player loop.</summary>
    public static class PlayerLoop
    {
        /// <summary>Raised once a frame after Update and coroutines, with the frame's unscaled delta time (tweens step here).</summary>
        public static event Action<float> onFrame;

        /// <summary>
        /// One frame: advance Time, key presses, scene loading, Start, Update, coroutines, Animator states,
        /// onFrame, end-of-frame coroutines, then the objects passed to Destroy.
        /// </summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            SceneManagement.SceneManager.Step();
            Lifecycle.StartAndUpdate();
            Coroutines.Tick(false);
            Animator.StepAll();
            if (onFrame != null)
            {
                foreach (Action<float> handler in onFrame.GetInvocationList())
                {
                    try
                    {
                        handler(deltaTime);
                    }
                    catch (Exception e)
                    {
                        Debug.Exception(e, "onFrame");
                    }
                }
            }
            Coroutines.Tick(true);
            Lifecycle.FlushDestroyed();
        }
    }

    /// <summary>Frame time.</summary>
    public static class Time
    {
        /// <summary>Scaled seconds since start.</summary>
        public static float time { get; private set; }

        /// <summary>Scaled seconds of the last frame.</summary>
        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static int frameCount { get; private set; }

        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            // deltaTime is dt times timeScale with no upper bound, unlike Unity, which caps
            // deltaTime at Time.maximumDeltaTime. A host that passes a long frame moves Time.time
            // and every WaitForSeconds timer by the full amount.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    /// <summary>Base of the objects a coroutine can yield.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>Resumes the coroutine after that many scaled seconds.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Resumes the coroutine at the end of the frame.</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    /// <summary>An operation that finishes over frames (a scene load); yielding it waits until it is done.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        /// <summary>0..1; a scene load stops at 0.9 until allowSceneActivation.</summary>
        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>Starts, steps and stops coroutines.</summary>
    internal static class Coroutines
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            c.stack.Push(routine);
            running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.owner == (object)owner && which(c))
                {
                    c.done = true;
                    running.Remove(c);
                }
            }
        }

        /// <summary>Runs the coroutine to its next yield; a nested IEnumerator runs at once and is waited for.</summary>
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.Exception(e, "coroutine of " + c.owner.GetType().Name);
                    c.done = true;
                    running.Remove(c);
                    return;
                }
                if (c.done)
                {
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        running.Remove(c);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitFor = y;
                c.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w)
                {
                    c.resumeAt = Time.time + w.seconds;
                }
                return;
            }
        }

        /// <summary>Resumes the coroutines whose wait is over (endOfFrame: those waiting for WaitForEndOfFrame).</summary>
        internal static void Tick(bool endOfFrame)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.done)
                {
                    continue;
                }
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    running.Remove(c);
                    continue;
                }
                if ((c.waitFor is WaitForEndOfFrame) != endOfFrame || (!endOfFrame && c.yieldFrame >= Time.frameCount))
                {
                    continue;
                }
                bool ready = c.waitFor switch
                {
                    WaitForSeconds _ => Time.time >= c.resumeAt,
                    Coroutine other => other.done,
                    AsyncOperation op => op.isDone,
                    _ => true
                };
                if (ready)
                {
                    Step(c);
                }
            }
        }
    }

    /// <summary>Live objects, Unity messages (by reflection), activation and destruction.</summary>
    internal static class Lifecycle
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static int serial;

        /// <summary>Above zero while a scene is built or a tree is copied: Awake/OnEnable wait.</summary>
        internal static int defer;

        internal static void Register(GameObject g)
        {
            g.serial = ++serial;
            objects.Add(g);
        }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
            }
        }

        internal static int LastSerial
        {
            get { return serial; }
        }

        /// <summary>Methods of that name declared in the type or its bases (most derived first), any visibility.</summary>
        static MethodInfo[] Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                return found;
            }
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length <= 1)
                    {
                        list.Add(m);
                    }
                }
                if (list.Count > 0)
                {
                    break;
                }
            }
            return methods[(type, name)] = list.ToArray();
        }

        /// <summary>Calls a message without an argument; returns what it returned (Start may be a coroutine).</summary>
        internal static object Send(MonoBehaviour mb, string message)
        {
            foreach (MethodInfo m in Find(mb.GetType(), message))
            {
                if (m.GetParameters().Length == 0)
                {
                    return Invoke(mb, m, null);
                }
            }
            return null;
        }

        /// <summary>Calls a SendMessage receiver with the value (or without it, if it takes none); false if there is none.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo best = null;
            foreach (MethodInfo m in Find(mb.GetType(), name))
            {
                if (best == null || (m.GetParameters().Length == 1) == (value != null))
                {
                    best = m;
                }
            }
            if (best == null)
            {
                return false;
            }
            Invoke(mb, best, best.GetParameters().Length == 1 ? new[] { value } : null);
            return true;
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Exception(e.InnerException, mb.GetType().Name + "." + m.Name);
            }
            catch (ArgumentException e)
            {
                Debug.Exception(e, mb.GetType().Name + "." + m.Name);
            }
            return null;
        }

        /// <summary>Awake (once) and OnEnable (if enabled) for a component on an active object, unless messages wait.</summary>
        internal static void WakeIfActive(Component c)
        {
            if (defer == 0 && c.go.activeInHierarchy)
            {
                Wake(c);
            }
        }

        static void Wake(Component c)
        {
            if (c.destroyed || !c.go.activeInHierarchy)
            {
                return;
            }
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour awake)
                {
                    Send(awake, "Awake");
                }
            }
            if (c is MonoBehaviour mb && mb.enabled && !mb.enableCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.enableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        /// <summary>After a scene is built: Awake/OnEnable on every active object, in creation order.</summary>
        internal static void WakeAll()
        {
            foreach (GameObject g in objects.ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (g.activeInHierarchy)
                    {
                        Wake(c);
                    }
                }
            }
        }

        /// <summary>Runs Awake/OnEnable or OnDisable on the hierarchy if its activity changed.</summary>
        internal static void ActivityChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (now && !was)
            {
                Activate(g);
            }
            else if (was && !now)
            {
                Deactivate(g);
            }
        }

        static void Activate(GameObject g)
        {
            if (defer > 0 || !g.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in g.components.ToArray())
            {
                Wake(c);
            }
            foreach (Transform child in g.tf.children.ToArray())
            {
                Activate(child.go);
            }
        }

        static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                Disable(c);
            }
            foreach (Transform child in g.tf.children.ToArray())
            {
                if (child.go.selfActive)
                {
                    Deactivate(child.go);
                }
            }
        }

        static void Disable(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (mb.enableCalled)
                {
                    mb.enableCalled = false;
                    Send(mb, "OnDisable");
                }
            }
        }

        /// <summary>Behaviour.enabled changed: OnEnable or OnDisable.</summary>
        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.go == null)
            {
                return;
            }
            if (mb.enabled && mb.awoken && !mb.enableCalled && mb.go.activeInHierarchy)
            {
                mb.enableCalled = true;
                Send(mb, "OnEnable");
            }
            else if (!mb.enabled && mb.enableCalled)
            {
                mb.enableCalled = false;
                Send(mb, "OnDisable");
            }
        }

        /// <summary>Start (once, before the first Update) then Update, for enabled behaviours on active objects.</summary>
        internal static void StartAndUpdate()
        {
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (!mb.started && mb.enableCalled && !mb.destroyed)
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine)
                    {
                        mb.StartCoroutine(routine);
                    }
                }
            }
            for (int i = 0, n = behaviours.Count; i < n; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (mb.started && mb.enableCalled && !mb.destroyed)
                {
                    Send(mb, "Update");
                }
            }
        }

        internal static void DestroyLater(Object o)
        {
            if (!Object.IsNull(o) && !pendingDestroy.Contains(o))
            {
                pendingDestroy.Add(o);
            }
        }

        /// <summary>End of frame: destroys what Destroy was called on.</summary>
        internal static void FlushDestroyed()
        {
            for (int round = 0; pendingDestroy.Count > 0 && round < 100; round++)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o))
            {
                return;
            }
            if (o is GameObject g)
            {
                if (g.activeInHierarchy)
                {
                    Deactivate(g);
                }
                DestroyTree(g);
                g.tf.parentTransform?.children.Remove(g.tf);
            }
            else if (o is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else if (o is Component c)
            {
                Disable(c);
                DestroyComponent(c);
                c.go.components.Remove(c);
            }
            else
            {
                o.destroyed = true;
            }
        }

        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                DestroyComponent(c);
            }
            g.destroyed = true;
            objects.Remove(g);
            foreach (Transform child in g.tf.children.ToArray())
            {
                if (!child.go.destroyed)
                {
                    DestroyTree(child.go);
                }
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                if (mb.awoken && !mb.destroyed)
                {
                    Send(mb, "OnDestroy");
                }
            }
            c.destroyed = true;
        }
    }
}
