/*
 * Keeps one persistent ShareCore: a later copy destroys itself in Awake, while the first one
 * survives scene loads and becomes instance. Show loads the K2Share prefab from Resources, parents
 * it under the object named Canvas, sets its scale to one and its position and offsets to zero so
 * it fills its anchors.
 */
using UnityEngine;
using PrisaVio;
using TorreVio;
using UnityEngine.UI;
using GalneRix.Core;

namespace Share
{
	public class ShareCore : MonoBehaviour
	{
		public static ShareCore instance;

		private GameObject goScreenShare;
	
	
		void Awake()
		{
			if (instance)
			{
				DestroyImmediate(gameObject);
			}
			else
			{
				DontDestroyOnLoad(gameObject);
				instance = this;
			}
		}
		public void Show()
		{
			GameObject go = Resources.Load("K2Share") as GameObject;
			
			goScreenShare = (GameObject)Instantiate(go, Vector3.zero, Quaternion.identity);
			goScreenShare.transform.SetParent(GameObject.Find("Canvas").transform);
			goScreenShare.name = "K2Share";
			goScreenShare.transform.localScale = new Vector3(1, 1, 1);
			goScreenShare.transform.localPosition = new Vector3(0, 0, 0);
			RectTransform rt = goScreenShare.GetComponent<RectTransform>();
			rt.offsetMin = new Vector2(0, 0);
			rt.offsetMax = new Vector2(0, 0);
		}
	}
}
