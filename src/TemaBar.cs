/*
 * Topic entry that shows a localized name and image in theme colours. Clicking it stores its id as
 * the selected topic in GameManager and opens the Aula panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GalneRix.Core;

public class TemaBar : MonoBehaviour {

    public int id;
    public Text text;
    public Image image;

    public void Start()
    {

    }

    public void OnClick()
    {
        Debug.Log("indexMaterial " + GameManager.instance.idMaterial + ", idTema " + id);
        GameManager.instance.idTema = id;
        PanelManager.Instance.GoToPanel(PanelManager.PanelName.Aula);
    }

    public void Set(int id, string imageName, string text)
    {
        this.id = id;
        this.text.text = text;
        gameObject.GetComponent<Image>().color = GameManager.instance.currentColor;
        this.text.color = GameManager.instance.currentColorText;
        // Resources.Load gives null for a missing path, leaving the image without a sprite.
        image.sprite = Resources.Load<Sprite>(imageName);
    }
}
