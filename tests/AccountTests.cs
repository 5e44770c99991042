/*
 * Drives the app through App, a harness that sends text commands (call, click, set, dialog, show)
 * to a fresh instance backed by the provider stub, then checks which panels are active, the toasts
 * in Output.Lines, the saved users in DataHandler and dashboard texts. Every test disposes its
 * App. Restart launches the app again over the same data, so remembered users and the cached
 * channel file can be checked across launches.
 */
using System;
using System.IO;
using System.Linq;
using MaterialUI;
using UnityEngine;
using Xunit;

/// <summary>Panels, sign in, saved users, sign out, dashboard clock and account details.</summary>
public class AccountTests
{
    [Fact]
    public void OpenLoginAndRememberedLoginOpenTheirPanels()
    {
        using var app = new App();
        // With no saved user the app opens on the sign-in panel; waiting for it first keeps the
        // direct panel calls that follow from running before start-up has finished.
        app.Until(() => app.Active("ScreenHandler.ClientLoginPanel"), "the sign-in panel");
        app.Run("call ScreenHandler.OpenLogin");
        Assert.False(app.Active("ScreenHandler.LoginOptionPanel"));
        Assert.True(app.Active("ScreenHandler.ClientLoginPanel"));
        app.Run("call ScreenHandler.LoginSuccessfulWithRemeberMe");
        Assert.True(app.Active("ScreenHandler.DashBoardPanel"));
    }

    [Fact]
    public void SignInAddsTheUserToTheList()
    {
        using var app = new App();
        Assert.Contains("Toast: User Added Successfully", app.SignIn("alice", "alice123"));
        app.Until(() => app.Exists("ManageUser#0"), "the user row");
        Assert.True(app.Active("ScreenHandler.ManageUserPanel"));
        Assert.Contains("row ManageUser#0: alice | 127.0.0.1", app.Run("show"));
        Assert.True(DataHandler.GetUsersdata().ContainsKey("alice127.0.0.1"));
    }

    [Fact]
    public void SignInRefusesEmptyFieldsAndBadAccounts()
    {
        using var app = new App();
        // Empty fields are refused before any request: the toast names the missing field and focus
        // moves to that input. A wrong password gets auth 0 from the provider, and the suspended
        // and disabled texts come from the status it returns for carol and dave. Each dialog is
        // closed with OK before the next try, and no failure saves a user.
        Assert.Contains("Toast: Please enter password!", app.SignIn("alice", ""));
        Assert.Contains("input UIController.ClientPassword_InputField (focused)", app.Run("show"));
        Assert.Contains("Toast: Please enter username!", app.SignIn("", "x"));
        Assert.Contains("input UIController.ClientUserName_InputField (focused)", app.Run("show"));
        Assert.Contains("Invalid Username or Password", app.SignIn("alice", "wrong"));
        app.Run("dialog OK");
        Assert.Contains("Your account has been suspended", app.SignIn("carol", "carol123"));
        app.Run("dialog OK");
        Assert.Contains("Your account is disabled", app.SignIn("dave", "dave123"));
        app.Run("dialog OK");
        Assert.Empty(DataHandler.GetUsersdata());
    }

