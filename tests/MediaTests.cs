/*
 * Exercises the movie and series screens end to end through App commands. This covers category
 * lists, grid rows of four titles, search and sort, information panels with star ratings and
 * images, favourites that survive a restart, and playback with next, previous, seeking and resume.
 * Each helper starts a call and then waits with app.Until for the expected row, panel or player
 * path, with the progress bar hidden. Some tests pass a catalog function to App that rewrites the
 * provider's JSON listing first, to change ratings, break a cover path or drop a container.
 */
using System.IO;
using System.Linq;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Movies and series: categories, grids, info screens, favourites, playback with resume.</summary>
public class MediaTests
{
    static GameController Game { get { return GameController.Instance; } }

    /// <summary>
    /// Joins the first two category rows, each shown as a name and a count.
    /// </summary>
    static string Categories(App app) { return app.Row("Categorys#0") + " / " + app.Row("Categorys#1"); }

    /// <summary>
    /// Reads the text of each field under the owner address and joins them with " | " in the order
    /// given.
    /// </summary>
    static string Texts(App app, string owner, params string[] fields) { return string.Join(" | ", fields.Select(f => app.Text(owner + "." + f))); }

    /// <summary>
    /// Uses activeInHierarchy, so an object under a hidden parent counts as not shown.
    /// </summary>
    static bool Shown(App app, string address) { return app.Get<Component>(address).gameObject.activeInHierarchy; }

    /// <summary>
    /// Counts only stars whose own object is active, using their sprite names, and returns an empty
    /// string when none are active.
    /// </summary>
    static string Stars(App app, string address)
    {
        return string.Join(" ", app.Get<Image[]>(address).Where(i => i.gameObject.activeSelf).Select(i => i.sprite.name));
    }

    static void Open(App app, string type, string row = "IPTVMovieItems#0")
    {
        app.Run("call ScreenHandler.OpenCatergotyListPanel " + type);
        app.Until(() => app.Row(row) != null && !app.Active("UIController.ProgressBar"), type);
    }

    static void Info(App app, string call, string panel = "ScreenHandler.MovieInfoPanel")
    {
        app.Run("call " + call);
        app.Until(() => app.Active(panel) && !app.Active("UIController.ProgressBar"), "the info screen");
    }

    /// <summary>
    /// Every slash in file is replaced, so file must contain exactly one. For example,
    /// "movie/201.mp4" becomes the base URL, then "/movie/", user, "/", password and "/201.mp4".
    /// The helper waits until the other-media player is on that exact path and playing.
    /// </summary>
    static void Play(App app, string call, string file)  // file: "movie/201.mp4"
    {
        string path = app.Provider.BaseUrl + "/" + file.Replace("/", "/alice/alice123/");
        app.Run("call " + call);
        app.Until(() => Game.UMP_Other.Path == path && Game.UMP_Other.IsPlaying, path);
    }

    static void Episodes(App app, string call)
    {
        app.Run("call " + call);
        app.Until(() => app.Row("IPTVEpisodeItems#0") != null && !app.Active("UIController.ProgressBar"), "the episodes");
    }

    // Signs in again after a restart, removes the favourite the info screen still shows, refreshes.
    static void RestartAndRemoveFavourite(App app, bool movie)
    {
        string type = movie ? "Movie_Stream" : "Series_Stream", row = movie ? "IPTVMovieItems#0" : "IPTVSeriesItems#0", info = row + ".OnInfoButtonClick1";
        string owner = movie ? "MovieInformation" : "SeriesInformation", panel = movie ? "ScreenHandler.MovieInfoPanel" : "ScreenHandler.SeriesInfoPanel";
        // After the restart the favourite is still listed and the info screen offers removal. The
        // favourites category is checked as gone only after a full update through the menu,
        // waiting on IsUpdationCompleted.
        app.Restart();
        app.Pick();
        Open(app, type, row);
        Assert.Equal("FAVOURITES | 1", app.Row("Categorys#0"));
        Info(app, info, panel);
        Assert.True(Shown(app, owner + ".RemoveToFavBtn"));
        app.Run("click " + owner + ".RemoveToFavBtn");
        app.Until(() => Shown(app, owner + ".AddToFavBtn"), "the add button");
        app.Run("call GameController.OnMenuUpdateChannelsClick");
        app.Run("dialog YES");
        app.Until(() => Game.IsUpdationCompleted, "the refresh");
        Open(app, type, row);
        Assert.NotEqual("FAVOURITES | 1", app.Row("Categorys#0"));
        Info(app, info, panel);
        Assert.True(Shown(app, owner + ".AddToFavBtn"));
    }

