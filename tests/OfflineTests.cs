/*
 * Checks the scene with no retailer server: each test builds it, feeds text commands, runs frames
 * where the scene's per-frame code must act, then reads back texts, focus, files or printer spool
 * jobs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the program does without a server.</summary>
public class OfflineTests : SceneTest
{
    public OfflineTests()
    {
        // The base constructor has already pointed the server address at a freed port, so the
        // scene is built with nothing listening.
        Scene.Build();
    }

    [Fact]
    public void ResultPageShowsTheSelectedPair()
    {
        Run("set ResultValueStore.C5 7", "click ResultValueStore.SetA_JActiveValues false false true", "click ResultValueStore.SetSeriesActiveValues false false true");
        Assert.Equal("C527", Text("ResultValueStore"));

        Scene.Find<ResultValueStore>().C5 = "";
        Run("click ResultValueStore.UpdateResultPage");
        Assert.Equal("N/A", Text("ResultValueStore"));
    }

    [Fact]
    public void CancelOnTheLoginScreenClearsTheFieldsThenQuits()
    {
        Run("type username retailer1", "type password secret", "click NetworkManager.OnCancel");
        Assert.Equal(("", ""), (Text("username"), Text("password")));
        // The first cancel only empties the filled fields; the second, with both fields already
        // empty, asks the engine to quit.
        Assert.False(Engine.QuitRequested);

        Run("click NetworkManager.OnCancel");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void BetAmountFillsTheActiveSlotsAndTheTotal()
    {
        Run("set GameManager.isSeriesA true", "set GameManager.isSeriesC true", "set GameManager.SeriesActive[1] true", "set GameManager.SeriesActive[5] true", "type 05 12");
        int[] slots = Object("05").GetComponent<DataStorer>().value;
        // Exactly slots 0, 2, 8 and 10 of the 40 hold 12, so the total is 4 × 12 = 48.
        Assert.Equal(new[] { 0, 2, 8, 10 }, Enumerable.Range(0, 40).Where(i => slots[i] == 12));
        Assert.Equal("48", Text("TotalText"));

        Run("type 05 ");
        Assert.Equal("0", Text("TotalText"));
    }

    [Fact]
    public void PageReturnsTheHighestSlotOnlyWithAMultiFlag()
    {
        Run("set GameManager.isSeriesB true", "set GameManager.SeriesActive[3] true", "type 07 30", "set DataStorer.isPage true", "type 07 5");
        Assert.Equal("5", Text("07"));

        // With isPage alone, 5 replaces the typed 30; with isMultiA_J also set, the field keeps 30
        // and slot 5 still holds it.
        Run("type 07 30", "set DataStorer.isPage true", "set GameManager.isMultiA_J true", "type 07 5");
        Assert.Equal("30", Text("07"));
        Assert.Equal(30, Object("07").GetComponent<DataStorer>().value[5]);
    }

    [Fact]
    public void ArrowsAndTabMoveTheFocusAndAnEdgeKeepsIt()
    {
        // UpArrow from 05 and from Row0 expect the same field back, so an edge keeps the focus.
        foreach ((string from, string key, string to) in new[]
        {
            ("05", "UpArrow", "05"), ("05", "DownArrow", "15"), ("15", "Tab", "16"), ("16", "LeftArrow", "15"), ("15", "RightArrow", "16"),
            ("Column3", "RightArrow", "Column4"), ("Column4", "LeftArrow", "Column3"), ("Row0", "UpArrow", "Row0"), ("Row0", "DownArrow", "Row1"),
        })
        {
            Run("select " + from);
            Frames();
            Run("key " + key);
            Frames(2);
            Assert.True(Focused(to), key + " from " + from + " should focus " + to);
        }
    }

    [Fact]
    public void SelectingACellHighlightsOnlyItsGroup()
    {
        Run("select 01");
        Assert.EndsWith("highlighted: 01 06 10 15 51 56 60 65", Scene.Show());

        Run("select 11");
        Assert.EndsWith("highlighted: 11 16 61 66", Scene.Show());
    }

    [Fact]
    public void DateFieldsKeepTheirBounds()
    {
        // After a frame, month 15 becomes 12, day 45 becomes 31 and year 2999 becomes the current
        // year, while day 0 or a lone minus empties the field.
        Run("type ResultMonth 15", "type StartDate 45", "type EndYear 2999", "type ResultDate 0", "type StartMonth -");
        Frames();
        Assert.Equal(("12", "31", DateTime.Now.Year.ToString()), (Text("ResultMonth"), Text("StartDate"), Text("EndYear")));
        Assert.Equal(("", ""), (Text("ResultDate"), Text("StartMonth")));
    }

    [Fact]
    public void TicketNumberFieldsTurnUpperCase()
    {
        Run("type ticketId tk00000001", "type TicketToCancel ab12");
        Frames();
        Assert.Equal(("TK00000001", "AB12"), (Text("ticketId"), Text("TicketToCancel")));
    }

    [Fact]
    public void ScreenshotWritesAPngOfTheAskedSize()
    {
        Run("click ScreenShotHandler.TakeScreenShot 120 80");
        Frames();
        byte[] png = File.ReadAllBytes(Path.Combine(Application.dataPath, "CameraSS.png"));
        // A PNG's IHDR chunk holds width and height as big-endian 32-bit numbers at bytes 16 to
        // 23, so these eight bytes read 120 and 80.
        Assert.Equal(new byte[] { 0, 0, 0, 120, 0, 0, 0, 80 }, png.Skip(16).Take(8));
    }

    [Fact]
    public void PrintExamplesSendTheTextureAndATrimmedPathToThePrinter()
    {
        Run("click LCExampleScript.printSmileButton");
        string smile = Assert.Single(Jobs("default"));
        File.Copy(smile, Path.Combine(folder, "smile.png"));

        // The path is typed with spaces on both sides; a Counter job matching the copied bytes
        // shows that the path was trimmed and the named printer used.
        Run("set LCExampleScript.printerName Counter", "type inputField   " + Path.Combine(folder, "smile.png") + "  ", "click LCExampleScript.printByPathButton");
        Assert.Equal(File.ReadAllBytes(smile), File.ReadAllBytes(Assert.Single(Jobs("Counter"))));
    }
}
