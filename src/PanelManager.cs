using UnityEngine;

/// <summary>
/// Shows one panel of the main scene at a time and remembers where the back button leads.
/// </summary>
public class PanelManager : MonoBehaviour
{
    public static PanelManager Instance;

    public enum PanelName { Menu, Material, Tema, Aula, Conteudo, Score, Tactics }

    public PanelName currentPanel;
    public PanelName prevPanel;

    public GameObject panelMenu;
    public GameObject panelMaterial;
    public GameObject panelTema;
    public GameObject panelAula;
    public GameObject panelConteudo;
    public GameObject panelScore;
    public GameObject panelTactics;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The other panels are hidden first, so their OnDisable runs before the new panel's OnEnable.
    /// </summary>
    public void GoToPanel(PanelName panelName)
    {
        currentPanel = panelName;
        GameObject[] panels = { panelMenu, panelMaterial, panelTema, panelAula, panelConteudo, panelScore, panelTactics };
        for (int i = 0; i < panels.Length; i++)
        {
            if (i != (int)panelName)
                panels[i].SetActive(false);
        }
        panels[(int)panelName].SetActive(true);
    }

    public void Back()
    {
        GoToPanel(prevPanel);
    }
}
