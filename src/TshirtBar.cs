using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One t-shirt colour in SubPanelTshirt; a click gives the colour to the score screen.
/// </summary>
public class TshirtBar : MonoBehaviour
{
    public Image image;
    Color color;

    public void Set(Color color)
    {
        this.color = color;
        image.color = color;
    }

    public void OnClick()
    {
        PanelScore.instance.SetColor(color);
    }
}
