/*
 * Keeps one instance that survives scene loads and opens the clock time picker. Show builds the
 * screen from a prefab and passes the callback to EvviRel_Clock.Set. The callback later receives
 * {hour, minute} on OK or {-1, -1} on cancel. Each call makes a new screen, and goScreenClock
 * refers to the latest.
 */
using System;
using UnityEngine;

namespace TorreVio
{
	public class Clock : MonoBehaviour
	{

		public static Clock instance;
		private GameObject goScreenClock;

		void Awake ()
		{
			// A later copy destroys itself at once, so instance keeps the first one.
			if (instance) {
				DestroyImmediate (gameObject);
				return;
			} 

			DontDestroyOnLoad (gameObject);
			instance = this;
		}

		/// <summary>
		/// Needs a Resources prefab "TorreVio" and a scene object named "Canvas". Zero offsets make
		/// the screen fill the canvas.
		/// </summary>
		public void Show(System.Action<int[]> action)
		{
			var k2EmailPrefab         = Resources.Load ("TorreVio") as GameObject;
			goScreenClock              = Instantiate (k2EmailPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			goScreenClock.transform.SetParent (GameObject.Find ("Canvas").transform);
			goScreenClock.name            = "TorreVio";
			goScreenClock.transform.localScale = new Vector3(1, 1, 1);
			goScreenClock.transform.localPosition   = Vector3.zero;
			RectTransform rectTransform    = goScreenClock.GetComponent<RectTransform> ();
			rectTransform.offsetMin = new Vector2(0, 0);
			rectTransform.offsetMax = new Vector2(0, 0);

			if (action != null) {
				goScreenClock.GetComponent<EvviRel_Clock> ().Set (action);
			} else {
				Debug.Log ("clock action is null");
			}
		}
	}
}
