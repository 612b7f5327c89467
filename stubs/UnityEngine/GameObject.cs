// Stand-in of the Unity engine: GameObject (components, tag, layer, activity, finders).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a game object's component list and its own active flag. An object is active in the
    /// hierarchy only while it and each of its ancestors are active, and the finders and the
    /// GetComponent(s)InChildren calls without includeInactive skip inactive objects. GetComponent
    /// calls skip destroyed components. AddComponent first adds the types named by
    /// RequireComponent, and the adding set keeps two types that require each other from adding
    /// each other without end. Any tag string is accepted here: setting or searching for a tag that
    /// is not defined gives no error, unlike Unity, which throws.
    /// </summary>
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal SceneData scene;
        [NonSerialized] internal bool isAsset;
        // Types whose required components are being added, so two components that require each other add once each.
        [NonSerialized] readonly HashSet<Type> adding = new HashSet<Type>();
        bool _active = true;
        string _tag = "Untagged";

        public int layer;

        public string tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            World.Register(this);
        }

        /// <summary>A copy made by the cloner: the transform comes with the copied components.</summary>
        internal GameObject(string name, bool active, Transform copiedTransform)
        {
            this.name = name;
            _active = active;
            transform = copiedTransform;
            Attach(transform);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public bool activeSelf { get { return _active; } }

        public bool activeInHierarchy
        {
            get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            World.ActiveChanged(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        internal IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in components.ToArray())
                if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            foreach (var child in transform.children.ToArray())
                foreach (var c in child.gameObject.ComponentsInChildren(type, includeInactive))
                    yield return c;
        }

        public T GetComponentInChildren<T>()
        {
            return ComponentsInChildren(typeof(T), false).OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return ComponentsInChildren(typeof(T), includeInactive).OfType<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return ComponentsInChildren(type, false).ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the components named by [RequireComponent] first; Awake runs at once on an active object outside a scene load.</summary>
        public Component AddComponent(Type type)
        {
            adding.Add(type);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                var needed = req.m_Type0;
                if (needed != null && !needed.IsAbstract && GetComponent(needed) == null && !adding.Contains(needed))
                    AddComponent(needed);
            }
            adding.Remove(type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            World.ComponentAdded(c);
            return c;
        }

        /// <summary>Finds an active object by name; "a/b" walks down from any object named a, "/a/b" from a root object named a.</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var go in World.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                if (parts.Length == 1) return go;
                var t = go.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return World.LiveObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
