/*
 * Shows the entries of the tema chosen by GameManager.idTema as AulaBar rows, rebuilding them each
 * time the panel is enabled. It also sets the side menu's title and back button. Escape closes an
 * open PainelAbout clone if one exists, and otherwise returns to the Tema panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GalneRix.Core;

public class PanelAula : MonoBehaviour
{
    public GameObject aulaBar;

	List<GameObject> items;

    public GameObject grid;

	int idTema;

	TemaInfo temaInfo;

    void Start()
    {
        
    }

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(GameObject.Find("PainelAbout(Clone)") != null)
			{
				GameObject.Find("PainelAbout(Clone)").GetComponent<About>().Click();
			}
			else
			{
				BtnBack();
			}
		}
	}

    public void OnEnable()
    {
        MenuLeft.instance.Show();
        Clear();
        idTema = GameManager.instance.idTema;
        // idTema is used as a list index, not matched against TemaInfo.id, so it must be a valid
        // position in listTemaInfo.
        temaInfo = GameManager.instance.listTemaInfo[idTema];
        MenuLeft.instance.SetTitle(K2Locale.Instance.Value[temaInfo.keyName].ToUpper());
        MenuLeft.instance.ShowBtnBack();
        PanelManager.Instance.prevPanel  = PanelManager.PanelName.Tema;
        PanelManager.Instance.currentPanel = PanelManager.PanelName.Aula;
        // On the first enable items is still null, so the Clear call above skips. On later enables
        // Clear destroys the previous rows.
        items = new List<GameObject>();
        RefreshList();
    }

	public void RefreshList()
    {
		StartCoroutine(GenerateItems());
	}

	public IEnumerator GenerateItems()
    {
        Clear();
        for (int i = 0; i < temaInfo.listAulaInfo.Count; i++)
        {
            GameObject itemAula = (GameObject)Instantiate(aulaBar, Vector3.zero, Quaternion.identity);
			itemAula.transform.SetParent(grid.transform);
			int id = temaInfo.listAulaInfo[i].id;
			string imageName = temaInfo.listAulaInfo[i].imagePath;
			string text = K2Locale.Instance.Value[temaInfo.listAulaInfo[i].keyName];
			itemAula.GetComponent<AulaBar>().Set(id, imageName, text);
			itemAula.transform.localScale = Vector3.one;
			itemAula.transform.localPosition = Vector3.zero;
			items.Add(itemAula);

        }
        // All rows are built in one frame. The short wait only delays the end of the coroutine.
        yield return new WaitForSeconds(0.1f);
    }

    public void Clear()
    {
        if (items != null) { // Clears local list
            items.ForEach((GameObject go) => {
                Destroy(go);
            });
            items.Clear();
        }

    }
    public void BtnBack()
    {
        PanelManager.Instance.GoToPanel(PanelManager.PanelName.Tema);
    }
}
