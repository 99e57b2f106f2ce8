// Stand-in for Unity's engine core: Component, Behaviour, MonoBehaviour (coroutines), Transform, RectTransform.
// Plain stand-in: it lets the game's scripts run without Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Something attached to a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go?.tf; }
        }

        /// <summary>The GameObject's tag.</summary>
        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        internal override string GetName()
        {
            return go != null ? go.name : base.GetName();
        }

        internal override void SetName(string value)
        {
            if (go != null)
            {
                go.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return go.GetComponentsInChildren<T>(false);
        }

        public T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>(false);
        }

        /// <summary>Called on the copy after Instantiate has copied the fields.</summary>
        internal virtual void AfterClone()
        {
        }
    }

    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool enableCalled;

        /// <summary>Enabling or disabling a MonoBehaviour on an active object runs OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }
                isEnabled = value;
                Lifecycle.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return isEnabled && go != null && go.activeInHierarchy; }
        }
    }

    /// <summary>Base of the game's scripts: messages by reflection, coroutines.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>Starts the IEnumerator method of that name (any visibility) with the value as its argument.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == methodName && typeof(IEnumerator).IsAssignableFrom(m.ReturnType) && (n == 0 || n == 1))
                    {
                        IEnumerator e = (IEnumerator)m.Invoke(this, n == 0 ? null : new[] { value });
                        return Coroutines.Start(this, e, methodName);
                    }
                }
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        /// <summary>Stops this behaviour's coroutines started by that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            Coroutines.Stop(this, c => c.methodName == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.Stop(this, c => c.routine == routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Coroutines.Stop(this, c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Coroutines.Stop(this, c => true);
        }
    }

    /// <summary>Position, scale and place in the hierarchy; enumerates its children.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos;
        internal Vector3 localScl = new Vector3(1, 1, 1);
        internal Quaternion localRot = Quaternion.identity;

        internal virtual void CopyValues(Transform from)
        {
            localPos = from.localPos;
            localScl = from.localScl;
            localRot = from.localRot;
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// The child at that index. A placeholder stands for a scene object whose children live in the missing scene
        /// file: asked for a child it lacks, it gets placeholder children up to that index.
        /// </summary>
        public Transform GetChild(int index)
        {
            while (go.isPlaceholder && index >= children.Count && !go.destroyed)
            {
                GameObject.CreatePlaceholder(go.name + "_" + children.Count).transform.SetParent(this, false);
            }
            if (index < 0 || index >= children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return children[index];
        }

        /// <summary>The child with that name, or a path "a/b" of names; inactive children too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        /// <summary>
        /// A root transform is left where it is, unlike Unity, which reorders root objects within
        /// their scene; GetSiblingIndex likewise gives 0 for every root, where Unity gives the
        /// root's place in the scene.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null)
            {
                return;
            }
            List<Transform> list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        /// <summary>Moves under the parent (null: a root); keeps the world position if asked. Activity changes run OnEnable/OnDisable.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentTransform || go == null)
            {
                return;
            }
            for (Transform p = parent; p != null; p = p.parentTransform)
            {
                if (p == this)
                {
                    Debug.LogError("SetParent: the new parent is a child of " + name);
                    return;
                }
            }
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            Vector3 worldScale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
                go.asset = false;
            }
            if (worldPositionStays)
            {
                position = world;
                Vector3 ps = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                localScl = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            Lifecycle.ActivityChanged(go, was);
        }

        static float Div(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        internal Vector3 lossyScale
        {
            // A plain product of the local scales up the parent chain, ignoring rotation, and
            // internal here, unlike Unity's public lossyScale.
            get
            {
                Vector3 s = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
                return new Vector3(s.x * localScl.x, s.y * localScl.y, s.z * localScl.z);
            }
        }

        /// <summary>World position (rotation is not modelled).</summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set
            {
                if (parentTransform == null)
                {
                    localPos = value;
                    return;
                }
                Vector3 p = parentTransform.position, s = parentTransform.lossyScale;
                localPos = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
            }
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        /// <summary>A local point in world space (position plus the scaled point).</summary>
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = position, s = lossyScale;
            return new Vector3(p.x + s.x * point.x, p.y + s.y * point.y, p.z + s.z * point.z);
        }

        public Vector3 TransformPoint(float x, float y, float z)
        {
            return TransformPoint(new Vector3(x, y, z));
        }

        /// <summary>The children, by index, as Unity enumerates them.</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
            {
                yield return children[i];
            }
        }
    }

    /// <summary>A UI transform: anchored position (the local position here), size, anchors and pivot.</summary>
    public sealed class RectTransform : Transform
    {
        Vector2 size = new Vector2(100, 100);
        Vector2 pivotValue = new Vector2(0.5f, 0.5f);

        internal override void CopyValues(Transform from)
        {
            base.CopyValues(from);
            if (from is RectTransform r)
            {
                size = r.size;
                pivotValue = r.pivotValue;
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
            }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPos.x, localPos.y); }
            set { localPos = new Vector3(value.x, value.y, localPos.z); }
        }

        public Vector2 sizeDelta
        {
            get { return size; }
            set { size = value; }
        }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot
        {
            get { return pivotValue; }
            set { pivotValue = value; }
        }

        /// <summary>The local rectangle from the size and pivot.</summary>
        public Rect rect
        {
            // The size is always sizeDelta, whatever the anchors. Unity adds the anchor spread
            // times the parent's size, so stretched anchors give a different rect there. For
            // example, with the default size 100×100 and pivot 0.5, this gives x = -50, y = -50,
            // width 100, height 100.
            get { return new Rect(-pivotValue.x * size.x, -pivotValue.y * size.y, size.x, size.y); }
        }
    }

    /// <summary>Engine error (e.g. a child index out of bounds).</summary>
    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
