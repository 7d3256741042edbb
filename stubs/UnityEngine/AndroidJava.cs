// Stand-in for the Unity engine's Java bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy): Java classes are the C# stand-ins in stubs/Android, found by their Java name (no engine on this machine).
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public sealed class AndroidJavaException : Exception { public AndroidJavaException(string message) : base(message) { } }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly Type type;
        internal readonly object obj;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = Find(className);
            obj = Construct(type, Unwrap(args));
        }
        internal AndroidJavaObject(Type type, object obj) { this.type = type; this.obj = obj; }

        static Type Find(string className) => typeof(AndroidJavaObject).Assembly.GetType(className)
            ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);

        static object Construct(Type t, object[] args)
        {
            var c = t.GetConstructors().FirstOrDefault(x => Fits(x.GetParameters(), args))
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor of " + t.FullName + " for " + args.Length + " arguments");
            return Run(() => c.Invoke(Convert(c.GetParameters(), args)));
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, false, args);
        public T Call<T>(string methodName, params object[] args) => Wrap<T>(Invoke(methodName, false, args));
        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, true, args);
        public T CallStatic<T>(string methodName, params object[] args) => Wrap<T>(Invoke(methodName, true, args));
        public T GetStatic<T>(string fieldName) => Wrap<T>(Member(fieldName, BindingFlags.Static, null));
        public T Get<T>(string fieldName) => Wrap<T>(Member(fieldName, BindingFlags.Instance, obj));
        /// <summary>
        /// Does nothing here; Unity's Dispose releases the Java reference the object holds.
        /// </summary>
        public void Dispose() { }

        object Member(string name, BindingFlags kind, object target)
        {
            var flags = kind | BindingFlags.Public | BindingFlags.FlattenHierarchy;
            if (type.GetField(name, flags) is { } f) return f.GetValue(target);
            if (type.GetProperty(name, flags) is { } p) return p.GetValue(target);
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + name);
        }

        object Invoke(string name, bool isStatic, object[] args)
        {
            args = Unwrap(args);
            var flags = BindingFlags.Public | BindingFlags.FlattenHierarchy | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            var m = type.GetMethods(flags).Where(x => x.Name == name && Fits(x.GetParameters(), args))
                .OrderBy(x => x.GetParameters().Select((p, i) => args[i] == null || p.ParameterType.IsInstanceOfType(args[i]) ? 0 : 1).Sum()).FirstOrDefault()
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + name + " on " + type.FullName);
            return Run(() => m.Invoke(isStatic ? null : obj, Convert(m.GetParameters(), args)));
        }

        /// <summary>
        /// An exception thrown by the called method is rethrown with its own type, whereas in Unity
        /// a Java exception reaches C# as an AndroidJavaException.
        /// </summary>
        static object Run(Func<object> f)
        {
            try { return f(); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static object[] Unwrap(object[] args) => (args ?? Array.Empty<object>()).Select(a => a is AndroidJavaObject j ? j.obj : a).ToArray();
        static bool Fits(ParameterInfo[] ps, object[] args) => ps.Length == args.Length && ps.Select((p, i) => Accepts(p.ParameterType, args[i])).All(x => x);
        /// <summary>
        /// Any primitive argument fits any primitive parameter and is converted later with
        /// Convert.ChangeType, so an int reaches a long or double parameter. Unity builds the Java
        /// signature from each argument's own type, so there such a call finds no method.
        /// </summary>
        static bool Accepts(Type p, object a) => a == null ? !p.IsValueType : p.IsInstanceOfType(a) || p.IsPrimitive && a.GetType().IsPrimitive;
        static object[] Convert(ParameterInfo[] ps, object[] args) =>
            args.Select((a, i) => a == null || ps[i].ParameterType.IsInstanceOfType(a) ? a : System.Convert.ChangeType(a, ps[i].ParameterType)).ToArray();

        static T Wrap<T>(object r)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return r == null ? default : (T)(object)(r as AndroidJavaObject ?? new AndroidJavaObject(r.GetType(), r));
            return r == null ? default : r is T t ? t : (T)System.Convert.ChangeType(r, typeof(T));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Lookup(className), null) { }
        static Type Lookup(string n) => typeof(AndroidJavaObject).Assembly.GetType(n)
            ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + n);
    }

    /// <summary>A C# object that implements a Java interface; the Java side calls its methods by name.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterfaceName;
        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }

        /// <summary>Calls the derived class's method of that name (private or public) with these arguments.</summary>
        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            args ??= Array.Empty<object>();
            for (var t = GetType(); t != null && t != typeof(AndroidJavaProxy); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var ps = m.GetParameters();
                    if (m.Name != methodName || ps.Length != args.Length) continue;
                    var conv = args.Select((a, i) => a == null || ps[i].ParameterType.IsInstanceOfType(a) ? a : System.Convert.ChangeType(a, ps[i].ParameterType)).ToArray();
                    object r;
                    try { r = m.Invoke(this, conv); }
                    catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
                    return r == null ? null : r as AndroidJavaObject ?? new AndroidJavaObject(r.GetType(), r);
                }
            throw new AndroidJavaException("No such proxy method: " + GetType().Name + "." + methodName);
        }
    }
}
