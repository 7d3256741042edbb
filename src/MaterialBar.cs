/*
 * Fills one material row from a MaterialInfo and, when clicked, stores that material in
 * GameManager and opens the Tema panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GalneRix.Core;

/// <summary>
/// One course material; a click makes it the current material and opens its themes.
/// </summary>
public class MaterialBar : MonoBehaviour
{
    public Text text;
    public Image image;

    MaterialInfo materialInfo;

    public void Set(MaterialInfo materialInfo)
    {
        this.materialInfo = materialInfo;
        // The label comes from the locale table by the material's key, not from a name stored in
        // MaterialInfo.
        text.text = K2Locale.Instance.Value[materialInfo.keyName];
        text.color = materialInfo.fontcolor;
        GetComponent<Image>().color = materialInfo.color;
        image.sprite = Resources.Load<Sprite>(materialInfo.imagePath);
    }

    public void OnClick()
    {
        // All four values are stored before GoToPanel, so they are already set when the switch to
        // the Tema panel runs.
        GameManager.instance.idMaterial = materialInfo.id;
        GameManager.instance.pathCurrentMaterial = materialInfo.jsonPath;
        GameManager.instance.currentColor = materialInfo.color;
        GameManager.instance.currentColorText = materialInfo.fontcolor;
        PanelManager.Instance.GoToPanel(PanelManager.PanelName.Tema);
    }
}
