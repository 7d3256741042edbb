using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Small builders for the objects that a Unity scene or prefab would hold: UI objects with a
/// RectTransform, labels, buttons wired with persistent calls, input fields and event triggers.
/// </summary>
public static class Make
{
	/// <summary>When set, static labels get UITextLocale (VelbeVio plug-ins) instead of UILabelLocale.</summary>
	public static bool Evvi;

	/// <summary>A UI object under parent (a root when parent is null), size w x h at local x,y.</summary>
	public static GameObject Obj(string name, GameObject parent = null, float w = 0, float h = 0, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		RectTransform rt = go.GetComponent<RectTransform>();
		if (rt == null) rt = go.AddComponent<RectTransform>();
		if (parent != null) rt.SetParent(parent.transform, false);
		rt.sizeDelta = new Vector2(w, h);
		rt.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static Color C(uint rgb, float a = 1f)
	{
		return new Color(((rgb >> 16) & 255) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f, a);
	}

	public static Text Txt(string name, GameObject p, string text = "", float w = 900, float h = 80, float x = 0, float y = 0)
	{
		Text t = Obj(name, p, w, h, x, y).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A static label: its text comes from the locale key at Start.</summary>
	public static Text Label(string name, GameObject p, string key, float w = 900, float h = 80, float x = 0, float y = 0)
	{
		Text t = Txt(name, p, "", w, h, x, y);
		if (Evvi) t.gameObject.AddComponent<UITextLocale>().Key = key;
		else t.gameObject.AddComponent<UILabelLocale>().Key = key;
		return t;
	}

	public static Image Img(string name, GameObject p, Color color, float w = 100, float h = 100, float x = 0, float y = 0)
	{
		Image i = Obj(name, p, w, h, x, y).AddComponent<Image>();
		i.color = color;
		return i;
	}

	public static RawImage Raw(string name, GameObject p, float w = 100, float h = 100, float x = 0, float y = 0)
	{
		return Obj(name, p, w, h, x, y).AddComponent<RawImage>();
	}

	/// <summary>A persistent call, as the inspector wires it; Instantiate remaps it in clones.</summary>
	public static void On(UnityEngine.Events.UnityEventBase ev, Object target, string method, object arg = null)
	{
		if (target != null) ev.AddPersistentListener(target, method, arg);
	}

	/// <summary>Image + Button calling target.method, with a child Text (localised by key, else text).</summary>
	public static Button Btn(string name, GameObject p, Object target, string method, string key = null, string text = "",
		float w = 400, float h = 100, float x = 0, float y = 0)
	{
		GameObject go = Img(name, p, Color.white, w, h, x, y).gameObject;
		Button b = go.AddComponent<Button>();
		On(b.onClick, target, method);
		if (key != null) Label("Text", go, key, w, h);
		else Txt("Text", go, text, w, h);
		return b;
	}

	/// <summary>A Text that is also a button (clock digits, the share date and time).</summary>
	public static Text TxtBtn(string name, GameObject p, Object target, string method, string text, float w = 300, float h = 100, float x = 0, float y = 0)
	{
		Text t = Txt(name, p, text, w, h, x, y);
		On(t.gameObject.AddComponent<Button>().onClick, target, method);
		return t;
	}

	/// <summary>InputField with the children Placeholder (localised by key) and Text, as Unity makes one.</summary>
	public static InputField Field(string name, GameObject p, string placeholderKey, float w = 600, float h = 100, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, p, w, h, x, y);
		InputField f = go.AddComponent<InputField>();
		f.placeholder = placeholderKey != null ? Label("Placeholder", go, placeholderKey, w, h) : Txt("Placeholder", go, "", w, h);
		f.textComponent = Txt("Text", go, "", w, h);
		return f;
	}

	/// <summary>An EventTrigger entry of the given type with a persistent call.</summary>
	public static void Trigger(GameObject go, EventTriggerType type, Object target, string method)
	{
		EventTrigger et = go.GetComponent<EventTrigger>();
		if (et == null) et = go.AddComponent<EventTrigger>();
		var entry = new EventTrigger.Entry();
		entry.eventID = type;
		On(entry.callback, target, method);
		et.triggers.Add(entry);
	}

	public static GameObject Grid(string name, GameObject p, float w, float h, float cw, float ch, float x = 0, float y = 0)
	{
		GameObject go = Obj(name, p, w, h, x, y);
		GridLayoutGroup g = go.AddComponent<GridLayoutGroup>();
		g.cellSize = new Vector2(cw, ch);
		g.spacing = new Vector2(10, 10);
		return go;
	}

	/// <summary>
	/// A list-row prefab held by a field: Image + Button on the root calling T.OnClick of the root
	/// itself (so each clone calls its own), filled by fill, then made an asset.
	/// </summary>
	public static GameObject Bar<T>(string name, float w, float h, Color color, Action<GameObject, T> fill) where T : MonoBehaviour
	{
		GameObject go = Img(name, null, color, w, h).gameObject;
		Button b = go.AddComponent<Button>();
		T c = go.AddComponent<T>();
		On(b.onClick, c, "OnClick");
		fill(go, c);
		return Asset(go);
	}

	public static GameObject Asset(GameObject go)
	{
		Engine.MakeAsset(go);
		return go;
	}

	public static GameObject Prefab(GameObject go)
	{
		Engine.RegisterPrefab(go);
		return go;
	}

	public static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>Sets a private [SerializeField] field, as the inspector does.</summary>
	public static void SetField(object o, string field, object value)
	{
		FieldInfo f = o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f == null) throw new MissingFieldException(o.GetType().Name, field);
		f.SetValue(o, value);
	}
}
