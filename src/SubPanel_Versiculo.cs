using UnityEngine;
using UnityEngine.UI;

public class SubPanel_Versiculo : MonoBehaviour
{
    public Text textText;
    public Image scrollbarHandle;
    public ScrollRect scrollRect;

    public void Set(string text)
    {
        // "|" in the localized text marks a line break.
        text = text.Replace("|", "\n");
        textText.text = text;
        // The scrollbar handle takes the current material colour.
        scrollbarHandle.color = GameManager.instance.currentColor;
        scrollRect.verticalNormalizedPosition = 1;
    }
}
