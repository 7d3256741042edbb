/*
 * Holds one dropdown row's label and sets its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputFieldComboBoxBar : MonoBehaviour 
{
    public Text text;

    public void Set(string text)
    {
        this.text.text = text;
    }

}
