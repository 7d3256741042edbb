/*
 * Fills a grid with UI entries: a gallery entry first, a camera entry only when at least one
 * webcam device exists, then one t-shirt entry per color in the tshirt array. Each t-shirt entry
 * gets its color through TshirtBar.Set. Every spawned object is tracked in items, so RefreshList
 * can destroy the previous set before rebuilding.
 */
using UnityEngine;
using System.Collections;

public class SubPanelTshirt : MonoBehaviour {
    public GameObject tshirtBar;
    public GameObject galleryBar;
    public GameObject cameraBar;

    /// <summary>
    /// Null until the first RefreshList, so Clear's null check skips destruction on that first
    /// call.
    /// </summary>
    System.Collections.Generic.List<GameObject> items;
    public GameObject grid;

    public Color[] tshirt;
    void Start ()
    {
        RefreshList();
    }

    public void RefreshList()
    {
        Clear();
        items = new System.Collections.Generic.List<GameObject>();
        // All instantiation runs before the coroutine's single yield, so the list is fully built
        // within this call.
        StartCoroutine(GenerateItems());
    }

    public System.Collections.IEnumerator GenerateItems ()
    {
        GameObject itemGallery = (GameObject)GameObject.Instantiate(galleryBar, Vector3.zero, Quaternion.identity);
        itemGallery.transform.SetParent(grid.transform);
        // SetParent keeps world position and scale by default, so scale and local position are
        // reset to fit the grid.
        itemGallery.transform.localScale = Vector3.one;
        itemGallery.transform.localPosition = Vector3.zero;
        items.Add(itemGallery);

        if (WebCamTexture.devices.Length > 0)
        {
            GameObject itemCamera = (GameObject)GameObject.Instantiate(cameraBar, Vector3.zero, Quaternion.identity);
            itemCamera.transform.SetParent(grid.transform);
            itemCamera.transform.localScale = Vector3.one;
            itemCamera.transform.localPosition = Vector3.zero;
            items.Add(itemCamera);
        }


        // With three colors and a webcam, the grid gets five children: gallery, camera, then three
        // t-shirts.
        for (int i = 0; i < tshirt.Length;i++)
        {
            GameObject itemTshirt = (GameObject)GameObject.Instantiate(tshirtBar, Vector3.zero, Quaternion.identity);
            itemTshirt.transform.SetParent(grid.transform);
            itemTshirt.GetComponent<TshirtBar>().Set(tshirt[i]);
            itemTshirt.transform.localScale = Vector3.one;
            itemTshirt.transform.localPosition = Vector3.zero;
            items.Add(itemTshirt);
        }
        yield return new WaitForEndOfFrame();
    }

    public void Clear()
    {
        if (items != null)
        {
            items.ForEach(go => Destroy(go));
            items.Clear();
        }
    }

    public void Hide()
    {
        // Only deactivates the panel; the spawned entries stay alive until the next Clear.
        this.gameObject.SetActive(false);
    }
}
