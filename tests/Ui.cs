using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the app as a user does: loads a scene as Player does and types console commands, naming
/// objects instead of numbers.
/// </summary>
public static class Ui
{
    public static StringWriter Out;

    public static void Start(string scene = "Scene_Main")
    {
        Out = new StringWriter();
        Engine.Out = Out;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "club-tests-" + Guid.NewGuid());
        Scenes.Load(scene);
        Engine.Frame();
    }

    /// <summary>The lines of `show` (under Canvas or the root object named root).</summary>
    public static string[] Show(string root = "")
    {
        var shown = new StringWriter();
        Engine.Out = shown;
        Engine.Command("show " + root);
        Engine.Out = Out;
        return shown.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToArray();
    }

    /// <summary>The shown line of the nth object named name (name may be "Parent/Name").</summary>
    public static string Line(string name, int nth = 0)
    {
        string[] lines = Show();
        string[] parts = name.Split('/');
        var found = lines.Select((l, i) => (l, i)).Where(x => Name(x.l) == parts[^1]
            && (parts.Length == 1 || Parent(lines, x.i) == parts[0])).Skip(nth).FirstOrDefault();
        Assert(found.l != null, "no shown object " + name);
        return found.l.Trim();
    }

    public static int Number(string name, int nth = 0)
    {
        return int.Parse(Line(name, nth).Split(' ')[0]);
    }

    public static void Do(string command, string name, string rest = "", int nth = 0)
    {
        int n = Number(name, nth);
        Engine.Command(command + " " + n + (rest == "" ? "" : " " + rest));
    }

    public static void Click(string name, int nth = 0) => Do("click", name, "", nth);
    public static void Type(string name, string text) => Do("type", name, text);
    public static void Key(string key) => Engine.Command("key " + key);

    public static string Text(string name, int nth = 0)
    {
        string line = Line(name, nth);
        int q = line.IndexOf('"');
        return q < 0 ? null : line.Substring(q + 1, line.LastIndexOf('"') - q - 1);
    }

    public static string Printed() => Out.ToString();

    /// <summary>Opens the left menu and picks entry item (0 Material, 1 About, 2 Quit, 3 Score, 4 Tactics, 5 Home).</summary>
    public static void Menu(int item)
    {
        Click("BtnMenu");
        Click("ItemMenu" + item);
    }

    /// <summary>Whether an object named name (or "Parent/Name") is shown.</summary>
    public static bool Shown(string name)
    {
        try { Line(name); return true; }
        catch (Xunit.Sdk.XunitException) { return false; }
    }

    static string Name(string line) => line.Trim().Split(' ')[1];

    static string Parent(string[] lines, int i)
    {
        int indent = lines[i].Length - lines[i].TrimStart().Length;
        for (int j = i - 1; j >= 0; j--)
            if (lines[j].Length - lines[j].TrimStart().Length < indent)
                return Name(lines[j]);
        return null;
    }

    static void Assert(bool ok, string message)
    {
        if (!ok) throw new Xunit.Sdk.XunitException(message);
    }
}
