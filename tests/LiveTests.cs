/*
 * Runs the live-TV side of the app through App's text commands. This covers signing in, opening
 * the channel list, searching and sorting it, playing channels, the programme guide, multi-screen
 * tiles, stream formats, refreshes and track choice. Each helper starts an action and waits with
 * app.Until for the expected state, usually with the progress bar hidden. News and Slot give the
 * guide title expected for the current local two-hour slot, so the guide checks depend on the
 * clock when the tests run.
 */
using System;
using System.Linq;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Live TV, guide, multi-screen, live addresses, refresh, tracks.</summary>
public class LiveTests
{
    /// <summary>
    /// Both properties read GameController.Instance on every access instead of keeping a reference.
    /// </summary>
    static GameController Game { get { return GameController.Instance; } }
    static UIController UI { get { return Game.UIControllerInstance; } }

    // Rows joins the texts of rows 0..n-1.
    static string Rows(App app, string type, int n) { return string.Join(",", Enumerable.Range(0, n).Select(i => app.Row(type + "#" + i))); }

    /// <summary>
    /// Waits until the live player is playing and the progress bar is gone, so the first channel
    /// has started before anything checks rows or the player path.
    /// </summary>
    static void OpenLive(App app)
    {
        app.Run("call ScreenHandler.OpenCatergotyListPanel Live_Stream");
        app.Until(() => Game.UMP_Live.IsPlaying && !app.Active("UIController.ProgressBar"), "the first channel playing");
    }

    /// <summary>
    /// Depends on a user saved by an earlier sign-in with remember set. It waits for that user's
    /// row, selects it, and waits for the dashboard with loading finished.
    /// </summary>
    static void PickSaved(App app)
    {
        app.Until(() => app.Exists("ManageUser#0"), "the user row");
        app.Run("call ManageUser#0.OnUserClick");
        app.Until(() => app.Active("ScreenHandler.DashBoardPanel") && !app.Active("UIController.ProgressBar"), "the dashboard");
    }

    // Menu download: confirm, loader until done (a fast answer ends it within the call), toast.
    static void Confirm(App app, string menu, string body, string done)
    {
        // Clearing first means the toast matched below can only have been logged by this menu
        // action.
        lock (Output.Lines) Output.Lines.Clear();
        app.Run("call GameController." + menu);
        Assert.Equal(body, DialogManager.Current.body);
        app.Run("dialog YES");
        Assert.True(app.Active("UIController.ProgressBar") || Output.Lines.Contains(done));
        app.Until(() => Output.Lines.Contains(done), done);
        Assert.False(app.Active("UIController.ProgressBar"));
    }

    static void InstallGuide(App app) { Confirm(app, "OnMenuUpdateEpgsClick", "Are you sure you want to download EPG?", "Toast: EPG downloaded successfully"); }

    const string Updated = "Toast: Live TV, Movies and Series updated successfully";
    static bool Red(Component c) { return c.GetComponent<Image>().color == Color.red; }

    /// <summary>
    /// There are twelve titles, one per two-hour slot starting at midnight, and Slot is the hour
    /// divided by two, from 0 to 11. For example, at 14:30 Slot is 7, so the current title is
    /// Politics Today.
    /// </summary>
    static readonly string[] News = { "World News Overnight", "Global Report", "Early Briefing", "Morning Headlines", "Business Hour",
        "World Desk", "Midday News", "Politics Today", "Science Now", "Evening News", "Documentary", "Late Edition" };
    static int Slot { get { return DateTime.Now.Hour / 2; } }

