/*
 * Lets a UI event destroy the object this component sits on.
 */
using UnityEngine;

public class EvviRel_Calendar : MonoBehaviour
{


    public void Destroy()
    {
        Object.Destroy(this.gameObject);
    }
}
