// Stand-in for Unity's engine core: UnityEngine.Object, ScriptableObject, the asset types and the attributes.
// Plain stand-in: it lets the game's scripts run without Unity.
using System;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns; it compares equal to null once destroyed.</summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        /// <summary>The object's name (a component's name is its GameObject's).</summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return objectName;
        }

        internal virtual void SetName(string value)
        {
            objectName = value;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        /// <summary>True while the object exists and is not destroyed.</summary>
        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>"name (Full.Type.Name)", as Unity prints objects.</summary>
        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            Lifecycle.DestroyLater(obj);
        }

        /// <summary>Destroys the object at once (OnDisable, OnDestroy, detached from its parent).</summary>
        public static void DestroyImmediate(Object obj)
        {
            Lifecycle.DestroyNow(obj);
        }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            Lifecycle.DestroyNow(obj);
        }

        /// <summary>Copies a GameObject tree (or a component's tree, or an asset); references inside the tree point at the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Instantiate(original);
        }

        /// <summary>The components of that type on active objects, in the order the objects were made.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new System.Collections.Generic.List<T>();
            foreach (GameObject g in Lifecycle.objects)
            {
                if (g.activeInHierarchy)
                {
                    foreach (Component c in g.components)
                    {
                        if (c is T t && !c.destroyed)
                        {
                            found.Add(t);
                        }
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>Keeps a root GameObject when another scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component c)
            {
                go = c.gameObject;
            }
            if (IsNull(go))
            {
                return;
            }
            Transform parent = go.transform.parent;
            if (parent != null && go.isPlaceholder)
            {
                // A placeholder stands for a scene object that may well have been a root.
                go.transform.SetParent(null, true);
            }
            else if (parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.keepOnLoad = true;
        }
    }

    /// <summary>A data asset that is not attached to a GameObject.</summary>
    public class ScriptableObject : Object
    {
    }

    /// <summary>Image asset.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>Texture asset.</summary>
    public class Texture : Object
    {
    }

    /// <summary>2D texture asset.</summary>
    public class Texture2D : Texture
    {
    }

    /// <summary>Sound asset.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Font asset.</summary>
    public class Font : Object
    {
    }

    /// <summary>Animation asset.</summary>
    public class AnimationClip : Object
    {
    }

    /// <summary>Material asset; keeps its colour.</summary>
    public class Material : Object
    {
        public Material()
        {
        }

        /// <summary>A copy of the source's colour.</summary>
        public Material(Material source)
        {
            color = source.color;
        }

        /// <summary>The main colour.</summary>
        public Color color { get; set; } = Color.white;
    }

    /// <summary>Text file asset.</summary>
    public class TextAsset : Object
    {
        public TextAsset() : this("")
        {
        }

        /// <summary>An asset holding the given text.</summary>
        public TextAsset(string text)
        {
            this.text = text;
        }

        /// <summary>The file's text.</summary>
        public string text { get; }

        /// <summary>The file's text.</summary>
        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>Animator controller asset.</summary>
    public class RuntimeAnimatorController : Object
    {
        /// <summary>The clips it plays (none known here unless the host sets them).</summary>
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    /// <summary>Marks a private field as serialized.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Components that AddComponent adds first.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        internal readonly Type m_Type0;
    }

    /// <summary>Editor menu placement (no effect here).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    /// <summary>Editor-mode execution (no effect here).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>What SendMessage does when nothing receives the message.</summary>
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
