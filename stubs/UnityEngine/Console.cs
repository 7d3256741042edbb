// Stand-in for the device's screen and touch input: a text console over the UI under Canvas (no engine on this machine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static partial class Engine
    {
        static List<GameObject> listing;
        const int FramesPerCommand = 10;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void RunConsole(System.IO.TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null && Command(line)) { }
        }

        /// <summary>One console command, then a few frames; false on quit or Application.Quit.</summary>
        public static bool Command(string line)
        {
            var parts = (line ?? "").Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return !QuitRequested;
            string cmd = parts[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "quit": case "exit": return false;
                    case "show": Show(parts.Length > 1 ? string.Join(" ", parts.Skip(1)) : "Canvas"); break;
                    case "wait":
                        if (parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, Inv, out var s) || s < 0) return Error("usage: wait SECONDS");
                        Run(s);
                        return !QuitRequested;
                    case "key":
                        if (parts.Length < 2 || !Enum.TryParse<KeyCode>(parts[1], true, out var k) || !Enum.IsDefined(k)) return Error("unknown key");
                        Input.Release(k);
                        break;
                    case "click": case "type": case "choose": case "drag":
                        if (parts.Length < 2 || !int.TryParse(parts[1], out int n)) return Error("usage: " + cmd + " N ...");
                        var l = listing ?? List("Canvas", null);
                        if (n < 1 || n > l.Count || !l[n - 1] || !l[n - 1].activeInHierarchy) return Error("no object " + n);
                        if (!Act(cmd, l[n - 1], n, parts.Length > 2 ? parts[2] : "")) return true;
                        break;
                    default: return Error("unknown command: " + cmd + " (show, click N, type N TEXT, choose N I, drag N X Y, key NAME, wait S, quit)");
                }
            }
            catch (Exception e) { Log(e); }
            // Each command that reaches this line then advances ten frames, 0.5 s of game time,
            // even when a handler threw; game time passes only while commands run, not between
            // them as on a device.
            Run(FramesPerCommand * FrameTime);
            return !QuitRequested;
        }

        static bool Error(string message) { Out.WriteLine("? " + message); return !QuitRequested; }

        static bool Act(string cmd, GameObject g, int n, string rest)
        {
            switch (cmd)
            {
                case "click":
                    var b = g.GetComponent<Button>();
                    if (b != null)
                    {
                        if (!b.interactable || !b.enabled) { Error("button " + n + " is off"); return false; }
                        // onClick is invoked directly, with no pointer down or up and no raycast,
                        // so a button covered by another panel can still be clicked here, unlike
                        // with a real tap.
                        b.onClick.Invoke();
                        return true;
                    }
                    var et = g.GetComponent<EventTrigger>();
                    if (et == null || !et.Has(EventTriggerType.PointerClick)) { Error("nothing to click on " + n); return false; }
                    et.OnPointerClick(new PointerEventData { position = Input.mousePosition });
                    return true;
                case "type":
                    var f = g.GetComponent<InputField>();
                    if (f == null) { Error("no input field on " + n); return false; }
                    if (!f.interactable || !f.enabled) { Error("input " + n + " is off"); return false; }
                    // The whole text is replaced and the edit ended in one step, instead of
                    // characters arriving one by one.
                    f.text = rest;
                    f.onEndEdit.Invoke(f.text);
                    return true;
                case "choose":
                    var d = g.GetComponent<Dropdown>();
                    if (d == null) { Error("no dropdown on " + n); return false; }
                    if (!int.TryParse(rest.Trim(), out int i) || i < 0 || i >= d.options.Count) { Error("usage: choose N I (0.." + (d.options.Count - 1) + ")"); return false; }
                    d.value = i;
                    return true;
                default:
                    var xy = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, Inv, out var x) || !float.TryParse(xy[1], NumberStyles.Float, Inv, out var y))
                    { Error("usage: drag N X Y"); return false; }
                    var t = g.GetComponent<EventTrigger>();
                    if (t == null || !t.Has(EventTriggerType.Drag)) { Error("nothing to drag on " + n); return false; }
                    Input.mousePosition = new Vector3(x, y, 0);
                    var data = new PointerEventData { position = new Vector2(x, y) };
                    // The whole drag happens at once at the target point: begin, drag and end all
                    // get the same position, where a finger sends many drag events along the way.
                    t.OnBeginDrag(data); t.OnDrag(data); t.OnEndDrag(data);
                    return true;
            }
        }

        static void Show(string rootName)
        {
            var lines = new List<string>();
            var l = List(rootName, lines);
            if (l == null) { Error("no active object " + rootName); return; }
            listing = l;
            foreach (var s in lines) Out.WriteLine(s);
        }

        /// <summary>Active objects under the active root object `rootName`, depth first, numbered from 1.</summary>
        static List<GameObject> List(string rootName, List<string> lines)
        {
            var root = roots.FirstOrDefault(r => !r.destroyed && r.activeSelf && r.name == rootName);
            if (root == null) return lines == null ? new List<GameObject>() : null;
            var list = new List<GameObject>();
            void Walk(Transform t, int depth)
            {
                foreach (var k in t.kids.ToArray())
                {
                    if (!k.go.activeSelf || k.go.destroyed) continue;
                    list.Add(k.go);
                    lines?.Add(new string(' ', depth * 2) + list.Count + " " + k.go.name + Describe(k.go));
                    Walk(k, depth + 1);
                }
            }
            Walk(root.tr, 0);
            return list;
        }

        static string Describe(GameObject g)
        {
            var s = "";
            foreach (var c in g.comps)
                switch (c)
                {
                    case Text t when t.enabled: s += " \"" + Esc(t.text) + "\""; break;
                    case InputField f:
                        s += f.text.Length > 0 || !(f.placeholder is Text p) ? " [input \"" + Esc(f.text) + "\"]" : " [input (" + Esc(p.text) + ")]";
                        break;
                    case Dropdown d: s += " [dropdown \"" + Esc(d.captionText != null ? d.captionText.text : "") + "\"]"; break;
                    case Button b: s += b.interactable ? " [button]" : " [button off]"; break;
                    case Image i when i.enabled: s += " " + Hex(i.color) + (i.sprite != null ? " " + i.sprite.name : ""); break;
                    case RawImage r when r.enabled: s += " " + Hex(r.color) + (r.texture != null && r.texture.name != "" ? " " + r.texture.name : ""); break;
                    case EventTrigger e when e.Has(EventTriggerType.Drag):
                        var p2 = g.tr.localPosition;
                        s += string.Format(Inv, " @({0:0.##},{1:0.##})", p2.x, p2.y);
                        break;
                }
            return s;
        }
        static string Esc(string s) => (s ?? "").Replace("\r", "").Replace("\n", "\\n");
        static string Hex(Color c) { Color32 k = c; return $"#{k.r:X2}{k.g:X2}{k.b:X2}{k.a:X2}"; }
    }
}
