/*
 * Wraps a ComboBox: fills it from a title plus a list, tracks the chosen value and item, and
 * reports each choice as text to a callback. objectList mirrors the rows now shown, in the same
 * order, while objectListFull keeps every choice for searching. The title goes into objectListFull
 * only when typed search is off. With ActiveInputText, typing calls ChangeChar to show the entries
 * whose start matches, a click on the field shows them all, and closing the dropdown makes
 * SelectItem treat the typed text as the choice. C# lock is re-entrant, so SelectItem may call
 * UpdateList while it already holds lock_.
 */
using MCombobox;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

namespace MCombobox
{
	public class SetComboBox : MonoBehaviour
	{
		public ComboBox comboBox;
		private List<object> objectList;
		private List<object> objectListFull;
		private Action<string> action;
		private string title;
		public string SelectedValue { get; private set; }
		public object SelectedItem { get; private set; }

		public InputField inputField;
		public bool ActiveInputText = false;
		private bool block = false;
		private GameObject arrow;

		/// <summary>
		/// Hooks the ComboBox callbacks before any Start runs; this needs a child "Button" with a
		/// child "Arrow".
		/// </summary>
		void Awake()
		{
			comboBox.ActiveInputText = ActiveInputText;
			comboBox.OnComboClicked = OnComboClicked;
			comboBox.OnSelectionChanged = OnSelectionChanged;
			arrow = gameObject.transform.Find ("Button").transform.Find ("Arrow").gameObject;
		}

		void Start() {
			if (ActiveInputText) {
				inputField.gameObject.SetActive (true);
				inputField.onValueChange.AddListener (
					delegate(string a) {
						ChangeChar();
					}
				);
				// Adds a click entry to the field's existing EventTrigger, so a click on the field
				// calls ShowAllItens.
				EventTrigger trigger = inputField.gameObject.GetComponent<EventTrigger> ();
				var pointerUpEntry = new EventTrigger.Entry();
				pointerUpEntry.eventID = EventTriggerType.PointerClick;
				pointerUpEntry.callback = new EventTrigger.TriggerEvent ();
				UnityEngine.Events.UnityAction<BaseEventData> callbackPointerUp = new UnityEngine.Events.UnityAction<BaseEventData> (DropEventMethod);
				pointerUpEntry.callback.AddListener (callbackPointerUp);
				trigger.triggers.Add (pointerUpEntry); 
			}
			else if (inputField != null) {
				inputField.gameObject.SetActive (false);
			}
		}

		public void DropEventMethod(BaseEventData baseEvent){
			Debug.Log ("DropEventMethod");
			ShowAllItens ();
		}

		/// <summary>
		/// Does nothing while this object is inactive. A given title becomes row 0 and the list
		/// follows it. Example: title "Pick" and list ["A"] with autoSelect give rows "Pick" and
		/// "A", select row 1 and call the callback with "A". The same list without a title selects
		/// row 0. In every other case row 0 is selected and the callback gets the title.
		/// </summary>
		public void Set<T>(string title, List<T> listContent = null, Action<string> action = null, bool autoSelect = true)
		{
			if (gameObject.activeSelf) {
				lock (lock_) {
					Clear ();
					objectList = new List<object> ();
					objectListFull = new List<object> ();
					List<ComboBoxItem> comboItems = new List<ComboBoxItem> ();
					this.action = action;
					this.title = title;

					if (!string.IsNullOrEmpty (title)) {
						objectList.Add (title);
						if (!ActiveInputText) {
							objectListFull.Add (title);
						}
						comboItems.Add (new ComboBoxItem (title));
					}

					if (listContent != null) {
						for (int i = 0; i < listContent.Count; i++) {
							objectList.Add (listContent [i]);
							objectListFull.Add (listContent [i]);
							comboItems.Add (new ComboBoxItem (listContent [i].ToString ()));
						}
					}

					comboBox.AddItems (comboItems);

					if (autoSelect) {
						if (listContent != null && listContent.Count == 1) {
							if (!string.IsNullOrEmpty (title)) {
								comboBox.SelectedIndex = 1;
								SelectedValue = listContent [0].ToString();
								SelectedItem = listContent [0];
								if (action != null) {
									action (listContent [0].ToString());
								}

								if (ActiveInputText) {
									inputField.text = listContent [0].ToString();
								}
								comboBox.HideToggleComboBox();
							} else {
								comboBox.SelectedIndex = 0;
								SelectedValue = listContent [0].ToString();
								SelectedItem = listContent [0];
								if (action != null) {
									action (listContent [0].ToString());
								}

								if (ActiveInputText) {
									inputField.placeholder.GetComponent<Text> ().text = title;
									inputField.text = string.Empty;

								}
								comboBox.HideToggleComboBox();
							}
						} else {
							comboBox.SelectedIndex = 0;
							SelectedValue = title;
							SelectedItem = title;
							if (action != null) {
								action (title);
							}

							if (ActiveInputText) {
								inputField.placeholder.GetComponent<Text> ().text = title;
								inputField.text = string.Empty;
							}
							comboBox.HideToggleComboBox();
						}
					} else {
						comboBox.SelectedIndex = 0;
						SelectedValue = title;
						SelectedItem = title;

						if (action != null) {
							action (title);
						}

						if (ActiveInputText) {
							inputField.placeholder.GetComponent<Text> ().text = title;
							inputField.text = string.Empty;
						}
						comboBox.HideToggleComboBox();
					}

					// The arrow shows only when there is more than one row; a single item without
					// a title hides it.
					if (arrow != null && comboItems != null && comboItems.Count > 1) {
						arrow.SetActive (true);
					} else {
						arrow.SetActive (false);
					}
				}
			}
		}

