// Stand-in for the Unity engine: the base object with Unity's destroyed-is-null comparison,
// Instantiate and Destroy. Not the engine; just enough for the game's scripts to run here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        readonly int instanceId = nextId++;
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value ?? ""; }
        }


        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return o is null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && IsNull(this);
        }

        public override int GetHashCode() { return instanceId; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, null, null, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Engine.Clone(original, parent, null, null, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, null, position, rotation, true); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, position, rotation, true); }
        /// <summary>
        /// Of Unity's non-generic Instantiate overloads, only the one taking the original alone
        /// exists in this stub; the parent and position forms are generic only.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone(original, null, null, null, false); }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects<T>().ToArray(); }
        public static T FindObjectOfType<T>() where T : Object
        {
            List<T> found = Engine.FindObjects<T>();
            return found.Count > 0 ? found[0] : null;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Engine.NewInstance(type);
            Serializer.FillDefaults(so, 0);
            so.name = "";
            Engine.CallMessage(so, "Awake");
            Engine.CallMessage(so, "OnEnable");
            return so;
        }
    }
}
