// Stand-in for UnityEngine.AndroidJavaClass / AndroidJavaObject (UnityEngine.dll): the Android device; each call is logged and answers its type's default.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) : this(className, true, args) { }

        internal AndroidJavaObject(string className, bool log, object[] args)
        {
            this.className = className;
            if (log) Debug.Trace("[Android] new " + className + "(" + Args(args) + ")");
        }

        internal static string Args(object[] args)
        {
            if (args == null) return "";
            return string.Join(", ", args.Select(a => a == null ? "null" : a is string s ? "\"" + s + "\"" : a.ToString()));
        }

        // The device's answer: its type's default; a Java object answer is a handle that logs the calls made on it.
        static T Answer<T>(string name)
        {
            // The engine calls into the Java VM, but here every answer is only the type's default
            // (null, zero or false). A requested AndroidJavaObject is a new handle that traces its
            // own calls.
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name, false, null);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { Debug.Trace("[Android] " + className + "." + methodName + "(" + Args(args) + ")"); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Debug.Trace("[Android] " + className + "." + methodName + "(" + Args(args) + ")");
            return Answer<ReturnType>(className + "." + methodName + "()");
        }

        public void CallStatic(string methodName, params object[] args) { Debug.Trace("[Android] " + className + "." + methodName + "(" + Args(args) + ")"); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Debug.Trace("[Android] " + className + "." + methodName + "(" + Args(args) + ")");
            return Answer<ReturnType>(className + "." + methodName + "()");
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            Debug.Trace("[Android] " + className + "." + fieldName);
            return Answer<FieldType>(className + "." + fieldName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Debug.Trace("[Android] " + className + "." + fieldName);
            return Answer<FieldType>(className + "." + fieldName);
        }

        /// <summary>
        /// This releases nothing, while the engine frees the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false, null)
        {
            Debug.Trace("[Android] class " + className);
        }
    }
}
