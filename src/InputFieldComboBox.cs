/*
 * Turns an InputField into an autocomplete dropdown. Set stores the choices as objects and picks
 * the starting text. Typing calls OnChangeChar, which keeps the entries whose start matches the
 * typed text ignoring case, and RefreshList then builds one bar prefab per match under the grid.
 * Click writes the chosen text, closes the list and invokes the callback. A checked close also
 * swaps the field text for the matching entry's own spelling, or for the hint when nothing matches
 * exactly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class InputFieldComboBox : MonoBehaviour 
{
    public InputField inputField;
    public GameObject abaList, bgClose, bar;
    List<GameObject> items;
    public GameObject grid;
    /// <summary>
    /// fullList holds every choice from Set; tempList holds the current matches as strings and
    /// drives GenerateItems.
    /// </summary>
    List<object> fullList = new List<object>();
    List<object> tempList = new List<object>();
    /// <summary>
    /// Invisible full-screen button that exists while the list is open, so a click outside the list
    /// closes it.
    /// </summary>
    GameObject btnClose;
    Action<string> action;
    RectTransform abaListRectTransform;
    /// <summary>
    /// height is this object's own height, used as one row; listHeight is the list's designed full
    /// height.
    /// </summary>
    float height, listHeight;
    string noItemsText, hintText;
    static Action<GameObject> ap;

	/// <summary>
	/// Clear tolerates items still being null, so Set works even before this runs.
	/// </summary>
	void Start () 
    {
        items = new List<GameObject>();
        height = gameObject.GetComponent<RectTransform>().rect.height;
        abaListRectTransform = abaList.GetComponent<RectTransform>();
        listHeight = abaListRectTransform.sizeDelta.y;
        abaList.SetActive(false);
	}

	/// <summary>
	/// The field shows noItemsText for a null or empty list, the item itself when there is exactly
	/// one, and hintText otherwise. The callback may be null.
	/// </summary>
	public void Set<T> (List<T> list, Action<string> action = null, string noItemsText = "Nenhum item disponível", string hintText = "Escolha um item")
	{
		this.noItemsText = noItemsText;
		this.hintText = hintText;
		Clear ();
		if (list == null || list.Count == 0) {
			inputField.text = noItemsText;
		} else if (list.Count == 1) {
			inputField.text = list [0].ToString ();
		} else {
			inputField.text = hintText;
		}
		fullList = new List<object>();
		if (list != null) {
			foreach (T listItem in list) {
				fullList.Add (listItem);
			}
		}
		this.action = action;
	}

    public void Clear()
    {
        if (items != null)
        {
            items.ForEach((GameObject go) => {
                Destroy(go);
            });
            items.Clear();
        }
    }
        
    public void RefreshList()
    {
        StartCoroutine(GenerateItems()); 

	}

	/// <summary>
	/// Rebuilds the rows from tempList. With no matches it only hides an open list, skipping the
	/// exact-match check.
	/// </summary>
	public IEnumerator GenerateItems()
    {
		Clear();

		if (tempList.Count != 0) {

			abaList.SetActive (true);
			if (btnClose == null) {
				CreateBtnClose ();
			}

			// Fewer than four matches shrink the list to fit, e.g. 3 rows of 40 give 120; more
			// give it back its full height.
			if (tempList.Count < 4) {
				float newHeight = height * tempList.Count;
				abaListRectTransform.sizeDelta = new Vector2 (abaListRectTransform.sizeDelta.x, newHeight);
			} else {
				abaListRectTransform.sizeDelta = new Vector2 (abaListRectTransform.sizeDelta.x, listHeight);
			}

			for (int i = 0; i < tempList.Count; i++) {
				GameObject go = Instantiate (bar, Vector3.zero, Quaternion.identity) as GameObject;
				go.name = tempList [i].ToString ();
				go.transform.SetParent (grid.transform);
				go.GetComponent<InputFieldComboBoxBar> ().Set (tempList [i].ToString ());
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero; 

				items.Add (go);
			}
		} else if (abaList.activeSelf) {
			Debug.Log ("Close From GenerateItems");
			Close (false);
		}
        yield return new WaitForSeconds(.1f);
    }

    /// <summary>
    /// A 3000 by 3000 transparent image catches clicks around the list; abaList is then moved to
    /// the end of its siblings so it renders after them.
    /// </summary>
    void CreateBtnClose()
    {
        btnClose = new GameObject("BtnCloseeee");
        btnClose.transform.SetParent(gameObject.transform, false);
        Image img = btnClose.AddComponent<Image>();
        img.color = new Color32(0, 0, 0, 0); ;
        RectTransform rectTrans = img.GetComponent<RectTransform>();
        rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 3000);
        rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 3000);
        Button btnActive = btnClose.AddComponent<Button>();
        btnActive.onClick.AddListener(() => Close());
        abaList.transform.SetAsLastSibling();
    }

    public void Click(Text text)
    {
		Debug.Log ("CLICK");
        inputField.text = text.text;
        Close();
		if (action != null) {
			action (text.text);
		}
    }

	/// <summary>
	/// Close(false) only hides the list; the default also removes the click catcher and runs
	/// SelectItem on the current text.
	/// </summary>
	public void Close(bool checkItem = true)
    {
		Debug.Log ("Close");
		if (checkItem) {
			Destroy (btnClose);
			btnClose = null;
			SelectItem (inputField.text);
		}
		abaList.SetActive(false);
    }

	/// <summary>
	/// Exact match ignoring case. On success the field takes the list's own spelling, otherwise the
	/// hint text.
	/// </summary>
	public bool SelectItem(string itemToSelect)
	{
		bool found = false;
		itemToSelect = itemToSelect.ToLower();
		foreach (object a in fullList) {
			string itemFromArray = a.ToString ().ToLower();
			Debug.Log ("string = " + itemFromArray);
			if (itemFromArray.Equals (itemToSelect)) {
				Debug.Log ("Found");
				inputField.text = a.ToString();
				found = true;
				break;
			}
		}
		if (!found) {
			Debug.Log ("not found");
			inputField.text = hintText;
		}
		return found;
	}

	public void OnChangeChar() {
		Debug.Log ("OnChangeChar");
		if (inputField.text != string.Empty) {
			FindInList (inputField.text);
			RefreshList ();
		} else {
			Debug.Log ("Close From OnChangeChar");
			Close (false);
		}
	}

	/// <summary>
	/// Compares the first characters of each entry with the typed text. Entries shorter than the
	/// text are compared whole, so typing "1123" does not match "11". The matches are sorted.
	/// </summary>
	void FindInList(string textToFind)
	{
		tempList = new List<object> ();
		foreach (object a in fullList) {
			string valor = a.ToString ().ToLower ();
			string word;
			if (valor.Length < textToFind.Length) {
				word = valor.Substring (0, (valor.Length));
			} else {
				word = valor.Substring (0, (textToFind.Length));
			}
			string word2 = textToFind.ToLower ();
			if (word == word2) {
				tempList.Add (a.ToString());
			}
		}
		tempList.Sort();
	}

	/// <summary>
	/// tempList becomes the same list object as fullList, so this sort also reorders fullList.
	/// </summary>
	public void OnInputClick() {
		Debug.Log ("OnInputClick");
		if (fullList != null && fullList.Count > 0) {
			tempList = fullList;
			tempList.Sort ();
			RefreshList ();
		}
	}
}
