// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity's Android bridge): no Java here; each call is logged with its class, method and arguments and returns the type's default (a Java object result is a new handle, so chained calls go on).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly string m_className;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_className = className;
            Host.Log("Android: new " + className + "(" + Join(args) + ")");
        }

        internal AndroidJavaObject(string className, bool quiet)
        {
            m_className = className;
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Host.Log("Android: " + m_className + "." + methodName + "(" + Join(args) + ")");
            return Result<ReturnType>(methodName);
        }

        public void Call(string methodName, params object[] args)
        {
            Host.Log("Android: " + m_className + "." + methodName + "(" + Join(args) + ")");
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Host.Log("Android: " + m_className + "." + methodName + "(" + Join(args) + ")");
            return Result<ReturnType>(methodName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Host.Log("Android: " + m_className + "." + methodName + "(" + Join(args) + ")");
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Host.Log("Android: " + m_className + "." + fieldName);
            return Result<FieldType>(fieldName);
        }

        public override string ToString()
        {
            return m_className;
        }

        private T Result<T>(string memberName)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(m_className + "." + memberName, true);
            }
            return default(T);
        }

        private static string Join(object[] args)
        {
            if (args == null)
            {
                return "";
            }
            return string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className, true)
        {
        }
    }
}
