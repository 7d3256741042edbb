/*
 * Presentation panel filled on start from the first presentation entry, where "|" in the body text
 * marks a line break. Close restores the back button and title that ApresentacaoBar.OnClick
 * changed, then destroys the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GalneRix.Core;
using UnityEngine.Networking;

public class Panel_Apresentacao : MonoBehaviour {

    public Text textTitle;
    public Text textText;

    public Image scrollbarHandle;

    // Use this for initialization
    void Start() {

        int indexMaterial = GameManager.instance.idMaterial;
        ApresentacaoInfo ap = GameManager.instance.apresentacaoInfo[0];
        textTitle.text = K2Locale.Instance.Value[ap.keyText1];
        string text = K2Locale.Instance.Value[ap.keyText2];
        textText.text = text.Replace("|", "\n");
        scrollbarHandle.color = GameManager.instance.currentColor;
    }

    public void Close()
    {
        MenuLeft.instance.ShowBtnBack();
        MenuLeft.instance.SetTitle(K2Locale.Instance.Value["TITLEMENUCLASS"]);
        Destroy(gameObject);
    }


}