    [Fact]
    public void LiveTvListsSearchesSortsPlaysAndKeepsFavourites()
    {
        using var app = new App();
        app.SignIn("alice", "alice123", remember: true);
        PickSaved(app);
        OpenLive(app);
        // Category rows show a name and a count, and the fourth row is empty, which gives the
        // trailing comma. By default the first channel plays from a .ts address built from the
        // base URL, user, password and stream id.
        Assert.Equal("News | 3,Sports | 2,Adult Channels | 1,", Rows(app, "Categorys", 4));
        Assert.Equal(app.Provider.BaseUrl + "/live/alice/alice123/101.ts", Game.UMP_Live.Path);
        Assert.False(app.Active("GameController.liveTvLoader"));
        Assert.Equal("North News 24", Game.liveTvChannelName.text);

        app.Run("set UIController.SearchCatInputfield sport");
        app.Until(() => Rows(app, "Categorys", 2) == "Sports | 2,", "the category search");
        app.ReleasedOnReload("IPTVLiveItems#0.avatar1", "IPTVInfinityLive");
        app.Run("set UIController.SearchChannel_Text ledger");
        app.Until(() => Rows(app, "IPTVLiveItems", 2) == "LEDGER BUSINESS,", "the channel search");
        app.Run("set UIController.SearchCatInputfield ");
        app.Host.Wait(0.5f);

        // One dropdown sorts the channel rows and the category rows.
        string Sorted(int value)
        {
            app.Run("set UIController.SortLiveCategoryDropdown " + value);
            app.Host.Wait(0.5f);
            return Rows(app, "IPTVLiveItems", 3) + " / " + Rows(app, "Categorys", 3);
        }
        // The four asserts show the dropdown values: 1 reverses the provider's order, 2 sorts A to
        // Z, 3 sorts Z to A, and 0 restores the provider's order. Each value reorders the channel
        // rows and the category rows together.
        Assert.Equal("LOCAL NEWS,LEDGER BUSINESS,NORTH NEWS 24 / Adult Channels | 1,Sports | 2,News | 3", Sorted(1));
        Assert.Equal("LEDGER BUSINESS,LOCAL NEWS,NORTH NEWS 24 / Adult Channels | 1,News | 3,Sports | 2", Sorted(2));
        Assert.Equal("NORTH NEWS 24,LOCAL NEWS,LEDGER BUSINESS / Sports | 2,News | 3,Adult Channels | 1", Sorted(3));
        Assert.Equal("NORTH NEWS 24,LEDGER BUSINESS,LOCAL NEWS / News | 3,Sports | 2,Adult Channels | 1", Sorted(0));

        InstallGuide(app);
        // Playing the second row switches the path to stream 102, renames the header and marks
        // that row's button red. Playing the first row then moves the red mark back to it.
        app.Run("call IPTVLiveItems#1.OnPlayButtonClick1");
        Assert.Equal(app.Provider.BaseUrl + "/live/alice/alice123/102.ts", Game.UMP_Live.Path);
        Assert.Equal("Ledger Business", Game.liveTvChannelName.text);
        Assert.True(Red(app.Get<Button>("IPTVLiveItems#1.btnCat")));
        app.Until(() => Game.UMP_Live.IsPlaying, "the second channel");
        app.Run("call IPTVLiveItems#0.OnPlayButtonClick1");
        Assert.Equal(News[Slot], UI.NowPlaying.text);
        Assert.True(Red(app.Get<Button>("IPTVLiveItems#0.btnCat")));
        Assert.False(Red(app.Get<Button>("IPTVLiveItems#1.btnCat")));

        // Outside full screen, FullScreenButton shows or hides the button. Inside full screen it
        // leaves the button hidden. ToggleFullScreen stretches the player to anchorMax (1,1) and
        // shows both upper panels.
        app.Run("call UIController.FullScreenButton true");
        Assert.True(app.Active("UIController.btnFullScreenLive"));
        app.Run("call UIController.FullScreenButton false");
        Assert.False(app.Active("UIController.btnFullScreenLive"));
        var player = Game.umpPlayerObj_Live.GetComponent<RectTransform>();
        app.Run("call UIController.ToggleFullScreen");
        Assert.Equal(Vector2.one, player.anchorMax);
        Assert.True(app.Active("GameController.liveTvUpperPanel") && app.Active("UIController.playerUpperPanel"));
        app.Run("call UIController.FullScreenButton true");
        Assert.False(app.Active("UIController.btnFullScreenLive"));
        // The tools are still visible after 8 s and must hide within the next 4 s.
        app.Host.Wait(8f);
        Assert.True(app.Active("GameController.liveTvUpperPanel"));
        app.Until(() => !app.Active("GameController.liveTvUpperPanel"), "the tools hiding", 4);
        app.Run("call UIController.ToggleFullScreen");
        Assert.NotEqual(Vector2.one, player.anchorMax);

        // Opening another category lists its two channels, leaves the third row empty and marks
        // that category's play button red. The player keeps the stream it was already on.
        app.Run("call Categorys#1.OnClick");
        app.Until(() => Rows(app, "IPTVLiveItems", 3) == "SPORTS ONE,SPORTS EXTRA,", "the second category");
        Assert.True(Red(app.Get<Button>("Categorys#1.btnPlay")) && !Red(app.Get<Button>("Categorys#0.btnPlay")));
        Assert.EndsWith("/101.ts", Game.UMP_Live.Path);

        // The favourite survives a restart: the remembered user sees a favourites category of one
        // first, the same first channel plays, and its favourite button is still red.
        app.Run("click GameController.liveFavBtn");
        Assert.True(Red(Game.liveFavBtn));
        app.Restart();
        PickSaved(app);
        OpenLive(app);
        Assert.Equal("FAVOURITES | 1", app.Row("Categorys#0"));
        Assert.Equal("North News 24", Game.liveTvChannelName.text);
        Assert.True(Red(Game.liveFavBtn));
    }

