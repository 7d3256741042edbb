/*
 * Edits a match score and copies the team logos and texts onto GameManager's canvasShare, which is
 * what gets shared. Clicking a logo records in isTeamA which team is being edited and opens the
 * t-shirt picker. The colour picked there (SetColor, called by TshirtBar) or a photo from
 * PhotoTextureCore (SetPhoto) then goes to that team. Disabling the panel makes Score the back
 * target for the next panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GalneRix.Core;
using PhotoTexture;
using Share;

/// <summary>
/// Match score: team names, scores and a logo for each team (a t-shirt colour or a photo), shared
/// as a picture of GameManager's CanvasShare.
/// </summary>
public class PanelScore : MonoBehaviour
{
    public static PanelScore instance;

    public InputField teamA;
    public InputField teamB;
    public InputField scoreA;
    public InputField scoreB;
    public RawImage logoA;
    public RawImage logoB;
    public SubPanelTshirt subPanelTshirt;

    /// <summary>
    /// True after ClickLogoA and false after ClickLogoB; it starts false, so a colour or photo
    /// chosen before any logo click goes to team B.
    /// </summary>
    bool isTeamA;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (GameObject.Find("PainelAbout(Clone)") != null)
                GameObject.Find("PainelAbout(Clone)").GetComponent<About>().Click();
            else
                PanelManager.Instance.Back();
        }
    }

    public void OnEnable()
    {
        MenuLeft.instance.Show();
        MenuLeft.instance.SetTitle(K2Locale.Instance.Value["MENU_SCORE"].ToUpper());
        MenuLeft.instance.ShowBtnBack();
        PanelManager.Instance.currentPanel = PanelManager.PanelName.Score;
    }

    void OnDisable()
    {
        PanelManager.Instance.prevPanel = PanelManager.PanelName.Score;
    }

    public void ClickLogoA()
    {
        isTeamA = true;
        subPanelTshirt.gameObject.SetActive(true);
    }

    public void ClickLogoB()
    {
        isTeamA = false;
        subPanelTshirt.gameObject.SetActive(true);
    }

    /// <summary>
    /// A t-shirt colour chosen in SubPanelTshirt.
    /// </summary>
    public void SetColor(Color color)
    {
        RawImage logo = isTeamA ? logoA : logoB;
        // The texture is cleared so the RawImage shows the plain colour, not an earlier photo
        // tinted by it.
        logo.texture = null;
        logo.color = color;
        GameManager.instance.canvasShare.SetTeamLogo(isTeamA, color);
        subPanelTshirt.Hide();
    }

    public void ClickCamera()
    {
        PhotoTextureCore.instance.Show(SetPhoto);
    }

    public void SetPhoto(Texture2D photo)
    {
        RawImage logo = isTeamA ? logoA : logoB;
        logo.texture = photo;
        // White leaves the photo's own colours untinted.
        logo.color = Color.white;
        GameManager.instance.canvasShare.SetTeamLogo(isTeamA, Color.white, logo);
        subPanelTshirt.Hide();
    }

    public void ClickShare()
    {
        GameManager.instance.canvasShare.SetTeams(teamA.text, scoreA.text, teamB.text, scoreB.text);
        ShareCore.instance.Show();
    }
}
