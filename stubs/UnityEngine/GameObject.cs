// Stand-in for Unity's engine core: GameObject (components, activity, tags, messages, placeholders).
// Plain stand-in: it lets the game's scripts run without Unity.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// An object in a scene: a Transform, other components and an active flag. A placeholder (see CreatePlaceholder)
    /// stands for a scene object whose components live in the missing scene file: asked for a component it lacks
    /// (GetComponent, ...InChildren, ...InParent), it adds one and fills that component's null serialized references.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tf;
        internal bool selfActive = true;
        internal bool placeholder;
        internal bool asset;
        internal bool keepOnLoad;
        internal int serial;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool rectTransform)
        {
            this.name = name;
            tf = rectTransform ? new RectTransform() : new Transform();
            tf.go = this;
            components.Add(tf);
            Lifecycle.Register(this);
        }

        /// <summary>
        /// Host/stand-in API (not Unity's): a new active root placeholder in the scene being built or the active scene,
        /// with a RectTransform. The host makes a scene's root objects with it.
        /// </summary>
        public static GameObject CreatePlaceholder(string name)
        {
            return new GameObject(name, true) { placeholder = true };
        }

        /// <summary>
        /// Host/stand-in API (not Unity's): a placeholder template that is in no scene (a prefab asset): it gets no
        /// messages and is not unloaded; Instantiate of it gives a placeholder copy in the active scene.
        /// </summary>
        public static GameObject CreatePlaceholderAsset(string name)
        {
            return new GameObject(name, true) { placeholder = true, asset = true };
        }

        /// <summary>Host/stand-in API (not Unity's): true for a placeholder (see CreatePlaceholder).</summary>
        public bool isPlaceholder
        {
            get { return placeholder; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return tf; }
        }

        /// <summary>The tag ("Untagged" by default).</summary>
        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return selfActive; }
        }

        /// <summary>Active itself and all its parents, and in a scene (not an asset template).</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (!selfActive || destroyed)
                {
                    return false;
                }
                Transform parent = tf.parentTransform;
                return parent == null ? !asset : parent.go.activeInHierarchy;
            }
        }

        /// <summary>Activates or deactivates the object (Awake/OnEnable or OnDisable on the hierarchy).</summary>
        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            selfActive = value;
            Lifecycle.ActivityChanged(this, was);
        }

        /// <summary>The first active object with that name, or path "root/child/...".</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject g in Lifecycle.objects)
            {
                if (g.name == path[0] && g.activeInHierarchy && (path.Length == 1 || !name.StartsWith("/") || g.tf.parentTransform == null))
                {
                    Transform t = path.Length == 1 ? g.tf : g.tf.Find(string.Join("/", path, 1, path.Length - 1));
                    if (t != null && t.go.activeInHierarchy)
                    {
                        return t.go;
                    }
                }
            }
            return null;
        }

        /// <summary>Active objects with the tag.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject g in Lifecycle.objects)
            {
                if (g.tag == tag && g.activeInHierarchy)
                {
                    found.Add(g);
                }
            }
            return found.ToArray();
        }

        /// <summary>The first active object with the tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component (and those it requires); Awake/OnEnable run at once if the object is active. While a scene is
        /// being built, its serialized references are filled at once, so the host can set the scene's initial state.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            Component c = AddQuietly(componentType);
            if (c != null && c != tf)
            {
                if (SceneManagement.SceneManager.building && !asset)
                {
                    SceneFill.Fill(c, new HashSet<Type> { c.GetType() });
                }
                Lifecycle.WakeIfActive(c);
            }
            return c;
        }

        internal Component AddQuietly(Type t)
        {
            if (t == null || destroyed)
            {
                return null;
            }
            if (t == typeof(Transform))
            {
                return tf;
            }
            if (typeof(RectTransform).IsAssignableFrom(t))
            {
                if (!(tf is RectTransform))
                {
                    ReplaceTransform();
                }
                return tf;
            }
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.ContainsGenericParameters)
            {
                Debug.LogError("AddComponent: cannot add " + t.FullName);
                return null;
            }
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.m_Type0 != null && FindOwn(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            Component c = Create(t);
            components.Add(c);
            Lifecycle.Register(c);
            return c;
        }

        /// <summary>A new component bound to this object before its constructor runs.</summary>
        internal Component Create(Type t)
        {
            Component c = (Component)RuntimeHelpers.GetUninitializedObject(t);
            c.go = this;
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                ctor?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Exception(e.InnerException, t.Name + " constructor");
            }
            return c;
        }

        void ReplaceTransform()
        {
            Transform old = tf;
            RectTransform rt = new RectTransform();
            rt.go = this;
            rt.CopyValues(old);
            rt.parentTransform = old.parentTransform;
            rt.children.AddRange(old.children);
            if (old.parentTransform != null)
            {
                List<Transform> siblings = old.parentTransform.children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            foreach (Transform child in rt.children)
            {
                child.parentTransform = rt;
            }
            components[0] = rt;
            tf = rt;
            old.destroyed = true;
        }

        internal bool IsInAsset()
        {
            Transform t = tf;
            while (t.parentTransform != null)
            {
                t = t.parentTransform;
            }
            return t.go.asset;
        }

        internal Component FindOwn(Type t)
        {
            foreach (Component c in components)
            {
                if (t.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>For a placeholder: the component of type t, added (and filled, and woken) if it lacks one.</summary>
        internal Component FindOrAddForPlaceholder(Type t, HashSet<Type> chain)
        {
            Component c = FindOwn(t);
            if (c != null || !placeholder || t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t) || destroyed)
            {
                return c;
            }
            c = AddQuietly(t);
            if (c == null)
            {
                return null;
            }
            HashSet<Type> inner = new HashSet<Type>(chain ?? new HashSet<Type>()) { t };
            SceneFill.Fill(c, inner);
            Lifecycle.WakeIfActive(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        /// <summary>The first component of the type (a placeholder adds one if it lacks it).</summary>
        public Component GetComponent(Type type)
        {
            return FindOrAddForPlaceholder(type, null);
        }

        /// <summary>The component whose class is named so (no placeholder adding).</summary>
        public Component GetComponent(string type)
        {
            Type t = TypeByName(type);
            return t == null ? null : FindOwn(t);
        }

        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        internal static Type TypeByName(string name)
        {
            if (typesByName.TryGetValue(name, out Type found))
            {
                return found;
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
                    {
                        found = t;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                typesByName[name] = found;
            }
            return found;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components.ToArray())
            {
                if (c is T x && !c.destroyed)
                {
                    list.Add(x);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        /// <summary>Depth-first from this object; inactive objects only if asked. A placeholder adds the component to itself if none is found.</summary>
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = FindInChildren(typeof(T), includeInactive);
            return (T)(object)(c ?? FindOrAddForPlaceholder(typeof(T), null));
        }

        Component FindInChildren(Type t, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return null;
            }
            Component c = FindOwn(t);
            if (c != null)
            {
                return c;
            }
            foreach (Transform child in tf.children.ToArray())
            {
                c = child.go.FindInChildren(t, includeInactive);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>All components of the type in this object and its children (depth first).</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            list.AddRange(GetComponents<T>());
            foreach (Transform child in tf.children.ToArray())
            {
                child.go.CollectInChildren(list, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        /// <summary>This object or the nearest parent with the component. A placeholder adds it to itself if none is found.</summary>
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (Transform t = tf; t != null; t = t.parentTransform)
            {
                if (includeInactive || t.go.activeInHierarchy)
                {
                    Component c = t.go.FindOwn(typeof(T));
                    if (c != null)
                    {
                        return (T)(object)c;
                    }
                }
            }
            return (T)(object)FindOrAddForPlaceholder(typeof(T), null);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        /// <summary>Calls the named method (any visibility, also declared in base classes) on every MonoBehaviour of this active object.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour mb && !c.destroyed)
                    {
                        received |= Lifecycle.Call(mb, methodName, value);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
