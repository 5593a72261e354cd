// Stand-in for the Unity engine (UnityEngine.GameObject): activation, tags, components, messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        private bool m_Active = true;
        private Transform m_Transform;

        /// <summary>
        /// Any string is accepted here, unlike Unity, where assigning a tag not defined in the Tag
        /// Manager throws.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here, whereas Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            AttachComponent(new Transform());
            EngineHost.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) { AddComponent(t); }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_Active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_Active || destroyed) { return false; }
                Transform parent = m_Transform.parent;
                return parent == null ? !isAsset : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_Active) { return; }
            bool was = activeInHierarchy;
            m_Active = value;
            EngineHost.ActivationChanged(this, was);
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            if (c is Transform t)
            {
                if (m_Transform != null)
                {
                    t.CopyFrom(m_Transform);
                    components[components.IndexOf(m_Transform)] = t;
                    m_Transform.destroyed = true;
                }
                else
                {
                    components.Add(t);
                }
                m_Transform = t;
                return;
            }
            components.Add(c);
            if (c is Behaviour b) { EngineHost.Register(b); }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (GetComponent(req.m_Type0) == null) { AddComponent(req.m_Type0); }
            }
            if (type == typeof(RectTransform) && m_Transform is RectTransform) { return m_Transform; }
            var c = (Component)Activator.CreateInstance(type, true);
            AttachComponent(c);
            if (c is Behaviour b && activeInHierarchy) { EngineHost.Activate(b); }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) { return t; }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) { return c; }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) { found.Add(t); }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeSelf) { return; }
            found.AddRange(go.GetComponents<T>());
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Collect(go.transform.GetChild(i).gameObject, includeInactive, found);
            }
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws a UnityException
        /// for a tag that does not exist.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy) { return go; }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws for a
        /// tag that does not exist.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy) { found.Add(go); }
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                // Only the whole name is compared here, while Unity's GameObject.Find also treats
                // a name containing '/' as a path through the hierarchy.
                if (go.name == name && go.activeInHierarchy) { return go; }
            }
            return null;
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

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour && !c.destroyed)
                {
                    received |= EngineHost.Call(c, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
