/*
 * Drives the main scene through the Ui console helper as a user would, and checks where
 * navigation, the materials and lessons tree, the About dialog and the tactics board end up. Each
 * test starts the scene with Ui.Start, then clicks objects by name, picks home-menu entries and
 * presses keys. AssertPanel checks the panel state after each step. L and AssertFormation take
 * expected texts and positions from the locale and from positions.json instead of fixed values.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using GalneRix.Core;
using UnityEngine;
using Xunit;
using P = PanelManager.PanelName;

/// <summary>Scene_Main driven through the console as a user would: navigation, materials, About, tactics.</summary>
public class MainSceneTests
{
    static PanelManager Pm => PanelManager.Instance;

    /// <summary>name is current, its panel is shown and is the only active one; no script has thrown.</summary>
    static void AssertPanel(P name)
    {
        Assert.Equal(name, Pm.currentPanel);
        // The order must match the PanelName values, as the next line uses (int)name as an index:
        // panelTactics is index 6 here, so P.Tactics must be 6.
        GameObject[] panels = { Pm.panelMenu, Pm.panelMaterial, Pm.panelTema, Pm.panelAula, Pm.panelConteudo, Pm.panelScore, Pm.panelTactics };
        // The indices of all active panels must be exactly [(int)name]: none active, or a second
        // one left on, fails even when currentPanel is right.
        Assert.Equal(new[] { (int)name }, Enumerable.Range(0, panels.Length).Where(i => panels[i].activeSelf));
        // P.Tema, for example, checks the object "PanelTema", so scene object names must follow
        // the enum.
        Assert.True(Ui.Shown("Panel" + name));
        Assert.Empty(Engine.Errors);
    }

    /// <summary>A localised text as `show` prints it: "|" becomes a line break, printed as \n.</summary>
    static string L(string key) => K2Locale.Instance.Value[key].Replace("|", "\\n");

    /// <summary>
    /// Entry 0 is the materials list; clicking the nth material bar leaves that material's Tema
    /// panel on screen.
    /// </summary>
    static void OpenMaterial(int nth)
    {
        Ui.Start();
        Ui.Menu(0);
        Ui.Click("MaterialBar(Clone)", nth);
    }

    [Fact]
    public void HomeMenuReachesEveryEntryAndBackGoesToPrevPanel()
    {
        Ui.Start();
        AssertPanel(P.Menu);
        Assert.Equal("CLUBE ESPORTIVO", Ui.Text("PanelMenu/Title"));
        Assert.StartsWith("Bem-vindo!", Ui.Text("PanelMenu/Text"));
        // The six entries, by index, are Materials, About, Quit, Score, Tactics and Home, the
        // indices Ui.Menu(n) uses below.
        Ui.Click("BtnMenu");
        Assert.Equal(new[] { "Materiais", "Sobre", "Sair", "Placar", "Prancheta tática", "Início" },
            Enumerable.Range(0, 6).Select(i => Ui.Text("ItemMenu" + i + "/Text")));
        Ui.Click("ItemMenu0");
        AssertPanel(P.Material);
        Assert.Equal("MATERIAIS", Ui.Text("MenuLeft/Title"));
        Assert.False(Ui.Shown("ListMenu"));
        Ui.Click("MenuLeft/BtnBack");
        AssertPanel(P.Menu);

        Ui.Menu(3);
        AssertPanel(P.Score);
        Ui.Menu(4);
        AssertPanel(P.Tactics);
        // Back returns to the panel left last, not a fixed parent: Tactics, opened from Score,
        // goes back to Score, whose Back then goes to Tactics, the panel just left.
        Ui.Click("MenuLeft/BtnBack");
        AssertPanel(P.Score);
        Ui.Click("MenuLeft/BtnBack");
        AssertPanel(P.Tactics);
        Ui.Menu(5);
        AssertPanel(P.Menu);
        Ui.Menu(1);
        Assert.True(Ui.Shown("PainelAbout(Clone)"));
        // Checked false first so the later true can only come from the Quit entry.
        Assert.False(Engine.QuitRequested);
        Ui.Menu(2);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MaterialsAreListedAndOneOpensItsTintedThemesBannerFirst()
    {
        Ui.Start();
        Ui.Menu(0);
        Assert.Equal("Futebol de campo", Ui.Text("MaterialBar(Clone)/Text"));
        Assert.Equal("Futsal", Ui.Text("MaterialBar(Clone)/Text", 1));
        Assert.Contains("#1B5E20FF", Ui.Line("MaterialBar(Clone)"));
        Assert.Contains("#0D47A1FF", Ui.Line("MaterialBar(Clone)", 1));

        Ui.Click("MaterialBar(Clone)", 1);
        AssertPanel(P.Tema);
        Assert.Equal("AULAS", Ui.Text("MenuLeft/Title"));
        // Exactly 3 means the two material bars are no longer among the shown lines: only the
        // banner and the two themes remain.
        string[] bars = Ui.Show().Where(l => l.Contains("Bar(Clone)")).ToArray();
        Assert.Equal(3, bars.Length);
        Assert.Contains(" ApresentacaoBar(Clone) ", bars[0]);
        Assert.All(bars, b => Assert.EndsWith(" #0D47A1FF [button]", b));
        Assert.Equal("Apresentação do futsal", Ui.Text("ApresentacaoBar(Clone)/Text1"));
        Assert.Equal(new[] { "Quadra", "Jogo" }, new[] { Ui.Text("TemaBar(Clone)/Text"), Ui.Text("TemaBar(Clone)/Text", 1) });
    }

    [Fact]
    public void BannerOpensIntroductionThatCloseAndEscapeClose()
    {
        OpenMaterial(0);
        Ui.Click("ApresentacaoBar(Clone)");
        Assert.Equal("Apresentação do futebol de campo", Ui.Text("PainelApresentacao(Clone)/TextTitle"));
        Assert.Equal("Este material reúne as aulas de futebol de campo do clube.\\nCada tema traz aulas com técnica, regras e exercícios.",
            Ui.Text("PainelApresentacao(Clone)/TextText"));
        Assert.Contains("#1B5E20FF", Ui.Line("Scrollbar/ScrollbarHandle"));
        // The Back button stays hidden while the intro is open and returns once it closes.
        Assert.False(Ui.Shown("MenuLeft/BtnBack"));

        Ui.Click("PainelApresentacao(Clone)/BtnClose");
        Assert.False(Ui.Shown("PainelApresentacao(Clone)"));
        Assert.True(Ui.Shown("MenuLeft/BtnBack"));
        Assert.Equal("AULAS", Ui.Text("MenuLeft/Title"));

        Ui.Click("ApresentacaoBar(Clone)");
        // Escape closes only the intro: the panel stays Tema, not Material.
        Ui.Key("Escape");
        Assert.False(Ui.Shown("PainelApresentacao(Clone)"));
        AssertPanel(P.Tema);
    }

    [Fact]
    public void LessonsShowTheirSubpanelAndEscapeOrBackWalkBackOneLevel()
    {
        OpenMaterial(0);
        var loaded = GameManager.instance.listTemaInfo;
        (int tema, int aula, string sub, string title, string text)[] lessons =
        {
            (0, 0, "SubPanel_Tecnica_EstudoBiblico_Sugestao", "CAMPO_AULA00_T1", "CAMPO_AULA00_T2"),
            (0, 1, "SubPanel_Versiculo", null, "CAMPO_AULA01_T1"),
            (0, 2, "SubPanel_Material", null, "CAMPO_AULA02_T1"),
            (1, 0, "SubPanel_Exercise", null, null),
            (1, 1, "SubPanel_TextoSemTitulo", null, "CAMPO_AULA11_T1"),
        };
        // Each row gives theme and lesson indices, the one sub-panel expected, and title and text
        // keys. A null title is skipped, and a null text marks an exercise lesson, which is
        // checked through its grid.
        foreach (var l in lessons)
        {
            Ui.Click("TemaBar(Clone)", l.tema);
            AssertPanel(P.Aula);
            Ui.Click("AulaBar(Clone)", l.aula);
            AssertPanel(P.Conteudo);
            // Keys are concatenated: theme 1, lesson 0 give CAMPO_TEMA1 for the upper-cased title
            // and CAMPO_AULA10 for the heading.
            Assert.Equal(L("CAMPO_TEMA" + l.tema).ToUpper(), Ui.Text("MenuLeft/Title"));
            Assert.Equal(L("CAMPO_AULA" + l.tema + l.aula), Ui.Text("Topo/Texto"));
            // Each shown line's second word is the object name; exactly one SubPanel_ may be
            // shown, so one left over from the previous lesson fails.
            Assert.Equal(new[] { l.sub }, Ui.Show().Select(s => s.Trim().Split(' ')[1]).Where(n => n.StartsWith("SubPanel_")));
            if (l.title != null)
                Assert.Equal(L(l.title), Ui.Text("Scroll/TextTitle"));
            if (l.text != null)
                Assert.Equal(L(l.text), Ui.Text("Scroll/TextText"));
            else
            {
                Assert.Equal(L("CAMPO_EX0"), Ui.Text("Grid/ItemBarText(Clone)"));
                Assert.EndsWith(" exercicio", Ui.Line("Grid/ItemBarImage(Clone)"));
            }
            // Two Backs go from Conteudo to Aula to Tema, where the next row starts.
            Ui.Click("PanelConteudo/BtnBack");
            Ui.Click("PanelAula/BtnBack");
            AssertPanel(P.Tema);
        }

        Ui.Click("TemaBar(Clone)");
        Ui.Click("AulaBar(Clone)");
        foreach (P p in new[] { P.Aula, P.Tema, P.Material, P.Menu })
        {
            Ui.Key("Escape");
            AssertPanel(p);
        }
        Ui.Menu(0);
        Ui.Click("MaterialBar(Clone)");
        // Reopening the same material reuses the loaded theme list as the same object instead of
        // rebuilding it.
        Assert.Same(loaded, GameManager.instance.listTemaInfo);
        Ui.Click("TemaBar(Clone)");
        Ui.Click("AulaBar(Clone)");
        foreach (P p in new[] { P.Aula, P.Tema, P.Material, P.Menu })
        {
            Ui.Click("MenuLeft/BtnBack");
            AssertPanel(p);
        }
        Ui.Menu(0);
        Ui.Click("MaterialBar(Clone)", 1);
        Assert.NotSame(loaded, GameManager.instance.listTemaInfo);
        Assert.Equal("Quadra", Ui.Text("TemaBar(Clone)/Text"));
    }

    [Fact]
    public void ExerciseListBuiltAgainWhileAnImageLoadsHoldsOneCopy()
    {
        OpenMaterial(0);
        Ui.Click("TemaBar(Clone)", 1);
        Ui.Click("AulaBar(Clone)");
        ListExercise list = GameObject.Find("ListExercise").GetComponent<ListExercise>();
        var exercises = GameManager.instance.listTemaInfo[1].listAulaInfo[0].listConteudoInfo[0].listExerciseInfo;
        // Building twice in a row, with the first build's image loads possibly pending, must not
        // leave rows from both calls: after half a second the grid holds 3 children.
        list.Set(exercises);
        list.Set(exercises);
        Engine.Run(0.5f);
        Assert.Equal(3, list.grid.transform.childCount);
    }

    [Fact]
    public void AboutShowsVersionPrintsItsAddressesAndEscapeClosesItFirst()
    {
        Ui.Start();
        Ui.Menu(1);
        Assert.Equal(Application.version, Ui.Text("PainelAbout(Clone)/Version"));
        foreach (string b in new[] { "BtnLink", "BtnLinkPdf", "BtnLinkTermos", "BtnLinkDev", "BtnLinkContact" })
            Ui.Click(b);
        // Only OpenURL lines count, in click order, with carriage returns trimmed so Windows line
        // ends still match.
        Assert.Equal(new[]
        {
            "OpenURL http://club.example",
            "OpenURL http://club.example/materiais/",
            "OpenURL http://club.example/termosdeuso/app/",
            "OpenURL mailto:developer@mail.example?subject=Contato%20pelo%20aplicativo",
            "OpenURL mailto:contact@mail.example?subject=Contato%20pelo%20aplicativo",
        }, Ui.Printed().Split('\n').Select(s => s.TrimEnd('\r')).Where(s => s.StartsWith("OpenURL")));
        Ui.Click("PainelAbout(Clone)/BtnClose");
        Assert.False(Ui.Shown("PainelAbout(Clone)"));

        Ui.Menu(0);
        // About is opened on Material, Tema, Aula and Conteudo in turn; each Escape must close
        // only the dialog, and null ends the walk at Conteudo.
        foreach (string next in new[] { "MaterialBar(Clone)", "TemaBar(Clone)", "AulaBar(Clone)", null })
        {
            P here = Pm.currentPanel;
            Ui.Menu(1);
            Ui.Key("Escape");
            Assert.False(Ui.Shown("PainelAbout(Clone)"));
            AssertPanel(here);
            if (next != null)
                Ui.Click(next);
        }
    }

    /// <summary>The pieces shown are those of the formation in positions.json, at its x,y; the ball is at (0,-71).</summary>
    static void AssertFormation(string formation)
    {
        string json = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "positions.json"));
        var expected = JsonDocument.Parse(json).RootElement.GetProperty(formation).EnumerateArray()
            .Select(p => $"@({p.GetProperty("x")},{p.GetProperty("y")})");
        string[] lines = Ui.Show();
        // Compared in order, so the shown Player lines must match the JSON array's order and
        // length; each line is cut from its '@' on.
        Assert.Equal(expected, lines.Where(l => l.Contains(" Player")).Select(l => l.Substring(l.IndexOf('@'))));
        Assert.EndsWith(" @(0,-71)", Ui.Line("BgCourt/Ball"));
        Assert.Equal(formation, Ui.Text("Dropdown/Label"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TacticsOpensOnTheFullPitchWith442()
    {
        Ui.Start();
        Ui.Menu(4);
        AssertPanel(P.Tactics);
        Assert.Equal("PRANCHETA TÁTICA", Ui.Text("MenuLeft/Title"));
        Assert.EndsWith(" campo", Ui.Line("BgCourt"));
        AssertFormation("4x4x2");
    }

    [Fact]
    public void TacticsPitchButtonsSwitchSpriteOptionsAndFormation()
    {
        Ui.Start();
        Ui.Menu(4);
        var dropdown = Pm.panelTactics.GetComponent<PanelTactics>().dropdown;
        // Each row gives the pitch button, court sprite, formation options in order and number of
        // pieces; after a switch the first option is applied.
        foreach (var (button, sprite, options, pieces) in new[]
        {
            ("BtnFutsal", "futsal", new[] { "2x2", "3x1", "2x1x1" }, 5),
            ("BtnSociety", "society", new[] { "2x3x1", "3x1x2", "3x3" }, 7),
            ("BtnCampo", "campo", new[] { "4x4x2", "4x3x3", "5x3x2" }, 11),
        })
        {
            Ui.Click(button);
            Assert.EndsWith(" " + sprite, Ui.Line("BgCourt"));
            Assert.Equal(options, dropdown.options.Select(o => o.text));
            Assert.Equal(pieces, Ui.Show().Count(l => l.Contains(" Player")));
            AssertFormation(options[0]);
        }
    }

    [Fact]
    public void TacticsFormationChoiceMovesPiecesDragFollowsPointerAndResetRestores()
    {
        Ui.Start();
        Ui.Menu(4);
        // Index 2 is the third full-pitch option, 5x3x2.
        Ui.Do("choose", "Dropdown", "2");
        AssertFormation("5x3x2");
        // A drag puts the piece's world position at the given screen point.
        Ui.Do("drag", "Player1", "600 1000");
        Ui.Do("drag", "Ball", "300 500");
        Assert.Equal(new Vector3(600, 1000, 0), GameObject.Find("Player1").transform.position);
        Assert.Equal(new Vector3(300, 500, 0), GameObject.Find("Ball").transform.position);
        Assert.DoesNotContain("@(0,-330)", Ui.Line("Player1"));
        // Reset puts every piece and the ball back where the chosen formation places them.
        Ui.Click("BtnReset");
        AssertFormation("5x3x2");
    }

    [Fact]
    public void TacticsLinkPrintsClubPageAndEscapeClosesAboutElseGoesBack()
    {
        Ui.Start();
        Ui.Menu(4);
        Ui.Click("BtnGallazo");
        Assert.Contains("OpenURL https://www.facebook.com/examplesportsclub", Ui.Printed());
        Ui.Menu(1);
        Ui.Key("Escape");
        Assert.False(Ui.Shown("PainelAbout(Clone)"));
        AssertPanel(P.Tactics);
        // With About closed, the next Escape goes back from Tactics to Menu, the panel it came
        // from.
        Ui.Key("Escape");
        AssertPanel(P.Menu);
    }

    /// <summary>One Escape goes Tactics → Score only: Score, enabled during the frame's Update pass, must
    /// not see the same key-up and go back to Tactics.</summary>
    [Fact]
    public void EscapeInTacticsOpenedFromScoreGoesBackToScore()
    {
        Ui.Start();
        Ui.Menu(3);
        Ui.Menu(4);
        Ui.Key("Escape");
        AssertPanel(P.Score);
    }
}