    [Fact]
    public void RememberedUserIsPickedAndItsChannelsAreKept()
    {
        using var app = new App();
        app.SignIn("alice", "alice123", remember: true);
        app.Restart();
        app.Until(() => app.Exists("ManageUser#0"), "the user list at the start");
        Assert.False(app.Active("ScreenHandler.ClientLoginPanel"));
        // Output.Lines is cleared under its lock just before the click, so the Downloading check
        // below sees only lines written by this pick.
        lock (Output.Lines) Output.Lines.Clear();
        app.Run("call ManageUser#0.OnUserClick");
        // On the first pick no channel cache exists yet, so a progress bar shows while the
        // channels download and USERCHANNELDATABASE.bin is written. The expiry is formatted with
        // the app's own converter so both sides use the same conversion.
        Assert.True(app.Active("UIController.ProgressBar"));
        app.Until(() => !app.Active("UIController.ProgressBar"), "the download");
        Assert.True(app.Active("ScreenHandler.DashBoardPanel"));
        Assert.Equal("Expire : " + UIController.UnixTimeStampToDateTime(1893456000).ToString("MMMM dd,yyyy"), app.Text("UIController.Dasboard_ExpDateTxt"));
        Assert.Contains(Output.Lines, l => l.Contains("Downloading"));
        Assert.True(File.Exists(Path.Combine(app.DataPath, "USERCHANNELDATABASE.bin")));

        // On the second launch the cache file is read instead: there is no progress bar and no
        // Downloading line. The count leaves out the live category whose id is "0".
        app.Restart();
        app.Until(() => app.Exists("ManageUser#0"), "the user list");
        lock (Output.Lines) Output.Lines.Clear();
        app.Run("call ManageUser#0.OnUserClick");
        Assert.True(app.Active("ScreenHandler.DashBoardPanel"));
        Assert.False(app.Active("UIController.ProgressBar"));
        Assert.DoesNotContain(Output.Lines, l => l.Contains("Downloading"));
        Assert.Equal(4, GameController.Instance.CurrentUserChannels.categories_LiveStream.Count(c => c.category_id != "0"));
    }

    [Fact]
    public void UserWithoutExpiryIsUnlimitedAndDeletingTheLastUserShowsSignIn()
    {
        using var app = new App();
        // bob has no exp_date, so the provider keeps his status unchanged and the dashboard shows
        // Unlimited.
        app.Pick("bob", "bob123");
        Assert.Equal("Expire : Unlimited", app.Text("UIController.Dasboard_ExpDateTxt"));
        app.Run("call ScreenHandler.OpenLoginPanel");
        app.SignIn("alice", "alice123");
        app.Until(() => app.Exists("ManageUser#1"), "two user rows");
        // Deleting asks for confirmation first. With one user left the list panel stays open;
        // deleting the last one returns to the sign-in panel.
        app.Run("call ManageUser#0.OnDeleteClick");
        Assert.Equal("Are you sure you want to delete?", DialogManager.Current.body);
        app.Run("dialog YES");
        app.Host.Wait(0.2f);
        Assert.Single(DataHandler.GetUsersdata());
        Assert.True(app.Active("ScreenHandler.ManageUserPanel"));
        app.Run("call ManageUser#0.OnDeleteClick");
        app.Run("dialog YES");
        Assert.Empty(DataHandler.GetUsersdata());
        Assert.True(app.Active("ScreenHandler.ClientLoginPanel"));
    }

    [Fact]
    public void SignOutReturnsToTheUserList()
    {
        using var app = new App();
        app.Pick();
        app.Run("call GameController.ShowLogoutDialog");
        app.Run("dialog YES");
        app.Until(() => app.Exists("ManageUser#0"), "the user list");
        Assert.True(app.Active("ScreenHandler.ManageUserPanel"));
        Assert.False(app.Active("ScreenHandler.DashBoardPanel"));
    }

    [Fact]
    public void DashboardShowsTheClockAndAccountDetails()
    {
        using var app = new App();
        app.Pick("bob", "bob123");
        // One frame lets the clock text be filled before it is compared with the current HH:mm.
        app.Host.Frame();
        Assert.Equal(DateTime.Now.ToString("HH:mm"), app.Text("UIController.Dasboard_TimeTxt"));
        app.Run("call ScreenHandler.UserInfo");
        Assert.True(app.Active("ScreenHandler.UserInfoPanel"));
        Assert.Equal("bob", app.Text("ScreenHandler.Username"));
        Assert.Equal("Active", app.Text("ScreenHandler.AccountStatus"));
        Assert.Equal("Unlimited", app.Text("ScreenHandler.ExpiryDate"));
        Assert.Equal("YES", app.Text("ScreenHandler.IsTrial"));
        Assert.Equal("0", app.Text("ScreenHandler.ActiveConnection"));
        Assert.Equal("1", app.Text("ScreenHandler.MaxConnection"));
        Assert.Equal(UIController.UnixTimeStampToDateTime(1704067200).ToString("MMMM dd,yyyy"), app.Text("ScreenHandler.CreatedAt"));
        app.Run("call ScreenHandler.BacktoDashboardFromUserInfo");
        Assert.True(app.Active("ScreenHandler.DashBoardPanel"));
    }
}
