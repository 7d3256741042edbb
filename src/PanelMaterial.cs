/*
 * Fills a grid with one bar per entry of GameManager's material list each time the panel is
 * enabled, and sends Escape to an open About panel or back to the menu. OnEnable sets up the
 * shared top bar, makes Menu the back target and asks GameManager to load the list. The load calls
 * RefreshList back, which rebuilds the bars in GenerateItems.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GalneRix.Core;

/// <summary>
/// List of the course materials read from Resources/materiais, one bar per material.
/// </summary>
public class PanelMaterial : MonoBehaviour
{
    public GameObject materialBar;
    public GameObject grid;

    List<GameObject> items;

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // An open About panel takes Escape first, so the key closes it instead of leaving this
            // panel.
            if (GameObject.Find("PainelAbout(Clone)") != null)
                GameObject.Find("PainelAbout(Clone)").GetComponent<About>().Click();
            else
                BtnBack();
        }
    }

    public void OnEnable()
    {
        MenuLeft.instance.Show();
        Clear();
        MenuLeft.instance.SetTitle(K2Locale.Instance.Value["MENU_MATERIAL"].ToUpper());
        MenuLeft.instance.ShowBtnBack();
        PanelManager.Instance.prevPanel = PanelManager.PanelName.Menu;
        PanelManager.Instance.currentPanel = PanelManager.PanelName.Material;
        // Clear runs above while the previous list is still held, so the old bars are destroyed
        // before this new empty list collects the next set.
        items = new List<GameObject>();
        StartCoroutine(GameManager.instance.LoadListMateriais(RefreshList));
    }

    public void RefreshList()
    {
        StartCoroutine(GenerateItems());
    }

    public IEnumerator GenerateItems()
    {
        // Clearing again here means a repeated load callback replaces the bars instead of adding a
        // second set.
        Clear();
        foreach (MaterialInfo materialInfo in GameManager.instance.listMaterialInfo)
        {
            GameObject newItem = (GameObject)Instantiate(materialBar, Vector3.zero, Quaternion.identity);
            newItem.transform.SetParent(grid.transform);
            newItem.GetComponent<MaterialBar>().Set(materialInfo);
            newItem.transform.localScale = Vector3.one;
            newItem.transform.localPosition = Vector3.zero;
            items.Add(newItem);
        }
        yield return new WaitForEndOfFrame();
    }

    public void Clear()
    {
        if (items != null)
        {
            items.ForEach(delegate (GameObject go) { Destroy(go); });
            items.Clear();
        }
    }

    public void BtnBack()
    {
        PanelManager.Instance.GoToPanel(PanelManager.PanelName.Menu);
    }
}
