// Stand-in for the Unity engine's player loop: lifecycle messages, frames, coroutines, Destroy and Instantiate (no engine on this machine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: builds scenes, runs frames and the console.</summary>
    public static partial class Engine
    {
        public static System.IO.TextWriter Out = Console.Out;
        public static bool QuitRequested { get; internal set; }
        /// <summary>Exceptions thrown by scripts that the engine caught and logged, as Unity does (stand-in only).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> assets = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pending = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building, inFrame, endOfFrame;
        static int suspended;
        internal static int frameCount;
        internal static double time;
        public const float FrameTime = 0.05f;

        public static void Reset()
        {
            foreach (var g in roots.Concat(assets).ToArray()) Kill(g);
            roots.Clear(); assets.Clear(); behaviours.Clear(); coroutines.Clear(); pending.Clear(); Errors.Clear();
            Resources.Clear(); PlayerPrefs.DeleteAll(); Input.Clear();
            time = 0; frameCount = 0; QuitRequested = false; building = inFrame = endOfFrame = false; suspended = 0;
            listing = null; RenderTexture.active = null;
        }
        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.comps) c.destroyed = true;
            foreach (var k in g.tr.kids) Kill(k.go);
        }

        public static void BeginBuild() => building = true;
        public static void EndBuild()
        {
            building = false;
            foreach (var r in roots.ToArray()) Refresh(r);
        }
        public static void RegisterPrefab(GameObject go) { MakeAsset(go); Resources.prefabs[go.name] = go; }
        public static void MakeAsset(GameObject go)
        {
            if (go.tr.par is null) { roots.Remove(go); if (!assets.Contains(go)) assets.Add(go); }
            MarkAsset(go, true);
        }
        internal static void MarkAsset(GameObject go, bool value)
        {
            go.asset = value;
            foreach (var k in go.tr.kids) MarkAsset(k.go, value);
        }

        // ---- lifecycle ----

        static bool Quiet(GameObject g) => building || suspended > 0 || g.asset;

        /// <summary>Brings one behaviour up to date: Awake once when first active, OnEnable/OnDisable on changes.</summary>
        internal static void Sync(MonoBehaviour mb)
        {
            var g = mb.go;
            if (mb.destroyed || g.destroyed || Quiet(g)) return;
            if (!mb.awoken)
            {
                if (!g.activeInHierarchy) return;
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed || g.destroyed) return;
            }
            bool want = g.activeInHierarchy && mb.enabled;
            if (want && !mb.live) { mb.live = true; Call(mb, "OnEnable"); }
            else if (!want && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
            if (!mb.destroyed && !g.activeInHierarchy) StopCoroutines(mb);
        }

        /// <summary>After an activation change of g: every behaviour of g and below, depth first.</summary>
        internal static void Refresh(GameObject g)
        {
            if (g.destroyed || Quiet(g)) return;
            foreach (var c in g.comps.ToArray())
            {
                if (g.destroyed) return;
                if (c is MonoBehaviour mb) Sync(mb);
            }
            if (g.destroyed) return;
            foreach (var k in g.tr.kids.ToArray())
                if (ReferenceEquals(k.par, g.tr)) Refresh(k.go);
        }

        /// <summary>A message method by name, private or public, on the class or its bases (not the engine's base classes).</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0 && !x.IsGenericMethodDefinition);
            return messages[(type, name)] = m;
        }
        static void Call(MonoBehaviour mb, string name) { var m = FindMessage(mb.GetType(), name); if (m != null) Call(mb, m); }
        internal static void Call(MonoBehaviour mb, MethodInfo m)
        {
            try
            {
                var r = m.Invoke(mb, null);
                // Any message method that returns an IEnumerator starts a coroutine here,
                // including Awake, OnEnable and Update; Unity allows this for Start but refuses to
                // run Update as a coroutine.
                if (r is IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Log(e.InnerException); }
        }
        internal static void Log(Exception e) { Errors.Add(e); Debug.LogException(e); }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || !mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine, owner = mb };
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb) { foreach (var c in coroutines) if (ReferenceEquals(c.owner, mb)) c.done = true; }

        static void Step(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; return; }
            object cur;
            try
            {
                if (!co.routine.MoveNext()) { Finish(co); return; }
                cur = co.routine.Current;
            }
            catch (Exception e) { Log(e); Finish(co); return; }
            co.kind = 0; co.frame = frameCount + 1;
            switch (cur)
            {
                // Measured on the fixed-step clock: 0.12 s yielded during frame 4 (time 0.20) sets
                // until to 0.32 and resumes in frame 7, the first whose time, 0.35, reaches it.
                case WaitForSeconds w: co.kind = 1; co.until = time + w.seconds; break;
                case WaitForEndOfFrame _: co.kind = 2; co.frame = inFrame && !endOfFrame ? frameCount : frameCount + 1; break;
                case Coroutine c: co.kind = 3; co.waitFor = c; break;
                case IEnumerator e: co.kind = 3; co.waitFor = StartCoroutine(co.owner, e); break;
            }
            if (co.kind == 3 && (co.waitFor == null || co.waitFor.done)) { co.kind = 0; }
        }
        static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (var w in coroutines.ToArray()) if (!w.done && w.kind == 3 && ReferenceEquals(w.waitFor, co)) Step(w);
        }

        // ---- destroy ----

        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
            if (!pending.Contains(o)) pending.Add(o);
        }

        internal static void DestroyNow(Object o, bool immediate)
        {
            if (o is null || o.destroyed) return;
            switch (o)
            {
                case GameObject g: DestroyObject(g); break;
                case Transform _: Debug.LogError("Destroying the transform component is not permitted."); break;
                case Component c:
                    if (c is MonoBehaviour mb && !Quiet(c.go))
                    {
                        if (mb.live) { mb.live = false; Call(mb, "OnDisable"); }
                        if (mb.awoken) Call(mb, "OnDestroy");
                    }
                    c.destroyed = true; c.go.comps.Remove(c);
                    if (c is MonoBehaviour m2) StopCoroutines(m2);
                    break;
                default: o.destroyed = true; break;
            }
        }

        static void DestroyObject(GameObject g)
        {
            if (g.dying) return;
            var all = new List<GameObject>();
            Gather(g, all);
            foreach (var x in all) x.dying = true;
            foreach (var x in all)
                foreach (var c in x.comps.ToArray())
                    if (c is MonoBehaviour mb && mb.live && !mb.destroyed) { mb.live = false; if (!Quiet(x)) Call(mb, "OnDisable"); }
            foreach (var x in all)
                foreach (var c in x.comps.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && !Quiet(x)) Call(mb, "OnDestroy");
            foreach (var x in all)
            {
                x.destroyed = true;
                foreach (var c in x.comps) { c.destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb); }
            }
            g.tr.Detach();
            assets.Remove(g);
            foreach (var kv in Resources.prefabs.Where(kv => ReferenceEquals(kv.Value, g)).ToArray()) Resources.prefabs.Remove(kv.Key);
        }
        static void Gather(GameObject g, List<GameObject> all) { all.Add(g); foreach (var k in g.tr.kids.ToArray()) Gather(k.go, all); }

        // ---- frames ----

        /// <summary>One frame of 0.05 s: Start, Update, coroutines, end of frame, deferred Destroy.</summary>
        public static void Frame()
        {
            inFrame = true; endOfFrame = false;
            // Game time moves a fixed 0.05 s per frame, so frame 20 is at 1.0 s whatever the real
            // clock says; Unity measures the real time between frames.
            frameCount++; time = frameCount * 0.05;
            Input.BeginFrame();
            try
            {
                // Only Start and Update are called as per-frame messages; LateUpdate, FixedUpdate
                // and OnGUI never run here, unlike Unity.
                foreach (var mb in behaviours.ToArray())
                    if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
                // Only behaviours live when the pass begins: one enabled during it waits for the next frame.
                foreach (var mb in behaviours.Where(b => b.live && b.started).ToArray())
                    if (mb.live && !mb.destroyed && FindMessage(mb.GetType(), "Update") is { } m) Call(mb, m);
                foreach (var co in coroutines.ToArray())
                {
                    if (co.done) continue;
                    bool ready = co.kind switch
                    {
                        0 => co.frame <= frameCount,
                        1 => co.frame <= frameCount && time + 1e-6 >= co.until,
                        3 => co.waitFor.done,
                        _ => false,
                    };
                    if (ready) Step(co);
                }
                endOfFrame = true;
                while (true)
                {
                    var eof = coroutines.Where(c => !c.done && c.kind == 2 && c.frame <= frameCount).ToArray();
                    if (eof.Length == 0) break;
                    foreach (var co in eof) Step(co);
                }
                // Deferred destroys run only after the end-of-frame coroutines, so an object
                // destroyed in Update is still alive when a coroutine resumes after
                // WaitForEndOfFrame. Unity destroys it after the Update loop and before rendering,
                // and so before the end of the frame.
                while (pending.Count > 0)
                {
                    var batch = pending.ToArray();
                    pending.Clear();
                    foreach (var o in batch) DestroyNow(o, false);
                }
            }
            finally
            {
                coroutines.RemoveAll(c => c.done);
                behaviours.RemoveAll(b => b.destroyed);
                Input.EndFrame();
                inFrame = endOfFrame = false;
            }
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null) { var copy = original.ShallowCopy(); copy.name = original.name + "(Clone)"; return copy; }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root;
            suspended++;
            try
            {
                root = CloneObject(src, map, pairs);
                foreach (var (s, d) in pairs) CopyFields(s, d, map);
                root.name = src.name + "(Clone)";
                if (position.HasValue) root.tr.localPosition = position.Value;
                if (rotation.HasValue) root.tr.localRotation = rotation.Value;
            }
            finally { suspended--; }
            Refresh(root);
            return original is GameObject ? root : map[original];
        }

        static GameObject CloneObject(GameObject s, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name) { activeField = s.activeField };
            map[s] = g; map[s.tr] = g.tr; pairs.Add((s.tr, g.tr));
            foreach (var c in s.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.go = g; g.comps.Add(d);
                if (d is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = d; pairs.Add((c, d));
            }
            foreach (var k in s.tr.kids)
            {
                var kg = CloneObject(k.go, map, pairs);
                roots.Remove(kg); kg.tr.par = g.tr; g.tr.kids.Add(kg.tr);
            }
            return g;
        }

        static readonly Assembly engineAssembly = typeof(Object).Assembly;

        /// <summary>Engine classes: every field not marked [NonSerialized]; project classes: public and [SerializeField] fields of types Unity serializes.</summary>
        static void CopyFields(object s, object d, Dictionary<Object, Object> map)
        {
            for (var t = s.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) != 0) continue;
                    if (t.Assembly != engineAssembly && !((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))) continue;
                    f.SetValue(d, CopyValue(f.GetValue(s), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !typeof(UnityEventBase).IsAssignableFrom(t) || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            // A list counts whenever its element does, so List<List<int>>, List<int[]> and arrays
            // of lists are copied here, though Unity serializes none of these nested collections
            // and would not copy such fields.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == engineAssembly) return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                // A null value stays null in the clone; Unity cannot serialize null for a field of
                // a [Serializable] class type, and its clone gets a new empty instance there.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Delegate _: return null;
                case UnityEventBase e: return e.CloneFor(o => map.TryGetValue(o, out var x) ? x : o);
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) nl.Add(CopyValue(x, map));
                    return nl;
            }
            var type = v.GetType();
            if (type.IsValueType) return v;
            var n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(v, n, map);
            return n;
        }
    }
}