    [Fact]
    public void MoviesBrowseInfoFavouritesAndPlay()
    {
        using var app = new App();
        app.Pick();
        Open(app, "Movie_Stream");
        // Each movie row holds up to four titles, so Action's five movies fill one row and put one
        // title on the next.
        Assert.Equal("Action | 5 / Drama | 2", Categories(app));
        Assert.Equal("STEEL HORIZON | NIGHT RUNNER | LAST CHECKPOINT | IRON COAST", app.Row("IPTVMovieItems#0"));
        Assert.Equal("ZERO HOUR PROTOCOL", app.Row("IPTVMovieItems#1"));
        app.ReleasedOnReload("IPTVMovieItems#0.avatar1", "IPTVInfinityMovie");
        app.Run("set UIController.SearchMovInputField night");
        app.Until(() => app.Row("IPTVMovieItems#0") == "NIGHT RUNNER", "the search result");
        // Sorting shows the whole category again, so the earlier search no longer narrows the
        // rows. As asserted, 2 is A to Z, and 3 is Z to A and also reverses the categories so
        // Drama comes first. 1 is newest first, and 0 restores the provider's order.
        app.Run("set UIController.SortMoviesDropdown 2");
        app.Until(() => app.Row("IPTVMovieItems#0") == "IRON COAST | LAST CHECKPOINT | NIGHT RUNNER | STEEL HORIZON", "A to Z");
        app.Run("set UIController.SortMoviesDropdown 3");
        app.Until(() => app.Row("IPTVMovieItems#0") == "ZERO HOUR PROTOCOL | STEEL HORIZON | NIGHT RUNNER | LAST CHECKPOINT", "Z to A");
        Assert.Equal("Drama | 2", app.Row("Categorys#0"));
        app.Run("set UIController.SortMoviesDropdown 1");
        app.Until(() => app.Row("IPTVMovieItems#0") == "IRON COAST | NIGHT RUNNER | STEEL HORIZON | ZERO HOUR PROTOCOL", "newest first");
        app.Run("set UIController.SortMoviesDropdown 0");
        app.Until(() => app.Row("IPTVMovieItems#0").StartsWith("STEEL"), "the provider's order");

        Info(app, "IPTVMovieItems#0.OnInfoButtonClick1");
        Assert.Equal("STEEL HORIZON | A pilot grounded for good gets one last mission over hostile sea. | Mara Quinn | 01:53:00 | 2019-06-14 | Action, Thriller | Leo Grant, Ada Moreno, Sam Park",
            Texts(app, "MovieInformation", "MovieName", "Description", "DirectedBy", "Duration", "Releasedate", "Genre", "StarCast"));
        // The stars show half the score: 7.4 halves to 3.7, which is shown as four full stars.
        Assert.Equal("fullstar fullstar fullstar fullstar", Stars(app, "MovieInformation.MovieRating"));         // 7.4
        // Both images must have loaded a texture 2 pixels wide before they are checked as shown.
        app.Until(() => app.Get<Image>("MovieInformation.movieImage").sprite?.texture?.width == 2
            && app.Get<Image>("MovieInformation.backdropImage").sprite?.texture?.width == 2, "the cover and backdrop");
        Assert.True(Shown(app, "MovieInformation.movieImage") && Shown(app, "MovieInformation.backdropImage"));
        app.Run("click MovieInformation.AddToFavBtn");
        app.Until(() => Shown(app, "MovieInformation.RemoveToFavBtn") && !Shown(app, "MovieInformation.AddToFavBtn"), "the remove button");
        // Reopening the movie list puts the new favourites category first, with a count of one.
        Open(app, "Movie_Stream");
        Assert.Equal("FAVOURITES | 1", app.Row("Categorys#0"));
        RestartAndRemoveFavourite(app, true);

        var player = Game.UMP_Other;
        // Player times are in milliseconds. About 1.2 s in, forward lands at 31 to 33 s, roughly
        // 30 s further on, and backward then lands at 21 to 23 s, 10 s back. The time label shows
        // whole seconds.
        Play(app, "IPTVMovieItems#0.OnPlayButtonClick1", "movie/201.mp4");
        Assert.False(app.Active("UIController.PlayerProgressBar"));
        app.Host.Wait(1.2f);
        Assert.Equal("00:00:01 | 01:53:00", Texts(app, "UIController", "MediaPlayedTime", "MediaTotalTime"));
        app.Run("call GameController.ForwardBackwardPlayerPosition true");
        Assert.InRange(player.Time, 31000, 33000);
        app.Run("call GameController.ForwardBackwardPlayerPosition false");
        Assert.InRange(player.Time, 21000, 23000);
        app.Run("call GameController.PlayPause");
        Assert.Equal("paused", player.State);
        app.Run("call GameController.PlayPause");
        Assert.True(player.IsPlaying);
        // Next and previous move along the category's order, from 201 to 202 and back again.
        Play(app, "GameController.PlayNextVideo", "movie/202.mkv");
        Assert.Equal("Night Runner", app.Text("UIController.OnPlayerMovieName"));
        Play(app, "GameController.PlayPreviousVideo", "movie/201.mp4");
        app.Host.Wait(1f);
        // Escape closes the player after about a second of play. Playing the same movie again
        // opens a dialog, titled with the movie, that offers to resume.
        app.Run("key Escape");
        Assert.False(app.Active("GameController.umpPlayerObj_Other"));
        app.Run("call IPTVMovieItems#0.OnPlayButtonClick1");
        Assert.Equal("Steel Horizon | Do you want to resume?", DialogManager.Current.title + " | " + DialogManager.Current.body);
    }

