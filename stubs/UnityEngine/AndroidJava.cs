// Stand-in for UnityEngine's AndroidJavaObject/Class/Exception: no Java here; calls print `[Android] class.method(args)` and answer default(T), or a stand-in object for AndroidJavaObject results so bridge chains never throw.
using System;

namespace UnityEngine
{
    public class AndroidJavaException : Exception { }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { Log(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Log(methodName, args); return Result<T>(methodName + "()"); }
        public T CallStatic<T>(string methodName, params object[] args) { Log(methodName, args); return Result<T>(methodName + "()"); }
        public T GetStatic<T>(string fieldName) { Console.WriteLine("[Android] " + className + "." + fieldName); return Result<T>(fieldName); }
        /// <summary>
        /// Frees nothing here; in Unity, Dispose releases the reference to the Java object.
        /// </summary>
        public void Dispose() { }
        public override string ToString() { return className; }

        void Log(string method, object[] args)
        {
            Console.WriteLine("[Android] " + className + "." + method + "(" + string.Join(", ", args ?? new object[0]) + ")");
        }

        T Result<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
            return default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
