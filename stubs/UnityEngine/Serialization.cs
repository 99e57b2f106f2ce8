// Stand-in for Unity's engine core: what Unity's serialization does for scenes and Instantiate. Plain stand-in:
// SceneFill puts placeholders where the missing scene file held references; Cloner copies GameObject trees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Which fields Unity would serialize.</summary>
    internal static class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly stubs = typeof(Object).Assembly;

        /// <summary>Engine classes whose own fields are the stand-in's bookkeeping.</summary>
        internal static bool IsCore(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object);
        }

        internal static bool IsSystem(Type t)
        {
            return t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"));
        }

        /// <summary>Types Unity serializes: primitives, enums, strings, engine objects and structs, [Serializable] types, arrays and lists of them.</summary>
        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            if (t.IsValueType && t.Namespace == "UnityEngine")
            {
                return true;
            }
            return !IsSystem(t) && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        /// <summary>
        /// The fields of a component type that Unity would serialize (public or [SerializeField], not static, readonly or
        /// [NonSerialized], of a serializable type), declared in the type or its bases; for the stand-ins' own classes
        /// (copy: true) every instance field, since Unity keeps their state in serialized fields too.
        /// </summary>
        internal static FieldInfo[] Fields(Type type, bool copy)
        {
            if (!copy && cache.TryGetValue(type, out FieldInfo[] found))
            {
                return found;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializableType(f.FieldType);
                    if (serialized || (copy && t.Assembly == stubs && !f.IsLiteral))
                    {
                        list.Add(f);
                    }
                }
            }
            if (copy)
            {
                return list.ToArray();
            }
            return cache[type] = list.ToArray();
        }
    }

    /// <summary>Fills the null serialized references that the missing scene or prefab file would have set.</summary>
    internal static class SceneFill
    {
        /// <summary>
        /// Fills the component's null GameObject, Component and asset fields with placeholders named after the field,
        /// the missing keys of Dictionary&lt;enum, ...&gt; subclasses with placeholders named after the key, null strings
        /// with "", null arrays and lists with empty ones and null [Serializable] objects with new ones (as Unity's
        /// deserialization leaves them). chain: component types being filled, so that a type is not added inside itself.
        /// </summary>
        internal static void Fill(Component c, HashSet<Type> chain)
        {
            if (c is Transform || c.destroyed)
            {
                return;
            }
            foreach (FieldInfo f in Serialized.Fields(c.GetType(), false))
            {
                object current = f.GetValue(c);
                if (current != null && !(current is IDictionary))
                {
                    continue;
                }
                object value = Make(f.FieldType, f.Name, c.gameObject, chain, current);
                if (value != null && value != current)
                {
                    f.SetValue(c, value);
                }
            }
        }

        static object Make(Type t, string name, GameObject owner, HashSet<Type> chain, object current)
        {
            if (t == typeof(GameObject))
            {
                return NewPlaceholder(name, owner);
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract || chain.Contains(t))
                {
                    return null;
                }
                return NewPlaceholder(name, owner).FindOrAddForPlaceholder(t, chain);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract || typeof(ScriptableObject).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)
                {
                    return null;
                }
                Object asset = (Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            if (t.IsAbstract || t.IsInterface || t.GetConstructor(Type.EmptyTypes) == null || !Serialized.IsSerializableType(t))
            {
                return null;
            }
            object made = current ?? Activator.CreateInstance(t);
            if (made is IDictionary dict)
            {
                Type[] kv = DictionaryTypes(t);
                if (kv != null && kv[0].IsEnum)
                {
                    foreach (object key in Enum.GetValues(kv[0]))
                    {
                        if (!dict.Contains(key))
                        {
                            object value = Make(kv[1], key.ToString(), owner, chain, null);
                            if (value != null)
                            {
                                dict[key] = value;
                            }
                        }
                    }
                }
            }
            return made;
        }

        static Type[] DictionaryTypes(Type t)
        {
            for (; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                {
                    return t.GetGenericArguments();
                }
            }
            return null;
        }

        /// <summary>A placeholder for a field, under the field's owner (so it goes where its owner goes, e.g. DontDestroyOnLoad).</summary>
        static GameObject NewPlaceholder(string name, GameObject owner)
        {
            GameObject p = new GameObject(name, true) { placeholder = true };
            p.tf.SetParent(owner.tf, false);
            return p;
        }
    }

    /// <summary>Instantiate: copies a GameObject tree; references into the tree are pointed at the copies.</summary>
    internal static class Cloner
    {
        internal static T Instantiate<T>(T original) where T : Object
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject g)
            {
                return (T)(object)CloneTree(g, map);
            }
            if (original is Component c)
            {
                CloneTree(c.gameObject, map);
                return (T)map[c];
            }
            Object copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            return (T)copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
        {
            List<(Component from, Component to)> pairs = new List<(Component from, Component to)>();
            Lifecycle.defer++;
            GameObject root;
            try
            {
                root = CopyObject(original, null, map, pairs);
                root.name = original.name + "(Clone)";
                foreach ((Component from, Component to) in pairs)
                {
                    foreach (FieldInfo f in Serialized.Fields(from.GetType(), true))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                    to.AfterClone();
                }
            }
            finally
            {
                Lifecycle.defer--;
            }
            if (Lifecycle.defer == 0 && root.activeInHierarchy)
            {
                Lifecycle.ActivityChanged(root, false);
            }
            return root;
        }

        static GameObject CopyObject(GameObject from, GameObject parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject to = new GameObject(from.name, from.tf is RectTransform) { selfActive = from.selfActive, placeholder = from.placeholder, tag = from.tag };
            to.tf.CopyValues(from.tf);
            map[from] = to;
            map[from.tf] = to.tf;
            if (parent != null)
            {
                to.tf.parentTransform = parent.tf;
                parent.tf.children.Add(to.tf);
            }
            foreach (Component c in from.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = to.Create(c.GetType());
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabled = b.enabled;
                }
                to.components.Add(copy);
                Lifecycle.Register(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in from.tf.children)
            {
                if (!child.go.destroyed)
                {
                    CopyObject(child.go, to, map, pairs);
                }
            }
            return to;
        }

        /// <summary>Engine objects are remapped into the copy; collections and plain objects of the game's or stand-ins' types are copied deeply.</summary>
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null)
            {
                return null;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate || v is MemberInfo)
            {
                return v;
            }
            if (map.TryGetValue(v, out object done))
            {
                return done;
            }
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++)
                {
                    na.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return na;
            }
            bool system = Serialized.IsSystem(t);
            if ((v is IList || v is IDictionary) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object n = Activator.CreateInstance(t);
                map[v] = n;
                if (v is IList list)
                {
                    foreach (object x in list)
                    {
                        ((IList)n).Add(CopyValue(x, map));
                    }
                }
                else
                {
                    foreach (DictionaryEntry e in (IDictionary)v)
                    {
                        ((IDictionary)n)[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
                    }
                }
                if (!system)
                {
                    CopyFields(v, n, t, map);
                }
                return n;
            }
            if (system)
            {
                return v;
            }
            object copy = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = copy;
            CopyFields(v, copy, t, map);
            return copy;
        }

        /// <summary>Copies the instance fields declared in t and its bases, stopping at System classes.</summary>
        static void CopyFields(object from, object to, Type t, Dictionary<object, object> map)
        {
            for (; t != null && !Serialized.IsSystem(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }
    }
}
