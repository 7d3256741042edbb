/*
 * Loads key=value string tables for the current language from Resources and serves them through a
 * lazily built dictionary. The singleton starts with the system language and falls back to the
 * default locale when that file cannot be read. Changing either locale drops the cached
 * dictionary, so the next Value access reloads it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GalneRix.Core
{
    public class K2Locale
    {
        private static K2Locale instance;

        private Dictionary<string, string> dic;

        private string locale;
        private string defaultLocale;

        private K2Locale() { }

        public string Locale
        {
            get { return locale; }
            set
            {
                dic = null;
                // Lowercased so that, for example, SystemLanguage Portuguese maps to the resource
                // Strings/portuguese.
                locale = value.ToLower();
            }
        }

        public string DefaultLocale
        {
            get { return defaultLocale; }
            set
            {
                dic = null;
                defaultLocale = value.ToLower();
            }
        }

        public bool IsLogEnabled { get; set; }

        public Dictionary<string, string> Value
        {
            get
            {
                // A failed load returns null, so dic stays null and each later access tries again.
                if (dic == null)
                    dic = LoadDic();

                return dic;
            }
        }

        public string ValueWithParameters(string key, params string[] parameters)
        {
            string newValue = Value[key];

            for (int i = 0; i < parameters.Length; i++)
            {
                // Placeholders are 1-based: with value "Score [1] of [2]" and parameters ("3",
                // "10") the result is "Score 3 of 10".
                newValue = newValue.Replace("[" + (i + 1) + "]", parameters[i]);
            }

            return newValue;
        }

        public static K2Locale Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new K2Locale();
                    instance.Locale = Application.systemLanguage.ToString();
                    instance.DefaultLocale = "portuguese";
                    instance.IsLogEnabled = false;
                }

                return instance;
            }
        }

        private Dictionary<string, string> LoadDic()
        {
            Dictionary<string, string> newDic = new Dictionary<string, string>();

            if (IsLogEnabled) Debug.Log("Loading Dictionary");

            string[] lines;

            try
            {
                // A missing asset makes the cast null, so reading text throws and control moves to
                // the catch.
                TextAsset textAsset = Resources.Load(Utils.GetDefaultDir() + Locale) as TextAsset;
                // Splitting on both CR and LF with empty entries removed lets CRLF and LF files
                // parse alike and drops blank lines.
                lines = textAsset.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (IsLogEnabled) Debug.Log("Dictionary " + Locale + " Loaded");
            }
            catch (Exception)
            {
                if (IsLogEnabled) Debug.LogError("Dictionary " + Locale + " Not Found , Trying to Load Default Language " + DefaultLocale);

                try
                {
                    TextAsset textAsset = Resources.Load(Utils.GetDefaultDir() + DefaultLocale) as TextAsset;
                    lines = textAsset.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (IsLogEnabled) Debug.Log("Dictionary " + DefaultLocale + " Loaded");
                }
                catch (Exception)
                {
                    if (IsLogEnabled) Debug.LogError("No Dictionary Found");
                    return null;
                }
            }

            if (IsLogEnabled) Debug.Log("Getting Data From Dictionary");
            //Loop For Til There is no lines
            foreach (string l in lines)
            {
                if (IsLogEnabled) Debug.Log(l);
                // All the text after the first "=" becomes the value; lines without "=" are
                // skipped.
                string[] v = l.Split(new char[] { '=' }, 2);

                if (v.Length < 2)
                    continue;

                // Keys are not trimmed, so "KEY = x" stores key "KEY " with value " x"; a repeated
                // key makes Add throw.
                newDic.Add(v[0], v[1]);
            }

            if (IsLogEnabled) Debug.Log("Data Loaded From Dictionary");

            return newDic;

        }
    }
}
