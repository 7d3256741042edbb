/*
 * Fills the linked InputFieldComboBox with fixed strings and logs each picked value through
 * Debug.Log. Typing "11" matches four entries, and typing "1123b" matches two.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainTest : MonoBehaviour 
{
    public InputFieldComboBox inputFieldComboBox;

    List<string> listState = new List<string>()
    {
		"1123aaa",
		"1123baa",
		"1123bac",
		"11",
        "AC",
        "AL",
        "AP",
        "AM",
        "BA",
        "CE",
        "DF",
        "ES",
        "GO",
        "MA",
        "MT",
        "MS",
        "MG",
        "PA",
        "PB",
        "PR",
        "PE",
        "PI",
        "RJ",
        "RN",
        "RS",
        "RO",
        "RR",
        "SC",
        "SP",
        "SE",
        "TO"
    };

	void Start () {
		inputFieldComboBox.Set(listState, Debug.Log);
	}
}
