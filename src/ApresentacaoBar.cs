/*
 * Shows one presentation entry in a list and opens its panel when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GalneRix.Core;

public class ApresentacaoBar : MonoBehaviour {

    public Image image;
    public Text text1;

    private ApresentacaoInfo ai;

    public void Start()
    {
        
    }

    public void OnClick()
    {
        // The back button is hidden here and restored by Panel_Apresentacao.Close; the menu is
        // then made the last sibling so it renders above the newly shown panel.
        MenuLeft.instance.HideBtnBack();
        GameManager.instance.ShowPanelApresentacao();
        (MenuLeft.instance).gameObject.transform.SetAsLastSibling();
    }

    public void Set(ApresentacaoInfo ai)
    {
        this.ai = ai;
        text1.text = K2Locale.Instance.Value[ai.keyText1];
        gameObject.GetComponent<Image>().color = GameManager.instance.currentColor;
        text1.color = GameManager.instance.currentColorText;
        image.sprite = Resources.Load<Sprite>(ai.imagePath);
    }
}
