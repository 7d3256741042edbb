/*
 * Builds the main scene entirely in code. Build first makes the root service objects. It then
 * fills GameManager and PanelManager fields with the share card, prefabs and panels built here.
 * Then it adds the top bar and registers the Resources prefabs. The order of the panel calls is
 * the order of the Canvas children, and MenuLeftBar comes last so the bar is drawn over every
 * panel. Builders pass sizes and local positions in the 1080 x 1920 Canvas frame, centred on the
 * parent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Make;

/// <summary>
/// Scene_Main as the Unity scene and its prefabs hold it: the root services, the Canvas with one
/// panel per PanelManager.PanelName and the top bar, the share card, and the prefabs that the
/// scripts instantiate (by field or by Resources.Load).
/// </summary>
public static class SceneMain
{
	/// <summary>
	/// C splits a 0xRRGGBB value into channels, so MenuColor is (10, 61, 98) / 255 and Dim is black
	/// at 0.6 alpha, the shade behind the dialog prefabs.
	/// </summary>
	public static readonly Color MenuColor = C(0x0A3D62), Dark = C(0x212121), Dim = C(0x000000, 0.6f);

	public static void Build()
	{
		// A root with its default centre pivot placed at (540, 960) spans 0..1080 by 0..1920 in
		// world units. DragPlayer.OnDrag writes Input.mousePosition straight into
		// transform.position, so pieces follow the pointer in this frame.
		GameObject canvas = Obj("Canvas", null, 1080, 1920, 540, 960);
		// The service objects are roots outside Canvas and are created before any panel, so they
		// exist when the first Engine.Frame starts the scene.
		GameManager gm = Obj("GameManager").AddComponent<GameManager>();
		PanelManager pm = Obj("PanelManager").AddComponent<PanelManager>();
		Obj("PushGeneric").AddComponent<GenericPush.PushGeneric>();
		Obj("CalendarCore").AddComponent<PrisaVio.CalendarCore>();
		Obj("Clock").AddComponent<TorreVio.Clock>();
		Obj("ShareCore").AddComponent<Share.ShareCore>();
		Obj("PhotoTextureCore").AddComponent<PhotoTexture.PhotoTextureCore>();
		Obj("ScreenInfoManager").AddComponent<VeldaTix.ScreenInfoManager>();
		Obj("PushManager").AddComponent<PushManager>();
		Obj("SceneLoad_Main").AddComponent<SceneLoad_Main>();

		// The 540 x 540 texture with a 24-bit depth buffer matches the 540-square share card. It
		// is handed to SharePrefab at the end of Build.
		var renderTexture = new RenderTexture(540, 540, 24);
		renderTexture.name = "RenderTextureShare";
		gm.canvasShare = ShareCard();
		gm.menuColor = MenuColor;
		// MAXFPS is a private serialized field, so it is set through reflection; if the field is
		// renamed, SetField throws MissingFieldException.
		SetField(gm, "MAXFPS", 30);
		// These two panels are made assets rather than scene objects; GameManager holds them by
		// field.
		gm.panelAbout = AboutPrefab();
		gm.panelApresentacao = ApresentacaoPrefab();

		// Each builder returns its panel inactive under Canvas, and PanelManager receives the
		// object it shows for that panel name.
		pm.panelMenu = PanelMenu(canvas);
		pm.panelMaterial = PanelMaterial(canvas);
		pm.panelTema = PanelTema(canvas);
		pm.panelAula = PanelAula(canvas);
		pm.panelConteudo = PanelConteudo(canvas);
		pm.panelTactics = PanelTactics(canvas);
		pm.panelScore = PanelScore(canvas);
		MenuLeftBar(canvas);

		// Evvi is read by Label at build time. Only the labels of CalendarPrefab and ClockPrefab
		// get UITextLocale, and clearing it before SharePrefab returns the rest to UILabelLocale.
		ScreenInfoPrefab();
		PushPrefab();
		Evvi = true;
		CalendarPrefab();
		ClockPrefab();
		Evvi = false;
		SharePrefab(renderTexture);
		PhotoPrefab();
	}

	/// <summary>A full panel below the 180-high top bar, inactive until PanelManager shows it.</summary>
	static GameObject Panel(string name, GameObject canvas)
	{
		// The Canvas spans -960..960 locally and the bar takes 780..960. A 1740-high panel centred
		// at -90 spans -960..780, which fills the rest exactly.
		return Inactive(Obj(name, canvas, 1080, 1740, 0, -90));
	}

	static GameObject PanelMenu(GameObject canvas)
	{
		GameObject p = Panel("PanelMenu", canvas);
		Label("Title", p, "APP_TITLE", 1000, 120, 0, 500);
		Label("Text", p, "HOME_TEXT", 1000, 400, 0, 200);
		return p;
	}

	static GameObject PanelMaterial(GameObject canvas)
	{
		GameObject p = Panel("PanelMaterial", canvas);
		PanelMaterial c = p.AddComponent<PanelMaterial>();
		// The 1000 x 200 cells match the MaterialBar row size; Grid adds 10 units of spacing
		// between rows.
		c.grid = Grid("Grid", p, 1000, 1500, 1000, 200, 0, 60);
		// The row is an asset, not a scene object. Its root Button calls OnClick on the
		// MaterialBar of the same object, so each instantiated row reports its own material.
		c.materialBar = Bar<MaterialBar>("MaterialBar", 1000, 200, Color.white, (go, b) =>
		{
			// In the 1000-wide row (-500..500), the 160-wide icon at x -400 spans -480..-320 and
			// the 700-wide text at x 100 spans -250..450, so they do not overlap.
			b.image = Img("Image", go, Color.white, 160, 160, -400);
			b.text = Txt("Text", go, "", 700, 160, 100);
		});
		Btn("BtnBack", p, c, "BtnBack", "BTN_BACK", y: -800);
		return p;
	}

	static GameObject PanelTema(GameObject canvas)
	{
		GameObject p = Panel("PanelTema", canvas);
		PanelTema c = p.AddComponent<PanelTema>();
		c.grid = Grid("Grid", p, 1000, 1500, 1000, 200, 0, 60);
		c.apresentacaoBar = Bar<ApresentacaoBar>("ApresentacaoBar", 1000, 300, Color.white, (go, b) =>
		{
			b.image = Img("Image", go, Color.white, 1000, 300);
			b.text1 = Txt("Text1", go, "", 900, 100, 0, -100);
		});
		c.temaBar = Bar<TemaBar>("TemaBar", 1000, 200, Color.white, (go, b) =>
		{
			b.image = Img("Image", go, Color.white, 160, 160, -400);
			b.text = Txt("Text", go, "", 700, 160, 100);
		});
		Btn("BtnBack", p, c, "BtnBack", "BTN_BACK", y: -800);
		return p;
	}

	static GameObject PanelAula(GameObject canvas)
	{
		GameObject p = Panel("PanelAula", canvas);
		PanelAula c = p.AddComponent<PanelAula>();
		// The cell height of 160 here matches the 160-high AulaBar rows below.
		c.grid = Grid("Grid", p, 1000, 1500, 1000, 160, 0, 60);
		c.aulaBar = Bar<AulaBar>("AulaBar", 1000, 160, Color.white, (go, b) =>
		{
			b.image = Img("Image", go, Color.white, 120, 120, -420);
			b.text = Txt("Text", go, "", 750, 140, 80);
		});
		Btn("BtnBack", p, c, "BtnBack", "BTN_BACK", y: -800);
		return p;
	}

	/// <summary>A content subpanel: a ScrollRect holding the text(s) and a scrollbar handle.</summary>
	static GameObject Sub(GameObject p, string name, out ScrollRect scroll, out Text title, out Text text, out Image handle, bool withTitle)
	{
		// Centred at -200, the 1300-high subpanel spans -850..450. Topo (400 high at 670) spans
		// 470..870, so the scrolling text sits just below the header.
		GameObject go = Inactive(Obj(name, p, 1080, 1300, 0, -200));
		scroll = Obj("Scroll", go, 1000, 1300).AddComponent<ScrollRect>();
		title = withTitle ? Txt("TextTitle", scroll.gameObject, "", 1000, 100, 0, 600) : null;
		text = Txt("TextText", scroll.gameObject, "", 1000, 1200, 0, -50);
		// The 20-wide scrollbar at x 525 spans 515..535, to the right of the 1000-wide scroll area
		// (-500..500) and inside the 1080 panel.
		handle = Img("ScrollbarHandle", Obj("Scrollbar", go, 20, 1300, 525), Color.white, 20, 300);
		return go;
	}

	/// <summary>A subpanel that shows one text, as SubPanel_Material and its subclasses do.</summary>
	static GameObject TextSub<T>(GameObject p) where T : SubPanel_Material
	{
		// The object is named after the subpanel type. The unused title out value is null, because
		// withTitle is false.
		T s = Sub(p, typeof(T).Name, out ScrollRect sr, out Text tt, out Text tx, out Image h, false).AddComponent<T>();
		s.scrollRect = sr; s.textText = tx; s.scrollbarHandle = h;
		return s.gameObject;
	}

	static GameObject PanelConteudo(GameObject canvas)
	{
		GameObject p = Panel("PanelConteudo", canvas);
		PanelConteudo c = p.AddComponent<PanelConteudo>();
		c.topo = Img("Topo", p, Color.white, 1080, 400, 0, 670);
		c.image = Img("Image", c.topo.gameObject, Color.white, 300, 300, -350);
		c.texto = Txt("Texto", c.topo.gameObject, "", 650, 300, 180);
		GameObject load = Img("load", p, Color.white, 100, 100).gameObject;
		// LoadRotation is added before Inactive, so the spinner component exists but does not run
		// until the panel activates the load object.
		load.AddComponent<LoadRotation>();
		c.load = Inactive(load);

		// Only this subpanel is built with a title Text, and only it receives textTitle.
		var s1 = Sub(p, "SubPanel_Tecnica_EstudoBiblico_Sugestao", out ScrollRect sr, out Text tt, out Text tx, out Image h, true).AddComponent<SubPanel_Tecnica_EstudoBiblico_Sugestao>();
		s1.scrollRect = sr; s1.textTitle = tt; s1.textText = tx; s1.scrollbarHandle = h;
		c.subpanel_Tecnica_EstudoBiblico_Sugestao = s1.gameObject;
		c.subpanel_versiculo = TextSub<SubPanel_Versiculo>(p);
		c.subpanel_TextoSemTitulo = TextSub<SubPanel_TextoSemTitulo>(p);
		c.subpanel_material = TextSub<SubPanel_Material>(p);

		// The exercise subpanel is built by hand because its scroll holds a list object instead of
		// a single text.
		GameObject ex = Inactive(Obj("SubPanel_Exercise", p, 1080, 1300, 0, -200));
		SubPanel_Exercise s5 = ex.AddComponent<SubPanel_Exercise>();
		s5.scrollRect = Obj("Scroll", ex, 1000, 1300).AddComponent<ScrollRect>();
		GameObject listGo = Obj("ListExercise", s5.scrollRect.gameObject, 1000, 1300);
		ListExercise list = listGo.AddComponent<ListExercise>();
		s5.listExercise = listGo;
		list.grid = Obj("Grid", listGo, 1000, 1300);
		list.grid.AddComponent<VerticalLayoutGroup>();
		list.load = Img("load", listGo, Color.white, 100, 100).gameObject;
		list.load.AddComponent<LoadRotation>();
		// Both row templates are roots made assets, so they stay out of the scene; ListExercise
		// holds them by field.
		Text row = Txt("ItemBarText", null, "", 1000, 100);
		row.color = Dark;
		list.itemBarText = Asset(row.gameObject);
		GameObject rowImage = Raw("ItemBarImage", null, 1000, 600).gameObject;
		rowImage.AddComponent<VerticalLayoutGroup>();
		list.itemBarImage = Asset(rowImage);
		c.subpanel_exercise = ex;

		Btn("BtnBack", p, c, "BtnBack", "BTN_BACK", y: -800);
		return p;
	}

	static GameObject PanelTactics(GameObject canvas)
	{
		GameObject p = Panel("PanelTactics", canvas);
		PanelTactics c = p.AddComponent<PanelTactics>();
		c.bgCourt = Img("BgCourt", p, Color.white, 800, 1100, 0, 50);
		// The first of the eleven pieces gets a different colour from the other ten. All pieces
		// and the ball start at the court centre, the builders' default x, y of 0.
		c.dragPlayer = new GameObject[11];
		for (int i = 0; i < 11; i++)
			c.dragPlayer[i] = Piece("Player" + (i + 1), c.bgCourt.gameObject, i == 0 ? C(0xFFEB3B) : C(0xD32F2F));
		c.ball = Piece("Ball", c.bgCourt.gameObject, Color.white);

		GameObject dd = Img("Dropdown", p, Color.white, 300, 90, -350, 700).gameObject;
		c.dropdown = dd.AddComponent<Dropdown>();
		c.dropdown.captionText = Txt("Label", dd, "", 300, 90);
		On(c.dropdown.onValueChanged, c, "ChangeCombo");

		Btn("BtnCampo", p, c, "Btn1", "TACTICS_FIELD", w: 300, x: -360, y: -600);
		Btn("BtnFutsal", p, c, "Btn2", "TACTICS_FUTSAL", w: 300, y: -600);
		Btn("BtnSociety", p, c, "Btn3", "TACTICS_SOCIETY", w: 300, x: 360, y: -600);
		Btn("BtnReset", p, c, "ClickReset", "TACTICS_RESET", x: -220, y: -750);
		Btn("BtnGallazo", p, c, "ClickGallazo", "TACTICS_FACEBOOK", x: 220, y: -750);
		return p;
	}

	/// <summary>A draggable piece: its Drag entry calls its own DragPlayer.OnDrag.</summary>
	static GameObject Piece(string name, GameObject court, Color color)
	{
		GameObject go = Img(name, court, color, 70, 70).gameObject;
		Trigger(go, EventTriggerType.Drag, go.AddComponent<DragPlayer>(), "OnDrag");
		return go;
	}

	static GameObject PanelScore(GameObject canvas)
	{
		GameObject p = Panel("PanelScore", canvas);
		PanelScore c = p.AddComponent<PanelScore>();
		c.teamA = Field("TeamA", p, "SCORE_TEAM_A", 600, 100, -200, 600);
		c.scoreA = Field("ScoreA", p, "SCORE_GOALS", 200, 100, 350, 600);
		c.logoA = Logo("LogoA", p, c, "ClickLogoA", 400);
		c.teamB = Field("TeamB", p, "SCORE_TEAM_B", 600, 100, -200, 0);
		c.scoreB = Field("ScoreB", p, "SCORE_GOALS", 200, 100, 350, 0);
		c.logoB = Logo("LogoB", p, c, "ClickLogoB", -200);
		Btn("BtnShare", p, c, "ClickShare", "SCORE_SHARE", y: -700);

		GameObject sp = Inactive(Img("SubPanelTshirt", p, Color.white, 1080, 1000, 0, -300).gameObject);
		SubPanelTshirt st = sp.AddComponent<SubPanelTshirt>();
		c.subPanelTshirt = st;
		Label("Title", sp, "SCORE_TSHIRT", 1000, 100, 0, 430);
		st.grid = Grid("Grid", sp, 1000, 700, 180, 180);
		st.tshirt = new[] { C(0xD32F2F), C(0x1976D2), C(0x388E3C), C(0xFBC02D), Color.black, Color.white };
		st.tshirtBar = Bar<TshirtBar>("TshirtBar", 180, 180, Color.white, (go, b) => b.image = Img("Image", go, Color.white, 150, 150));
		// On skips a null target, so GalleryBar's button carries no persistent call from here.
		st.galleryBar = Asset(Btn("GalleryBar", null, null, null, "SCORE_GALLERY", w: 180, h: 180).gameObject);
		// CameraBar calls ClickCamera on PanelScore, not on SubPanelTshirt.
		st.cameraBar = Asset(Btn("CameraBar", null, c, "ClickCamera", "SCORE_CAMERA", w: 180, h: 180).gameObject);
		Btn("BtnClose", sp, st, "Hide", "BTN_CLOSE", y: -430);
		return p;
	}

	static RawImage Logo(string name, GameObject p, PanelScore c, string method, float y)
	{
		// 212 x 200 is the same size as the TShirtA and TShirtB images on the share card.
		RawImage r = Raw(name, p, 212, 200, 0, y);
		On(r.gameObject.AddComponent<Button>().onClick, c, method);
		return r;
	}

	/// <summary>The top bar, last under Canvas: title, back, menu button and the six entries.</summary>
	static void MenuLeftBar(GameObject canvas)
	{
		// Centred at 870 and 180 high, the bar spans 780..960, the top of the Canvas above every
		// panel.
		GameObject m = Img("MenuLeft", canvas, MenuColor, 1080, 180, 0, 870).gameObject;
		MenuLeft ml = m.AddComponent<MenuLeft>();
		ml.btnBack = Inactive(Btn("BtnBack", m, ml, "BtnBack", "BTN_BACK", w: 160, h: 160, x: -450).gameObject);
		ml.title = Label("Title", m, "APP_TITLE", 700, 160);
		Btn("BtnMenu", m, ml, "OnClickMenu", "BTN_MENU", w: 160, h: 160, x: 450);
		// Six entries of 120 fill the 720-high list. Entry i sits at 300 - 120 * i, from 300 (i =
		// 0) to -300 (i = 5), so with their half-height the entries cover -360..360.
		ml.listMenu = Inactive(Obj("ListMenu", m, 700, 720, 190, -450));
		string[] keys = { "MENU_MATERIAL", "MENU_ABOUT", "MENU_EXIT", "MENU_SCORE", "MENU_TACTICS", "MENU_HOME" };
		for (int i = 0; i < keys.Length; i++)
		{
			GameObject e = Img("ItemMenu" + i, ml.listMenu, Color.white, 700, 120, 0, 300 - 120 * i).gameObject;
			ItemMenu im = e.AddComponent<ItemMenu>();
			On(e.AddComponent<Button>().onClick, im, "Click");
			// id is the index into keys: 0 is MENU_MATERIAL and 5 is MENU_HOME.
			im.id = i;
			im.image = Img("Image", e, Color.white, 80, 80, -300);
			im.text = Label("Text", e, keys[i], 560, 120, 50);
		}
	}

	/// <summary>The result card rendered into the shared picture (GameManager.canvasShare).</summary>
	static CanvasShare ShareCard()
	{
		// The card is a root outside Canvas, and its 540-square size matches the render texture
		// made in Build.
		GameObject r = Img("CanvasShare", null, MenuColor, 540, 540).gameObject;
		CanvasShare cs = r.AddComponent<CanvasShare>();
		cs.tShirtA = Img("TShirtA", r, Color.white, 212, 200, -140, 90);
		cs.tShirtAcolor = Img("TShirtAcolor", cs.tShirtA.gameObject, Color.white, 180, 170);
		// Each RawImage has the same size and position as its shirt image, covering it when
		// active; both start inactive.
		cs.rawImageA = Raw("RawImageA", r, 212, 200, -140, 90);
		cs.tShirtB = Img("TShirtB", r, Color.white, 212, 200, 140, 90);
		cs.tShirtBcolor = Img("TShirtBcolor", cs.tShirtB.gameObject, Color.white, 180, 170);
		cs.rawImageB = Raw("RawImageB", r, 212, 200, 140, 90);
		Inactive(cs.rawImageA.gameObject);
		Inactive(cs.rawImageB.gameObject);
		cs.teamA = Txt("TeamA", r, "", 250, 50, -140, -40);
		cs.scoreA = Txt("ScoreA", r, "", 100, 60, -50, -100);
		Txt("Versus", r, "x", 40, 60, 0, -100);
		cs.scoreB = Txt("ScoreB", r, "", 100, 60, 50, -100);
		cs.teamB = Txt("TeamB", r, "", 250, 50, 140, -40);
		cs.textPlace = Txt("TextPlace", r, "", 500, 40, 0, -170);
		cs.textData = Txt("TextData", r, "", 240, 40, -120, -220);
		cs.textTime = Txt("TextTime", r, "", 240, 40, 120, -220);
		return cs;
	}

	static GameObject AboutPrefab()
	{
		GameObject a = Img("PainelAbout", null, Color.white, 1080, 1920).gameObject;
		About ab = a.AddComponent<About>();
		Label("Title", a, "MENU_ABOUT", 1000, 100, 0, 800);
		Label("Text", a, "ABOUT_TEXT", 1000, 300, 0, 600);
		ab.version = Txt("Version", a, "", 1000, 60, 0, 400);
		string[] methods = { "Link", "LinkPdf", "LinkTermos", "LinkDev", "LinkContact" };
		string[] keys = { "ABOUT_SITE", "ABOUT_PDF", "ABOUT_TERMS", "ABOUT_DEV", "ABOUT_CONTACT" };
		// Buttons step down by 130 from y 200: 200, 70, -60, -190 and -320.
		for (int i = 0; i < methods.Length; i++)
			Btn("Btn" + methods[i], a, ab, methods[i], keys[i], w: 800, y: 200 - 130 * i);
		Btn("BtnClose", a, ab, "Click", "BTN_CLOSE", y: -700);
		return Asset(a);
	}

	static GameObject ApresentacaoPrefab()
	{
		GameObject a = Img("PainelApresentacao", null, Color.white, 1080, 1740).gameObject;
		Panel_Apresentacao pa = a.AddComponent<Panel_Apresentacao>();
		pa.textTitle = Txt("TextTitle", a, "", 1000, 100, 0, 750);
		pa.textText = Txt("TextText", a, "", 1000, 1300, 0, 0);
		pa.scrollbarHandle = Img("ScrollbarHandle", Obj("Scrollbar", a, 20, 1300, 525), Color.white, 20, 300);
		Btn("BtnClose", a, pa, "Close", "BTN_CLOSE", y: -780);
		return Asset(a);
	}

	/// <summary>Resources "ScreenInfo": ScreenInfoManager looks its children up by name.</summary>
	static void ScreenInfoPrefab()
	{
		// The children are found by name, so renaming any of them here breaks ScreenInfoManager's
		// lookups.
		GameObject s = Img("ScreenInfo", null, Dim, 1080, 1920).gameObject;
		s.AddComponent<ScreenInfoDialog>();
		Raw("Texture", s, 600, 600, 0, 300);
		Field("InputField", s, null, 800, 100, 0, 0);
		Txt("LabelInfo", s, "", 900, 300, 0, 150);
		Txt("LabelWait", s, "", 900, 300, 0, -250);
		Img("load", s, Color.white, 100, 100, 0, -100);
		// With a null target, On adds no call, so these three buttons carry no persistent listener
		// from here.
		Btn("BtnOk", s, null, null, y: -500);
		Btn("BtnYes", s, null, null, x: -220, y: -500);
		Btn("BtnNo", s, null, null, x: 220, y: -500);
		// Prefab registers the root for Resources loading, while Asset only keeps it out of the
		// scene.
		Prefab(s);
	}

	/// <summary>Resources "PushGeneric": the notice panel starts hidden at local y 400.</summary>
	static void PushPrefab()
	{
		GameObject r = Obj("PushGeneric", null, 1080, 1920);
		Generic_Push gp = r.AddComponent<Generic_Push>();
		gp.image = Img("Panel", r, Color.white, 1000, 300, 0, 400);
		GameObject panel = gp.image.gameObject;
		gp.text1 = Txt("Text1", panel, "", 900, 200);
		gp.text2 = Txt("Text2", panel, "", 700, 200, 100);
		// The 150-square Mask sits at x -400 in the panel and holds the RawImage at the same size.
		gp.mask = Obj("Mask", panel, 150, 150, -400);
		gp.rawImage = Raw("RawImage", gp.mask, 150, 150);
		Btn("BtnOk", panel, gp, "ClickOK", "BTN_OK", w: 200, h: 80, x: 380, y: -100);
		Prefab(r);
	}

	/// <summary>Resources "PrisaVio": the calendar; Calendar.Close destroys its parent, the root.</summary>
	static void CalendarPrefab()
	{
		GameObject r = Img("PrisaVio", null, Dim, 1080, 1920).gameObject;
		r.AddComponent<EvviRel_Calendar>();
		GameObject g = Img("Calendar", r, Color.white, 800, 1100).gameObject;
		Calendar cal = g.AddComponent<Calendar>();
		Label("Title", g, "CAL_TITLE", 700, 80, 0, 500);
		// With key null, Btn uses the text argument, so the arrows show "<" and ">"; with a null
		// target they get no persistent call.
		cal.arrowLeft = Btn("ArrowLeft", g, null, null, null, "<", 100, 100, -340, 400).gameObject;
		cal.textHeader = Txt("TextHeader", g, "", 500, 100, 0, 400);
		cal.arrowRight = Btn("ArrowRight", g, null, null, null, ">", 100, 100, 340, 400).gameObject;
		// Seven 91-wide cells with six 10-unit gaps take 7 * 91 + 6 * 10 = 697, so seven columns
		// and seven rows fit in the 700 x 700 grid.
		cal.grid = Grid("Grid", g, 700, 700, 91, 91, 0, -20);
		// The day template matches the 91 cell size; its Button gets no persistent call here.
		GameObject d = Img("ItemD", null, Color.white, 91, 91).gameObject;
		d.AddComponent<Button>();
		Img("BgClick", d, Color.white, 80, 80);
		Txt("Text", d, "", 91, 91);
		cal.itemD = Asset(d);
		cal.textWeek = Color.white; cal.bgWeek = MenuColor;
		cal.textDay = Dark; cal.bgDay = Color.white;
		cal.textDaySelect = Color.white; cal.bgDaySelect = C(0x388E3C);
		cal.dayPast = C(0xBDBDBD); cal.daySunday = C(0xD32F2F); cal.dayToday = C(0x1976D2);
		Btn("BtnCancel", g, cal, "ClickCancel", "BTN_CANCEL", y: -480);
		Prefab(r);
	}

	/// <summary>Resources "TorreVio": the clock with its dial, pointer and twelve numbers.</summary>
	static void ClockPrefab()
	{
		GameObject r = Img("TorreVio", null, Dim, 1080, 1920).gameObject;
		EvviRel_Clock ck = r.AddComponent<EvviRel_Clock>();
		Label("Title", r, "CLOCK_TITLE", 800, 80, 0, 750);
		ck.textHour = TxtBtn("TextHour", r, ck, "SelectHour", "", 200, 150, -120, 600);
		ck.textMinut = TxtBtn("TextMinut", r, ck, "SelectMinut", "", 200, 150, 120, 600);
		// Both AM and PM call the same ClickChangeFormat method.
		ck.formatAM = TxtBtn("FormatAM", r, ck, "ClickChangeFormat", "AM", 120, 70, 350, 640);
		ck.formatPM = TxtBtn("FormatPM", r, ck, "ClickChangeFormat", "PM", 120, 70, 350, 560);
		GameObject dial = Img("Dial", r, Color.white, 700, 700, 0, 0).gameObject;
		ck.pointer = Img("Pointer", dial, MenuColor, 12, 300).gameObject;
		// The drag entry is on the 12 x 300 pointer and calls SetPointer on the clock component,
		// not on the pointer itself.
		Trigger(ck.pointer, EventTriggerType.Drag, ck, "SetPointer");
		ck.textsOfNumbers = new Text[12];
		for (int i = 0; i < 12; i++)
		{
			// The angle is measured clockwise from the top, since x uses Sin and y uses Cos.
			// Number3 (i = 2) is at 90 degrees, giving (300, 0), and Number12 (i = 11) at 360
			// degrees gives about (0, 300). The 300 radius stays inside the 700-wide dial.
			float a = (i + 1) * 30 * Mathf.Deg2Rad;
			ck.textsOfNumbers[i] = Txt("Number" + (i + 1), dial, "", 80, 80, 300 * Mathf.Sin(a), 300 * Mathf.Cos(a));
		}
		Btn("BtnOk", r, ck, "ClickOK", "BTN_OK", x: 220, y: -600);
		Btn("BtnCancel", r, ck, "ClickCancel", "BTN_CANCEL", x: -220, y: -600);
		Prefab(r);
	}

	/// <summary>Resources "K2Share": place, date and time of the match, then share.</summary>
	static void SharePrefab(RenderTexture renderTexture)
	{
		GameObject r = Img("K2Share", null, Color.white, 1080, 1920).gameObject;
		K2Share ks = r.AddComponent<K2Share>();
		Label("Title", r, "SHARE_TITLE", 1000, 100, 0, 800);
		ks.textPlace = Field("TextPlace", r, "SHARE_PLACE", 900, 100, 0, 500);
		Label("LabelDate", r, "SHARE_DATE", 300, 100, -300, 300);
		// Clicking the date or time text calls ShowCalendar or ShowClock on K2Share.
		ks.textDate = TxtBtn("TextDate", r, ks, "ShowCalendar", "", 500, 100, 200, 300);
		Label("LabelTime", r, "SHARE_TIME", 300, 100, -300, 150);
		ks.textTime = TxtBtn("TextTime", r, ks, "ShowClock", "", 500, 100, 200, 150);
		// This is the same texture object that Build created.
		ks.renderTextureShare = renderTexture;
		Btn("BtnShare", r, ks, "ButtonShare", "SCORE_SHARE", x: 220, y: -700);
		Btn("BtnBack", r, ks, "ButtonBack", "BTN_BACK", x: -220, y: -700);
		Prefab(r);
	}

	/// <summary>Resources "K2PhotoTexture": the camera feed and its buttons.</summary>
	static void PhotoPrefab()
	{
		GameObject r = Img("K2PhotoTexture", null, Color.black, 1080, 1920).gameObject;
		K2PhotoTexture kp = r.AddComponent<K2PhotoTexture>();
		Label("Title", r, "PHOTO_TITLE", 1000, 100, 0, 800);
		kp.ri = Raw("RawImage", r, 1000, 1000, 0, 100);
		Btn("BtnOk", r, kp, "ClickOk", "BTN_OK", x: 220, y: -700);
		Btn("BtnBack", r, kp, "ButtonBack", "BTN_BACK", x: -220, y: -700);
		Prefab(r);
	}
}
