using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar with the title, the back button and the button that opens the list of ItemMenu entries.
/// </summary>
public class MenuLeft : MonoBehaviour
{
    public static MenuLeft instance;

    public Text title;
    public GameObject btnBack;
    public GameObject listMenu;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void SetTitle(string text)
    {
        title.text = text;
    }

    public void ShowBtnBack()
    {
        btnBack.SetActive(true);
    }

    public void HideBtnBack()
    {
        btnBack.SetActive(false);
    }

    public void CloseMenu()
    {
        listMenu.SetActive(false);
    }

    public float GetWidth()
    {
        return GetComponent<RectTransform>().rect.width;
    }

    /// <summary>
    /// The menu button opens the list, or closes it when it is open.
    /// </summary>
    public void OnClickMenu()
    {
        listMenu.SetActive(!listMenu.activeSelf);
        transform.SetAsLastSibling();
    }

    public void BtnBack()
    {
        CloseMenu();
        PanelManager.Instance.Back();
    }
}
