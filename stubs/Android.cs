// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy,
// AndroidJavaRunnable): not Unity. The "Java side" is the stand-in in JavaSide.cs: a class is found
// by its Java name ("a.b.C$D" names the nested class D) and a method by its name and arguments.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    /// <summary>
    /// Unlike Unity's class, this one is not IDisposable and holds no Java reference, so there is
    /// no Dispose to call.
    /// </summary>
    public class AndroidJavaObject
    {
        readonly object target;
        readonly Type type;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = JavaType(className);
            target = Activator.CreateInstance(type, Unwrap(args));
        }

        internal AndroidJavaObject(object target, Type type)
        {
            this.target = target;
            this.type = type;
        }

        internal static Type JavaType(string className)
        {
            return typeof(AndroidJavaObject).Assembly.GetType(className.Replace('$', '+'))
                ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void Call(string methodName, params object[] args) { Invoke(target, methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(target, methodName, args)); }

        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(null, methodName, args)); }

        public T GetStatic<T>(string fieldName)
        {
            var field = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            // When no public static field has the name, a C# static property is read instead, and
            // with neither a NullReferenceException follows; Unity reads only Java fields and
            // throws AndroidJavaException.
            return Wrap<T>(field != null ? field.GetValue(null) : type.GetProperty(fieldName).GetValue(null));
        }

        object Invoke(object on, string methodName, object[] args)
        {
            args = Unwrap(args);
            var flags = BindingFlags.Public | (on == null ? BindingFlags.Static : BindingFlags.Instance);
            // A missing method throws a plain Exception here, where Unity throws
            // AndroidJavaException.
            var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && Fits(m.GetParameters(), args))
                ?? throw new Exception("java.lang.NoSuchMethodError: " + type.Name + "." + methodName + " with " + args.Length + " arguments");
            return method.Invoke(on, args);
        }

        static bool Fits(ParameterInfo[] ps, object[] args)
        {
            if (ps.Length != args.Length) return false;
            for (int i = 0; i < ps.Length; i++)
            {
                if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
            }
            return true;
        }

        static object[] Unwrap(object[] args)
        {
            return args.Select(a => a is AndroidJavaObject o ? o.target : a).ToArray();
        }

        /// <summary>An object that comes back is wrapped; null stays null.</summary>
        internal static T Wrap<T>(object value)
        {
            if (value == null) return default;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value, value.GetType());
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base((object)null, JavaType(className)) { }
    }

    /// <summary>The Java side calls the proxy's methods by name; objects it passes arrive wrapped.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

        public virtual object Invoke(string methodName, params object[] args)
        {
            var wrapped = args.Select(a => a == null || a is string || a.GetType().IsPrimitive ? a : new AndroidJavaObject(a, a.GetType())).ToArray();
            var method = Engine.Method(GetType(), methodName)
                ?? throw new Exception("java.lang.NoSuchMethodError: " + javaInterface + "." + methodName);
            return method.Invoke(this, wrapped);
        }
    }
}
