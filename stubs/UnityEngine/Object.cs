// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour):
// names, Instantiate (a serialization-like clone of a whole hierarchy), Destroy at the end of the
// frame, destroyed objects equal to null, components, activation and Awake.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [SerializeField]
        internal string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives the bare name, while Unity's ToString adds the type in parentheses after the name.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Player.ScheduleDestroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Player.objects)
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T)
                        {
                            return c as T;
                        }
                    }
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        [SerializeField]
        internal bool active = true;
        internal List<Component> components = new List<Component>();
        Transform ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            this.ownTransform = new Transform();
            this.ownTransform.owner = this;
            this.components.Add(this.ownTransform);
            Player.objects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            // Activation here only runs Awake for behaviours not yet awake and sends no OnEnable,
            // and deactivation sends no OnDisable, while Unity sends both messages when an
            // object's active state changes.
            if (value && activeInHierarchy)
            {
                Player.Awaken(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                Player.Awaken(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => c is T && !c.destroyed).Cast<object>().Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Like Unity, inactive children are left out.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this.ownTransform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(t.gameObject.components.Where(c => c is T && !c.destroyed).Cast<object>().Cast<T>());
            foreach (Transform child in t)
            {
                Collect(child, found);
            }
        }

        // A name, or a path from a root object; active objects only.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Player.objects)
            {
                if (go.activeInHierarchy && go.name == name.Split('/').Last() && Player.PathOf(go).EndsWith(name))
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

        // Per-frame work of engine components (animators, particle systems, audio sources).
        internal virtual void Tick() { }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        internal bool isEnabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    // Unity sends OnEnable or OnDisable to the script when this changes, but this
                    // setter itself only calls the virtual hook, which is empty in this class.
                    isEnabled = value;
                    OnEnabledChanged();
                }
            }
        }

        internal virtual void OnEnabledChanged() { }
    }
}
