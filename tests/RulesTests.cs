/*
 * Unit checks of the data and utility code, without the UI: colour parsing, the theme tree built
 * from JSON, saved XML files, string conversions, time formatting, image rotation, locale files
 * and position equality. Some tests redirect Application paths or switch the locale singletons,
 * then set them back. The assembly attribute turns off xUnit's parallel runs for the whole test
 * assembly, so these process-wide changes cannot overlap another test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalneRix.Core;
using MiniJSON;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
    /// <summary>
    /// MiniJSON returns a dictionary for a JSON object; any other root fails the cast.
    /// </summary>
    static Dictionary<string, object> Obj(string json)
    {
        return (Dictionary<string, object>)Json.Deserialize(json);
    }

    [Fact]
    public void MaterialColoursAcceptPrefixesAndRejectBadStrings()
    {
        // Both "#" and "0x" prefixes are accepted, and six digits give alpha 255.
        Color32 c = MaterialInfo.Parse("#FF8000");
        Assert.Equal(new byte[] { 255, 128, 0, 255 }, new[] { c.r, c.g, c.b, c.a });
        Assert.Equal(0x47, MaterialInfo.Parse("0x0D47A1").g);
        // Assert.Throws needs the exact type: a three-digit shorthand throws a plain Exception,
        // while non-hex digits throw FormatException.
        Assert.Throws<Exception>(() => MaterialInfo.Parse("#FFF"));
        Assert.Throws<FormatException>(() => MaterialInfo.Parse("GG0000"));
    }

    [Fact]
    public void ThemeTreeIsBuiltFromJsonAndRequiredKeysThrow()
    {
        // The tree nests tema, aulas, conteudo and exercice; an exercise content needs no
        // keyText1, which stays null.
        var tema = new TemaInfo(Obj("{\"id\":1,\"imagePath\":\"t\",\"keyName\":\"K\",\"aulas\":[{\"id\":0,\"imagePath\":\"a\",\"keyName\":\"A\",\"conteudo\":[" +
            "{\"id\":3,\"panelName\":\"SubPanel_Exercise\",\"exercice\":[{\"id\":0,\"keyText1\":\"E\",\"imagePath\":\"\"}]}]}]}"));
        ConteudoInfo conteudo = tema.listAulaInfo[0].listConteudoInfo[0];
        Assert.Equal("SubPanel_Exercise", conteudo.panelName);
        Assert.Null(conteudo.keyText1);
        Assert.Equal("E", Assert.Single(conteudo.listExerciseInfo).keyText1);

        var plain = new ConteudoInfo(Obj("{\"id\":1,\"panelName\":\"SubPanel_Material\",\"keyText1\":\"T\"}"));
        Assert.Equal("T", plain.keyText1);
        Assert.Empty(plain.listExerciseInfo);

        // A content with only an id, and a lesson without conteudo, throw KeyNotFoundException; a
        // non-numeric id throws FormatException.
        Assert.Throws<KeyNotFoundException>(() => new ConteudoInfo(Obj("{\"id\":1}")));
        Assert.Throws<KeyNotFoundException>(() => new AulaInfo(Obj("{\"id\":1,\"imagePath\":\"a\",\"keyName\":\"A\"}")));
        Assert.Throws<FormatException>(() => new MaterialInfo(Obj("{\"id\":\"x\"}")));
    }

    public class Saved
    {
        public string Name;
        public int Score;
    }

    [Fact]
    public void XmlFilesAreEncryptedLoadBackAndRespectOverwrite()
    {
        // A fresh folder per run, set as persistentDataPath and deleted at the end.
        string dir = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid());
        Application.persistentDataPath = dir;
        string path = Utils.GetResourcesPath() + "saved.xml";

        Assert.True(Utils.SerializeToXMLFile<Saved>(path, new Saved { Name = "Time A", Score = 3 }));
        // The saved name does not appear in the file, so it is not stored as plain XML.
        Assert.DoesNotContain("Time A", File.ReadAllText(path));
        // With overwrite false, an existing file is left alone and false is returned; the load
        // below still reads the first save.
        Assert.False(Utils.SerializeToXMLFile<Saved>(path, new Saved { Name = "B" }, false));
        Saved back = Utils.DeserializeFromXMLFile<Saved>(path);
        Assert.Equal("Time A", back.Name);
        Assert.Equal(3, back.Score);
        // A missing file gives null instead of throwing.
        Assert.Null(Utils.DeserializeFromXMLFile<Saved>(path + ".missing"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ConversionsKeepTheirNullAndEmptyCases()
    {
        // Maps join key:value pairs with @. An empty map or list gives null, a repeated key keeps
        // its last value, and a pair without a colon throws. ConvertListToString joins with ?
        // instead, and its reverse turns "" into one empty entry, not null.
        Assert.Equal("a:1@b:2", Utils.ConvertFromMapToString(new Dictionary<string, int> { { "a", 1 }, { "b", 2 } }));
        Assert.Null(Utils.ConvertFromMapToString(new Dictionary<string, int>()));
        Assert.Equal("2", Utils.ConvertFromStringToMap("a:1@a:2")["a"]);
        Assert.Null(Utils.ConvertFromStringToMap(""));
        Assert.Throws<IndexOutOfRangeException>(() => Utils.ConvertFromStringToMap("a"));
        Assert.Null(Utils.ConvertFromListToString(new List<int>()));
        Assert.Equal(new List<string> { "x", "y" }, Utils.ConvertFromStringToList("x@y"));
        Assert.Null(Utils.ConvertFromStringToList(null));
        Assert.Equal("x?y", Utils.ConvertListToString(new List<string> { "x", "y" }));
        Assert.Equal(new List<string> { "" }, Utils.ConvertStringToList(""));
    }

    [Fact]
    public void TimeIsFormattedWithAndWithoutMinutes()
    {
        // 75.5 s is 1 min, 15 s and 500 ms; under one minute the minutes field is left out.
        Assert.Equal("01:15:500", Utils.GetTime(75.5f));
        Assert.Equal("05:250", Utils.GetTime(5.25f));
    }

    [Fact]
    public void RotateImageTurnsAColumnIntoARowAndZeroKeepsThePicture()
    {
        var texture = new Texture2D(4, 4);
        var pixels = new Color32[16];
        for (int i = 0; i < 16; i++)
            pixels[i] = i % 4 == 1 ? new Color32(255, 0, 0, 255) : new Color32(0, 0, 255, 255);
        texture.SetPixels32(pixels);
        texture.Apply();

        Assert.Equal(pixels, K2PhotoTexture.RotateImage(texture, 0).GetPixels32());
        Color32[] rotated = K2PhotoTexture.RotateImage(texture, -90).GetPixels32();
        Assert.Equal(16, rotated.Length);
        // The marked column lies across: it spans at least three columns and at most two rows
        // (the truncation in RotateSquare can split it by one pixel).
        var rows = new HashSet<int>();
        var columns = new HashSet<int>();
        for (int i = 0; i < 16; i++)
            if (rotated[i].r == 255) { rows.Add(i / 4); columns.Add(i % 4); }
        Assert.True(columns.Count >= 3);
        Assert.True(rows.Count <= 2);
    }

    [Fact]
    public void StringsFilesTakeWindowsLineEndsBlankLinesAndEqualsInValues()
    {
        string original = Application.dataPath;
        Application.dataPath = Path.Combine(Path.GetTempPath(), "strings-" + Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources", "Strings"));
        // CRLF line ends, a blank line and a value holding "=" check that only the first "="
        // splits the key from the value.
        File.WriteAllText(Path.Combine(Application.dataPath, "Resources", "Strings", "teste.txt"), "A=um\r\n\r\nB=x=y\r\n");
        try
        {
            VelbeVio.EvviRelLocale.Instance.Locale = "teste";
            K2Locale.Instance.Locale = "teste";
            foreach (var dic in new[] { VelbeVio.EvviRelLocale.Instance.Value, K2Locale.Instance.Value })
                Assert.Equal(new Dictionary<string, string> { { "A", "um" }, { "B", "x=y" } }, dic);
        }
        finally
        {
            // Restores the path and both locales so later tests read the real strings again.
            Directory.Delete(Application.dataPath, true);
            Application.dataPath = original;
            VelbeVio.EvviRelLocale.Instance.Locale = "portuguese";
            K2Locale.Instance.Locale = "portuguese";
        }
    }

    [Fact]
    public void PositionsAndColoursCompareEveryCoordinate()
    {
        var a = new Position(Obj("{\"x\":1,\"y\":2}"));
        Assert.Equal(new Position(Obj("{\"x\":1,\"y\":2}")), a);
        Assert.Equal(new Position(Obj("{\"x\":1,\"y\":2}")).GetHashCode(), a.GetHashCode());
        Assert.NotEqual(new Position(Obj("{\"x\":3,\"y\":2}")), a);
        // The tolerance is 0.05 per channel: a 0.02 difference in red passes, and a full 1.0
        // difference fails.
        Assert.True(Utils._colorEquals(new Color(0.5f, 0.5f, 0.5f, 1), new Color(0.52f, 0.5f, 0.5f, 1), 0.05f));
        Assert.False(Utils._colorEquals(new Color(1, 0, 0, 1), new Color(0, 0, 0, 1), 0.05f));
    }

    [Fact]
    public void LocaleFallsBackToPortugueseAndFillsParameters()
    {
        // An unknown locale falls back to portuguese, where MENU_ABOUT is Sobre.
        K2Locale.Instance.Locale = "klingon";
        Assert.Equal("Sobre", K2Locale.Instance.Value["MENU_ABOUT"]);
        // [1] and [2] are replaced by the arguments in order.
        K2Locale.Instance.Value["GREETING"] = "Oi [1], placar [2]";
        Assert.Equal("Oi Ana, placar 3", K2Locale.Instance.ValueWithParameters("GREETING", "Ana", "3"));
        K2Locale.Instance.Locale = "portuguese";
    }
}
