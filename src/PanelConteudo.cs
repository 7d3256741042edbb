/*
 * On enable, resolves the selected entry by using GameManager.idTema and idAula as list indexes,
 * then shows its image and localized name. The first ConteudoInfo of that entry decides which
 * sub-panel appears. Init activates the one sub-panel whose class name matches panelName and
 * passes it localized text or the exercise list. Escape closes an open PainelAbout clone or
 * returns to the Aula panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GalneRix.Core;

public class PanelConteudo : MonoBehaviour
{
    public Image image;
    public Text texto;
    TemaInfo temaInfo;
    AulaInfo aulaInfo;
	ConteudoInfo conteudo;
    public Image topo;
    public GameObject subpanel_Tecnica_EstudoBiblico_Sugestao;
    public GameObject subpanel_versiculo;
    public GameObject subpanel_material;
    public GameObject subpanel_exercise;
    public GameObject subpanel_TextoSemTitulo;
    int idTema;
    int idAula;
    public GameObject load;

    void Start()
    {

    }

    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(GameObject.Find("PainelAbout(Clone)") != null)
			{
				GameObject.Find("PainelAbout(Clone)").GetComponent<About>().Click();
			}
			else
			{
				BtnBack();
			}
		}
	}
   
    public void OnEnable()
    {
        MenuLeft.instance.Show();
        // The header takes the current theme colour each time the panel opens.
        topo.color = GameManager.instance.currentColor;
        PanelManager.Instance.prevPanel = PanelManager.PanelName.Aula;
        PanelManager.Instance.currentPanel = PanelManager.PanelName.Conteudo;
        idTema = GameManager.instance.idTema;
        temaInfo = GameManager.instance.listTemaInfo[idTema];
        idAula = GameManager.instance.idAula;
        aulaInfo = temaInfo.listAulaInfo[idAula];
		// Only element 0 is shown. An empty conteudo array makes this index throw.
		conteudo = aulaInfo.listConteudoInfo[0];
		Debug.Log(conteudo.panelName);
        MenuLeft.instance.SetTitle(K2Locale.Instance.Value[temaInfo.keyName].ToUpper());
        MenuLeft.instance.ShowBtnBack();
        // Resources.Load yields null for a missing path, which leaves the Image without a sprite.
        image.sprite = (Resources.Load(aulaInfo.imagePath, typeof(Sprite))) as Sprite;
        texto.text = K2Locale.Instance.Value[aulaInfo.keyName];
        texto.color = GameManager.instance.currentColorText;
		Init();
	}

    void Init()
    {
		// A panelName that matches no case leaves every sub-panel in its previous state, so the
		// last content shown stays visible.
		switch(conteudo.panelName)
		{
			case "SubPanel_Tecnica_EstudoBiblico_Sugestao":
				subpanel_Tecnica_EstudoBiblico_Sugestao.SetActive(true);
				subpanel_versiculo.SetActive(false);
				subpanel_material.SetActive(false);
                subpanel_TextoSemTitulo.SetActive(false);
                // keyText1 is passed as the title and keyText2 as the body text.
                subpanel_Tecnica_EstudoBiblico_Sugestao.GetComponent<SubPanel_Tecnica_EstudoBiblico_Sugestao>().Set(K2Locale.Instance.Value[conteudo.keyText1], K2Locale.Instance.Value[conteudo.keyText2]);
                subpanel_exercise.SetActive(false);

                break;
			case "SubPanel_Versiculo":
                subpanel_Tecnica_EstudoBiblico_Sugestao.SetActive(false);
				subpanel_versiculo.SetActive(true);
                subpanel_TextoSemTitulo.SetActive(false);
                subpanel_material.SetActive(false);
				subpanel_versiculo.GetComponent<SubPanel_Versiculo>().Set(K2Locale.Instance.Value[conteudo.keyText1]);
                subpanel_exercise.SetActive(false);
                break;
			case "SubPanel_Material":
                subpanel_Tecnica_EstudoBiblico_Sugestao.SetActive(false);
                subpanel_versiculo.SetActive(false);
                subpanel_TextoSemTitulo.SetActive(false);
                subpanel_material.SetActive(true);
				subpanel_material.GetComponent<SubPanel_Material>().Set(K2Locale.Instance.Value[conteudo.keyText1]);
                subpanel_exercise.SetActive(false);
                break;
            case "SubPanel_Exercise":
                subpanel_Tecnica_EstudoBiblico_Sugestao.SetActive(false);
                subpanel_versiculo.SetActive(false);
                subpanel_material.SetActive(false);
                subpanel_TextoSemTitulo.SetActive(false);
                // The sub-panel is activated before Set because ListExercise starts a coroutine,
                // and Unity refuses coroutines on inactive objects.
                subpanel_exercise.SetActive(true);
                subpanel_exercise.GetComponent<SubPanel_Exercise>().Set(conteudo.listExerciseInfo);
                break;
            case "SubPanel_TextoSemTitulo":
                subpanel_Tecnica_EstudoBiblico_Sugestao.SetActive(false);
                subpanel_versiculo.SetActive(false);
                subpanel_material.SetActive(false);
                subpanel_exercise.SetActive(false);
                subpanel_TextoSemTitulo.SetActive(true);
                subpanel_TextoSemTitulo.GetComponent<SubPanel_TextoSemTitulo>().Set(K2Locale.Instance.Value[conteudo.keyText1]);
                break;
        }
    }

    /// <summary>
    /// Back returns to the Aula panel, which rebuilds its rows for the same idTema.
    /// </summary>
    public void BtnBack()
    {
        PanelManager.Instance.GoToPanel(PanelManager.PanelName.Aula);
    }
}
