using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Make;

/// <summary>
/// The host's scene loading: builds a scene and its prefabs in code, as Unity would load them.
/// Load does not run a frame: Start and the first Update come with the first Engine.Frame.
/// </summary>
public static class Scenes
{
	public static void Load(string name)
	{
		Engine.Reset();
		Engine.BeginBuild();
		switch (name)
		{
			case "Scene_Main": SceneMain.Build(); break;
			case "MainTest": BuildMainTest(); break;
			default: throw new ArgumentException("unknown scene: " + name);
		}
		Engine.EndBuild();
	}

	/// <summary>
	/// MainTest: an InputFieldComboBox with its row template, and MainTest filling it with the list.
	/// </summary>
	static void BuildMainTest()
	{
		GameObject canvas = Obj("Canvas", null, 1080, 1920, 540, 960);
		GameObject go = Obj("InputFieldComboBox", canvas, 600, 60, 0, 600);
		InputFieldComboBox cb = go.AddComponent<InputFieldComboBox>();
		cb.inputField = Field("InputField", go, null, 600, 60);
		On(cb.inputField.onValueChanged, cb, "OnChangeChar");
		Trigger(cb.inputField.gameObject, EventTriggerType.PointerClick, cb, "OnInputClick");
		cb.abaList = Inactive(Img("AbaList", go, Color.white, 600, 240, 0, -150).gameObject);
		cb.bgClose = Img("BgClose", cb.abaList, new Color(0, 0, 0, 0), 600, 240).gameObject;
		cb.grid = Obj("Grid", cb.abaList, 600, 240);
		cb.grid.AddComponent<VerticalLayoutGroup>();
		GameObject bar = Img("Bar", null, Color.white, 600, 60).gameObject;
		InputFieldComboBoxBar row = bar.AddComponent<InputFieldComboBoxBar>();
		row.text = Txt("Text", bar, "", 600, 60);
		// The row's own Text is the argument, so each clone passes its own label.
		On(bar.AddComponent<Button>().onClick, cb, "Click", row.text);
		cb.bar = Asset(bar);
		Obj("MainTest").AddComponent<MainTest>().inputFieldComboBox = cb;
	}
}