    [Fact]
    public void LiveTvShowsNoRecordAndStreamErrors()
    {
        using var app = new App();
        app.Pick();
        OpenLive(app);
        // A search with no match shows the no-record label and empties the first row. A matching
        // search hides the label again.
        app.Run("set UIController.SearchChannel_Text nothing");
        app.Until(() => app.Active("ScreenHandler.channelList_Text") && app.Row("IPTVLiveItems#0") == "", "the no-record label");
        app.Run("set UIController.SearchChannel_Text news");
        app.Until(() => !app.Active("ScreenHandler.channelList_Text"), "the rows back");
        Assert.False(Game.liveTvError.gameObject.activeInHierarchy);
        // After the provider is disposed, the next play request fails, which shows the error text
        // and leaves the loader hidden.
        app.Provider.Dispose();
        app.Run("call IPTVLiveItems#0.OnPlayButtonClick1");
        app.Until(() => Game.liveTvError.gameObject.activeInHierarchy, "the error text");
        Assert.Equal("There was a problem while playing", Game.liveTvError.text);
        Assert.False(app.Active("GameController.liveTvLoader"));
    }

    [Fact]
    public void GuideShowsNowNextAndTheProgrammeListInLocalTime()
    {
        using var app = new App();
        app.Pick();
        OpenLive(app);
        Assert.Equal("No EPG found", UI.NowPlaying.text);
        InstallGuide(app);
        app.Run("call IPTVLiveItems#0.OnPlayButtonClick1");
        // h is the slot's start hour; times wrap at 24 and the next title wraps at 12. For
        // example, at 23:10 h is 22, so the current programme is Late Edition 22:00 - 00:00 and
        // the next is World News Overnight 00:00 - 02:00.
        int h = Slot * 2;
        Assert.Equal(News[Slot] + " > " + News[(Slot + 1) % 12], UI.NowPlaying.text + " > " + UI.nextProgramme.text);
        Assert.Equal($"{h:00}:00 - {(h + 2) % 24:00}:00", UI.NowProgrammeTime.text);
        Assert.Equal($"{(h + 2) % 24:00}:00 - {(h + 4) % 24:00}:00", UI.NextProgrammeTime.text);
        float seek = UI.LiveSlider.value;
        app.Until(() => UI.LiveSlider.value > seek, "the slider moving", 3);

        // Four header cells, then four cells a programme from yesterday 00:00; the sixth is World Desk.
        app.Run("call ScreenHandler.GenerateEpgList");
        // Four header cells and five programmes of four cells each come before the sixth
        // programme, so its cells start at 24. Cell 27 is its description, and it starts at 10:00
        // because every slot is two hours long.
        app.Until(() => app.Row("EpgTemplate#27") != null, "the guide rows");
        Assert.Equal("START TIME,END TIME,TITLE,DESCRIPTION", Rows(app, "EpgTemplate", 4));
        string day = DateTime.Today.AddDays(-1).ToString("dd-MMM-yyyy");
        Assert.Equal(day + " 10:00 | " + day + " 12:00 | World Desk", string.Join(" | ", new[] { 24, 25, 26 }.Select(i => app.Row("EpgTemplate#" + i))));
        string desc = app.Row("EpgTemplate#27");
        Assert.Equal(152, desc.Length);
        Assert.EndsWith("in the field and a look at...", desc);
    }

