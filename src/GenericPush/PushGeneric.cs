/*
 * Queues notices and shows them one at a time on the scene's Canvas. Show appends to listPush, and
 * the first entry is the one being shown. CheckNewPush builds a view for that entry from the
 * PushGeneric prefab, and EndShow drops it and shows the next. A single instance survives scene
 * loads and is reached through the static field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GenericPush {
    public class PushGeneric : MonoBehaviour
    {
        public static PushGeneric instance;
        GameObject goScreenPush;
        List<Push> listPush;
    
        void Awake()
        {
            // A second copy, such as one placed in a reloaded scene, destroys itself so that the
            // queue and the instance stay unique.
            if(instance)DestroyImmediate(gameObject);
            else {
                DontDestroyOnLoad(gameObject);
                instance = this;
                listPush = new List<Push>();
            }
        }

        public void Show(string text, float timeWait = 3, System.Action<int[]> action = null, Texture2D texture2D = null) {
            Push push = new Push();
            push.text = text;
            push.timeWait = timeWait;
            push.action = action;
            push.texture2D = texture2D;
            listPush.Add(push);

            // A count of 1 means nothing was showing. Otherwise the notice waits for EndShow, unless
            // the one on screen was destroyed with its scene and never called it.
            if(listPush.Count == 1){
                CheckNewPush();
            } else if(!goScreenPush){
                EndShow();
            }
        }
    
        public void CheckNewPush(){
            if(listPush.Count > 0){
                GameObject prefabPush = Resources.Load("PushGeneric") as GameObject;
                goScreenPush = Instantiate(prefabPush, Vector3.zero, Quaternion.identity);
                // This needs an object named Canvas in the current scene, and the zero offsets
                // below stretch the notice to fill it.
                goScreenPush.transform.SetParent(GameObject.Find("Canvas").transform);
                goScreenPush.name = "PushGeneric"; 
                goScreenPush.transform.localScale = new Vector3(1,1,1);
                goScreenPush.transform.localPosition = Vector3.zero;
                RectTransform rect = goScreenPush.GetComponent<RectTransform>();
                rect.offsetMin = new Vector2(0, 0);
                rect.offsetMax = new Vector2(0, 0);
                goScreenPush.GetComponent<Generic_Push>().Set(listPush[0].text, listPush[0].timeWait, listPush[0].action, listPush[0].texture2D);
            }
        }
        
        public void EndShow(){
            // This throws if the queue is empty, so it must be called once for each notice shown.
            listPush.RemoveAt(0);
            CheckNewPush();
        }
    }
}