    [Fact]
    public void NextAndPreviousMovieStayInsideTheCategory()
    {
        using var app = new App();
        app.Pick();
        Open(app, "Movie_Stream");
        app.Run("click Categorys#1.btnPlay");
        app.Until(() => app.Row("IPTVMovieItems#0") == "QUIET ORCHARD | LETTERS TO MARSEILLE", "the drama movies");
        // Drama holds two movies, and the second button of the first row plays the last one, 207.
        // Next at the end leaves the path unchanged, and previous at the start stays on 206, so
        // neither wraps around.
        Play(app, "IPTVMovieItems#0.OnPlayButtonClick2", "movie/207.mkv");
        app.Run("call GameController.PlayNextVideo");
        app.Host.Wait(0.5f);
        Assert.EndsWith("/207.mkv", Game.UMP_Other.Path);
        Play(app, "GameController.PlayPreviousVideo", "movie/206.mp4");
        Play(app, "GameController.PlayPreviousVideo", "movie/206.mp4");
    }

    [Fact]
    public void SeriesBrowseInfoFavouritesSeasonsAndEpisodes()
    {
        using var app = new App();
        app.Pick();
        Open(app, "Series_Stream", "IPTVSeriesItems#0");
        Assert.Equal("Comedy | 1 / Crime | 1", Categories(app));
        Assert.Equal("PAPER TRAIL", app.Row("IPTVSeriesItems#0"));
        app.ReleasedOnReload("IPTVSeriesItems#0.avatar1", "IPTVInfinitySeries");
        Episodes(app, "IPTVSeriesItems#0.OnPlayButtonClick1");
        // Episodes open grouped into seasons shown as categories, three episodes each. Going back
        // from episodes opened from the list returns to the series list with the info panel
        // closed.
        Assert.Equal("Season 1 | 3 / Season 2 | 3", Categories(app));
        app.Run("call ScreenHandler.BackFromEpisode");
        Assert.True(app.Active("ScreenHandler.SeriesListPanel"));
        Assert.False(app.Active("ScreenHandler.EpisodePanel") || app.Active("ScreenHandler.SeriesInfoPanel"));

        Info(app, "IPTVSeriesItems#0.OnInfoButtonClick1", "ScreenHandler.SeriesInfoPanel");
        Assert.Equal("Paper Trail | Life at a small paper company. | Greg Mills | 2020-03-24 | Comedy | Jon Hart, Pia Lee, Dirk Shaw",
            Texts(app, "SeriesInformation", "SeriesName", "Description", "DirectedBy", "Releasedate", "Genre", "StarCast"));
        // 8.1 halves to 4.05, which is shown as four full stars and a half star.
        Assert.Equal("fullstar fullstar fullstar fullstar halfStar", Stars(app, "SeriesInformation.SeriesRating"));
        app.Until(() => Shown(app, "SeriesInformation.SeriesImage") && app.Get<Image>("SeriesInformation.backdropImage").sprite?.texture?.width == 2, "the images");
        app.Run("click SeriesInformation.AddToFavBtn");
        app.Until(() => Shown(app, "SeriesInformation.RemoveToFavBtn"), "the remove button");
        RestartAndRemoveFavourite(app, false);

        // Opening the season from the info screen closes the info panel. Going back later returns
        // to both the info panel and the list.
        app.Run("click SeriesInformation.SeasonButton");
        app.Until(() => app.Row("IPTVEpisodeItems#0") == "FIRST DAY | TRAINING DAY TROUBLE | THE NEW PLAN", "the first season");
        Assert.False(app.Active("ScreenHandler.SeriesInfoPanel"));
        app.ReleasedOnReload("IPTVEpisodeItems#0.avatar1", "IPTVInfinityEpisode");
        app.Run("click Categorys#1.btnPlay");
        app.Until(() => app.Row("IPTVEpisodeItems#0") == "AWARDS NIGHT | POLICY WEEK | DESK GAMES", "the second season");
        app.Run("set UIController.SearchEpisodeInputField desk");
        app.Until(() => app.Row("IPTVEpisodeItems#0") == "DESK GAMES", "the search result");
        // Sort 2 orders by title and, like the movie sort, shows the whole season again despite
        // the search. Sort 0 restores the provider's order.
        app.Run("set UIController.SortEpisodeDropdown 2");
        app.Until(() => app.Row("IPTVEpisodeItems#0") == "AWARDS NIGHT | DESK GAMES | POLICY WEEK", "title order");
        app.Run("set UIController.SortEpisodeDropdown 0");
        app.Until(() => app.Row("IPTVEpisodeItems#0") == "AWARDS NIGHT | POLICY WEEK | DESK GAMES", "the provider's order");
        // Episode addresses use the series path and the episode stream id, and next and previous
        // move from 1004 to 1005 and back.
        Play(app, "IPTVEpisodeItems#0.OnPlayButtonClick1", "series/1004.mkv");
        Assert.Equal("Awards Night", app.Text("UIController.OnPlayerMovieName"));
        Play(app, "GameController.PlayNextVideo", "series/1005.mkv");
        Play(app, "GameController.PlayPreviousVideo", "series/1004.mkv");
        app.Run("key Escape");
        app.Run("call ScreenHandler.BackFromEpisode");
        Assert.True(app.Active("ScreenHandler.SeriesInfoPanel") && app.Active("ScreenHandler.SeriesListPanel"));
        Assert.False(app.Active("ScreenHandler.EpisodePanel"));
    }