    [Fact]
    public void GuideMissingForAChannelAndDailyAutoUpdate()
    {
        using var app = new App();
        app.Pick();
        OpenLive(app);
        InstallGuide(app);
        app.Run("call IPTVLiveItems#2.OnPlayButtonClick1");
        Assert.Equal("Local News", Game.liveTvChannelName.text);
        Assert.Equal("No EPG found", UI.NowPlaying.text);
        app.Run("call ScreenHandler.GenerateEpgList");
        Assert.True(app.Active("ScreenHandler.EpgRecordNotFound"));

        // Both auto-updates on (the first-run default) and the last update a day old.
        var guide = Game.CurrentEPGData;
        // Going back one day plus one extra minute puts the last-update stamp just past a full
        // day.
        PlayerPrefs.SetString("ChannelAutoUpdate", DateTime.Now.AddDays(-1).AddMinutes(-1).ToString());
        lock (Output.Lines) Output.Lines.Clear();
        // With the stamp that old, opening live TV runs the update instead of showing the channel
        // panel. The update toast appears, the guide object is replaced and the category panel
        // stays closed, so the panel is opened again afterwards.
        app.Run("call ScreenHandler.OpenCatergotyListPanel Live_Stream");
        app.Until(() => Output.Lines.Contains(Updated) && Game.CurrentEPGData != guide, "the refresh");
        Assert.False(app.Active("ScreenHandler.CatergoryListPanel"));
        OpenLive(app);

        // Channel auto-update off: a day later only the guide is updated, and the next open opens.
        app.Run("set GameController.AutoUpdateToggleChannel off");
        guide = Game.CurrentEPGData;
        PlayerPrefs.SetString("ChannelAutoUpdate", DateTime.Now.AddDays(-1).AddMinutes(-1).ToString());
        app.Run("call ScreenHandler.OpenCatergotyListPanel Live_Stream");
        app.Until(() => Game.CurrentEPGData != guide && !app.Active("UIController.ProgressBar"), "the guide update");
        OpenLive(app);
    }

    [Fact]
    public void MultiScreenPlaysTilesFullScreensAndStops()
    {
        using var app = new App();
        app.Pick();
        // For each tile, SetScreen picks the target tile, the live list opens, and playing row
        // tile minus one returns to the tiles with the list closed. The text that app.Run returns
        // for that call must not contain "inactive".
        app.Run("call GameController.ShowMultiScreen");
        InstallGuide(app);
        foreach (int tile in new[] { 1, 2 })
        {
            app.Run("call GameController.SetScreen " + tile);
            OpenLive(app);
            Assert.DoesNotContain("inactive", app.Run("call IPTVLiveItems#" + (tile - 1) + ".OnPlayButtonClick1"));
            Assert.True(app.Active("GameController.MultiScreenPanel") && !app.Active("ScreenHandler.CatergoryListPanel"));
        }
        app.Until(() => Game.UMP_MultiScreen1.IsPlaying && Game.UMP_MultiScreen2.IsPlaying, "both tiles playing");
        Assert.Equal("North News 24", Game.MSChannelName1.text);
        Assert.Equal("Ledger Business", Game.MSChannelName2.text);
        // Tile one reads the guide just like the single player does. Tile two only has to show
        // some guide title.
        Assert.Equal(News[Slot] + " > " + News[(Slot + 1) % 12], Game.MS1NowPlaying.text + " > " + Game.MS1nextProgramme.text);
        Assert.NotEqual("No EPG found", Game.MS2NowPlaying.text);
        Assert.False(app.Active("GameController.MSProgressBar1") || app.Active("GameController.MSProgressBar2"));

        var tile1 = Game.PanelMS1.GetComponent<RectTransform>();
        var icons = Game.UIControllerInstance.imgMuteUnmute;
        // Full screen stretches tile one to anchorMax (1,1) and shows its upper and lower panels,
        // and the mute toggle switches between the two icons. Leaving full screen restores the
        // tile's fixed anchor and hides the panels without stopping either tile.
        app.Run("call GameController.MSToggleFullScreen 1");
        Assert.Equal(Vector2.one, tile1.anchorMax);
        Assert.True(app.Active("GameController.MSUpperPanel1") && app.Active("GameController.MSLowerPanel1"));
        app.Run("click GameController.MSMuteToggle1");
        Assert.Same(icons[0], Game.MSMuteToggle1.GetComponent<Image>().sprite);
        app.Run("click GameController.MSMuteToggle1");
        Assert.Same(icons[1], Game.MSMuteToggle1.GetComponent<Image>().sprite);
        Assert.NotSame(icons[0], icons[1]);
        app.Run("call GameController.MSToggleFullScreen 1");
        Assert.Equal(new Vector2(0.477f, 0.9490001f), tile1.anchorMax);
        Assert.False(app.Active("GameController.MSUpperPanel1"));
        app.Until(() => Game.UMP_MultiScreen1.IsPlaying && Game.UMP_MultiScreen2.IsPlaying, "both tiles playing again");

        app.Run("call GameController.StopAllScreenVideos");
        // All four tile players end up stopped, including the two that were never used.
        Assert.All(new[] { Game.UMP_MultiScreen1, Game.UMP_MultiScreen2, Game.UMP_MultiScreen3, Game.UMP_MultiScreen4 }, p => Assert.Equal("stopped", p.State));
    }

