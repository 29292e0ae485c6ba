// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity engine): what every attached
// component has, and the enabled switch.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject != null ? m_gameObject.transform : null; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
            set { m_gameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        // Called once right after the component is added (or copied by Instantiate), before any Awake.
        internal virtual void OnCreated()
        {
        }

        // Called when the component is destroyed.
        internal virtual void OnDestroyed()
        {
        }

        internal void OnCreatedSafe()
        {
            try
            {
                OnCreated();
            }
            catch (Exception e)
            {
                Host.Report(e);
            }
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool m_enabled = true;

        public virtual bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && m_gameObject != null && m_gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Host.AwakeAndEnable(mb);
                    }
                    else
                    {
                        Host.Call(mb, "OnDisable");
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }
    }
}
