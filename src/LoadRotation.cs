/*
 * Tints this object's Image with the shared current colour once, on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadRotation : MonoBehaviour
{
    void Start()
    {
        GetComponent<Image>().color = GameManager.instance.currentColor;
    }
}
