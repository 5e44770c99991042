/*
 * Starts the app with different providers and catalogs to check a good start, the splash-screen
 * errors after failed starts, and the exit dialog. The provider: false option starts without a
 * provider, and the catalog delegate rewrites the catalog text before it is used. Each App is
 * disposed before the next one starts.
 */
using System.Linq;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Start-up and the exit dialog.</summary>
public class StartTests
{
    [Fact]
    public void StartShowsTheSignInPanelWithTheServerNames()
    {
        using var app = new App();
        app.Until(() => app.Active("ScreenHandler.ClientLoginPanel"), "the sign-in panel");
        Assert.False(app.Active("GameController.splashScreenPanel"));
        Assert.Equal("Main Server", app.Text("GameController.txtDns1"));
        Assert.Equal("Backup Server", app.Text("GameController.txtDns2"));
        // Two servers are configured, so toggle [1] is shown and toggle [2] is hidden.
        Assert.True(app.Get<Toggle>("UIController.multiDnsToggle[1]").gameObject.activeSelf);
        Assert.False(app.Get<Toggle>("UIController.multiDnsToggle[2]").gameObject.activeSelf);
        Assert.Equal("LIVE TV", app.Text("Language.Live"));
    }

    [Fact]
    public void StartFailuresStopAtTheSplashWithFirstRunSettings()
    {
        using (var app = new App(provider: false))
        {
            // Without a provider, start stops at the splash error, yet first-run defaults are
            // stored: the ".ts" format and both auto-update toggles on.
            app.Until(() => app.Text("GameController.txtLoading") == "INTERNAL ERROR...", "the error text");
            var show = app.Run("show");
            Assert.Contains("text GameController.txtLoading: INTERNAL ERROR...", show);
            Assert.Contains("text Language.LoginDetails: SIGN IN", show);
            Assert.True(app.Get<Toggle>("GameController.StreamFormatToggle[1]").isOn);
            Assert.True(app.Get<Toggle>("GameController.AutoUpdateToggleChannel").isOn);
            Assert.True(app.Get<Toggle>("GameController.AutoUpdateToggleEpg").isOn);
            Assert.Equal(".ts", PlayerPrefs.GetString("PlayerSteamFormat"));
        }
        // Changing APP_ID from "APP1" makes the lookup fail with the HTTP error text, and the
        // splash stays shown.
        using (var app = new App(catalog: c => c.Replace("\"APP_ID\": \"APP1\"", "\"APP_ID\": \"OTHER\"")))
        {
            app.Until(() => app.Text("GameController.txtLoading") == "DNS NOT FOUND...", "the HTTP error text");
            Assert.True(app.Active("GameController.splashScreenPanel"));
        }
        using (var app = new App(catalog: c => c.Replace("\"IS_ACTIVE\": \"0\"", "\"IS_ACTIVE\": \"1\"")))
        {
            // Changing IS_ACTIVE from "0" to "1" stops with the internal error; the extra half
            // second checks that no later panel opens.
            app.Until(() => app.Text("GameController.txtLoading") == "INTERNAL ERROR...", "the inactive-record text");
            app.Host.Wait(0.5f);
            Assert.True(app.Active("GameController.splashScreenPanel"));
            Assert.False(app.Active("ScreenHandler.ClientLoginPanel"));
            Assert.False(app.Active("ScreenHandler.ManageUserPanel"));
        }
    }

    [Fact]
    public void EscapeAsksToExitAndYesQuits()
    {
        using var app = new App();
        app.Until(() => app.Active("ScreenHandler.ClientLoginPanel"), "the sign-in panel");
        app.Run("key Escape");
        var dialog = DialogManager.Current;
        Assert.Equal("EXIT", dialog.title);
        Assert.Equal("Are you sure you want to exit the application?", dialog.body);
        Assert.Equal(new[] { "YES", "NO" }, dialog.ButtonTexts.ToArray());
        app.Run("dialog NO");
        // The wait lets the dialog close before it is checked; answering NO does not quit.
        app.Host.Wait(0.2f);
        Assert.Null(DialogManager.Current);
        Assert.False(app.Host.Quit);
        app.Run("key Escape");
        app.Run("dialog YES");
        Assert.True(app.Host.Quit);
    }
}
