/*
 * Opens the date picker. Show loads a prefab from Resources, places it under the scene object
 * named Canvas and hands the caller's callback to the Calendar singleton. Awake keeps a single
 * persistent CalendarCore the same way Calendar does.
 */
using System;
using UnityEngine;
using PrisaVio;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PrisaVio
{
    public class CalendarCore : MonoBehaviour
    {
        public static CalendarCore instance;

        GameObject goScreenClock;

        void Awake()
        {
            if (instance)
            {
                Object.DestroyImmediate(this.gameObject);
            }
            else
            {
                Object.DontDestroyOnLoad(this.gameObject);
                instance = this;
            }
        }

        public void Show(Action<DateTime> action)
        {
            GameObject go = Resources.Load("PrisaVio") as GameObject;
            goScreenClock = GameObject.Instantiate(go, Vector3.zero, Quaternion.identity)
                as GameObject;
            goScreenClock.transform.SetParent(GameObject.Find("Canvas").transform);
            goScreenClock.name = "PrisaVio";
            goScreenClock.transform.localScale = new Vector3(1f, 1f, 1f);
            goScreenClock.transform.localPosition = Vector3.zero;
            var rt = goScreenClock.GetComponent<RectTransform>(); 
            // Zero offsets make the rect match its anchors with no margin.
            rt.offsetMin = new Vector2(0, 0);
            rt.offsetMax = new Vector2(0, 0);

            // Relies on a Calendar having run Awake, as the one in the prefab does during
            // Instantiate when it is active.
            Calendar.instance.action = action;
        }
    }
}
