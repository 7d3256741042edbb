using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MCombobox
{
	public class ComboBoxItem
	{
		public string Caption;

		public ComboBoxItem(string caption)
		{
			Caption = caption;
		}
	}

	/// <summary>
	/// Drop-down list: the caption shows the selected row, the button opens and closes the rows and a
	/// click on a row selects it.
	/// </summary>
	public class ComboBox : MonoBehaviour
	{
		public Text caption;
		public GameObject list;
		public GameObject itemTemplate;
		public InputField inputField;

		public bool ActiveInputText = false;
		public bool cancelCharChange = false;
		public Action<bool> OnComboClicked;
		public Action<int, string> OnSelectionChanged;

		List<ComboBoxItem> items = new List<ComboBoxItem>();
		List<GameObject> rows = new List<GameObject>();
		int selectedIndex;

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				selectedIndex = value;
				caption.text = selectedIndex >= 0 && selectedIndex < items.Count ? items[selectedIndex].Caption : string.Empty;
			}
		}

		public void AddItems(List<ComboBoxItem> newItems)
		{
			items.AddRange(newItems);
			Refresh();
		}

		public void ClearItems()
		{
			items.Clear();
			Refresh();
		}

		public void SelectItem(int index)
		{
			SelectedIndex = index;
		}

		/// <summary>
		/// Rebuilds one row per item under the list.
		/// </summary>
		public void Refresh()
		{
			rows.ForEach(go => Destroy(go));
			rows.Clear();
			for (int i = 0; i < items.Count; i++)
			{
				int index = i;
				GameObject row = Instantiate(itemTemplate, Vector3.zero, Quaternion.identity);
				row.transform.SetParent(list.transform);
				row.GetComponentInChildren<Text>(true).text = items[i].Caption;
				row.GetComponent<Button>().onClick.AddListener(() => ClickItem(index));
				rows.Add(row);
			}
			SelectedIndex = selectedIndex;
		}

		/// <summary>
		/// The combo's own button: opens or closes the list.
		/// </summary>
		public void OnButtonClick()
		{
			ToggleComboBox(true);
		}

		/// <summary>
		/// forceOpen opens the list whatever its state; a direct click tells the owner whether the list
		/// is now open.
		/// </summary>
		public void ToggleComboBox(bool directClick, bool forceOpen = false)
		{
			bool open = forceOpen || !list.activeSelf;
			list.SetActive(open);
			if (directClick && OnComboClicked != null)
				OnComboClicked(open);
		}

		public void HideToggleComboBox()
		{
			list.SetActive(false);
		}

		void ClickItem(int index)
		{
			string text = items[index].Caption;
			SelectedIndex = index;
			if (ActiveInputText && inputField != null)
			{
				// The field shows the picked row without refiltering the list.
				cancelCharChange = true;
				inputField.text = text;
				cancelCharChange = false;
			}
			if (OnSelectionChanged != null)
				OnSelectionChanged(index, text);
			list.SetActive(false);
			if (OnComboClicked != null)
				OnComboClicked(false);
		}
	}
}
