// Stand-in for the Unity engine (UnityEngine.Object): names, destroyed-reads-as-null, Instantiate,
// Destroy at the end of the frame, DontDestroyOnLoad and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal bool keepOnLoad;
        private string m_Name = "";

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int GetInstanceID()
        {
            // Two live objects can share a value here, because the runtime hash code is not
            // unique, whereas Unity gives each object its own instance ID.
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return GetInstanceID();
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) { return an && bn; }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, null, null, null);
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            return Clone(original, parent, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Clone(original, parent, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj) { EngineHost.ScheduleDestroy(obj, t); }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) { go.transform.root.gameObject.keepOnLoad = true; }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) { continue; }
                if (type.IsInstanceOfType(go)) { return go; }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c)) { return c; }
                }
            }
            return null;
        }

        // Copies a GameObject (or a component's GameObject) with its children and components.
        // Fields are copied as Unity's serialisation would: references into the copied hierarchy
        // point at the copies, lists are new lists, events start without runtime listeners.
        private static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            EngineHost.SuspendActivation();
            GameObject root = CopyHierarchy(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) { CopyFields(pair.Key, pair.Value, map); }
            }
            root.name = source.name + "(Clone)";
            Transform t = root.transform;
            if (parent != null) { t.SetParent(parent, position.HasValue); }
            if (position.HasValue) { t.position = position.Value; }
            if (rotation.HasValue) { t.rotation = rotation.Value; }
            if (parent == null && !position.HasValue)
            {
                t.localPosition = source.transform.localPosition;
                t.localRotation = source.transform.localRotation;
            }
            EngineHost.ActivateHierarchy(root);
            EngineHost.ResumeActivation();
            return map[original];
        }

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.SetActive(source.activeSelf);
            map[source] = go;
            Transform st = source.transform;
            if (st is RectTransform srt)
            {
                var rt = go.AddComponent<RectTransform>();
                rt.sizeDelta = srt.sizeDelta;
                rt.pivot = srt.pivot;
            }
            map[st] = go.transform;
            go.transform.localPosition = st.localPosition;
            go.transform.localRotation = st.localRotation;
            go.transform.localScale = st.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) { continue; }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.AttachComponent(copy);
                map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CopyHierarchy(st.GetChild(i).gameObject, map);
                child.transform.SetParent(go.transform, false);
            }
            return go;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
            {
                // Every instance field is copied here, private ones without SerializeField
                // included, whereas Unity's Instantiate copies only serialized fields and leaves
                // the rest at their initial values.
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) { continue; }
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) { copy.SetValue(CopyValue(copy.GetValue(i), map), i); }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) { copy.Add(CopyValue(item, map)); }
                return copy;
            }
            // Unity does not serialise dictionaries, so its clone would start without these
            // entries.
            if (value is IDictionary dictionary && value.GetType().IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary) { copy[entry.Key] = CopyValue(entry.Value, map); }
                return copy;
            }
            if (value is UnityEngine.Events.UnityEventBase)
            {
                return Activator.CreateInstance(value.GetType());
            }
            return value;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// Only one required type can be passed here, while Unity's RequireComponent also has
        /// constructors taking two or three types.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }
}
