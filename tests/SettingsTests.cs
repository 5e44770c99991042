/*
 * Drives the app through its text commands to check parental PIN handling, stored settings, the
 * Escape key, link output, the M3U panel, Tab focus and row hover. Each test builds a fresh App,
 * usually signs in with Pick, then issues "call", "set", "prompt", "key", "pointer" and "dialog"
 * commands. Results are read back from printed output, PlayerPrefs, DialogManager.Current and
 * scene components. The helpers share the Output.Lines buffer: Step empties it before a command
 * and joins it after a short wait, so the returned text holds only what that command printed.
 */
using System.Linq;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Parental control, settings, Escape, links, M3U panel, Tab and hover.</summary>
public class SettingsTests
{
    /// <summary>Runs a command and returns what it printed after waiting a moment for lists to build.</summary>
    static string Step(App app, string command)
    {
        // Emptying the shared list under its lock before running the command keeps earlier lines
        // out of the result.
        lock (Output.Lines) Output.Lines.Clear();
        app.Run(command);
        // The 0.3 second wait lets lists that build over later frames print before the buffer is
        // read; anything printed after it is not returned.
        app.Host.Wait(0.3f);
        lock (Output.Lines) return string.Join("\n", Output.Lines);
    }

    /// <summary>The address of the category row showing this name.</summary>
    static string Row(App app, string name)
    {
        // Tries Categorys#0, #1 and so on until an address no longer exists, comparing each row's
        // Name text with the wanted name; returns null when no row matches.
        for (int i = 0; app.Exists("Categorys#" + i); i++)
            if (Scene.Get<Text>(app.Get<Categorys>("Categorys#" + i), "Name").text == name) return "Categorys#" + i;
        return null;
    }

    /// <summary>Opens a category list and waits out its first load (which opens the current category after half a second).</summary>
    static void Open(App app, string type, string row)
    {
        app.Run("call ScreenHandler.OpenCatergotyListPanel " + type);
        // The 0.7 second wait outlasts the half-second automatic opening of the current category,
        // so later clicks are not overridden by it.
        app.Host.Wait(0.7f);
        // Then polls until the given item row exists; the label names what was being awaited.
        app.Until(() => app.Exists(row), "the " + type + " list");
    }

    /// <summary>
    /// Keeps only the "show" lines that begin with "row IPTV", the live or movie item rows, so
    /// channel-name assertions ignore category rows and other text.
    /// </summary>
    static string Rows(App app) { return string.Join("\n", app.Run("show").Split('\n').Where(l => l.StartsWith("row IPTV"))); }

    /// <summary>
    /// Returns the address the player was last given, which tests compare against expected stream
    /// addresses.
    /// </summary>
    static string Player(App app, string address) { return app.Get<UMP.UniversalMediaPlayer>(address).Path; }

