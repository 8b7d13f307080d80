// Part of the engine stand-in (stubs/UnityEngine): AndroidJavaObject and AndroidJavaClass. A Java class
// name is routed to the C# class of the same full name (its stand-in, e.g. in stubs/Plugins); with no
// such class the call fails as it does where there is no Java.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly Type m_type;
        internal readonly object m_object; // null for a class

        public AndroidJavaObject(string className, params object[] args)
        {
            m_type = FindClass(className);
            try
            {
                m_object = Activator.CreateInstance(m_type, BindingFlags.Public | BindingFlags.Instance, Type.DefaultBinder, Unwrap(args), null);
            }
            catch (MissingMethodException)
            {
                throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor of " + className);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal AndroidJavaObject(Type type, object obj)
        {
            m_type = type;
            m_object = obj;
        }

        internal static Type FindClass(string className)
        {
            Type t = TypeFinder.FindType(className.Replace('/', '.').Replace('$', '+'));
            if (t == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        public void Call(string methodName, params object[] args) { Member(methodName, BindingFlags.InvokeMethod, args, false); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Member(methodName, BindingFlags.InvokeMethod, args, false)); }
        public void CallStatic(string methodName, params object[] args) { Member(methodName, BindingFlags.InvokeMethod, args, true); }
        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Member(methodName, BindingFlags.InvokeMethod, args, true)); }
        public T Get<T>(string fieldName) { return Wrap<T>(Member(fieldName, BindingFlags.GetField | BindingFlags.GetProperty, null, false)); }
        public void Set<T>(string fieldName, T val) { Member(fieldName, BindingFlags.SetField | BindingFlags.SetProperty, new object[] { val }, false); }
        public T GetStatic<T>(string fieldName) { return Wrap<T>(Member(fieldName, BindingFlags.GetField | BindingFlags.GetProperty, null, true)); }
        public void SetStatic<T>(string fieldName, T val) { Member(fieldName, BindingFlags.SetField | BindingFlags.SetProperty, new object[] { val }, true); }

        /// <summary>
        /// This does nothing, while Unity's Dispose releases the Java reference that the object
        /// holds.
        /// </summary>
        public void Dispose() { }

        object Member(string name, BindingFlags kind, object[] args, bool isStatic)
        {
            BindingFlags flags = kind | BindingFlags.Public | (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
            try
            {
                return m_type.InvokeMember(name, flags, Type.DefaultBinder, isStatic ? null : m_object, Unwrap(args));
            }
            catch (MissingMemberException)
            {
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + m_type.FullName + "." + name);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        // Java objects passed in are handed over as the C# objects they wrap.
        static object[] Unwrap(object[] args)
        {
            if (args == null) return new object[0];
            object[] result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                result[i] = args[i] is AndroidJavaObject o ? o.m_object : args[i];
            return result;
        }

        // Object results are wrapped in an AndroidJavaObject when the caller asks for one.
        static T Wrap<T>(object result)
        {
            if (result == null) return default(T);
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
            {
                if (result is T same) return same;
                return (T)(object)new AndroidJavaObject(result.GetType(), result);
            }
            if (result is T t) return t;
            return (T)Convert.ChangeType(result, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }
    }
}
