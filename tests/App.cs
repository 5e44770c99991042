using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Provider;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program as the start builds it, against the provider stand-in on a free loopback port, with its own data folder.
/// </summary>
public sealed class App : IDisposable
{
    public Host Host;
    public readonly ProviderServer Provider;
    public readonly string DataPath;

    /// <param name="catalog">a change to the catalog's text before it is served (e.g. the record switched off)</param>
    public App(string dataPath = null, Func<string, string> catalog = null, bool provider = true)
    {
        DataPath = dataPath ?? Directory.CreateTempSubdirectory("iptv").FullName;
        Output.Echo = false;
        string catalogPath = Path.Combine(AppContext.BaseDirectory, "catalog.json");
        if (catalog != null)
        {
            catalogPath = Path.Combine(DataPath, "..", Path.GetFileName(DataPath) + "-catalog.json");
            File.WriteAllText(catalogPath, catalog(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "catalog.json"))));
        }
        int port = FreePort();
        if (provider) Provider = new ProviderServer(port, catalogPath);
        Application.persistentDataPath = DataPath;
        Startup.DnsUrl = "http://127.0.0.1:" + port + "/exec?action=GETDATA&appid=APP1";
        Host = Startup.Build();
    }

    /// <summary>A new start of the program on the same data folder and provider.</summary>
    public void Restart() { Host = Startup.Build(); }

    public static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>Signs in from the sign-in panel as a user does.</summary>
    public string SignIn(string user, string password, bool remember = false)
    {
        Until(() => Active("ScreenHandler.ClientLoginPanel") || Active("ScreenHandler.ManageUserPanel"), "the sign-in panel");
        Run("set UIController.ClientUserName_InputField " + user);
        Run("set UIController.ClientPassword_InputField " + password);
        Run("set UIController.toggleCheckbox " + (remember ? "on" : "off"));
        lock (Output.Lines) Output.Lines.Clear();
        Run("call GameController.LoginUser");
        Until(() => Output.Lines.Any(l => l.StartsWith("Toast:") || l.StartsWith("Dialog:")), "the sign-in answer");
        lock (Output.Lines) return string.Join("\n", Output.Lines);
    }

    /// <summary>Signs in and picks the user, then waits for the dashboard with the channels loaded.</summary>
    public void Pick(string user = "alice", string password = "alice123")
    {
        SignIn(user, password);
        Until(() => Exists("ManageUser#0"), "the user row");
        Run("call ManageUser#0.OnUserClick");
        Until(() => Active("ScreenHandler.DashBoardPanel") && !Active("UIController.ProgressBar"), "the dashboard");
    }

    public bool Exists(string address)
    {
        try { return Host.Resolve(address) != null; }
        catch (ArgumentException) { return false; }
    }

    public string Run(string command) { return Host.Execute(command); }

    /// <summary>A list row's texts as `show` prints them (null when not shown).</summary>
    public string Row(string row)
    {
        string line = Run("show").Split('\n').FirstOrDefault(l => l.StartsWith("row " + row + ": "));
        return line?.Substring(("row " + row + ": ").Length);
    }
    /// <summary>Waits for a list row's downloaded picture, re-binds the list's rows as scrolling does, and waits for the old picture to be released.</summary>
    public void ReleasedOnReload(string image, string list)
    {
        Until(() => Get<UnityEngine.UI.Image>(image).sprite?.texture?.width == 2, image + "'s picture");
        Sprite shown = Get<UnityEngine.UI.Image>(image).sprite;
        Get<OneP.InfinityScrollView.InfinityScrollView>(list + ".verticleScroll").InternalReload();
        Until(() => shown == null, "the old picture of " + image + " released");
    }
    public T Get<T>(string address) { return Host.Get<T>(address); }
    public string Text(string address) { return Host.Get<UnityEngine.UI.Text>(address).text; }
    public bool Active(string address) { return Host.Get<GameObject>(address).activeInHierarchy; }
    public void Until(Func<bool> condition, string what, float seconds = 10f) { Assert.True(Host.WaitUntil(condition, seconds), "timed out waiting for " + what); }

    public void Dispose() { Provider?.Dispose(); }
}
