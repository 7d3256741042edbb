/*
 * Keeps one manager alive across scene loads that holds the navigation state the panels share
 * (selected ids and theme colours) and the data they read. Coroutines load JSON text assets from
 * Resources: LoadListMateriais fills listMaterialInfo, LoadMaterialContent reads the asset named
 * by pathCurrentMaterial into apresentacaoInfo and listTemaInfo, and LoadListPositions fills
 * positions. Each coroutine runs its callback only after its lists are rebuilt. Panels index
 * listTemaInfo with idTema and the nested lists with idAula, so those ids act as list positions.
 * It also sizes RawImages to a target width or height and spawns overlay panels under the Canvas.
 */
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake sets this field, and later copies destroy themselves, so other
    /// classes reach the shared state through it.
    /// </summary>
    public static GameManager instance;

    public GameObject panelAbout;
    public GameObject panelApresentacao;
    public Color currentColor { get; set; }
    public Color currentColorText { get; set; }
    public Color menuColor;
    public string backTo { get; set; }
	public int idMaterial { get; set; }
	public int idTema { get; set; }
	public int idAula { get; set; }
    public int indexLastMaterial = -1;
	public List<Position> positions;
	public List<MaterialInfo> listMaterialInfo { get; set; }
	public List<TemaInfo> listTemaInfo = new List<TemaInfo>();
	public List<ApresentacaoInfo> apresentacaoInfo { get; set; }
	public string pathCurrentMaterial { get; set; }

	public CanvasShare canvasShare;

	[SerializeField]
	int MAXFPS;

	/// <summary>
	/// vSync is turned off so that targetFrameRate takes effect. A duplicate is removed with
	/// DestroyImmediate, so only the first manager's lists and ids survive.
	/// </summary>
	void Awake()
	{
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = MAXFPS;

		if(instance)
		{
			DestroyImmediate(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
			instance = this;
            // Panels read currentColor when they are enabled, so it starts as the menu colour.
            currentColor = menuColor;
        }
	}

	void Start()
	{
		PanelManager.Instance.GoToPanel(PanelManager.PanelName.Menu);
	}

	/// <summary>
	/// Scales the RawImage to a target width when it is landscape, or to a target height otherwise,
	/// keeping the native aspect ratio. A target of 0 keeps the native size. Both inner branches
	/// leave that side equal to the target, because newPorc is only the difference. Example: native
	/// 400x200 with width 800 gives 800x400, and with width 300 gives 300x150.
	/// </summary>
	public void ResizeWH(GameObject go, float width = 0, float height = 0)
	{
		RawImage image = go.GetComponent<RawImage>();
		RectTransform rectTransform = go.GetComponent<RectTransform>();
		image.SetNativeSize();
		float rectWidth = 0f;
		float rectHeight = 0f;
		float newPorc = 0f;
		float rectWidthParent = 0f;
		float rectHeightParent = 0f;

		if(rectTransform.rect.width > rectTransform.rect.height)
		{
			if(width == 0) rectWidthParent = rectTransform.rect.width;
			else rectWidthParent = width;
			if(rectTransform.rect.width < rectWidthParent)
			{
				newPorc = rectWidthParent - rectTransform.rect.width;
				rectWidth = rectTransform.rect.width + newPorc;
				rectHeight = ((rectTransform.rect.height / rectTransform.rect.width)) * rectWidth;
			}
			else
			{
				newPorc = rectTransform.rect.width - rectWidthParent;
				rectWidth = rectTransform.rect.width - newPorc;
				rectHeight = ((rectTransform.rect.height / rectTransform.rect.width)) * rectWidth;
			}
		}
		else
		{
			if(height == 0) rectHeightParent = rectTransform.rect.height;
			else rectHeightParent = height;
			if(rectTransform.rect.height < rectHeightParent)
			{
				newPorc = rectHeightParent - rectTransform.rect.height;
				rectHeight = rectTransform.rect.height + newPorc;
				rectWidth = ((rectTransform.rect.width / rectTransform.rect.height)) * rectHeight;
			}
			else
			{
				newPorc = rectTransform.rect.height - rectHeightParent;
				rectHeight = rectTransform.rect.height - newPorc;
				rectWidth = ((rectTransform.rect.width / rectTransform.rect.height)) * rectHeight;
			}
		}
		rectTransform.sizeDelta = new Vector2(rectWidth, rectHeight);
	}

	/// <summary>
	/// Fits by the opposite side from ResizeWH. Wide or square images take the target height and
	/// tall ones take the target width, so the image grows to cover the area. Example: native
	/// 400x200 with height 600 becomes 1200x600.
	/// </summary>
	public void ResizeFullArea(GameObject go, float width = 0, float height = 0)
	{
		RawImage image = go.GetComponent<RawImage>();
		RectTransform rectTransform = go.GetComponent<RectTransform>();
		image.SetNativeSize();
		float rectWidth = 0f;
		float rectHeight = 0f;
		float newPorc = 0f;
		float rectWidthParent = 0f;
		float rectHeightParent = 0f;

		if(rectTransform.rect.width >= rectTransform.rect.height)
		{
			if(height == 0) rectHeightParent = rectTransform.rect.height;
			else rectHeightParent = height;
			if(rectTransform.rect.height < rectHeightParent)
			{
				newPorc = rectHeightParent - rectTransform.rect.height;
				rectHeight = rectTransform.rect.height + newPorc;
				rectWidth = ((rectTransform.rect.width / rectTransform.rect.height)) * rectHeight;
			}
			else
			{
				newPorc = rectTransform.rect.height - rectHeightParent;
				rectHeight = rectTransform.rect.height - newPorc;
				rectWidth = ((rectTransform.rect.width / rectTransform.rect.height)) * rectHeight;
			}
		}
		else
		{
			if(width == 0) rectWidthParent = rectTransform.rect.width;
			else rectWidthParent = width;
			if(rectTransform.rect.width < rectWidthParent)
			{
				newPorc = rectWidthParent - rectTransform.rect.width;
				rectWidth = rectTransform.rect.width + newPorc;
				rectHeight = ((rectTransform.rect.height / rectTransform.rect.width)) * rectWidth;
			}
			else
			{
				newPorc = rectTransform.rect.width - rectWidthParent;
				rectWidth = rectTransform.rect.width - newPorc;
				rectHeight = ((rectTransform.rect.height / rectTransform.rect.width)) * rectWidth;
			}

		}
		rectTransform.sizeDelta = new Vector2(rectWidth, rectHeight);
	}

	public void ShowPanelApresentacao()
	{
		// Each call creates a new instance under the object named Canvas. Nothing here removes
		// instances created earlier.
		GameObject go = Instantiate(panelApresentacao, Vector3.zero, Quaternion.identity) as GameObject;
		go.transform.SetParent(GameObject.Find("Canvas").transform);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		go.transform.localPosition = Vector3.zero;
		RectTransform rectTransform = go.GetComponent<RectTransform>();
        rectTransform.offsetMin = new Vector2(0f, 0f);
		// With anchors stretched to the parent, this leaves a 180-unit strip uncovered at the top.
		rectTransform.offsetMax = new Vector2(0f, -180f);
	}

	public void ShowPanelAbout()
	{
		GameObject go = Instantiate(panelAbout, Vector3.zero, Quaternion.identity) as GameObject;
		go.transform.SetParent(GameObject.Find("Canvas").transform);
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		go.transform.localPosition = Vector3.zero;
		RectTransform rectTransform = go.GetComponent<RectTransform>();
        rectTransform.offsetMin = new Vector2(0f, 0f);
		rectTransform.offsetMax = new Vector2(0f, 0f);
	}

    /// <summary>
    /// Waits a frame, then parses the materiais asset. Its "material" array replaces
    /// listMaterialInfo. After another frame the callback runs. A missing asset or key throws
    /// before the callback is reached.
    /// </summary>
    public IEnumerator LoadListMateriais(System.Action action)
    {
        yield return new WaitForEndOfFrame();
        TextAsset textAsset = (TextAsset)Resources.Load("materiais");
        var byteArray = textAsset.bytes;
        StreamReader sr = new StreamReader(new MemoryStream(byteArray));
        string line = sr.ReadToEnd();
        sr.Close();

		var dic = Json.Deserialize(line.ToString()) as Dictionary<string, object>;

		var objList = (List<object>)dic["material"];
		listMaterialInfo = new List<MaterialInfo>();
		foreach(var o in objList)
		{
			Debug.Log(o as Dictionary<string, object>);
			MaterialInfo materialInfo = new MaterialInfo(o as Dictionary<string, object>);
			listMaterialInfo.Add(materialInfo);
		}
        yield return new WaitForEndOfFrame();
        action();
    }

    /// <summary>
    /// pathCurrentMaterial must be set before this runs. The "apresentacao" array replaces
    /// apresentacaoInfo, and "temas" replaces listTemaInfo, with each TemaInfo building its own
    /// nested lists.
    /// </summary>
    public IEnumerator LoadMaterialContent(System.Action action)
    {
        TextAsset textAsset = (TextAsset)Resources.Load(pathCurrentMaterial);
        var byteArray = textAsset.bytes;
        StreamReader sr = new StreamReader(new MemoryStream(byteArray));
        string line = sr.ReadToEnd();
        sr.Close();

        var dic = Json.Deserialize(line.ToString()) as Dictionary<string, object>;

        var objListA = (List<object>)dic["apresentacao"];
        apresentacaoInfo = new List<ApresentacaoInfo>();
        foreach (var o in objListA)
        {
            ApresentacaoInfo apresentacaoInfoL = new ApresentacaoInfo(o as Dictionary<string, object>);
            apresentacaoInfo.Add(apresentacaoInfoL);
        }
        
        var objList = (List<object>)dic["temas"];
        listTemaInfo = new List<TemaInfo>();
        foreach (var o in objList)
        {
            Debug.Log(o as Dictionary<string, object>);
            TemaInfo temaInfoL = new TemaInfo(o as Dictionary<string, object>);
            listTemaInfo.Add(temaInfoL);
        }

        yield return new WaitForEndOfFrame();
        action();
    }

    /// <summary>
    /// Reads the array stored under the key given by tatic. Example: an array of two {x, y} objects
    /// gives two Position entries, each with z set to 0. The callback is optional.
    /// </summary>
    public IEnumerator LoadListPositions(string tatic, System.Action action = null)
	{
		TextAsset textAsset = (TextAsset)Resources.Load("positions");
		var byteArray = textAsset.bytes;
		StreamReader sr = new StreamReader(new MemoryStream(byteArray));
		string line = sr.ReadToEnd();
		sr.Close();

		var dic = Json.Deserialize(line.ToString()) as Dictionary<string, object>;

		var objList = (List<object>)dic[tatic];
		positions = new List<Position>();
		foreach(var o in objList)
		{
			Debug.Log(o as Dictionary<string, object>);
			Position position = new Position(o as Dictionary<string, object>);
			positions.Add(position);
		}
		yield return new WaitForEndOfFrame();
		if(action != null) action();
	}

    public void ButtonEsq()
    {
		if(GameObject.Find("PainelAbout(Clone)"))
		{
		}
    }
}