    [Fact]
    public void StreamFormatChangesTheLiveAddress()
    {
        using var app = new App();
        app.Pick();
        // Format toggle 0 drops the live segment and the extension from the address. Toggle 2
        // gives a live address ending in .m3u8, which takes effect from the next play.
        app.Run("set GameController.StreamFormatToggle[0] on");
        OpenLive(app);
        Assert.Equal(app.Provider.BaseUrl + "/alice/alice123/101", Game.UMP_Live.Path);
        app.Run("set GameController.StreamFormatToggle[2] on");
        app.Run("call IPTVLiveItems#1.OnPlayButtonClick1");
        Assert.Equal(app.Provider.BaseUrl + "/live/alice/alice123/102.m3u8", Game.UMP_Live.Path);
        app.Until(() => Game.UMP_Live.IsPlaying, "the .m3u8 stream");
    }

    [Fact]
    public void RefreshDownloadsTheChannelsAgain()
    {
        using var app = new App();
        app.Pick();
        // The channel data captured before the refresh must be a different instance afterwards,
        // and the downloading toast must appear during the same confirm call.
        var channels = Game.CurrentUserChannels;
        Confirm(app, "OnMenuUpdateChannelsClick", "Are you sure you want to update Live TV, Movies & Series?", Updated);
        Assert.Contains("Toast: Downloading Live TV, Movies & Series...", Output.Lines);
        Assert.NotSame(channels, Game.CurrentUserChannels);
    }

    [Fact]
    public void PlayerSettingsListAndChooseTheStreamTracks()
    {
        using var app = new App();
        app.Pick();
        OpenLive(app);
        app.Run("call VideoPanelChannel.OpenPlayerSettings");
        Assert.True(app.Active("ScreenHandler.PlayerSettingsPanel"));
        // The first stream lists four track rows, and clicking rows 1 and 3 gives subtitle Spanish
        // and audio French, as the player's show line reports.
        Assert.Equal("English,Spanish,English,French", Rows(app, "SubtitleAudioTrackTemplate", 4));
        app.Run("click SubtitleAudioTrackTemplate#1");
        app.Run("click SubtitleAudioTrackTemplate#3");
        Assert.Matches(@"player \S+: playing \S+/101\.ts .* subtitle Spanish audio French", app.Run("show"));

        // A stream with one audio track and no subtitles.
        app.Run("call IPTVLiveItems#1.OnPlayButtonClick1");
        app.Until(() => Game.UMP_Live.IsPlaying, "the second channel");
        app.Run("call VideoPanelChannel.OpenPlayerSettings");
        // One frame lets the track list rebuild for the new stream, which leaves a single row
        // followed by an empty second row.
        app.Host.Frame();
        Assert.Equal("English,", Rows(app, "SubtitleAudioTrackTemplate", 2));
    }
}
