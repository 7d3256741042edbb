/*
 * A clickable row that shows one item's text and sprite in the current theme colours. Clicking
 * stores its id in GameManager.idAula and opens the Conteudo panel, which reads that id back as a
 * list index.
 */
using UnityEngine;
using UnityEngine.UI;

public class AulaBar : MonoBehaviour
{
    public int id;

    public Text text;
    public Image image;

	public void Start()
	{
        
    }
 
	public void OnClick()
	{
		Debug.Log("Item #" + id + " Clicked");
		GameManager.instance.idAula = id;
		PanelManager.Instance.GoToPanel(PanelManager.PanelName.Conteudo);
	}

    public void Set(int id, string imageName, string text)
    {
        this.id = id;
        this.text.text = text;
        this.text.color = GameManager.instance.currentColorText;
        GetComponent<Image>().color = GameManager.instance.currentColor;
        image.sprite = (Resources.Load(imageName, typeof(Sprite))) as Sprite;
    }
}
