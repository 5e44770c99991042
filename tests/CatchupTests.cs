/*
 * Checks the catch-up screens against the provider stub's own listings: the tests fetch
 * get_simple_data_table directly, rebuild the expected days and programme rows with Days and
 * ProgrammeRows, and compare them with the rows the app prints through show. The flow always goes
 * category list, then channel (OpenCatchup, OpenChannel), then day, then programme, and ends with
 * timeshift playback. Catalog rewrites passed to App switch the archive off to test the empty
 * cases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using UnityEngine;
using Xunit;

/// <summary>Catch-up: archived channels, days, programmes and timeshift playback.</summary>
public class CatchupTests
{
    static GameController Game { get { return GameController.Instance; } }

    // The texts of every row of one kind as `show` prints them.
    static List<string> Rows(App app, string type)
    {
        string head = "row " + type + "#";
        return app.Run("show").Split('\n').Where(l => l.StartsWith(head)).Select(l => l.Substring(l.IndexOf(": ") + 2)).ToList();
    }

    // A programme as the provider lists it.
    record Show(string Title, DateTime Start, DateTime End, bool NowPlaying, bool Archived)
    {
        /// <summary>
        /// Mirrors a programme row's text, e.g. "MORNING NEWS | 06:00 - 07:00".
        /// </summary>
        public string Text { get { return Title.ToUpper() + " | " + Start.ToString("HH:mm") + " - " + End.ToString("HH:mm"); } }
    }

    // The provider's own listings of a channel, to hold the lists against.
    static List<Show> Listings(App app, int streamId)
    {
        // The stub returns base64 titles and local start and end times in "yyyy-MM-dd HH:mm:ss",
        // which DateTime.Parse reads back as local times; now_playing and has_archive arrive as 0
        // or 1.
        string url = app.Provider.BaseUrl + "/player_api.php?username=alice&password=alice123&action=get_simple_data_table&stream_id=" + streamId;
        using var http = new HttpClient();
        using var json = JsonDocument.Parse(http.GetStringAsync(url).Result);
        return json.RootElement.GetProperty("epg_listings").EnumerateArray().Select(l => new Show(
            Encoding.UTF8.GetString(Convert.FromBase64String(l.GetProperty("title").GetString())),
            DateTime.Parse(l.GetProperty("start").GetString()), DateTime.Parse(l.GetProperty("end").GetString()),
            l.GetProperty("now_playing").GetInt32() == 1, l.GetProperty("has_archive").GetInt32() == 1)).ToList();
    }

    // Finished, archived programmes by day, newest day first, each day in time order.
    static List<(string Key, List<Show> Shows)> Days(List<Show> shows)
    {
        // Sorting by End before grouping keeps each day in time order, because GroupBy keeps the
        // order of its source; the day key is the start date as dd-MMM-yyyy.
        return shows.Where(s => !s.NowPlaying && s.Archived).OrderBy(s => s.End).GroupBy(s => s.Start.Date)
            .OrderByDescending(g => g.Key).Select(g => (g.Key.ToString("dd-MMM-yyyy"), g.ToList())).ToList();
    }

    // The programme rows a day shows: two a row.
    static List<string> ProgrammeRows(IEnumerable<Show> day)
    {
        // Pairs consecutive programmes by index / 2: shows A, B, C give "A | B" and then "C".
        return day.Select((s, i) => (s, i)).GroupBy(x => x.i / 2).Select(g => string.Join(" | ", g.Select(x => x.s.Text))).ToList();
    }

    static void OpenCatchup(App app)
    {
        app.Run("call ScreenHandler.OpenCatergotyListPanel CatchupCategory");
        // Waits until the first row has text and the progress bar has gone, since the list fills
        // after a download.
        app.Until(() => app.Row("IPTVCatchupCatItems#0") is string r && r != "" && !app.Active("UIController.ProgressBar"), "the archived channels");
    }

    static void OpenChannel(App app, string slot)
    {
        app.Run("call IPTVCatchupCatItems#0.OnPlayButtonClick" + slot);
        app.Until(() => app.Row("IPTVCatchupItems#0") is string r && r != "" && !app.Active("UIController.ProgressBar"), "the programmes");
    }

    [Fact]
    public void CatchupListsArchivedChannelsDaysAndProgrammesAndPlaysThroughTimeshift()
    {
        using var app = new App();
        app.Pick();
        OpenCatchup(app);
        // Only one category holds archived channels, and its row shows the channel count.
        Assert.Equal(new[] { "News | 2" }, Rows(app, "Categorys"));
        Assert.Equal("<size=50>CATCHUP |</size> News", app.Text("UIController.CatchupHeading"));
        Assert.Equal("NORTH NEWS 24 | LEDGER BUSINESS", app.Row("IPTVCatchupCatItems#0"));
        // Each sort index has its own expected first row; the test polls because the list is
        // rebuilt after the dropdown changes.
        foreach (var (sort, first) in new[] { (2, "LEDGER BUSINESS | NORTH NEWS 24"), (3, "NORTH NEWS 24 | LEDGER BUSINESS"), (1, "LEDGER BUSINESS | NORTH NEWS 24"), (0, "NORTH NEWS 24 | LEDGER BUSINESS") })
        {
            app.Run("set UIController.SortCatchupDropdown " + sort);
            app.Until(() => app.Row("IPTVCatchupCatItems#0") == first, "sort order " + sort);
        }
        app.ReleasedOnReload("IPTVCatchupCatItems#0.avatar1", "IPTVInfinityCatchupCat");
        // Channel search narrows the row to matching names; a search with no match shows the
        // empty-list text instead. The category search then hides the only category, and clearing
        // it brings the row back.
        app.Run("set UIController.SearchCatchupInputField ledger");
        app.Until(() => app.Row("IPTVCatchupCatItems#0") == "LEDGER BUSINESS", "the channel found");
        app.Run("set UIController.SearchCatchupInputField xyz");
        app.Until(() => app.Active("ScreenHandler.CatchupchannelList_Text"), "no channel found");
        app.Run("set UIController.SearchCatchupInputField ");
        app.Run("set UIController.SearchCatchupCatInputfield sport");
        app.Until(() => Rows(app, "Categorys").Count == 0, "no category with archive");
        app.Run("set UIController.SearchCatchupCatInputfield ");
        app.Until(() => Rows(app, "Categorys").Count == 1, "the category row again");

        // Slot 1 of the first row is North News 24, stream 101; the heading ends with the newest
        // day and the first row holds that day's first two programmes.
        OpenChannel(app, "1");
        var days = Days(Listings(app, 101));
        Assert.EndsWith("North News 24 | " + days[0].Key, app.Text("UIController.CatchupChannelHeading"));
        Assert.Equal(ProgrammeRows(days[0].Shows)[0], app.Row("IPTVCatchupItems#0"));

        // Categorys#0 is not a day, so Categorys#2 is the second day in the list.
        app.Run("click Categorys#2.btnPlay");
        app.Until(() => app.Text("UIController.CatchupChannelHeading").EndsWith("North News 24 | " + days[1].Key), "the second day");
        Assert.Equal(ProgrammeRows(days[1].Shows)[0], app.Row("IPTVCatchupItems#0"));

        app.Run("call IPTVCatchupItems#0.OnPlayButtonClick1");
        app.Until(() => Game.UMP_Other.IsPlaying, "the programme playing");
        Show show = days[1].Shows[0];
        // Minutes are the programme length and the start is local time, e.g. a 06:00–06:30 show
        // gives /timeshift/alice/alice123/30/yyyy-MM-dd:06-00/101.ts; the stub answers with length
        // 30 × 60000 ms, which the player shows as 00:30:00.
        Assert.Equal(app.Provider.BaseUrl + "/timeshift/alice/alice123/" + (show.End - show.Start).TotalMinutes + "/" + show.Start.ToString("yyyy-MM-dd:HH-mm") + "/101.ts", Game.UMP_Other.Path);
        Assert.Equal((show.End - show.Start).ToString(@"hh\:mm\:ss"), app.Text("UIController.MediaTotalTimeCat"));
        Assert.False(app.Active("UIController.PlayerErrorText"));

        app.Run("call ScreenHandler.BackCatchupChannelListPanelToCatchupCategory");
        Assert.False(app.Active("ScreenHandler.CatchupChannelListPanel"));
        Assert.True(app.Active("ScreenHandler.CatchupCatergoryListPanel"));
        Assert.Equal("NORTH NEWS 24 | LEDGER BUSINESS", app.Row("IPTVCatchupCatItems#0"));
    }

    [Fact]
    public void DaysHoldOnlyFinishedArchivedProgrammesNewestDayFirst()
    {
        using var app = new App();
        app.Pick();
        OpenCatchup(app);
        OpenChannel(app, "2");
        var shows = Listings(app, 102);
        // The listings include a programme that is on now and one that has not been archived, so
        // the day filter is really exercised.
        Assert.Contains(shows, s => s.NowPlaying);
        Assert.Contains(shows, s => !s.NowPlaying && !s.Archived);
        var days = Days(shows);
        // Each day row shows its key and programme count, after the first row, which is not a day.
        Assert.Equal(days.Select(d => d.Key + " | " + d.Shows.Count), Rows(app, "Categorys").Skip(1));
        Assert.DoesNotContain(shows.First(s => s.NowPlaying).Text, string.Join(" | ", Rows(app, "IPTVCatchupItems")));
        for (int i = 0; i < days.Count; i++)
        {
            app.Run("click Categorys#" + (i + 1) + ".btnPlay");
            app.Host.Frame();
            Assert.EndsWith("Ledger Business | " + days[i].Key, app.Text("UIController.CatchupChannelHeading"));
            // Blank rows are dropped because an odd number of programmes can leave an empty slot.
            Assert.Equal(ProgrammeRows(days[i].Shows), Rows(app, "IPTVCatchupItems").Where(r => r != ""));
        }
    }

    [Fact]
    public void WithoutArchivedChannelsOrListingsNoCatchupIsFound()
    {
        // Every channel loses its archive, so picking catch-up toasts and stays on the dashboard.
        using (var app = new App(catalog: c => c.Replace("\"tv_archive\": 1", "\"tv_archive\": 0")))
        {
            app.Pick();
            lock (Output.Lines) Output.Lines.Clear();
            app.Run("call ScreenHandler.OpenCatergotyListPanel CatchupCategory");
            app.Host.Wait(0.5f);
            Assert.Contains("Toast: NO CATCHUP FOUND", Output.Lines);
            Assert.False(app.Active("ScreenHandler.CatchupCatergoryListPanel"));
            Assert.True(app.Active("ScreenHandler.DashBoardPanel"));
        }
        // Ledger Business keeps an archive but lists nothing in it; North News 24 was opened before.
        using (var app = new App(catalog: c => c.Replace("\"tv_archive_duration\": 3, \"audio\"", "\"tv_archive_duration\": 0, \"audio\"")))
        {
            // With a zero-day window the stub lists only today, and has_archive needs a show to
            // end by now and start at or after now, so Ledger Business has nothing archived.
            app.Pick();
            OpenCatchup(app);
            OpenChannel(app, "1");
            app.Run("call ScreenHandler.BackCatchupChannelListPanelToCatchupCategory");
            lock (Output.Lines) Output.Lines.Clear();
            app.Run("call IPTVCatchupCatItems#0.OnPlayButtonClick2");
            app.Until(() => Output.Lines.Contains("Toast: NO CATCHUP FOUND"), "the toast");
            // The wait lets the app finish reacting to the toast; it must stay on the category
            // list, with no programme rows and no progress bar.
            app.Host.Wait(0.6f);
            Assert.False(app.Active("ScreenHandler.CatchupChannelListPanel"));
            Assert.True(app.Active("ScreenHandler.CatchupCatergoryListPanel"));
            Assert.Single(Rows(app, "Categorys"));
            Assert.Empty(Rows(app, "IPTVCatchupItems"));
            Assert.False(app.Active("UIController.ProgressBar"));
        }
    }
}
