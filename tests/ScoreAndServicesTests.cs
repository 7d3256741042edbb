/*
 * Drives the score screen, the share card with its date and time pickers, the camera photo,
 * dialogs, push notices and the push plug-in, geolocation, combo boxes, ShareEX and the Utils file
 * helpers. Most tests start the main scene with Ui.Start and act through Ui; the rest build a bare
 * Canvas with Build and the Make helpers to test one component alone. Results are read from UI
 * texts, component fields, files under persistentDataPath and Ui.Printed, where platform calls
 * such as Android intents and push plug-in calls appear as lines. Date and clock checks work out
 * their expected values from the current clock, so they hold on any day and at any time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MCombobox;
using OblaRex.Core;
using SelroLio.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using VelbeVio;
using Xunit;
using static Make;

public class ScoreAndServicesTests
{
    /// <summary>
    /// Locale keys in calendar order, read with Month - 1, so month 3 uses MARCH.
    /// </summary>
    static readonly string[] Months = { "JANUARY", "FEBRUARY", "MARCH", "APRIL", "MAY", "JUNE", "JULY", "AUGUST", "SEPTEMBER", "OCTOBER", "NOVEMBER", "DECEMBER" };

    static void OpenScore()
    {
        Ui.Start();
        Ui.Click("BtnMenu");
        Ui.Click("ItemMenu3");
    }

    static void OpenShare()
    {
        OpenScore();
        Ui.Click("PanelScore/BtnShare");
    }

    static string Header(DateTime d) => EvviRelLocale.Instance.Value[Months[d.Month - 1]] + " " + d.Year;

    /// <summary>The calendar cell (named 1..42) that shows day d: Sunday is the first column.</summary>
    static string Cell(DateTime d) => ((int)new DateTime(d.Year, d.Month, 1).DayOfWeek + d.Day).ToString();

    static string Label(DateTime d) => d.Day + " / " + d.Month + " / " + d.Year;

    /// <summary>The hour the clock opens on: from 45 minutes on, the next quarter is in the next hour.</summary>
    static int StartHour(DateTime now) => now.Minute < 45 ? now.Hour : (now.Hour + 1) % 24;

    static K2Share Share() => GameObject.Find("K2Share").GetComponent<K2Share>();

    /// <summary>
    /// Matches the second word of a shown line, the bare object name, exactly, so a child path or a
    /// longer name does not count.
    /// </summary>
    static bool Shown(string name) => Ui.Show().Any(l => l.Trim().Split(' ')[1] == name);

    /// <summary>An empty scene with a Canvas built by build, as Player loads one.</summary>
    static GameObject Build(Action<GameObject> build)
    {
        // A new writer per build, shared by Ui and Engine, so Ui.Printed holds only this test's
        // output.
        Ui.Out = new StringWriter();
        Engine.Out = Ui.Out;
        // A fresh save folder per build, so any file found later was written by this test.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "club-tests-" + Guid.NewGuid());
        Engine.Reset();
        Engine.BeginBuild();
        GameObject canvas = Obj("Canvas", null, 1080, 1920, 540, 960);
        build(canvas);
        Engine.EndBuild();
        Engine.Frame();
        return canvas;
    }

    // ---- Score screen and sharing ----

    [Fact]
    public void ScoreCardGetsNamesScoresShirtColourAndPhoto()
    {
        OpenScore();
        Ui.Type("TeamA", "Leões");
        Ui.Type("ScoreA", "3");
        Ui.Type("TeamB", "Tigres");
        Ui.Type("ScoreB", "1");
        // LogoA opens the shirt list, and the second shirt sets colour 1976D2 on both the logo and
        // the card; LogoB takes a camera photo.
        Ui.Click("LogoA");
        Ui.Click("TshirtBar(Clone)", 1);
        Ui.Click("LogoB");
        Ui.Click("CameraBar(Clone)");
        Ui.Click("K2PhotoTexture/BtnOk");
        Ui.Click("PanelScore/BtnShare");

        CanvasShare card = GameManager.instance.canvasShare;
        Assert.Equal(new[] { "Leões", "3", "Tigres", "1" }, new[] { card.teamA.text, card.scoreA.text, card.teamB.text, card.scoreB.text });
        Assert.Equal(C(0x1976D2), card.tShirtAcolor.color);
        Assert.Equal(C(0x1976D2), PanelScore.instance.logoA.color);
        Assert.Equal(new[] { true, false, true, false }, new[] { card.tShirtA, card.rawImageA, card.rawImageB, (Graphic)card.tShirtB }.Select(g => g.gameObject.activeSelf));
        Assert.IsType<Texture2D>(card.rawImageB.texture);
        Assert.Same(PanelScore.instance.logoB.texture, card.rawImageB.texture);
        Assert.True(Shown("K2Share"));
    }

    [Fact]
    public void CalendarOpensOnThisMonthAndPicksADay()
    {
        OpenShare();
        // Day 15 exists in every month, so AddMonths keeps it and the cell for the 15th of next
        // month always exists.
        DateTime today = DateTime.Today, next = new DateTime(today.Year, today.Month, 15).AddMonths(1);
        Ui.Click("TextDate");
        Assert.Equal(Header(today), Ui.Text("TextHeader"));
        // The calendar opens on the current month and offers no way further back.
        Assert.False(Shown("ArrowLeft"));
        if (today.Day > 1)
        {
            DateTime past = today.AddDays(-1);
            Assert.Equal(Calendar.instance.dayPast, GameObject.Find("Canvas/PrisaVio/Calendar/Grid/" + Cell(past) + "/Text").GetComponent<Text>().color);
            Assert.Equal(Calendar.instance.dayToday, GameObject.Find("Canvas/PrisaVio/Calendar/Grid/" + Cell(today) + "/Text").GetComponent<Text>().color);
            // A past day is not taken: the calendar stays open.
            Ui.Click(Cell(past));
            Assert.True(Shown("PrisaVio"));
        }
        Ui.Click("ArrowRight");
        Assert.Equal(Header(next), Ui.Text("TextHeader"));
        Ui.Click("ArrowLeft");
        Assert.Equal(Header(today), Ui.Text("TextHeader"));
        Ui.Click("ArrowRight");
        Assert.Equal("15", Ui.Text(Cell(next) + "/Text"));
        Ui.Click(Cell(next));
        Assert.False(Shown("PrisaVio"));
        Assert.Equal(Label(next), Ui.Text("TextDate"));

        Ui.Click("TextDate");
        // Cancel closes the calendar, and the label shows today again, not the day picked before.
        Ui.Click("Calendar/BtnCancel");
        Assert.False(Shown("PrisaVio"));
        Assert.Equal(Label(today), Ui.Text("TextDate"));
    }

    [Fact]
    public void ClockPicksHourAmPmAndMinute()
    {
        OpenShare();
        DateTime now = DateTime.Now;
        int hour = StartHour(now);
        // Hour 12 counts as not pm; hours 13 to 23 do.
        bool pm = hour > 12;
        // This is the next quarter strictly after now: minute 14 gives 15 and 44 gives 45, and
        // from 45 on it wraps to 0, with StartHour having moved on to the next hour.
        int quarter = now.Minute < 15 ? 15 : now.Minute < 30 ? 30 : now.Minute < 45 ? 45 : 0;
        Ui.Click("TextTime");
        Assert.Equal(hour.ToString(), Ui.Text("TextHour"));
        Assert.Equal(quarter.ToString("00"), Ui.Text("TextMinut"));
        // Back from the minutes, the pointer still points at the opening hour.
        Ui.Click("TextMinut");
        Ui.Click("TextHour");
        float z = GameObject.Find("Canvas/TorreVio/Dial/Pointer").transform.localEulerAngles.z;
        // The pointer turns clockwise as z falls from 360: 3 o'clock is z = 270, and (360 - 270) /
        // 30 = 3.
        Assert.Equal(hour % 12, (int)Math.Round((360 - z) / 30) % 12);

        // The pointer turns about (540, 960); eleven o'clock is 30 degrees left of up.
        Ui.Do("drag", "Pointer", "490 1046.6");
        // The dial keeps the half of the day: 11 in the morning, 23 after noon.
        Assert.Equal(pm ? "23" : "11", Ui.Text("TextHour"));
        // Each format button flips the half of the day: in the afternoon case FormatPM turns 23
        // into 11, and FormatAM, clicked only then, turns it back to 23.
        Ui.Click("FormatPM");
        Assert.Equal(pm ? "11" : "23", Ui.Text("TextHour"));
        if (pm) Ui.Click("FormatAM");
        // 23:59 is never in the past today, so K2Share accepts it at any hour.
        Ui.Click("TextMinut");
        // The offset is (-10.45, 99.45), which is radius 100 at 6 degrees left of up: minute 59,
        // at 6 degrees per minute.
        Ui.Do("drag", "Pointer", "529.55 1059.45");
        Assert.Equal("59", Ui.Text("TextMinut"));
        Ui.Click("TorreVio/BtnOk");
        Assert.False(Shown("TorreVio"));
        Assert.Equal("23 : 59", Ui.Text("TextTime"));

        Ui.Click("TextTime");
        Ui.Click("TorreVio/BtnCancel");
        Assert.False(Shown("TorreVio"));
        Assert.Equal("23 : 59", Ui.Text("TextTime"));
    }

    [Fact]
    public void ShareWritesThePictureAndSendsTheIntent()
    {
        OpenShare();
        Ui.Type("TextPlace", "Ginásio Central");
        string date = Ui.Text("TextDate"), time = Ui.Text("K2Share/TextTime");
        Ui.Click("K2Share/BtnShare");

        CanvasShare card = GameManager.instance.canvasShare;
        Assert.Equal(new[] { "Ginásio Central", date, time }, new[] { card.textPlace.text, card.textData.text, card.textTime.text });
        string png = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png"));
        var picture = new Texture2D(1, 1);
        Assert.True(picture.LoadImage(File.ReadAllBytes(png)));
        Assert.Equal((540, 540), (picture.width, picture.height));
        Assert.Contains("startActivity action=android.intent.action.SEND type=image/png stream=file://" + png, Ui.Printed());
        Assert.False(Shown("K2Share"));
        Directory.Delete(Application.persistentDataPath, true);
    }

    [Fact]
    public void CameraShowsTheFeedAndHandsBackTheRotatedPhoto()
    {
        OpenScore();
        Ui.Click("LogoB");
        Ui.Click("CameraBar(Clone)");
        Assert.EndsWith("WebCamTexture", Ui.Line("K2PhotoTexture/RawImage"));
        Ui.Click("K2PhotoTexture/BtnOk");
        Assert.False(Shown("K2PhotoTexture"));

        // The expected photo is a frame read from a new WebCamTexture and turned by -90; the
        // logo's texture keeps the 64 by 48 size and must match it pixel for pixel.
        var frame = new Texture2D(64, 48);
        frame.SetPixels(new WebCamTexture().GetPixels());
        var photo = (Texture2D)PanelScore.instance.logoB.texture;
        Assert.Equal((64, 48), (photo.width, photo.height));
        Assert.Equal(K2PhotoTexture.RotateImage(frame, -90).GetPixels32(), photo.GetPixels32());

        Ui.Click("LogoB");
        Ui.Click("CameraBar(Clone)");
        // Back closes the camera without a new photo: the logo keeps the same texture object.
        Ui.Click("K2PhotoTexture/BtnBack");
        Assert.False(Shown("K2PhotoTexture"));
        Assert.Same(photo, PanelScore.instance.logoB.texture);
    }

    [Fact]
    public void CancelledDateResetsTheLabelAndKeepsThePickedDate()
    {
        OpenShare();
        K2Share share = Share();
        DateTime later = DateTime.Today.AddDays(3);
        share.HandleUIDateChanged(later);
        Assert.Equal(Label(later), share.textDate.text);
        // A past date is refused, and the label shows today again.
        share.HandleUIDateChanged(new DateTime(2000, 1, 1));
        Assert.Equal(Label(DateTime.Today), share.textDate.text);
        // Still on the later date: midnight is accepted, as it would not be today.
        share.HandleUITimeChanged(new[] { 0, 0 });
        Assert.Equal("00 : 00", share.textTime.text);
    }

    [Fact]
    public void TimeInThePastIsRefusedTodayAndAnyTimeOnALaterDate()
    {
        OpenShare();
        K2Share share = Share();
        // Sets a known label first, so a refusal can be seen as the label changing.
        share.HandleUITimeChanged(new[] { 23, 59 });
        Assert.Equal("23 : 59", share.textTime.text);
        DateTime now = DateTime.Now;
        // A refused time puts the current time into the label, formatted as HH : mm.
        string current = now.ToString("HH") + " : " + now.ToString("mm");
        if (now.Hour > 0)
        {
            share.HandleUITimeChanged(new[] { now.Hour - 1, 59 });
            Assert.Equal(current, share.textTime.text);
        }
        if (now.Minute > 0)
        {
            // Reset to 23:59 first; otherwise the label would already hold the current time, and a
            // refusal could not be told from acceptance.
            share.HandleUITimeChanged(new[] { 23, 59 });
            share.HandleUITimeChanged(new[] { now.Hour, now.Minute - 1 });
            Assert.Equal(current, share.textTime.text);
        }
        share.HandleUIDateChanged(DateTime.Today.AddDays(1));
        share.HandleUITimeChanged(new[] { 0, 5 });
        Assert.Equal("00 : 05", share.textTime.text);
    }

    [Fact]
    public void ClockSwitchesTwelveToZeroAndBack()
    {
        Ui.Start();
        bool pm = StartHour(DateTime.Now) > 12;
        int[] got = null;
        // The callback stores the picked hour and minute for the check at the end.
        TorreVio.Clock.instance.Show(t => got = t);
        // Straight up from the pivot at (540, 960) is 12 o'clock; it reads 12 in the morning half
        // and 00 in the afternoon half.
        Ui.Do("drag", "Pointer", "540 1100");
        Assert.Equal(pm ? "00" : "12", Ui.Text("TextHour"));
        // FormatAM flips between the two, and a second click flips back.
        Ui.Click("FormatAM");
        Assert.Equal(pm ? "12" : "00", Ui.Text("TextHour"));
        Ui.Click("FormatAM");
        Assert.Equal(pm ? "00" : "12", Ui.Text("TextHour"));
        Ui.Click("TorreVio/BtnOk");
        Assert.Equal(pm ? 0 : 12, got[0]);
    }

    [Fact]
    public void ClockRoundsTheMinuteUpToTheNextQuarter()
    {
        // RoundMinut is private and takes a float, so it is called by reflection.
        MethodInfo round = typeof(EvviRel_Clock).GetMethod("RoundMinut", BindingFlags.Instance | BindingFlags.NonPublic);
        var clock = new GameObject("clock").AddComponent<EvviRel_Clock>();
        int[] minutes = { 0, 14, 15, 29, 30, 44, 45, 59 };
        // Rounds up to the next quarter strictly: 0 and 14 give 15, 15 gives 30, and 45 to 59 wrap
        // to 0.
        Assert.Equal(new[] { 15, 15, 30, 30, 45, 45, 0, 0 }, minutes.Select(m => (int)round.Invoke(clock, new object[] { (float)m })));
    }

    // ---- Services ----

    /// <summary>The active children of the dialog, each with the first text it shows.</summary>
    static string Dialog()
    {
        GameObject d = GameObject.Find("screenInfo");
        // Null when no active screenInfo exists. Otherwise it lists each active child's name, plus
        // "=" and the child's first Text when that text is not empty, e.g. "LabelInfo=Placar salvo
        // BtnOk=Certo".
        return d == null ? null : string.Join(" ", d.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
            .Select(t => t.name + (t.GetComponentInChildren<Text>() is Text x && x.text != "" ? "=" + x.text : "")));
    }

    [Fact]
    public void DialogsShowTheirPartsAndButtonsCloseThenCallBack()
    {
        Ui.Start();
        var info = VeldaTix.ScreenInfoManager.Instance;
        var calls = new List<string>();
        info.SetShowInfoOneButton("Placar salvo", () => calls.Add("ok"), "Certo");
        Engine.Frame();
        Assert.Equal("LabelInfo=Placar salvo BtnOk=Certo", Dialog());
        Ui.Click("screenInfo/BtnOk");
        // A button closes the dialog; its callback is checked in calls at the end.
        Assert.Null(Dialog());

        info.SetShowInfoTwoButton("Salvar o placar?", () => calls.Add("yes"), () => calls.Add("no"), "Sim", "Não");
        Engine.Frame();
        Assert.Equal("LabelInfo=Salvar o placar? BtnYes=Sim BtnNo=Não", Dialog());
        Ui.Click("screenInfo/BtnNo");
        Assert.Null(Dialog());

        info.SetShowLoading("Aguarde");
        Engine.Frame();
        // Loading with no texture shows a load child that adds no text.
        Assert.Equal("LabelWait=Aguarde load", Dialog());
        info.SetShowLoading("Enviando", new Texture2D(64, 48));
        Engine.Run(0.2f);
        // Given a texture, a Texture child shows in place of load.
        Assert.Equal("Texture LabelWait=Enviando", Dialog());
        info.SetHideInfo();
        Engine.Frame();
        Assert.Null(Dialog());

        info.SetShowInputOneButton("Seu nome", "Nome", () => calls.Add("input"), "Enviar");
        Engine.Frame();
        Assert.Equal("InputField=Nome LabelInfo=Seu nome BtnOk=Enviar", Dialog());
        Ui.Click("screenInfo/BtnOk");
        info.SetShowInputTwoButton("Novo time", "Time", () => calls.Add("yes2"), null, "Criar", "Voltar");
        Engine.Frame();
        Assert.Equal("InputField=Time LabelInfo=Novo time BtnYes=Criar BtnNo=Voltar", Dialog());
        Ui.Click("screenInfo/BtnYes");
        Assert.Null(Dialog());
        // Without button labels the dialog still opens, and a null Yes callback is allowed.
        info.SetShowInputTwoButton("Novo time", "Time", null, () => calls.Add("no2"));
        Engine.Frame();
        Ui.Click("screenInfo/BtnNo");
        Assert.Null(Dialog());
        Assert.Equal(new[] { "ok", "no", "input", "yes2", "no2" }, calls);
    }

    [Fact]
    public void TwoDialogsInOneFrameLeaveTheLaterOne()
    {
        Ui.Start();
        VeldaTix.ScreenInfoManager.Instance.SetShowInfoOneButton("Primeiro");
        VeldaTix.ScreenInfoManager.Instance.SetShowInfoTwoButton("Segundo");
        Engine.Run(0.5f);
        // Two dialogs asked for in one frame leave a single screenInfo, holding the later text
        // with the default labels YES and NO.
        Assert.Single(GameObject.Find("Canvas").transform.Cast<Transform>(), t => t.name == "screenInfo");
        Assert.Equal("LabelInfo=Segundo BtnYes=YES BtnNo=NO", Dialog());
    }

    static string[] Notices() => GameObject.Find("Canvas").transform.Cast<Transform>()
        .Where(t => t.name == "PushGeneric").Select(t => t.GetComponent<Generic_Push>().text1.text).ToArray();

    /// <summary>
    /// Vertical position of the sliding panel, 0 once it has arrived.
    /// </summary>
    static float NoticeY() => GameObject.Find("Canvas/PushGeneric/Panel").transform.localPosition.y;

    [Fact]
    public void NoticesSlideInOneAtATimeAndCloseAfterTheirWaitOrOnOk()
    {
        Ui.Start();
        // Dois waits behind Um. Traced: Um is still sliding in at 0.5 s, is in place at 1 s, is
        // sliding out again at 2.5 s, and Dois has replaced it by 3.5 s.
        GenericPush.PushGeneric.instance.Show("Um", 1);
        GenericPush.PushGeneric.instance.Show("Dois", 0);
        Assert.Equal(new[] { "Um" }, Notices());
        Engine.Run(0.5f);
        Assert.InRange(NoticeY(), 1f, 399f);
        Engine.Run(0.5f);
        Assert.Equal(0f, NoticeY(), 3);
        Engine.Run(1.5f);
        Assert.Equal(new[] { "Um" }, Notices());
        Assert.InRange(NoticeY(), 1f, 399f);
        Engine.Run(1f);
        Assert.Equal(new[] { "Dois" }, Notices());
        Engine.Run(5f);
        Assert.Equal(0f, NoticeY(), 3);
        // A notice shown with 0 stays until Ok, and after Ok it still takes time to slide out.
        Ui.Click("Panel/BtnOk");
        Assert.Equal(new[] { "Dois" }, Notices());
        Engine.Run(1f);
        Assert.Empty(Notices());

        // A notice that goes with its scene does not hold up the next one.
        GenericPush.PushGeneric.instance.Show("Tres", 0);
        // Destroying the notice object directly must free the queue, so Quatro shows at once.
        UnityEngine.Object.Destroy(GameObject.Find("Canvas/PushGeneric"));
        Engine.Frame();
        GenericPush.PushGeneric.instance.Show("Quatro", 1);
        Assert.Equal(new[] { "Quatro" }, Notices());
    }

    [Fact]
    public void PushRequestsReachThePlugInAndCompletionComesBack()
    {
        var log = new StringWriter();
        // Console.Error is captured for the setup messages and restored in finally.
        TextWriter stderr = Console.Error;
        Console.SetError(log);
        try
        {
            Ui.Start();
            Assert.Contains("push subscribe " + Application.systemLanguage, Ui.Printed());
            PushManager.Instance.InitializeUser("user-1");
            PushManager.Instance.SendPush("Jogo amanhã", "user-1");
            PushManager.Instance.RemoveUser();
            PushManager.Instance.NotificationReceived("{\"msg\":\"oi\"}");
            Engine.Run(0.5f);
            Assert.Contains("push initialize owner user-1\n", Ui.Printed().Replace("\r", ""));
            Assert.Contains("push sendPushMessage Jogo amanhã owner user-1 br.com.evvirel.agility.RECEIVE\n", Ui.Printed().Replace("\r", ""));
            Assert.Contains("push terminate owner", Ui.Printed());
            Assert.Equal(2, log.ToString().Split('\n').Count(l => l.TrimEnd() == "SETUP REALIZADO COM SUCESSO"));
            Assert.Empty(Engine.Errors);
        }
        finally { Console.SetError(stderr); }
    }

    [Fact]
    public void PushDisabledIsKeptAndRestoredByANewSender()
    {
        Ui.Start();
        // With nothing stored, start-up sends no setPushEnabled call.
        Assert.DoesNotContain("setPushEnabled", Ui.Printed());
        new PushSender("Portuguese").SetPushEnabled(false);
        // The choice is stored as 0 under isPushEnabled; the default of -1 tells an unset value
        // apart.
        Assert.Equal(0, PlayerPrefs.GetInt("isPushEnabled", -1));
        // Only output after this mark is checked, so the line must come from the new sender
        // reapplying the stored choice.
        int mark = Ui.Printed().Length;
        new PushSender("Portuguese");
        Assert.Contains("push setPushEnabled False", Ui.Printed().Substring(mark));
    }

    [Fact]
    public void GeolocationAnswersWithTheRequestAsJson()
    {
        Ui.Start();
        var geo = new Geolocation();
        var got = new List<string>();
        geo.LocationComplete += (s, e) => got.Add(e.ReturnCode + " " + e.Json);
        geo.GetLocation("Belo Horizonte, Brasil");
        geo.GetLocation(-19.92, -43.94);
        // Both requests answer at once, with code 0 and the request echoed as JSON.
        Assert.Equal(new[] { "0 {\"location\":\"Belo Horizonte, Brasil\"}", "0 {\"latitude\":-19.92,\"longitude\":-43.94}" }, got);
    }

    static InputFieldComboBox Combo() => GameObject.Find("InputFieldComboBox").GetComponent<InputFieldComboBox>();

    static string[] Rows(GameObject parent) => parent.transform.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>(true).text).ToArray();

    [Fact]
    public void MainTestComboFiltersPicksAndFallsBackToTheHint()
    {
        Ui.Start("MainTest");
        InputFieldComboBox cb = Combo();
        RectTransform listRect = cb.abaList.GetComponent<RectTransform>();
        float full = listRect.sizeDelta.y;
        Ui.Type("InputField", "1123b");
        Assert.Equal(new[] { "1123baa", "1123bac" }, Rows(cb.grid));
        Assert.Equal(120f, listRect.sizeDelta.y);
        Ui.Type("InputField", "11");
        Assert.Equal(new[] { "11", "1123aaa", "1123baa", "1123bac" }, Rows(cb.grid));
        // With four matches the list is back at its full height.
        Assert.Equal(full, listRect.sizeDelta.y);
        Ui.Click("1123baa");
        Assert.False(cb.abaList.activeSelf);
        Assert.Equal("1123baa", cb.inputField.text);

        Ui.Type("InputField", "1123");
        Assert.True(cb.abaList.activeSelf);
        // Closing the list resets the input to the hint, Escolha um item.
        Ui.Click("BtnCloseeee");
        Assert.False(cb.abaList.activeSelf);
        Assert.Equal("Escolha um item", cb.inputField.text);

        // Clicking the input opens the list unfiltered, with all 31 rows.
        Ui.Click("InputField");
        Assert.True(cb.abaList.activeSelf);
        Assert.Equal(31, Rows(cb.grid).Length);
    }

    /// <summary>A SetComboBox with its Button/Arrow, a ComboBox (caption, list, row prefab) and an input field.</summary>
    static SetComboBox ComboBox(string name, GameObject canvas, bool typing)
    {
        GameObject root = Obj(name, canvas, 600, 100);
        ComboBox cb = root.AddComponent<ComboBox>();
        SetComboBox set = root.AddComponent<SetComboBox>();
        set.comboBox = cb;
        set.ActiveInputText = typing;
        // An Arrow under the Button, which the test later checks is shown.
        Obj("Arrow", Btn("Button", root, cb, "OnButtonClick").gameObject);
        cb.caption = Txt("Caption", root);
        cb.list = Inactive(Obj("List", root));
        // The row prefab lives outside the canvas; its copies appear as Item(Clone) under List.
        cb.itemTemplate = Asset(Btn("Item", null, null, null).gameObject);
        set.inputField = cb.inputField = Field("Input", root, null);
        set.inputField.gameObject.AddComponent<EventTrigger>();
        return set;
    }

    /// <summary>SetComboBox shows its title, picks a row from the list, takes a new list and filters what is typed.</summary>
    [Fact]
    public void SetComboBoxShowsTheTitlePicksRowsAndFiltersTyping()
    {
        SetComboBox colours = null, states = null;
        Build(canvas => { colours = ComboBox("Cores", canvas, false); states = ComboBox("Estados", canvas, true); });
        var picked = new List<string>();
        colours.Set("Escolha", new List<string> { "Azul", "Verde", "Vermelho" }, picked.Add);
        Assert.Equal("Escolha", colours.comboBox.caption.text);
        Assert.True(colours.transform.Find("Button/Arrow").gameObject.activeSelf);
        Ui.Click("Cores/Button");
        Assert.True(colours.comboBox.list.activeSelf);
        Ui.Click("List/Item(Clone)", 2);
        Assert.Equal("Verde", colours.comboBox.caption.text);
        Assert.Equal("Verde", colours.SelectedValue);
        Assert.False(colours.comboBox.list.activeSelf);

        // A one-item list selects that item at once. Each Set reports its caption through the
        // callback: the title for the first list, Preto here.
        colours.Set("Cor", new List<string> { "Preto" }, picked.Add);
        Assert.Equal("Preto", colours.comboBox.caption.text);
        Assert.Equal(new[] { "Escolha", "Verde", "Preto" }, picked);
        colours.UpdateList(new List<string> { "Branco", "Cinza" });
        Engine.Frame();
        Assert.Equal(new[] { "Branco", "Cinza" }, Rows(colours.comboBox.list));

        states.Set("Estado", new List<string> { "MG", "MS", "MT", "SP" });
        // Typing opens the list filtered without regard to case: "m" keeps MG, MS and MT and drops
        // SP.
        Ui.Type("Estados/Input", "m");
        Assert.True(states.comboBox.list.activeSelf);
        Assert.Equal(new[] { "MG", "MS", "MT" }, Rows(states.comboBox.list));
        // SelectItem also ignores case, writes the value into the input and closes the list.
        Assert.True(states.SelectItem("ms"));
        Assert.Equal("MS", states.SelectedValue);
        Assert.Equal("MS", states.inputField.text);
        Assert.False(states.comboBox.list.activeSelf);
    }

    [Fact]
    public void ShareExWritesThePictureSendsTheIntentAndShowsItsTexture()
    {
        GUITexture gui = null;
        ShareEX share = null;
        Build(canvas =>
        {
            GameObject go = Obj("ShareEX", canvas);
            gui = go.AddComponent<GUITexture>();
            // Disabled at first, so the check at the end shows that ShareEX turned it on.
            gui.enabled = false;
            share = go.AddComponent<ShareEX>();
            share.renderTextureShare = new RenderTexture(32, 16, 24);
        });
        share.ClickShare();
        Engine.Frame();
        string png = Assert.Single(Directory.GetFiles(Application.persistentDataPath, "*.png"));
        Assert.Equal((32, 16), (Utils.LoadTextureFromFile(png).width, Utils.LoadTextureFromFile(png).height));
        Assert.Contains("startActivity action=android.intent.action.SEND type=image/png stream=file://" + png, Ui.Printed());
        Assert.True(gui.enabled);
        Directory.Delete(Application.persistentDataPath, true);
    }

    [Fact]
    public void UtilsSaveLoadAndWriteFilesAndFindChildren()
    {
        GameObject root = Build(canvas => { });
        var texture = new Texture2D(3, 2);
        texture.SetPixel(2, 1, new Color32(10, 200, 30, 255));
        string png = Utils.GetResourcesPath() + "logo.png";
        Utils.SaveFileFromTexture(texture, png);
        Texture2D back = Utils.LoadTextureFromFile(png);
        Assert.Equal((3, 2), (back.width, back.height));
        // Row-major lookup: pixel (2, 1) of a 3-wide texture is at index 1 * 3 + 2 = 5.
        Assert.Equal(new Color32(10, 200, 30, 255), back.GetPixels32()[1 * 3 + 2]);

        string txt = Utils.GetResourcesPath() + "notes.txt";
        Assert.True(Utils.WriteStringToFile(txt, "primeiro"));
        // With overwrite false, an existing file is kept and false is returned.
        Assert.False(Utils.WriteStringToFile(txt, "segundo", false));
        Assert.Equal("primeiro", File.ReadAllText(txt));

        Obj("Shown", Obj("Row", root));
        Inactive(Obj("Hidden", root));
        // The search reaches a child nested under Row but not an inactive one.
        Assert.Equal("Shown", Utils.GetTransformByName(root, "Shown").name);
        Assert.Null(Utils.GetTransformByName(root, "Hidden"));
        Assert.Equal(Application.internetReachability != NetworkReachability.NotReachable, Utils.IsConnected());
        Directory.Delete(Application.persistentDataPath, true);
    }
}