		/// <summary>
		/// Replaces only the shown rows and objectList; objectListFull and the selection stay as
		/// they are.
		/// </summary>
		public void UpdateList<T>(List<T> listContent = null)
		{
			lock (lock_) {
				Clear ();
				objectList = new List<object> ();
				List<ComboBoxItem> comboItems = new List<ComboBoxItem> ();

				if (listContent != null) {
					for (int i = 0; i < listContent.Count; i++) {
						objectList.Add (listContent [i]);
						comboItems.Add (new ComboBoxItem (listContent [i].ToString ()));
					}
				}
				comboBox.AddItems (comboItems);
			}
		}

		public void Clear()
		{
			if (objectList != null) {
				objectList.Clear ();
			}
			if (comboBox != null) {
				comboBox.ClearItems ();
			}
		}

		/// <summary>
		/// Searches objectListFull for an exact match ignoring case. A match selects that index,
		/// stores the value and item, calls the callback and shows the full list again. Otherwise
		/// the field is cleared and the title becomes the selection, and the callback runs only
		/// when the title is not null.
		/// </summary>
		public bool SelectItem(string itemToSelect)
		{
			Debug.Log ("SelectItem " + itemToSelect);
			bool found = false;
			itemToSelect = itemToSelect.ToLower();
			lock (lock_) {
				if (objectListFull != null) {
					for (int i = 0; i < objectListFull.Count; i++) {
						Debug.Log ("Look " + itemToSelect + " " + i + " " + objectListFull.Count);
						string itemFromArray = objectListFull [i].ToString ().ToLower ();
						if (itemFromArray.Equals (itemToSelect)) {
							Debug.Log ("Found " + itemToSelect);
							comboBox.SelectItem (i);
							found = true;
							SelectedValue = objectListFull [i].ToString ();
							SelectedItem = objectListFull [i];
							if (action != null) {
								Debug.Log ("Action " + objectListFull.Count);
								action (objectListFull [i].ToString ());
							}

							if (ActiveInputText) {
								inputField.text = SelectedValue;
							}
							comboBox.HideToggleComboBox();
							break;
						}
					}
				}

				if (!found) {
					inputField.text = string.Empty;
					comboBox.HideToggleComboBox ();
					if (title != null) {
						SelectedItem = title;
						SelectedValue = title;
						if (action != null) {
							action (title);
						}
					}
				} else {
					UpdateList (objectListFull);
				}
			}
			return found;
		}

		public void ChangeChar() {
			lock (lock_) {
				// Skips filtering while the ComboBox sets cancelCharChange.
				if (!comboBox.cancelCharChange) {
					if (inputField.text != string.Empty) {
						UpdateList(FindInList());
						comboBox.ToggleComboBox (false, true);
					} else {
						ShowAllItens();
					}
				}
			}
		}

		/// <summary>
		/// Refills with the full list only when the field is empty; the dropdown is toggled either
		/// way.
		/// </summary>
		public void ShowAllItens()
		{
			Debug.Log ("ShowAllItens " + objectListFull.Count);
			if (inputField.text == string.Empty) {
				comboBox.ClearItems ();
				comboBox.Refresh ();
				UpdateList (objectListFull);
			}
			comboBox.ToggleComboBox (false, true);
		}

		/// <summary>
		/// Entries shorter than the field text are compared whole, so "11" does not match the text
		/// "1123". Keeps the original objects in objectListFull order.
		/// </summary>
		List<object> FindInList()
		{
			Debug.Log ("FindInList " + inputField.text);
			List<object> listFind = new List<object>();
			foreach(object a in objectListFull)
			{
				string valor = a.ToString().ToLower();
				string word;
				if (valor.Length < inputField.text.Length) {
					word = valor.Substring (0, (valor.Length));
				} else {
					word = valor.Substring (0, (inputField.text.Length));
				}
				string word2 = inputField.text.ToLower ();
				if (word == word2) {
					listFind.Add (a);
				}
			}
			return listFind;
		}

		/// <summary>
		/// Acts only when the dropdown closes, and only in typed-search mode.
		/// </summary>
		public void OnComboClicked(bool isOpen)
		{
			if (!isOpen)
			{
				Debug.Log ("ComboClosed " + inputField.text);
				if (ActiveInputText) {
					SelectItem (inputField.text);
				}
			}
		}

		/// <summary>
		/// index counts the rows shown now, so SelectedItem comes from objectList, which may be
		/// filtered; after the callback the full list is shown again.
		/// </summary>
		public void OnSelectionChanged(int index, string text)
		{
			Debug.Log("Combobox: index (" + index + ") - Text (" + text + ")");
			SelectedValue = text;
			SelectedItem = objectList[index];
			if (action != null) {
				action (text);
			}
			UpdateList<object> (objectListFull);
		}

		public void SelectInput()
		{
			Debug.Log("SelectInput");
			inputField.text = string.Empty;
		}

		public void Test(){
			Debug.Log ("oi");
		}

		private readonly object lock_ = new object ();
	}
}
