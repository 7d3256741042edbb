// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, RectTransform (no engine on this machine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj, true);
        /// <summary>
        /// DontDestroyOnLoad does nothing in this stub, whereas Unity moves the target to a scene
        /// that is kept when other scenes load.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
        public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation);
        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set { if (enabledField == value) return; enabledField = value; if (this is MonoBehaviour mb) Engine.Sync(mb); }
        }
        public bool isActiveAndEnabled => enabledField && go.activeInHierarchy;
    }

    /// <summary>Legacy GUI texture; only its enabled flag is used.</summary>
    public class GUITexture : Behaviour { public Texture texture; public Color color = Color.gray; }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, live;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> comps = new List<Component>();
        [NonSerialized] internal RectTransform tr;
        [NonSerialized] internal bool asset, dying;
        internal bool activeField = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            objName = name;
            // Every GameObject here gets a RectTransform, even ones that Unity would give a plain
            // Transform; Unity creates a RectTransform only for UI objects or when one is added.
            tr = new RectTransform { go = this };
            comps.Add(tr);
            Engine.roots.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => activeField;
        public bool activeInHierarchy => activeField && (tr.par is null || tr.par.go.activeInHierarchy);
        public void SetActive(bool value) { if (activeField == value) return; activeField = value; Engine.Refresh(this); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour mb) { Engine.behaviours.Add(mb); Engine.Sync(mb); }
            return c;
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (var c in comps) if (c is T t) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(tr, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(Transform t, bool inactive, List<T> l)
        {
            if (!inactive && !t.go.activeInHierarchy) return;
            foreach (var c in t.go.comps) if (c is T x) l.Add(x);
            foreach (var k in t.kids.ToArray()) Collect(k, inactive, l);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; !(t is null); t = t.par)
                if (t.go.activeInHierarchy) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        /// <summary>Calls the parameterless method of that name on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            bool found = false;
            foreach (var c in comps.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && Engine.FindMessage(mb.GetType(), methodName) is { } m)
                { found = true; Engine.Call(mb, m); }
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>Active scene objects only (not assets); a name with '/' is a path from a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.Trim('/').Split('/');
                foreach (var r in Engine.roots.ToArray())
                {
                    if (r.destroyed || r.name != parts[0]) continue;
                    Transform t = r.tr;
                    for (int i = 1; i < parts.Length && !(t is null); i++) t = t.Find(parts[i]);
                    if (!(t is null) && t.go.activeInHierarchy) return t.go;
                }
                return null;
            }
            foreach (var r in Engine.roots.ToArray()) { var g = FindIn(r.tr, name); if (g != null) return g; }
            return null;
        }
        static GameObject FindIn(Transform t, string name)
        {
            if (t.go.destroyed || !t.go.activeSelf) return null;
            if (t.go.name == name) return t.go;
            foreach (var k in t.kids.ToArray()) { var g = FindIn(k, name); if (g != null) return g; }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform par;
        [NonSerialized] internal List<Transform> kids = new List<Transform>();
        Vector3 localPos;
        Vector3 localScl = Vector3.one;
        Quaternion localRot = Quaternion.identity;

        public Transform parent { get => par; set => SetParent(value); }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>The parent's position plus the local one (parents' scale and rotation are ignored).</summary>
        public Vector3 position
        {
            get => par is null ? localPos : par.position + localPos;
            set => localPos = par is null ? value : value - par.position;
        }
        public Quaternion rotation
        {
            get => par is null ? localRot : par.rotation * localRot;
            set => localRot = par is null ? value : Quaternion.Inverse(par.rotation) * value;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!(p is null) && p.destroyed) p = null;
            for (var t = p; !(t is null); t = t.par)
                if (ReferenceEquals(t, this)) throw new InvalidOperationException("Cannot make " + name + " a child of itself");
            Vector3 wp = position; Quaternion wr = rotation;
            Detach();
            par = p;
            if (p is null) { if (!go.asset) Engine.roots.Add(go); }
            else { p.kids.Add(this); Engine.MarkAsset(go, p.go.asset); }
            if (worldPositionStays) { position = wp; rotation = wr; }
            Engine.Refresh(go);
        }
        internal void Detach()
        {
            if (par is null) Engine.roots.Remove(go); else par.kids.Remove(this);
            par = null;
        }
        /// <summary>
        /// These three methods leave root objects in place, and GetSiblingIndex gives 0 for any
        /// root, whereas Unity orders root objects within their scene and returns their place
        /// there.
        /// </summary>
        public void SetAsLastSibling() { var l = par is null ? null : par.kids; if (l == null) return; l.Remove(this); l.Add(this); }
        public void SetAsFirstSibling() { var l = par is null ? null : par.kids; if (l == null) return; l.Remove(this); l.Insert(0, this); }
        public void SetSiblingIndex(int index) { var l = par is null ? null : par.kids; if (l == null) return; l.Remove(this); l.Insert(Math.Clamp(index, 0, l.Count), this); }
        public int GetSiblingIndex() => par is null ? 0 : par.kids.IndexOf(this);

        /// <summary>A direct child by name, or a path of names separated by '/'.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var k in t.kids) if (k.go.name == part) { next = k; break; }
                if (next is null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) => Find(n);
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        Vector2 size = new Vector2(100, 100);
        Vector2 offMin, offMax;
        public Vector2 anchorMin = new Vector2(.5f, .5f), anchorMax = new Vector2(.5f, .5f), pivot = new Vector2(.5f, .5f);
        public Vector2 sizeDelta { get => size; set => size = value; }
        /// <summary>
        /// This rect takes its size from sizeDelta alone. Unity also uses the anchors, adding the
        /// parent's size times (anchorMax - anchorMin) to sizeDelta, so the two agree only when the
        /// anchors coincide, as with the 0.5 defaults.
        /// </summary>
        public Rect rect => new Rect(-size.x * pivot.x, -size.y * pivot.y, size.x, size.y);
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        /// <summary>
        /// offsetMin and offsetMax are stored on their own here: they neither follow nor change
        /// sizeDelta or anchoredPosition. In Unity they are computed from those values, and setting
        /// one moves that edge of the rect.
        /// </summary>
        public Vector2 offsetMin { get => offMin; set => offMin = value; }
        public Vector2 offsetMax { get => offMax; set => offMax = value; }
        public void SetSizeWithCurrentAnchors(Axis axis, float s) { if (axis == Axis.Horizontal) size.x = s; else size.y = s; }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    /// <summary>
    /// This stub always reports a finished operation with progress 1; in Unity an operation reports
    /// its real progress and is done only when it completes.
    /// </summary>
    public class AsyncOperation : YieldInstruction { public bool isDone => true; public float progress => 1; }
    public class ResourceRequest : AsyncOperation { internal Object loaded; public Object asset => loaded; }

    /// <summary>A running coroutine: where it waits and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int kind, frame;   // kind: 0 next frame, 1 seconds, 2 end of frame, 3 another coroutine
        internal double until;
        internal Coroutine waitFor;
    }
}