    [Fact]
    public void RatingShowsHalfTheScoreInStars()
    {
        // Night Runner is rated a whole 7, Harbor Detectives not at all, and its cover is not found.
        using var app = new App(catalog: c => c.Replace("\"rating\": \"6.1\"", "\"rating\": \"7.0\"").Replace("\"rating\": \"7.2\"", "\"rating\": \"\"")
            .Replace("images/series302.png", "missing/series302.png"));
        app.Pick();
        Open(app, "Movie_Stream");
        Info(app, "IPTVMovieItems#0.OnInfoButtonClick3");
        // These asserts trace the halving: 8.2 gives 4.1 and 6.8 gives 3.4, both shown with a half
        // star after the whole stars. 5.5 gives 2.75, shown as three full stars, and 7.0 gives
        // 3.5, shown as three and a half.
        Assert.Equal("fullstar fullstar fullstar fullstar halfStar", Stars(app, "MovieInformation.MovieRating"));  // 8.2
        Info(app, "IPTVMovieItems#0.OnInfoButtonClick4");
        Assert.Equal("fullstar fullstar fullstar", Stars(app, "MovieInformation.MovieRating"));                     // 5.5
        Info(app, "IPTVMovieItems#1.OnInfoButtonClick1");
        Assert.Equal("fullstar fullstar fullstar halfStar", Stars(app, "MovieInformation.MovieRating"));            // 6.8
        Info(app, "IPTVMovieItems#0.OnInfoButtonClick2");
        Assert.Equal("fullstar fullstar fullstar halfStar", Stars(app, "MovieInformation.MovieRating"));            // 7.0

        Open(app, "Series_Stream", "IPTVSeriesItems#0");
        Info(app, "IPTVSeriesItems#0.OnInfoButtonClick1", "ScreenHandler.SeriesInfoPanel");
        Assert.Equal("fullstar fullstar fullstar fullstar halfStar", Stars(app, "SeriesInformation.SeriesRating"));  // 8.1
        Open(app, "Series_Stream", "IPTVSeriesItems#0");
        app.Run("click Categorys#1.btnPlay");
        app.Until(() => app.Row("IPTVSeriesItems#0") == "HARBOR DETECTIVES", "the crime series");
        app.Host.Wait(1f);  // the cover's error page is neither shown nor cached
        // The missing cover must not end up as the 8-pixel texture, and no cache file may be
        // written for it. The file pattern follows the cover path with its slash and dot removed.
        Assert.NotEqual(8, app.Get<Image>("IPTVSeriesItems#0.avatar1").sprite?.texture?.width);
        Assert.Empty(Directory.GetFiles(app.DataPath, "*missingseries302png.png"));
        Info(app, "IPTVSeriesItems#0.OnInfoButtonClick1", "ScreenHandler.SeriesInfoPanel");
        // The blank rating leaves every star inactive.
        Assert.Equal("", Stars(app, "SeriesInformation.SeriesRating"));
    }

