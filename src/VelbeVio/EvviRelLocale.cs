/*
 * Holds one lazily built string table for localized text. The first Instance access creates it
 * with portuguese as both locale and fallback, and changing either one drops the table. The next
 * Value read loads the Resources file Strings/ plus the locale as key=value lines, trying the
 * fallback file if that fails. ValueWithParameters fills numbered placeholders in a looked-up
 * string.
 */
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;
using UnityEngine;

namespace VelbeVio
{	
	public class EvviRelLocale
	{
		#region Singleton
		
		static EvviRelLocale instance;
		
		Dictionary<string, string> dic;
		private string locale;
		private string defaultLocale;
		
		EvviRelLocale ()
		{
		}

		public string Locale {
			get {
				return locale;
			}
			set {
				this.dic = null;
				// Lowercased because it becomes part of the Resources path; a null value throws
				// here.
				this.locale = value.ToLower ();
			}
		}


		public string DefaultLocale {
			get {
				return defaultLocale;
			}
			set {
				this.dic = null;
				this.defaultLocale = value.ToLower ();
			}
		}

		public bool IsLogEnabled{ get; set; }
		
		public static EvviRelLocale Instance {
			get {
				if (instance == null) {
					instance = new EvviRelLocale ();
					instance.Locale = "portuguese";
					instance.DefaultLocale = "portuguese";
					instance.IsLogEnabled = false;
				}

				return instance;
			}
		}
		#endregion
		
		#region Dictionary
		public Dictionary<string, string> Value {
			get {
				// If loading returned null, dic stays null and every later read retries the load.
				if (this.dic == null) {
					dic = LoadDic ();
				}
				
				return dic;
			}
		}

		public string ValueWithParameters (string key, params string[] parameters)
		{
			// A missing key throws KeyNotFoundException.
			string value = Value [key];

			for (int i = 0; i < parameters.Length; i++) {
				// Placeholders are 1-based: with the value "Hi [1] and [2]" and parameters A and
				// B, the result is "Hi A and B".
				value = value.Replace ("[" + (i + 1) + "]", parameters [i]);
			}
			
			return value;
		}
		
		Dictionary<string, string> LoadDic ()
		{
			Dictionary<string, string> dic = new Dictionary<string, string> ();
			
			if (IsLogEnabled) {
				Debug.Log ("Loading Dictionary");
			}
			
			string[] arr;
			
			try {
				// Resources.Load gives null for a missing asset, so txt.text throws and the catch
				// tries DefaultLocale.
				TextAsset txt = Resources.Load (Utils.GetDefaultDir() + Locale) as TextAsset;
				// Splitting on both CR and LF with empty entries removed handles either line
				// ending and skips blank lines.
				arr = txt.text.Split (new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				
				if (IsLogEnabled) {
					Debug.Log ("Dictionary " + this.Locale + " Loaded");
				}
			} catch (Exception e) {
				if (IsLogEnabled) {
					Debug.LogError ("Dictionary " + this.Locale + " Not Found , Trying to Load Default Language " + this.DefaultLocale);
				}


				try {
					TextAsset txt = Resources.Load (Utils.GetDefaultDir() + DefaultLocale) as TextAsset;
					arr = txt.text.Split (new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
					
					if (IsLogEnabled) {
						Debug.Log ("Dictionary " + this.DefaultLocale + " Loaded");
					}
				} catch (Exception ex) {
					if (IsLogEnabled) {
						Debug.LogError ("No Dictionary Found");
					}
					// With neither file loaded, Value is null and callers that index it throw.
					return null;
				}
			}
			
			if (IsLogEnabled) {
				Debug.Log ("Getting Data From Dictionary");
			}

			foreach (string str in arr) {
				if (IsLogEnabled) {
					Debug.Log (str);
				}

				// The value is all after the first '='; a line with no '=' throws, as does a
				// repeated key in Add.
				string[] values = str.Split (new char[] { '=' }, 2);

				// Backslash-n pairs in the file become real line breaks.
				dic.Add (values [0], values [1].Replace ("\\n", "\n"));
			}
			
			if (IsLogEnabled) {
				Debug.Log ("Data Loaded From Dictionary");
			}

			return dic;
		}
		#endregion
		
	}

        public class Utils
        {
            /// <summary>
            /// Resources folder prefix that LoadDic puts before the locale name.
            /// </summary>
            public static string GetDefaultDir()
            {
                return "Strings/";
            }
        }

}
