/*
 * Lists the topics of the selected material: one presentation bar followed by one TemaBar per
 * topic held in GameManager. On enable it registers itself as the current panel with Material as
 * the previous one. It reloads material content through GameManager only when the material changed
 * since the last load; otherwise it rebuilds the list from data already held. Escape closes an
 * open about or presentation panel before going back to Material.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using GalneRix.Core;

public class PanelTema : MonoBehaviour {

    public GameObject temaBar;

    private List<GameObject> items;

	public GameObject grid;
    public GameObject apresentacaoBar;

    private static System.Action<GameObject> bb;

    // Use this for initialization
    void Start () {
	}

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (GameObject.Find("PainelAbout(Clone)") != null)
                GameObject.Find("PainelAbout(Clone)").GetComponent<About>().Click();
            else if (GameObject.Find("PainelApresentacao(Clone)") != null)
                GameObject.Find("PainelApresentacao(Clone)").GetComponent<Panel_Apresentacao>().Close();
            else
                BtnBack();
        }
    }

    public void OnEnable()
    {
        MenuLeft.instance.Show();
        // Clear runs before the list is replaced, so items built on an earlier enable are
        // destroyed rather than orphaned.
        Clear();
        MenuLeft.instance.SetTitle(K2Locale.Instance.Value["TITLEMENUCLASS"]);
        MenuLeft.instance.ShowBtnBack();

        GameManager.instance.backTo = "Scene_Main";

        PanelManager.Instance.prevPanel = PanelManager.PanelName.Material;
        PanelManager.Instance.currentPanel = PanelManager.PanelName.Tema;
        items = new List<GameObject>();

        // indexLastMaterial records which material's content is loaded; RefreshList is passed as
        // the callback run after loading.
        if (GameManager.instance.indexLastMaterial != GameManager.instance.idMaterial)
        {
            GameManager.instance.indexLastMaterial = GameManager.instance.idMaterial;
            StartCoroutine(GameManager.instance.LoadMaterialContent(RefreshList));
        }
        else
            RefreshList();

    }


    public void RefreshList()
    {
        StartCoroutine(GenerateItems());
    }

    public IEnumerator GenerateItems()
    {
        Clear();

        int indexMaterial = GameManager.instance.idMaterial;

        GameObject newItem = (GameObject)Instantiate(apresentacaoBar, Vector3.zero, Quaternion.identity);
        newItem.transform.SetParent(grid.transform);
        newItem.GetComponent<ApresentacaoBar>().Set(GameManager.instance.apresentacaoInfo[0]);
        // SetParent keeps the world transform, so scale and local position are reset to fit the
        // grid.
        newItem.transform.localScale = Vector3.one;
        newItem.transform.localPosition = Vector3.zero;
        items.Add(newItem);

        // Topic bars are created after the end of this frame, following the presentation bar.
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < GameManager.instance.listTemaInfo.Count; i++)
        {
            newItem = (GameObject)Instantiate(temaBar, Vector3.zero, Quaternion.identity);
            newItem.transform.SetParent(grid.transform);
            int id = GameManager.instance.listTemaInfo[i].id;
            string image = GameManager.instance.listTemaInfo[i].imagePath;
            string text = K2Locale.Instance.Value[GameManager.instance.listTemaInfo[i].keyName];
            newItem.GetComponent<TemaBar>().Set(id, image, text);
            newItem.transform.localScale = Vector3.one;
            newItem.transform.localPosition = Vector3.zero;
            items.Add(newItem);
        }
    }

    public void Clear()
    {
        Debug.Log("Clear");
        // items is null before the first enable, so Clear does nothing then.
        if (items != null)
        {
            items.ForEach(delegate (GameObject go) { Destroy(go); });
            items.Clear();
        }
    }

    public void BtnBack()
    {
        PanelManager.Instance.GoToPanel(PanelManager.PanelName.Material);
    }
    
}
