// Stand-in for Unity's Instantiate: clones a whole hierarchy as serialization would. Public and
// [SerializeField] fields are copied (not delegates, not private unserialized fields); references to
// objects inside the cloned hierarchy point at the clones, references outside stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is GameObject ? original as GameObject : (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Player.deferAwake++;
            try
            {
                root = CloneObject(source.transform, map).gameObject;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
            }
            finally
            {
                Player.deferAwake--;
            }
            root.name = source.name + "(Clone)";
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            root.transform.localScale = source.transform.lossyScale;
            if (root.activeInHierarchy)
            {
                Player.Awaken(root);
            }
            return (T)map[original];
        }

        static Transform CloneObject(Transform t, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(t.gameObject.name);
            go.active = t.gameObject.active;
            map[t.gameObject] = go;
            map[t] = go.transform;
            go.transform.localPos = t.localPos;
            go.transform.localRot = t.localRot;
            go.transform.localScl = t.localScl;
            foreach (Component c in t.gameObject.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType());
                    copy.owner = go;
                    go.components.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in t.children)
            {
                CloneObject(child, map).SetParent(go.transform, false);
            }
            return go.transform;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f) && (f.DeclaringType != typeof(Object)))
                    {
                        object value = f.GetValue(from);
                        if (Serializable(f.FieldType, value))
                        {
                            f.SetValue(to, CloneValue(value, map));
                        }
                    }
                }
            }
        }

        static bool Serializable(Type type, object value)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type.IsArray)
            {
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return true;
            }
            // Any struct counts as serialized here, and so do arrays and lists of any element
            // type, nested ones included. Unity serializes only custom structs marked
            // [Serializable], and it serializes neither jagged or multidimensional arrays nor
            // nested containers.
            return type.IsValueType || type.IsDefined(typeof(SerializableAttribute), false) || (value != null && value.GetType().IsDefined(typeof(SerializableAttribute), false));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
            {
                return value;
            }
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(source.GetType().GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    copy.SetValue(CloneValue(source.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    copy.Add(CloneValue(item, map));
                }
                return copy;
            }
            Type type = value.GetType();
            object result = type.IsValueType ? value : type.GetConstructor(Type.EmptyTypes) != null
                ? Activator.CreateInstance(type) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, result, map);
            return result;
        }
    }
}
