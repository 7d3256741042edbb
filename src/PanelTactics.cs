/*
 * Tactics board showing a court background, draggable players and a ball. Each court button swaps
 * the background and refills the formation dropdown with that court's three formations. It then
 * asks GameManager to load positions for the default formation, with SetPositions as the callback
 * that places the players once loading finishes. Enabling the panel registers it as current and
 * starts on the campo court; disabling it records it as the previous panel.
 */
using GalneRix.Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelTactics : MonoBehaviour {

    private PanelManager.PanelName lastPanel;

    public Image bgCourt;
    public GameObject[] dragPlayer;
    public GameObject ball;
    public Dropdown dropdown;

    public void OnEnable()
    {
        MenuLeft.instance.Show();
        MenuLeft.instance.SetTitle(K2Locale.Instance.Value["MENU_TACTICS"].ToUpper());
        MenuLeft.instance.ShowBtnBack();
        PanelManager.Instance.currentPanel = PanelManager.PanelName.Tactics;

        Btn1();
    }

    private void OnDisable()
    {
        PanelManager.Instance.prevPanel = PanelManager.PanelName.Tactics;
    }

    void Start () {
	
	}

	void Update () {
        // Escape closes an open about panel first and goes back a panel only when none is open.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (GameObject.Find("PainelAbout(Clone)") != null)
                GameObject.Find("PainelAbout(Clone)").GetComponent<About>().Click();
            else
                PanelManager.Instance.Back();
        }
    }

    public void Btn1()
    {
        bgCourt.GetComponent<Image>().sprite = Resources.Load<Sprite>("campo");
        SetCombo("campo");
        // Only the caption text is set; ChangeCombo later reads this caption as the formation
        // name.
        dropdown.captionText.text = "4x4x2";
        SetPlayers("4x4x2", SetPositions);

    }

    public void Btn2()
    {
        bgCourt.GetComponent<Image>().sprite = Resources.Load<Sprite>("futsal");
        SetCombo("futsal");
        dropdown.captionText.text = "2x2";
        SetPlayers("2x2", SetPositions);
    }

    public void Btn3()
    {
        bgCourt.GetComponent<Image>().sprite = Resources.Load<Sprite>("society");
        SetCombo("society");
        dropdown.captionText.text = "2x3x1";
        SetPlayers("2x3x1", SetPositions);
    }

    void SetPlayers(string tatic, System.Action action)
    {
        // Runs as a coroutine on this panel, so it stops if the panel's GameObject is deactivated
        // before loading ends.
        StartCoroutine (GameManager.instance.LoadListPositions(tatic, action));
    }

    public void SetPositions()
    {
        List<Position> list = GameManager.instance.positions;

        // Players beyond the loaded list are hidden: with 5 positions and 11 players, indices 5 to
        // 10 are deactivated.
        for (int i = 0; i < dragPlayer.Length; i++)
        {            
            if (i < list.Count)
            {
                dragPlayer[i].gameObject.SetActive(true);
                dragPlayer[i].gameObject.GetComponent<DragPlayer>().SetPosition(list[i]);
            } else
                dragPlayer[i].gameObject.SetActive(false);
        }

        // The ball returns to a fixed spot on every reload.
        ball.gameObject.transform.localPosition = new Vector3(0, -71, 0);
    }

    public void SetCombo(string court)
    {
        // An unknown court name leaves the dropdown empty.
        dropdown.options.Clear();

        switch (court)
        {
            case "campo":
                dropdown.options.Add(new Dropdown.OptionData() { text = "4x4x2" });
                dropdown.options.Add(new Dropdown.OptionData() { text = "4x3x3" });
                dropdown.options.Add(new Dropdown.OptionData() { text = "5x3x2" });
                break;
            case "futsal":
                dropdown.options.Add(new Dropdown.OptionData() { text = "2x2" });
                dropdown.options.Add(new Dropdown.OptionData() { text = "3x1" });
                dropdown.options.Add(new Dropdown.OptionData() { text = "2x1x1" });
                break;
            case "society":
                dropdown.options.Add(new Dropdown.OptionData() { text = "2x3x1" });
                dropdown.options.Add(new Dropdown.OptionData() { text = "3x1x2" });
                dropdown.options.Add(new Dropdown.OptionData() { text = "3x3" });
                break;
        }
    }

    public void ChangeCombo()
    {
        SetPlayers(dropdown.captionText.text, SetPositions);
    }

    public void ClickReset()
    {
        // Reloading the current formation puts moved players back at their loaded positions.
        ChangeCombo();
    }

    public void ClickGallazo()
    {
        Application.OpenURL("https://www.facebook.com/examplesportsclub");
    }

}
