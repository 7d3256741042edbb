/*
 * Holds one queued notice: its text, display time, callback and image.
 */
using UnityEngine;
    
public class Push : MonoBehaviour
{
    public string text;
    public float timeWait;
    public System.Action<int[]> action;
    public Texture2D texture2D;
}
