/*
 * Shows a title and a body text, turning each "|" in the body into a line break. It also tints the
 * scrollbar handle with the current colour and resets the scroll to the top.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubPanel_Tecnica_EstudoBiblico_Sugestao : MonoBehaviour
{
    public Text textTitle;
    public Text textText;
    public Image scrollbarHandle;
	public ScrollRect scrollRect;

	public void Set(string title, string text)
    {
		textTitle.text = title;
		text = text.Replace("|", "\n");
        textText.text = text;
		scrollbarHandle.color = GameManager.instance.currentColor;
		scrollRect.verticalNormalizedPosition = 1;
    }
}