    [Fact]
    public void ParentalPinIsSetAndAskedForAdultCategories()
    {
        using var app = new App();
        app.Pick();
        // The first Step opens the set-PIN prompt and the second answers it with differing new and
        // confirm values; the toast may print in either part, so both are searched.
        Assert.Contains("Toast: Password and confirm password mismatch!", Step(app, "call ScreenHandler.SetParentalControl") + Step(app, "prompt 1234 9999"));
        Assert.False(PlayerPrefs.HasKey("ParentalPin"));
        app.Run("call ScreenHandler.SetParentalControl");
        Assert.Contains("Toast: Parental Control password successfully updated!", Step(app, "prompt 1234 1234"));
        app.Run("call ScreenHandler.SetParentalControl");
        // Once a PIN is stored, the dialog asks for three fields, so every later change must
        // supply the old PIN first.
        Assert.Equal(new[] { "Old Password", "New Password", "Confirm Password" }, DialogManager.Current.fields);
        // A wrong old PIN is refused and the stored PIN stays 1234, as the next assertion checks.
        Assert.Contains("Toast: Invalid old password!", Step(app, "prompt 0000 5678 5678"));
        Assert.Equal("1234", PlayerPrefs.GetString("ParentalPin"));

        Open(app, "Live_Stream", "IPTVLiveItems#0");
        // With a PIN stored, clicking the adult row raises the PIN dialog instead of listing its
        // channels.
        app.Run("call " + Row(app, "Adult Channels") + ".OnClick");
        Assert.Equal("PARENTAL CONTROL PASSWORD", DialogManager.Current.title);
        Assert.Contains("Toast: Invalid old password!", Step(app, "prompt 0000"));
        // A wrong PIN leaves the adult channel out of the item list.
        Assert.DoesNotContain("LATE NIGHT", Rows(app));
        app.Run("call " + Row(app, "Adult Channels") + ".OnClick");
        Step(app, "prompt 1234");
        Assert.Contains("row IPTVLiveItems#0: LATE NIGHT", Rows(app));

        Open(app, "Movie_Stream", "IPTVMovieItems#0");
        // The click is sent without Step, so the list is checked before the PIN prompt is
        // answered.
        app.Run("call " + Row(app, "Adult Movies") + ".OnClick");
        Assert.DoesNotContain("MIDNIGHT FEATURE", Rows(app));
        Step(app, "prompt 1234");
        Assert.Contains("row IPTVMovieItems#0: MIDNIGHT FEATURE", Rows(app));
    }

    [Fact]
    public void ParentalRulesOnlyGuardAdultListsOnceAPinExists()
    {
        using var app = new App();
        app.Pick();
        // Without a PIN the adult category lists at once.
        Open(app, "Live_Stream", "IPTVLiveItems#0");
        // Without a PIN no dialog opens and the adult channel is listed straight away.
        Step(app, "call " + Row(app, "Adult Channels") + ".OnClick");
        Assert.Null(DialogManager.Current);
        Assert.Contains("LATE NIGHT", Rows(app));

        app.Run("call ScreenHandler.SetParentalControl");
        app.Run("prompt 1234 1234");
        // A right old PIN with a mismatched new one is refused; a full change replaces the PIN.
        app.Run("call ScreenHandler.SetParentalControl");
        // The old PIN is right but new and confirm differ, so the change is refused and 1234 is
        // kept.
        Assert.Contains("mismatch", Step(app, "prompt 1234 5678 8765"));
        Assert.Equal("1234", PlayerPrefs.GetString("ParentalPin"));
        app.Run("call ScreenHandler.SetParentalControl");
        Assert.Contains("successfully", Step(app, "prompt 1234 5678 5678"));
        Assert.Equal("5678", PlayerPrefs.GetString("ParentalPin"));

        // Other categories never ask.
        Step(app, "call " + Row(app, "Sports") + ".OnClick");
        // A non-adult category never raises the dialog, and its rows replace the adult ones.
        Assert.Null(DialogManager.Current);
        Assert.DoesNotContain("LATE NIGHT", Rows(app));

        // Searching inside the adult category asks again; cancelling leaves the list as it was.
        app.Run("call " + Row(app, "Adult Channels") + ".OnClick");
        Step(app, "prompt 5678");
        Assert.Contains("LATE NIGHT", Rows(app));
        // Setting search text while the adult category is shown raises the PIN dialog again;
        // cancelling leaves the rows unchanged.
        app.Run("set UIController.SearchChannel_Text late");
        Assert.Equal("PARENTAL CONTROL PASSWORD", DialogManager.Current.title);
        Step(app, "dialog CANCEL");
        Assert.Contains("LATE NIGHT", Rows(app));
    }

