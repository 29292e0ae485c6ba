// Stand-in for UnityEngine.GameObject (Unity engine): components, active state, tag, layer and
// lookups by name, on the stand-in's plain object model.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal bool m_activeSelf = true;
        private Transform m_transform;
        private string m_tag = "Untagged";

        public GameObject(string name) : this(name, false)
        {
            Host.Register(m_transform);
            Host.ActivateTree(this);
        }

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            Host.Register(m_transform);
            foreach (Type t in components)
            {
                if (t != typeof(Transform) && t != typeof(RectTransform))
                {
                    AddComponent(t);
                }
            }
            Host.ActivateTree(this);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            m_transform = rect ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            Host.RegisterObject(this);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_tag; }
            // Any string is accepted here and null becomes "Untagged", unlike Unity, which throws
            // when the tag is not defined in the tag manager.
            set { m_tag = value ?? "Untagged"; }
        }

        /// <summary>
        /// Any int is stored in this stub, while Unity rejects a layer outside 0 to 31 with a
        /// logged error.
        /// </summary>
        public int layer { get; set; }

        public bool CompareTag(string tag)
        {
            // This stub does a plain string comparison, so an undefined tag simply gives false,
            // whereas Unity also logs an error for a tag that is not defined.
            return m_tag == tag;
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                {
                    return false;
                }
                Transform p = m_transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_destroyed || m_activeSelf == value)
            {
                return;
            }
            if (value)
            {
                m_activeSelf = true;
                Host.ActivateTree(this);
            }
            else
            {
                bool wasActive = activeInHierarchy;
                if (wasActive)
                {
                    Host.DeactivateTree(this);
                }
                m_activeSelf = false;
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (!(m_transform is RectTransform))
                {
                    ReplaceTransform(new RectTransform());
                }
                return m_transform;
            }
            if (type == typeof(Transform))
            {
                return m_transform;
            }
            // RequireComponent and DisallowMultipleComponent attributes are not honored here,
            // unlike Unity's AddComponent, which first adds required components and refuses a
            // second disallowed one.
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            m_components.Add(c);
            Host.Register(c);
            c.OnCreatedSafe();
            if (activeInHierarchy)
            {
                Host.AwakeAndEnable(c);
            }
            return c;
        }

        private void ReplaceTransform(Transform t)
        {
            Transform old = m_transform;
            t.m_gameObject = this;
            t.CopyRaw(old);
            Transform parent = old.parent;
            int index = parent != null ? old.GetSiblingIndex() : -1;
            List<Transform> children = new List<Transform>(old.m_children);
            if (parent != null)
            {
                parent.m_children[index] = t;
                t.m_parent = parent;
            }
            foreach (Transform child in children)
            {
                child.m_parent = t;
                t.m_children.Add(child);
            }
            old.m_children.Clear();
            m_components[m_components.IndexOf(old)] = t;
            m_transform = t;
            old.m_destroyed = true;
            Host.Unregister(old);
            Host.Register(t);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T && !c.m_destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
            {
                if (c is T && !c.m_destroyed)
                {
                    list.Add((T)(object)c);
                }
            }
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.m_children)
            {
                Collect(child.gameObject, list, includeInactive);
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject go in Host.RootObjects())
                {
                    if (go.name == parts[0] && go.activeInHierarchy)
                    {
                        Transform t = go.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy)
                        {
                            return t.gameObject;
                        }
                    }
                }
                return null;
            }
            foreach (GameObject go in Host.AllObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
