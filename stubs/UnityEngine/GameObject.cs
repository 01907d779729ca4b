// Stand-in for the Unity engine: GameObject, a named holder of components in a transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates GameObject. Each object starts with a Transform, or a RectTransform when that type
    /// is passed, and registers with Engine. Components sit in one list, lookups skip destroyed
    /// ones, and activity follows the parent chain.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool outsideScene;
        Transform ownTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            ownTransform = rect ? new RectTransform() : new Transform();
            ownTransform.gameObject = this;
            this.components.Add(ownTransform);
            Engine.Register(this);
            foreach (Type t in components)
                if (t != typeof(Transform) && t != typeof(RectTransform))
                    AddComponent(t);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelfFlag) return false;
                Transform p = ownTransform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        /// <summary>True when the object is in the scene (not a prefab kept outside it), active and alive.</summary>
        internal bool Live { get { return !destroyed && activeInHierarchy && !Root.outsideScene; } }

        internal GameObject Root
        {
            get
            {
                Transform t = ownTransform;
                while (t.parent != null) t = t.parent;
                return t.gameObject;
            }
        }

        /// <summary>
        /// An undefined tag simply gives false here, whereas Unity reports an error for a tag that
        /// is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            Component c = (Component)Engine.NewInstance(type);
            c.gameObject = this;
            Serializer.FillDefaults(c, 0);
            components.Add(c);
            Engine.Register(c);
            Engine.Refresh(this, false);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, true, list, includeInactive);
            return list.ToArray();
        }

        /// <summary>The object asked is always searched, as Unity's; its children only when active or asked for.</summary>
        static void Collect<T>(GameObject go, bool searched, List<T> list, bool includeInactive)
        {
            if (!searched && !includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in go.ownTransform.children)
                Collect(child.gameObject, false, list, includeInactive);
        }

        /// <summary>
        /// Walks up the parents whatever their activity, whereas Unity by default skips components
        /// on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = ownTransform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed)
                    Engine.CallMessage(mb, methodName, value);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.AllGameObjects())
                if (go.name == name && go.Live) return go;
            return null;
        }
    }
}
