// Stand-in for UnityEngine.Object (Unity engine): names, identity, Destroy, Instantiate and the
// scene-wide searches, on the stand-in's plain object model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string m_name = "";
        [NonSerialized] internal bool m_destroyed;
        [NonSerialized] private readonly int m_id = ++s_nextId;
        private static int s_nextId;

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && c.m_gameObject != null ? c.m_gameObject.name : m_name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.m_gameObject != null)
                {
                    c.m_gameObject.name = value;
                }
                else
                {
                    m_name = value ?? "";
                }
            }
        }

        public int GetInstanceID()
        {
            return m_id;
        }

        public override string ToString()
        {
            // This stub prints the object's own stored name and the short type name, so a
            // component shows an empty name here; Unity prints the GameObject's name for a
            // component and the full type name with its namespace, such as "Cube
            // (UnityEngine.BoxCollider)".
            return m_name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return m_id;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_destroyed;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed)
            {
                return;
            }
            Host.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.m_destroyed)
            {
                return;
            }
            Host.DestroyNow(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in Host.FindActive<T>())
            {
                return found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return new List<T>(Host.FindActive<T>()).ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, null, false, position, rotation);
        }
    }

    // Deep copy of a GameObject tree, as Unity's Instantiate does for serialized data.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceRoot = original as GameObject;
            Component sourceComponent = original as Component;
            if (sourceComponent != null)
            {
                sourceRoot = sourceComponent.gameObject;
            }
            if (sourceRoot == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, original.GetType(), new Dictionary<object, object>(), true);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>();
            List<GameObject> created = new List<GameObject>();
            GameObject root = CopyTree(sourceRoot, map, created);
            root.name = sourceRoot.name + "(Clone)";

            foreach (GameObject go in created)
            {
                foreach (Component c in go.m_components)
                {
                    Component src = FindSource(map, c);
                    CopyFields(src, c, src.GetType(), map, IsStub(src.GetType()));
                }
            }

            Transform t = root.transform;
            Transform st = sourceRoot.transform;
            if (parent != null && worldStays)
            {
                t.SetLocalRaw(st.position, st.rotation, st.lossyScale);
                t.SetParent(parent, true);
            }
            else
            {
                t.SetLocalRaw(st.localPosition, st.localRotation, st.localScale);
                if (parent != null)
                {
                    t.SetParent(parent, false);
                }
            }
            if (position.HasValue)
            {
                t.position = position.Value;
            }
            if (rotation.HasValue)
            {
                t.rotation = rotation.Value;
            }

            foreach (GameObject go in created)
            {
                foreach (Component c in go.m_components)
                {
                    Host.Register(c);
                    c.OnCreatedSafe();
                }
            }
            Host.ActivateTree(root);

            if (sourceComponent != null)
            {
                return (Object)map[sourceComponent];
            }
            return root;
        }

        private static Component FindSource(Dictionary<object, object> map, Component copy)
        {
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (ReferenceEquals(pair.Value, copy))
                {
                    return (Component)pair.Key;
                }
            }
            throw new InvalidOperationException("clone map");
        }

        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<GameObject> created)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform);
            copy.m_activeSelf = source.m_activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            map[source] = copy;
            map[source.transform] = copy.transform;
            created.Add(copy);
            copy.transform.CopyRaw(source.transform);
            foreach (Component c in source.m_components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_gameObject = copy;
                copy.m_components.Add(nc);
                map[c] = nc;
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                GameObject child = CopyTree(source.transform.GetChild(i).gameObject, map, created);
                child.transform.AttachRaw(copy.transform);
            }
            return copy;
        }

        private static bool IsStub(Type t)
        {
            return t.Assembly == typeof(Cloner).Assembly;
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<object, object> map, bool all)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool stubType = IsStub(t);
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))
                {
                    if (t == typeof(Behaviour))
                    {
                        ((Behaviour)target).m_enabled = ((Behaviour)source).m_enabled;
                    }
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral)
                    {
                        continue;
                    }
                    if (!(all || stubType) && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    f.SetValue(target, CopyValue(f.GetValue(source), map, all || stubType));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map, bool all)
        {
            // A null field stays null in the clone here; Unity's serializer cannot store null for
            // a field of a plain serializable class, so its clone gets a new default instance
            // there instead.
            if (value == null)
            {
                return null;
            }
            object mapped;
            if (value is Object)
            {
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            Type type = value.GetType();
            // Delegates are shared with the source here; Unity does not serialize delegate fields,
            // so its clone keeps whatever its own constructor and field initializers set.
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate)
            {
                return value;
            }
            if (value is Array)
            {
                Array array = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, all), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, all));
                }
                return copy;
            }
            if (type.IsValueType)
            {
                if (type.Namespace == "UnityEngine" && IsStub(type))
                {
                    return value;
                }
                object boxed = value;
                CopyFields(value, boxed, type, map, true);
                return boxed;
            }
            if (type.IsSerializable || IsStub(type))
            {
                if (map.TryGetValue(value, out mapped))
                {
                    return mapped;
                }
                object copy;
                try
                {
                    copy = Activator.CreateInstance(type, true);
                }
                catch (MissingMethodException)
                {
                    return value;
                }
                // Recording the copy in the map makes a plain serializable object that two fields
                // reach come back as one shared copy; Unity's default serializer, without
                // SerializeReference, gives each field its own separate copy.
                map[value] = copy;
                CopyFields(value, copy, type, map, true);
                return copy;
            }
            return value;
        }
    }
}
