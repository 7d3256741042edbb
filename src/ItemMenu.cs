/*
 * Entry in the side menu whose numeric id chooses an action on click. Clicking first closes any
 * open presentation panel. It then closes the side menu and either switches panels through
 * PanelManager, opens the about panel or quits the application.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GalneRix.Core;

public class ItemMenu : MonoBehaviour
{

    public int id;
    public Image image;
    public Text text;

    void Start()
    {
        // Takes the current theme colour once, when the item starts.
        GetComponent<Image>().color = GameManager.instance.currentColor;
    }

    public void Set(int id, string imageName, string text)
    {
        this.id = id;
        this.text.text = text;
    }

    public void Click()
    {

        // Instantiated prefabs carry the "(Clone)" suffix, so this finds a presentation panel
        // opened at runtime.
        if (GameObject.Find("PainelApresentacao(Clone)") != null)
            GameObject.Find("PainelApresentacao(Clone)").GetComponent<Panel_Apresentacao>().Close();
            
        // Ids outside 0 to 5 do nothing beyond closing the presentation panel.
        switch (id)
        {
            // Materiais
            case 0:
                MenuLeft.instance.CloseMenu();
                // The panel is changed only when it is not already current, so selecting the open
                // panel just closes the menu.
                if (PanelManager.Instance.currentPanel != PanelManager.PanelName.Material)
                    PanelManager.Instance.GoToPanel(PanelManager.PanelName.Material);
                
                break;
            case 1:
                MenuLeft.instance.CloseMenu();
                GameManager.instance.ShowPanelAbout();
                MenuLeft.instance.CloseMenu();

                break;

            case 2: //Sair
                Application.Quit();
                break;

            case 3:
                MenuLeft.instance.CloseMenu();
                if (PanelManager.Instance.currentPanel != PanelManager.PanelName.Score)
                    PanelManager.Instance.GoToPanel(PanelManager.PanelName.Score);
                else
                    MenuLeft.instance.CloseMenu();
                break;
            case 4:
                MenuLeft.instance.CloseMenu();
                if (PanelManager.Instance.currentPanel != PanelManager.PanelName.Tactics)
                    PanelManager.Instance.GoToPanel(PanelManager.PanelName.Tactics);
                else
                    MenuLeft.instance.CloseMenu();
                break;
            case 5:
                MenuLeft.instance.CloseMenu();
                if (PanelManager.Instance.currentPanel != PanelManager.PanelName.Menu)
                    PanelManager.Instance.GoToPanel(PanelManager.PanelName.Menu);
                else
                    MenuLeft.instance.CloseMenu();
                break;        
                
        }      
               
    }
}
