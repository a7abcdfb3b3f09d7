/*
 * Runs the maker's-games list and the Select_Menu screen against an in-process stub server that
 * stands in for every host. Each test instance writes an apps.xml catalogue and icon files into
 * its own temp folder, and the stub serves that catalogue. Every web request goes through the stub
 * as the proxy. The tests then cover the PlayerPrefs cache, the downloaded list, grid layout,
 * paging by drag, tapping apps, panel buttons, screen scaling and the XML parser.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using OurGamesAPI;
using UnityEngine;
using Xunit;

/// <summary>The maker's-games list and the Select_Menu screen, with the stand-in server in-process.</summary>
public class OurGamesTests : GameTest
{
    /// <summary>
    /// A fresh random folder per test instance keeps each test's catalogue and icons apart, so
    /// tests can rewrite apps.xml freely.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly StubServer server;

    public OurGamesTests()
    {
        Directory.CreateDirectory(folder);
        // The catalogue must exist before the stub is built on its path; tests that need another
        // size call Catalogue again before starting the menu.
        Catalogue(8);
        server = new StubServer(Path.Combine(folder, "apps.xml"));
        // Start(0) returns the port the stub listens on; making it the default proxy routes the
        // store.example and games.example URLs to the stub.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + server.Start(0));
    }

    public override void Dispose()
    {
        // The stub is stopped before the folder is deleted, so it stops using the files before
        // they are removed.
        server.Stop();
        base.Dispose();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Writes an apps list with one app per number from 1 to apps, each with a platform id 2 and a
    /// platform id 1 entry, plus one icon file per app whose text is the icon's content; apps of 0
    /// gives an empty list.
    /// </summary>
    void Catalogue(int apps)
    {
        StringBuilder xml = new StringBuilder("<apps>");
        for (int i = 1; i <= apps; i++)
        {
            // For app 8 the two entries get prices 0.89 and 1.89, store links a8 and i8, and the
            // same icon i8.png.
            xml.AppendFormat("<app id=\"{0}\" n=\"Game {0}\"><platform id=\"2\" p=\"0.{0}9\" l=\"http://store.example/a{0}\" img=\"http://games.example/i{0}.png\"/>", i);
            xml.AppendFormat("<platform id=\"1\" p=\"1.{0}9\" l=\"http://store.example/i{0}\" img=\"http://games.example/i{0}.png\"/></app>", i);
            File.WriteAllText(Path.Combine(folder, "i" + i + ".png"), "icon " + i);
        }
        File.WriteAllText(Path.Combine(folder, "apps.xml"), xml.Append("</apps>").ToString());
    }

    static void StartMenu()
    {
        Scenes.Start("Select_Menu", null);
        // The tests rely on 0.06 s of simulated time being enough for the list to load and the
        // grid to fill.
        Host.Run(0.06f);
    }

    /// <summary>
    /// Looked up again on each use, so it reflects the grid after every rebuild.
    /// </summary>
    static ui_AppObject[] Apps { get { return GameObject.Find("OurGames/GridView/Grid").GetComponentsInChildren<ui_AppObject>(); } }

    /// <summary>
    /// Press, move and release each get their own frame, so the screen sees three separate input
    /// events; y stays at 300 so only x matters.
    /// </summary>
    static void Drag(float from, float to)
    {
        Host.SetMouse(true, from, 300);
        Host.Frame();
        Host.SetMouse(true, to, 300);
        Host.Frame();
        Host.SetMouse(false, to, 300);
        Host.Frame();
    }

    [Fact]
    public void TheWorkerSeedsTheCacheDownloadsAndFallsBackToTheCache()
    {
        StartMenu();
        // Before any download the cache holds only an empty list, written when the screen starts.
        Assert.Contains("<apps />", PlayerPrefs.GetString("OurGameXMLConfig"));
        Host.ClickGUI(20, 20);
        Host.Frame();
        Assert.Contains("Name of the app Game 8 id - 8", Log);
        Assert.Contains("Supports by p_iOS Costs: 1.89", Log);
        Assert.Equal(8, OurGameManager.GetAppList().Count);
        Assert.Equal(File.ReadAllText(Path.Combine(folder, "apps.xml")), PlayerPrefs.GetString("OurGameXMLConfig"));
        string cached = PlayerPrefs.GetString("OurGameXMLConfig");
        // A cut-off catalogue makes the next parse fail, and the cached XML and list of 8 must
        // stay as they were.
        File.WriteAllText(Path.Combine(folder, "apps.xml"), "<apps><app id=\"1\"");
        Host.ClickGUI(20, 20);
        Host.Frame();
        Assert.Equal(cached, PlayerPrefs.GetString("OurGameXMLConfig"));
        Assert.Equal(8, OurGameManager.GetAppList().Count);

        // The 2-app catalogue is never served because the stub stops, so a count of 8 after the
        // reset can only come from the cached XML.
        Catalogue(2);
        server.Stop();
        Host.Reset(prefs);
        StartMenu();
        Host.ClickGUI(20, 20);
        Host.Frame();
        Assert.Equal(8, OurGameManager.GetAppList().Count);
        // The three lines for Game 8 match the three clicks, so the list is logged again both
        // times it falls back to the cache.
        Assert.Equal(3, Log.Split('\n').Count(l => l.StartsWith("Name of the app Game 8")));
    }

    [Fact]
    public void TheScreenFillsTheGridLoadsIconsAndBringsTheButtonsBack()
    {
        StartMenu();
        Assert.Equal(Enumerable.Range(1, 8).Select(i => "Game " + i), Apps.Select(a => a.GetComponentsInChildren<UILabel>()[0].text));
        // 8 apps at six per page round up to 2 pages.
        Assert.Equal(2, ui_OurGameManager.screenQuantity);
        Assert.Equal(Encoding.UTF8.GetBytes("icon 3"), ((Texture2D)Apps[2].GetComponentsInChildren<UITexture>()[0].material.mainTexture).bytes);
        Assert.Equal(new Vector3(-300, -300, 0), GameObject.Find("b_Back").transform.localPosition);
        // Apps sit 100 apart, so index 7 lands at 700 and the second page starts at 600.
        Assert.Equal(new[] { 0f, 100f, 700f }, new[] { 0, 1, 7 }.Select(i => Apps[i].transform.localPosition.x));
    }

    [Fact]
    public void ADownloadErrorOnlyLogs()
    {
        server.Stop();
        StartMenu();
        Assert.Empty(Apps);
        // With no list, the back button stays parked at -10000 instead of returning to its place.
        Assert.Equal(-10000f, GameObject.Find("b_Back").transform.localPosition.x);
        Assert.Contains("ConnectFailure", Log);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(12, 2)]
    [InlineData(13, 3)]
    public void PagesAreSixAppsRoundedUp(int apps, int pages)
    {
        Catalogue(apps);
        StartMenu();
        // An empty list still yields one page, and each page gets one indicator.
        Assert.Equal(pages, ui_OurGameManager.screenQuantity);
        Assert.Equal(pages, GameObject.Find("OurGames").GetComponentsInChildren<ui_indicator>().Length);
    }

    [Fact]
    public void AHalfPageDragTurnsThePageWithinItsBounds()
    {
        StartMenu();
        UISprite[] lights = GameObject.Find("OurGames").GetComponentsInChildren<ui_indicator>().Select(i => i.GetComponentsInChildren<UISprite>()[0]).ToArray();
        // The indicator whose sprite is blue marks the current page.
        Assert.Equal(new[] { true, false }, lights.Select(l => l.color.b > 0.9f));
        // A 250 drag snaps back and a 300 drag turns the page, so the turn threshold lies between
        // them.
        Drag(500, 250);
        Host.Run(1f);
        Assert.Equal(0f, GameObject.Find("OurGames/GridView/Grid").transform.localPosition.x);
        Drag(500, 200);
        Host.Run(1f);
        Assert.Equal(-600f, GameObject.Find("OurGames/GridView/Grid").transform.localPosition.x);
        Assert.Equal(new[] { false, true }, lights.Select(l => l.color.b > 0.9f));
        // With 8 apps there are only two pages, so a further left drag stays on the last page.
        Drag(500, 100);
        Host.Run(1f);
        Assert.Equal(-600f, GameObject.Find("OurGames/GridView/Grid").transform.localPosition.x);
        Drag(100, 500);
        // The grid is still moving after half a second and has settled after one.
        Host.Run(0.5f);
        Assert.InRange(GameObject.Find("OurGames/GridView/Grid").transform.localPosition.x, -600f, 0f);
        Host.Run(0.5f);
        Assert.Equal(0f, GameObject.Find("OurGames/GridView/Grid").transform.localPosition.x, 3);
        Assert.Equal(new[] { true, false }, lights.Select(l => l.color.b > 0.9f));
    }

    [Fact]
    public void AQuickTapAfterASwipeTurnsNoPage()
    {
        // 13 apps give three pages, so a third page exists and staying at -600 shows the tap
        // turned nothing.
        Catalogue(13);
        StartMenu();
        Drag(500, 200);
        Host.SetMouse(true, 300, 300);
        Host.Frame();
        Host.SetMouse(false, 300, 300);
        Host.Frame();
        Host.Run(1f);
        Assert.Equal(-600f, GameObject.Find("OurGames/GridView/Grid").transform.localPosition.x);
    }

    [Fact]
    public void TappingAnAppOpensItsStoreLinkButNotAfterASwipe()
    {
        StartMenu();
        // A 100 drag counts as a swipe and blocks the click; a zero-length drag counts as a tap.
        Drag(500, 400);
        Apps[0].gameObject.SendMessage("OnClick");
        Assert.DoesNotContain("OpenURL", Log);
        Drag(400, 400);
        Apps[1].gameObject.SendMessage("OnClick");
        // The a2 link is the platform id 2 entry, which the parser test maps to Android.
        Assert.Contains("OpenURL http://store.example/a2", Log);
    }

    [Fact]
    public void ButtonsMoveThePanelsAndLabel()
    {
        StartMenu();
        Click("b_Stats");
        Assert.Equal(new Vector3(0, 0, 1), GameObject.Find("StatsPanel").transform.localPosition);
        Assert.Equal(new Vector3(-10000, 0, 0), GameObject.Find("b_Stats").transform.localPosition);
        Assert.Equal(new Vector3(-10000, 0, 0), GameObject.Find("OurGamesLabel").transform.localPosition);
        Click("b_Back");
        Assert.Equal(new Vector3(5000, 0, 1), GameObject.Find("StatsPanel").transform.localPosition);
        Assert.Equal(new Vector3(300, -300, 0), GameObject.Find("b_Stats").transform.localPosition);
        Assert.Equal(new Vector3(0, 300, 0), GameObject.Find("OurGamesLabel").transform.localPosition);
    }

    [Fact]
    public void PanelsFollowTheScreenSize()
    {
        Host.SetScreen(512, 360);
        StartMenu();
        // At 512 by 360 the list is scaled and clipped to the values asserted here.
        Assert.Equal(new Vector3(0.8f, 0.8f, 1), GameObject.Find("OurGames").transform.localScale);
        Assert.Equal(new Vector4(0, 0, 300, 187.5f).ToString(), Get<UIPanel>("OurGames/GridView").clipRange.ToString());
        Assert.Equal(new Vector3(-5000, 0, 0), GameObject.Find("StatsPanel").transform.localPosition);
        // The GridView is moved by hand, and the next frame puts it back at zero, so its position
        // is reset every frame.
        GameObject.Find("OurGames/GridView").transform.localPosition = new Vector3(40, 0, 0);
        Host.Frame();
        Assert.Equal(Vector3.zero, GameObject.Find("OurGames/GridView").transform.localPosition);
    }

    [Fact]
    public void TheParserReadsAppsUntilABadOneAndThrowsOnMalformedXml()
    {
        // Only app 3's id is made non-numeric, so parsing stops there and keeps the two apps
        // before it.
        var apps = ParserAppGame.Parse(File.ReadAllText(Path.Combine(folder, "apps.xml")).Replace("id=\"3\" n", "id=\"x\" n"), Platforms.p_Android);
        Assert.Equal(new[] { "Game 1", "Game 2" }, apps.Select(a => a.Name));
        // App 2's entries come back in file order, platform id 2 as Android and id 1 as iOS.
        Assert.Equal(new[] { Platforms.p_Android, Platforms.p_iOS }, apps[1].platformInfo.Select(p => p.platforms).ToArray());
        Assert.Equal("http://store.example/i2", apps[1].platformInfo[1].url);
        Assert.Throws<XmlException>(() => ParserAppGame.Parse("<apps><app>", Platforms.p_Android));
    }
}
