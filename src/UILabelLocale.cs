/*
 * Localizes a Text component on start from Key; the two characters backslash n in the value become
 * a line break, and a missing key or component is only logged.
 */
using UnityEngine;
using GalneRix.Core;
using UnityEngine.UI;
using System;

public class UILabelLocale : MonoBehaviour {

    public string Key;

    public string Value { private set; get; }

    // Use this for initialization
    void Start ()
    {
        try
        {
            Value = K2Locale.Instance.Value[Key];
            GetComponent<Text>().text = Value.Replace("\\n", "\n");
        }
        catch (Exception e)
        {
            Debug.LogError("Failed to localize text " +Key + " for component " + gameObject.name + " with message " + e.Message);
        }
    }
}