    [Fact]
    public void ResumeAsksAndSeeksOrStartsOver()
    {
        using var app = new App();
        app.Pick();
        // Even with the favourites file deleted, playback must still record a recent-watch entry
        // and resume from it.
        File.Delete(Path.Combine(app.DataPath, "FAVDATABASE.bin"));  // a user with no stored favourites entry
        var player = Game.UMP_Other;
        Open(app, "Movie_Stream");
        Play(app, "IPTVMovieItems#0.OnPlayButtonClick2", "movie/202.mkv");
        app.Host.Wait(2f);
        app.Run("key Escape");
        // The saved position is in milliseconds and is read back after Escape closed the player.
        // Two seconds of play keep it between 1.5 s and 3 s.
        float saved = DataHandler.GetFavData("alice127.0.0.1").RecentWatchMovies.Single(r => r.MovieStreamid == 202).Movietime;
        Assert.InRange(saved, 1500, 3000);
        app.Run("call IPTVMovieItems#0.OnPlayButtonClick2");
        // RESUME seeks to the saved position, and the check allows up to a second of play on top
        // of it.
        app.Run("dialog RESUME");
        app.Until(() => player.IsPlaying, "the movie playing");
        Assert.InRange(player.Time, (long)saved, (long)saved + 1000);

        Open(app, "Series_Stream", "IPTVSeriesItems#0");
        Episodes(app, "IPTVSeriesItems#0.OnPlayButtonClick1");
        Play(app, "IPTVEpisodeItems#0.OnPlayButtonClick2", "series/1002.mkv");
        app.Host.Wait(2f);
        app.Run("key Escape");
        // There must be exactly one recent entry for that episode, with a position past 1.5 s.
        Assert.Single(DataHandler.GetFavData("alice127.0.0.1").RecentWatchEpisode, r => r.SeriesStreamid == 1002 && r.Seriestime > 1500);
        app.Run("call IPTVEpisodeItems#0.OnPlayButtonClick2");
        Assert.Equal("Training Day Trouble", DialogManager.Current.title);
        // This dialog is titled with the episode name, and BEGIN starts playback again from zero.
        app.Run("dialog BEGIN");
        app.Until(() => player.IsPlaying, "the episode playing");
        Assert.InRange(player.Time, 0, 1000);
    }

    [Fact]
    public void RefusedMovieShowsThePlayerError()
    {
        // The listing names no container, so the provider refuses the address built from it.
        using var app = new App(catalog: c => c.Replace("\"7.4\", \"container_extension\": \"mp4\"", "\"7.4\", \"container_extension\": null"));
        app.Pick();
        Open(app, "Movie_Stream");
        // The progress bar is up right after the call, and the error text takes its place once the
        // refusal arrives.
        app.Run("call IPTVMovieItems#0.OnPlayButtonClick1");
        Assert.True(app.Active("UIController.PlayerProgressBar"));
        app.Until(() => app.Active("UIController.PlayerErrorText"), "the error text");
        Assert.False(app.Active("UIController.PlayerProgressBar"));
    }
}
