// Part of the engine stand-in (stubs/UnityEngine): GameObject, the node of the scene hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal Transform m_transform;
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        // A template (a view built by the stand-in, e.g. for Resources.Load) is kept out of the scene:
        // only the root's flag counts.
        internal bool m_isTemplate;
        // Cached "active in the scene" state that the lifecycle last applied.
        internal bool m_live;
        internal bool m_dying;
        private string m_name;

        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws a UnityException when
        /// a tag that is not defined in the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is stored here, whereas Unity logs an error for a layer outside 0 to 31 and does
        /// not set it.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool template, bool rect)
        {
            m_name = name ?? "";
            m_isTemplate = template;
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Engine.s_objects.Add(this);
            m_live = !template;
        }

        internal override string GetName() { return m_name; }
        internal override void SetName(string value) { m_name = value ?? ""; }

        public Transform transform { get { CheckAlive(); return m_transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return m_activeSelf; } }

        // Active itself, all parents active, and in the scene (a template, like a prefab asset, is not).
        public bool activeInHierarchy
        {
            get
            {
                Transform t = m_transform;
                for (; t.m_parent != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return t.m_gameObject.m_activeSelf && !t.m_gameObject.m_isTemplate && !m_destroyed;
            }
        }

        public void SetActive(bool value)
        {
            CheckAlive();
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            CheckAlive();
            if (componentType == typeof(Transform)) return m_transform;
            if (componentType == typeof(RectTransform))
            {
                UpgradeToRect();
                return m_transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (m_live && c is MonoBehaviour mb) mb.BecameLive();
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_gameObject = this;
            m_components.Add(c);
            if (c is EventSystems.UIBehaviour) UpgradeToRect();
        }

        // Unity swaps the Transform for a RectTransform when a UI component is added.
        internal void UpgradeToRect()
        {
            if (m_transform is RectTransform) return;
            Transform old = m_transform;
            RectTransform rt = new RectTransform();
            rt.m_gameObject = this;
            rt.m_parent = old.m_parent;
            rt.m_localPosition = old.m_localPosition;
            rt.m_localRotation = old.m_localRotation;
            rt.m_localScale = old.m_localScale;
            rt.m_children.AddRange(old.m_children);
            foreach (Transform child in rt.m_children) child.m_parent = rt;
            if (old.m_parent != null) old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
            m_components[m_components.IndexOf(old)] = rt;
            m_transform = rt;
            old.m_destroyed = true;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            CheckAlive();
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            Collect(type, includeInactive, list, true);
            return list.Count > 0 ? list[0] : null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> list = new List<Component>();
            Collect(typeof(T), includeInactive, list, false);
            T[] result = new T[list.Count];
            for (int i = 0; i < result.Length; i++) result[i] = (T)(object)list[i];
            return result;
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            Collect(type, includeInactive, list, false);
            return list.ToArray();
        }

        // Depth first, this object first; inactive objects are skipped unless asked for.
        void Collect(Type type, bool includeInactive, List<Component> list, bool firstOnly)
        {
            if (!includeInactive && !activeInHierarchy) return;
            CollectRec(type, includeInactive, list, firstOnly);
        }

        bool CollectRec(Type type, bool includeInactive, List<Component> list, bool firstOnly)
        {
            if (m_destroyed || (!includeInactive && !m_activeSelf)) return false;
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                {
                    list.Add(c);
                    if (firstOnly) return true;
                }
            }
            foreach (Transform child in m_transform.m_children)
                if (child.m_gameObject.CollectRec(type, includeInactive, list, firstOnly)) return true;
            return false;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            for (Transform t = m_transform; t != null; t = t.m_parent)
                received |= t.m_gameObject.Deliver(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Calls the named method on every MonoBehaviour of this object; inactive objects get nothing.
        internal bool Deliver(string methodName, object value)
        {
            if (m_destroyed || !activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                    received |= Engine.Invoke(mb, methodName, value);
            return received;
        }

        // Finds an active scene object by name, or by "a/b/c" path when the name holds a '/'.
        public static GameObject Find(string name)
        {
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in Engine.s_objects.ToArray())
                {
                    if (go.m_destroyed || go.m_transform.m_parent != null || go.name != first || !go.m_live) continue;
                    Transform t = slash < 0 ? go.m_transform : go.m_transform.Find(path.Substring(slash + 1));
                    if (t != null && t.m_gameObject.m_live) return t.m_gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.s_objects)
                if (!go.m_destroyed && go.m_live && go.m_name == name) return go;
            return null;
        }
    }
}
