/*
 * Holds an id, image name and text for a menu entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GalneRix.Core;

public class ItemMenuInfo : MonoBehaviour {

    public int id;
    public string image;
    public string text;

}
