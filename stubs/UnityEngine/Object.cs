// Stand-in of the Unity engine: Object (fake null for destroyed objects, Instantiate, Destroy) and ScriptableObject.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        [NonSerialized] internal int instanceId = ++s_nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string _name = "";

        public virtual string name
        {
            get { return _name; }
            set { _name = value ?? ""; }
        }

        internal virtual bool IsAlive { get { return !destroyed; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || !x.IsAlive;
            bool yNull = (object)y == null || !y.IsAlive;
            if ((object)x == null && (object)y == null) return true;
            if ((object)x == null) return yNull;
            if ((object)y == null) return xNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Removes the object at the end of the frame; a GameObject takes its children and components with it.</summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj == null) return;
            World.MarkDestroy(obj);
        }

        /// <summary>Copies a GameObject's hierarchy (or the hierarchy of a component's object), or another object's fields.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            return (T)Cloner.Clone(original);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var obj = (T)Activator.CreateInstance(typeof(T), true);
            World.SendMessage(obj, "Awake");
            return obj;
        }
    }
}
