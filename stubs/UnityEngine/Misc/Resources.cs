// Stand-in for UnityEngine.Resources (Unity engine): objects the project's start registers by path,
// and a blank placeholder for art that was not registered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>();
        static readonly List<string> s_order = new List<string>();
        static readonly Dictionary<string, Object> s_placeholders = new Dictionary<string, Object>();

        // Makes obj what Load(path) returns (kept across scene loads).
        public static void Register(string path, Object obj)
        {
            if (!s_registered.ContainsKey(path))
            {
                s_order.Add(path);
            }
            s_registered[path] = obj;
        }

        // The object registered under path, or null.
        public static Object Load(string path)
        {
            Object obj;
            if (path != null && s_registered.TryGetValue(path, out obj) && obj)
            {
                return obj;
            }
            return null;
        }

        // The object registered under path if it is a T; else a blank placeholder when T is art
        // (the same one for each path); else null.
        public static T Load<T>(string path) where T : Object
        {
            T found = Load(path) as T;
            if (found != null || path == null || !IsArt(typeof(T)))
            {
                return found;
            }
            string key = typeof(T).FullName + ":" + path;
            Object placeholder;
            if (!s_placeholders.TryGetValue(key, out placeholder))
            {
                placeholder = (Object)Activator.CreateInstance(typeof(T), true);
                int slash = path.LastIndexOf('/');
                placeholder.name = slash >= 0 ? path.Substring(slash + 1) : path;
                s_placeholders[key] = placeholder;
            }
            return (T)placeholder;
        }

        // Every registered T at path or in the folder path, in registration order.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> all = new List<T>();
            foreach (string key in s_order)
            {
                if (key == path || key.StartsWith(path + "/", StringComparison.Ordinal))
                {
                    T obj = s_registered[key] as T;
                    if (obj != null)
                    {
                        all.Add(obj);
                    }
                }
            }
            return all.ToArray();
        }

        static bool IsArt(Type t)
        {
            return t == typeof(Sprite) || t == typeof(AudioClip) || t == typeof(Texture) || t == typeof(Texture2D)
                || t == typeof(Material) || t == typeof(Mesh);
        }
    }
}
