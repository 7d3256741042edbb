// Stand-in for the Unity engine's UnityEngine.Events (UnityEvent with persistent and runtime listeners) (no engine on this machine).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        /// <summary>A call wired as the inspector does: target, method name, optional argument.</summary>
        internal sealed class PersistentCall { public Object target; public string method; public object argument; }
        /// <summary>
        /// Unity serializes persistent calls along with the event, but this list is not serialized.
        /// </summary>
        [NonSerialized] internal List<PersistentCall> calls = new List<PersistentCall>();

        /// <summary>Stand-in only: a persistent call, as the inspector wires it (copied by Instantiate).</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null) =>
            calls.Add(new PersistentCall { target = target, method = methodName, argument = argument });
        public int GetPersistentEventCount() => calls.Count;
        public string GetPersistentMethodName(int index) => calls[index].method;
        public Object GetPersistentTarget(int index) => calls[index].target;

        internal UnityEventBase CloneFor(Func<Object, Object> remap)
        {
            var n = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (var c in calls)
                n.calls.Add(new PersistentCall { target = remap(c.target), method = c.method, argument = c.argument is Object o ? remap(o) : c.argument });
            return n;
        }

        protected void InvokePersistent(bool hasValue, Type valueType, object value)
        {
            foreach (var c in calls.ToArray())
            {
                if (c.target == null) continue;
                MethodInfo m = null; object[] args = Array.Empty<object>();
                if (c.argument != null)
                {
                    m = Find(c.target.GetType(), c.method, p => p.IsInstanceOfType(c.argument) || p.IsPrimitive && c.argument.GetType().IsPrimitive);
                    if (m != null) args = new[] { Convert(c.argument, m.GetParameters()[0].ParameterType) };
                }
                else
                {
                    if (hasValue) { m = Find(c.target.GetType(), c.method, p => p.IsAssignableFrom(valueType)); args = new[] { value }; }
                    if (m == null) { m = Find(c.target.GetType(), c.method, null); args = Array.Empty<object>(); }
                }
                if (m == null) { Debug.LogError("Persistent call " + c.method + " not found on " + c.target.name); continue; }
                try { m.Invoke(c.target, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        static object Convert(object a, Type t) => t.IsInstanceOfType(a) ? a : System.Convert.ChangeType(a, t);

        /// <summary>An instance method by name on the type or its bases, private or public; one parameter accepted by `param`, or none when `param` is null.</summary>
        static MethodInfo Find(Type type, string name, Func<Type, bool> param)
        {
            for (var t = type; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (param == null ? ps.Length == 0 : ps.Length == 1 && param(ps[0].ParameterType)) return m;
                }
            return null;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke()
        {
            InvokePersistent(false, null, null);
            foreach (var l in listeners.ToArray()) l();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg0)
        {
            InvokePersistent(true, typeof(T0), arg0);
            foreach (var l in listeners.ToArray()) l(arg0);
        }
    }
}