    [Fact]
    public void SettingsAreStoredAndKeptByANewStart()
    {
        using var app = new App();
        app.Pick();
        // Toggle index 2 is the ".m3u8" format; the tuple checks all four stored keys in one
        // assertion.
        app.Run("set GameController.StreamFormatToggle[2] on");
        app.Run("set GameController.AutoUpdateToggleChannel off");
        app.Run("set GameController.AutoUpdateToggleEpg off");
        app.Run("set UIController.FullScreen on");
        Assert.Equal((".m3u8", 1, 1, 1), (PlayerPrefs.GetString("PlayerSteamFormat"), PlayerPrefs.GetInt("PlayerChannelAutoUpdate"),
            PlayerPrefs.GetInt("PlayerAutoUpdateEpg"), PlayerPrefs.GetInt("FullScreen")));
        var live = new[] { "LIVE TV", "DIRETTA TV", "TV EN DIRECT", "TV EN VIVO", "TV AO VIVO", "CANLI TV" };
        var expire = new[] { "Expire : ", "Scadere : ", "Expirer : ", "Expirar : ", "Expirar : ", "Sona ermek : " };
        // Counting down from 5 to 0 changes the selection at every step; each index i must show
        // live[i], an expiry prefix of expire[i], and store i as PlayerLanguage.
        for (int i = 5; i >= 0; i--)
        {
            app.Run("set Language.LanguageSlider " + i);
            Assert.Equal(live[i], app.Text("Language.Live"));
            Assert.StartsWith(expire[i], app.Text("UIController.Dasboard_ExpDateTxt"));
            Assert.Equal(i, PlayerPrefs.GetInt("PlayerLanguage"));
        }
        // Leaves index 3 selected so the restart has a non-first language to restore, shown as "TV
        // EN VIVO".
        app.Run("set Language.LanguageSlider 3");

        // PlayerPrefs survive the restart, so the toggles, dropdown and texts below must come from
        // stored values.
        app.Restart();
        app.Until(() => app.Active("ScreenHandler.ClientLoginPanel"), "the sign-in panel");
        Assert.True(app.Get<Toggle>("GameController.StreamFormatToggle[2]").isOn);
        Assert.False(app.Get<Toggle>("GameController.StreamFormatToggle[1]").isOn);
        Assert.False(app.Get<Toggle>("GameController.AutoUpdateToggleChannel").isOn);
        Assert.False(app.Get<Toggle>("GameController.AutoUpdateToggleEpg").isOn);
        Assert.True(app.Get<Toggle>("UIController.FullScreen").isOn);
        Assert.Equal(3, app.Get<Dropdown>("Language.LanguageSlider").value);
        Assert.Equal("TV EN VIVO", app.Text("Language.Live"));
        Assert.Equal("Nombre de usuario", app.Text("Language.UserNamePlaceholder"));

        // The kept format and then "none" make the live addresses.
        app.Pick();
        app.Run("call ScreenHandler.OpenCatergotyListPanel Live_Stream");
        // The ?. and == true treat a player with no path yet as not ready, so polling continues.
        app.Until(() => Player(app, "GameController.UMP_Live")?.EndsWith("/live/alice/alice123/101.m3u8") == true, "the .m3u8 address");
        // Toggle 0 stores an empty format, so the next live address at 146 ends with the stream id
        // and no extension.
        app.Run("set GameController.StreamFormatToggle[0] on");
        Assert.Equal("", PlayerPrefs.GetString("PlayerSteamFormat"));
        app.Run("call IPTVLiveItems#1.OnPlayButtonClick1");
        Assert.Matches(@"^http://127\.0\.0\.1:\d+/alice/alice123/102$", Player(app, "GameController.UMP_Live"));
    }

