/*
 * Keeps one instance that survives scene loads and opens a photo screen on request. Show loads the
 * "K2PhotoTexture" prefab from Resources, places it under the object named "Canvas", stretches it
 * with zero offsets and hands the callback to its K2PhotoTexture component. Each call makes a new
 * screen, and goPhotoTexture refers to the latest.
 */
using System;
using UnityEngine;

namespace PhotoTexture
{
	public class PhotoTextureCore : MonoBehaviour
	{

		public static PhotoTextureCore instance;
		private GameObject goPhotoTexture;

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

		public void Show(System.Action<UnityEngine.Texture2D> action)
		{
			var k2EmailPrefab         = Resources.Load ("K2PhotoTexture") as GameObject;
			goPhotoTexture              = Instantiate (k2EmailPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			goPhotoTexture.transform.SetParent (GameObject.Find ("Canvas").transform);
			goPhotoTexture.name            = "K2PhotoTexture";
			goPhotoTexture.transform.localScale = new Vector3(1, 1, 1);
			goPhotoTexture.transform.localPosition   = Vector3.zero;
			RectTransform rectTransform    = goPhotoTexture.GetComponent<RectTransform> ();
			rectTransform.offsetMin = new Vector2(0, 0);
			rectTransform.offsetMax = new Vector2(0, 0);

			if (action != null) {
				goPhotoTexture.GetComponent<K2PhotoTexture> ().Set (action);
			} else {
				Debug.Log ("action is null");
			}
		}
	}
}
