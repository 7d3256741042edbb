/*
 * At Start, fills a sibling Text with the localized string for Key and turns each backslash-n pair
 * into a line break. Any failure is logged with the key and object name and leaves the text
 * unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VelbeVio;

public class UITextLocale : MonoBehaviour
{
		public string Key;
		
		public string Value {
				get;
				private set;
		}
		
		void Start ()
		{
				try {
						Value = EvviRelLocale.Instance.Value [Key];
						
						GetComponent<Text> ().text = Value.Replace ("\\n", "\n");
				} catch (Exception e) {
					String erro = "Failed to localize text " + Key + " for component " + gameObject.name + " with message " + e.Message;
						Debug.LogError (erro);
				}
		}
}