    [Fact]
    public void EscapeLeavesFullScreenClosesThePlayerOrReturnsTheTile()
    {
        using var app = new App();
        app.Pick();
        Open(app, "Live_Stream", "IPTVLiveItems#0");
        var livePanel = app.Get<GameObject>("GameController.umpPlayerObj_Live").GetComponent<RectTransform>();
        app.Run("call UIController.ToggleFullScreen");
        // An anchorMax of Vector2.one marks the panel as stretched to full screen.
        Assert.Equal(Vector2.one, livePanel.anchorMax);
        // The first Escape only leaves full screen, and no exit dialog opens.
        app.Run("key Escape");
        Assert.NotEqual(Vector2.one, livePanel.anchorMax);
        Assert.Null(DialogManager.Current);

        Open(app, "Movie_Stream", "IPTVMovieItems#0");
        app.Run("call IPTVMovieItems#0.OnPlayButtonClick1");
        var movie = app.Get<UMP.UniversalMediaPlayer>("GameController.UMP_Other");
        app.Until(() => movie.Time > 500, "the movie playing");
        // Escape on a playing movie hides and stops the player and saves a resume point; Single
        // requires exactly one recent entry, stream 201 past 500.
        app.Run("key Escape");
        Assert.False(app.Active("GameController.umpPlayerObj_Other"));
        Assert.False(movie.IsPlaying);
        var resume = DataHandler.GetFavData("alice127.0.0.1").RecentWatchMovies.Single();
        Assert.Equal((201, true), (resume.MovieStreamid, resume.Movietime > 500));

        app.Run("call GameController.ShowMultiScreen");
        app.Run("call GameController.SetScreen 1");
        Open(app, "Live_Stream", "IPTVLiveItems#1");
        app.Run("call IPTVLiveItems#1.OnPlayButtonClick1");
        var tile = app.Get<GameObject>("GameController.PanelMS1").GetComponent<RectTransform>();
        // In multi-screen mode Escape first returns the full-screen tile to the grid and resets
        // Screen to 0.
        app.Run("call GameController.MSToggleFullScreen 1");
        Assert.Equal(Vector2.one, tile.anchorMax);
        app.Run("key Escape");
        Assert.NotEqual(Vector2.one, tile.anchorMax);
        Assert.Equal(0, PlayerPrefs.GetInt("Screen"));
        Assert.Null(DialogManager.Current);
        // With nothing left to close, the next Escape brings up the exit dialog.
        app.Run("key Escape");
        Assert.Equal("EXIT", DialogManager.Current.title);
    }

    [Fact]
    public void LinksPrintTheirAddresses()
    {
        using var app = new App();
        // Links print their addresses as "Open URL:" output, which Run returns.
        Assert.Equal("Open URL: mailto:contact@examplevision.example", app.Run("call UIController.OpenEmailLink"));
        Assert.Equal("Open URL: https://www.facebook.com/examplevision/", app.Run("call UIController.OpenFbLink"));
        Assert.Equal("Open URL: https://www.instagram.com/examplevision/", app.Run("call UIController.OpenInstaLink"));
    }

    [Fact]
    public void M3UPanelSaysNoChannelsFound()
    {
        using var app = new App();
        app.Pick();
        // With no M3U channels a toast is shown, the progress bar stays hidden and the dashboard
        // stays open.
        Assert.Contains("Toast: NO CHANNELS FOUND", app.Run("call ScreenHandler.OpenM3UCatergotyListPanel"));
        Assert.False(app.Active("UIController.ProgressBar"));
        Assert.True(app.Active("ScreenHandler.DashBoardPanel"));
    }

    [Fact]
    public void TabMovesBetweenSignInFieldsAndHoverEnlargesACategoryRow()
    {
        using var app = new App();
        // The sign-in panel focuses the user name first; Tab moves to the password and Shift+Tab
        // moves back.
        app.Until(() => app.Active("ScreenHandler.ClientLoginPanel"), "the sign-in panel");
        var focus = UnityEngine.EventSystems.EventSystem.current;
        Assert.Same(app.Get<InputField>("UIController.ClientUserName_InputField").gameObject, focus.currentSelectedGameObject);
        app.Run("key Tab");
        Assert.Same(app.Get<InputField>("UIController.ClientPassword_InputField").gameObject, focus.currentSelectedGameObject);
        app.Run("key LeftShift+Tab");
        Assert.Same(app.Get<InputField>("UIController.ClientUserName_InputField").gameObject, focus.currentSelectedGameObject);

        app.Pick();
        Open(app, "Live_Stream", "Categorys#1");
        var row = app.Get<Categorys>("Categorys#1").transform;
        app.Run("pointer enter Categorys#1");
        // Hovering scales the row to 1.1 and leaving restores scale 1.
        Assert.Equal(Vector3.one * 1.1f, row.localScale);
        app.Run("pointer exit Categorys#1");
        Assert.Equal(Vector3.one, row.localScale);
    }
}
