/*
 * On start, moves the object named loadCustom last among its siblings, so it draws on top; Close
 * destroys this component's whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenInfoDialog : MonoBehaviour {

    // Use this for initialization
    void Start() {
        GameObject load = GameObject.Find("loadCustom");
        if (load != null) {
            load.transform.SetAsLastSibling();
        }
    }

    public void Close() {
        Destroy(this.gameObject);
    }
}
