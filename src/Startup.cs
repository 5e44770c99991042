/*
 * Builds the app's whole scene in code and then starts the command host. Main reads option pairs.
 * Build then puts every controller component on one root object and parks the templates and row
 * prefabs under a hidden holder. It wires the list views, server toggles, listeners and parenting
 * that the other scripts expect, and returns the host whose Run takes commands from standard
 * input. All of Build's work sits between Scene.BeginLoad and Scene.EndLoad.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using OneP.InfinityScrollView;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: builds in code the scene the engine would load, then hands over to the host.
/// Options: --data FOLDER (the data folder) and --dns URL (the app-record address GameController.GetDns asks).
/// </summary>
public static class Startup
{
    /// <summary>The app-record address from the start's setting; GetDns keeps its written address when this is empty.</summary>
    public static string DnsUrl;

    static int Main(string[] args)
    {
        // Options come in pairs, so the index steps by two and an unknown option skips its value
        // too. A last option without a value is ignored: with --data d --dns only the data folder
        // is set.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
            else if (args[i] == "--dns") DnsUrl = args[i + 1];
        }
        // Whatever the host's Run returns becomes the process exit code.
        return Build().Run(Console.In);
    }

    /// <summary>Builds the scene and returns the host that runs it.</summary>
    public static Host Build()
    {
        var host = new Host();
        // Every controller goes on the single root object, so GetComponent calls between them find
        // one another; VideoPanelChannel relies on this for GameController and Language.
        Scene.BeginLoad();
        var root = new GameObject("Main");
        var game = root.AddComponent<GameController>();
        var ui = root.AddComponent<UIController>();
        var screens = root.AddComponent<ScreenHandler>();
        var language = root.AddComponent<Language>();
        root.AddComponent<MovieInformation>();
        root.AddComponent<SeriesInformation>();
        var video = root.AddComponent<VideoPanelChannel>();
        root.AddComponent<APIhandler>();
        // These six list controllers are paired by index with rowTypes and listPanels below, so
        // the three arrays must keep the same order.
        var lists = new MonoBehaviour[]
        {
            root.AddComponent<IPTVInfinityLive>(), root.AddComponent<IPTVInfinityMovie>(), root.AddComponent<IPTVInfinitySeries>(),
            root.AddComponent<IPTVInfinityEpisode>(), root.AddComponent<IPTVInfinityCatchup>(), root.AddComponent<IPTVInfinityCatchupCat>()
        };
        root.AddComponent<UITabNavigator>();
        root.AddComponent<EventSystem>();
        Scene.ApplyDefaults();

        // Templates and row prefabs stand outside the scene: active objects under an inactive holder.
        var prefabs = new GameObject("Prefabs");
        // The inactive holder keeps templates hidden and out of the running scene. Each template
        // is itself set active, so copies made from it under a shown parent come out active.
        prefabs.SetActive(false);
        Template(prefabs, screens.ChannelTemplate, typeof(Categorys));
        Template(prefabs, screens.ManageUserListTemplate, typeof(ManageUser));
        foreach (var epg in new[] { screens.EpgStartTemplate, screens.EpgEndTimeTemplate, screens.EpgTitleTemplate, screens.EpgDescTemplate })
            Template(prefabs, epg, typeof(EpgTemplate));
        Template(prefabs, screens.SubtitleTemplate, typeof(Toggle), typeof(SubtitleAudioTrackTemplate));
        Template(prefabs, screens.AudioTemplate, typeof(Toggle), typeof(SubtitleAudioTrackTemplate));
        var rowTypes = new[] { typeof(IPTVLiveItems), typeof(IPTVMovieItems), typeof(IPTVSeriesItems), typeof(IPTVEpisodeItems), typeof(IPTVCatchupItems), typeof(IPTVCatchupCatItems) };
        var listPanels = new[] { screens.CatergoryListPanel, Panel(screens, "MovieListPanel"), screens.SeriesListPanel, Panel(screens, "EpisodePanel"), screens.CatchupChannelListPanel, screens.CatchupCatergoryListPanel };
        for (int i = 0; i < lists.Length; i++)
        {
            // Each controller's verticleScroll view gets a ScrollRect and a fresh row prefab
            // carrying that list's row component, and then moves under the panel that shows it.
            var view = Scene.Get<InfinityScrollView>(lists[i], "verticleScroll");
            view.gameObject.AddComponent<ScrollRect>();
            view.rowPrefab = new GameObject(rowTypes[i].Name);
            Template(prefabs, view.rowPrefab, rowTypes[i]);
            view.transform.SetParent(listPanels[i].transform);
        }
        // ApplyDefaults runs a second time now that the scroll views and row prefabs have gained
        // their components.
        Scene.ApplyDefaults();
        // Passing true includes the rows under the inactive holder, which GetComponentsInChildren
        // would otherwise skip.
        foreach (var row in prefabs.GetComponentsInChildren<InfinityBaseItem>(true)) GroupItems(row);

        // The server choice: five toggles named 1 to 5 in one group; only the first shows until GetDns finds more.
        for (int i = 0; i < 5; i++)
        {
            var toggle = ui.multiDnsToggle[i];
            // Toggle i is named i + 1 and takes the label txtDns(i + 1) as its child; only i = 0
            // is switched on and visible at first.
            toggle.name = (i + 1).ToString();
            toggle.transform.SetParent(ui.multiDnsToggleGroup.transform);
            toggle.group = ui.multiDnsToggleGroup;
            toggle.isOn = i == 0;
            toggle.gameObject.SetActive(i == 0);
            Scene.Get<Text>(game, "txtDns" + (i + 1)).transform.SetParent(toggle.transform);
        }
        Scene.Set(screens, "lastCatSelected", null);

        // Names the code finds objects by.
        Panel(screens, "MovieListPanel").name = "MoviePanel";
        Panel(screens, "MovieInfoPanel").name = "MovieInfo";
        Panel(screens, "EpisodePanel").name = "EpisodePanel";
        screens.CatergoryListPanel.name = "CategoryList";
        screens.CatchupCatergoryListPanel.name = "CatchupPanel";
        ui.playerUpperPanel.name = "PlayerUpperPanel";
        foreach (var upper in new[] { game.MSUpperPanel1, game.MSUpperPanel2, game.MSUpperPanel3, game.MSUpperPanel4 }) upper.name = "PlayerUpperPanelMultiScreen";
        game.umpPlayerObj_Other.name = "VideoPanel_Live_UMP";
        game.umpPlayerObj_Live.name = "LivePlayerPanel";
        // The live player sits inside the live category panel and is switched on here, so it shows
        // whenever that panel does. VideoPanelChannel.OpenPlayerSettings reads that panel's state
        // to pick the live player.
        game.umpPlayerObj_Live.transform.SetParent(screens.CatergoryListPanel.transform);
        game.umpPlayerObj_Live.SetActive(true);
        game.MultiScreenPanel.name = "MultiScreen";

        // Controls whose handlers read their value, wired as the scene wires them.
        language.LanguageSlider.onValueChanged.AddListener(v => language.ChangeLanguage());
        var sorts = new (Dropdown, string)[] { (ui.SortLiveCategoryDropdown, "Live_Stream"), (ui.SortMoviesDropdown, "Movie_Stream"),
            (ui.SortSeriesDropdown, "Series_Stream"), (ui.SortEpisodeDropdown, "Episode"), (ui.SortCatchupDropdown, "CatchupCategory") };
        // Each listener captures its own type from the loop, so every dropdown sorts only its own
        // list; the movies dropdown calls SortData("Movie_Stream").
        foreach (var (dropdown, type) in sorts) dropdown.onValueChanged.AddListener(v => screens.SortData(type));
        var formats = Scene.Get<Toggle[]>(game, "StreamFormatToggle");
        // One ToggleGroup on the first format toggle's object makes the first three toggles
        // exclusive; the array must hold at least three.
        var formatGroup = formats[0].gameObject.AddComponent<ToggleGroup>();
        for (int i = 0; i < 3; i++)
        {
            formats[i].group = formatGroup;
            formats[i].onValueChanged.AddListener(v => game.SetStreamFormat());
        }
        game.AutoUpdateToggleChannel.onValueChanged.AddListener(v => game.SetAutoUpdateChannels());
        game.AutoUpdateToggleEpg.onValueChanged.AddListener(v => game.SetAutoUpdateEpg());
        ui.FullScreen.onValueChanged.AddListener(v => ui.SetFullScreen());
        game.liveFavBtn.onClick.AddListener(video.OnLiveFavClick);
        // The three player mute toggles share one handler, and the four tile mute toggles on the
        // next line share another.
        foreach (var mute in new[] { ui.toggleMuteUnmute, ui.toggleMuteUnmuteMovies, ui.toggleMuteUnmuteCatchup }) mute.onValueChanged.AddListener(ui.OnMuteVolumeButtonClick);
        foreach (var mute in new[] { game.MSMuteToggle1, game.MSMuteToggle2, game.MSMuteToggle3, game.MSMuteToggle4 }) mute.onValueChanged.AddListener(game.MSOnMuteVolumeButtonClick);

        // Objects sit where they show: the splash text on the splash, the sign-in controls on the sign-in panel, list rows under their panels.
        game.txtLoading.transform.SetParent(game.splashScreenPanel.transform);
        // The live error label on the live player is the text the language writes.
        language.LiveTvError = game.liveTvError;
        // Because the error label is parented to the live player object, it can show only while
        // that player does; VideoPanelChannel switches it on errors and playback.
        game.liveTvError.transform.SetParent(game.umpPlayerObj_Live.transform);
        foreach (var control in new Component[] { ui.ClientAnyName_InputField, ui.ClientUserName_InputField, ui.ClientPassword_InputField, ui.toggleCheckbox, ui.multiDnsToggleGroup, ui.LoginBTN })
            control.transform.SetParent(Panel(screens, "ClientLoginPanel").transform);
        foreach (var control in new Component[] { ui.UserName_InputField, ui.Password_InputField, ui.Link_InputField, ui.NickName_InputField })
            control.transform.SetParent(Panel(screens, "loginPanel").transform);
        // List parents go under the panels that show them; the catch-up date list and programme
        // list share one panel.
        screens.ManageUserList_Parent.SetParent(screens.ManageUserPanel.transform);
        screens.ChannelList_Parent.SetParent(screens.CatergoryListPanel.transform);
        screens.MovieCategoryList_Parent.SetParent(Panel(screens, "MovieListPanel").transform);
        screens.SeriesCategoryList_Parent.SetParent(screens.SeriesListPanel.transform);
        screens.EpisodeCategoryList_Parent.SetParent(Panel(screens, "EpisodePanel").transform);
        screens.CatchupChannelList_Parent.SetParent(screens.CatchupCatergoryListPanel.transform);
        screens.CatchupDateListing_Parent.SetParent(screens.CatchupChannelListPanel.transform);
        screens.CatchupListing_Parent.SetParent(screens.CatchupChannelListPanel.transform);
        screens.Epg_Parent.SetParent(screens.EpgPanel.transform);
        screens.SubtitleList_Parent.SetParent(screens.PlayerSettingsPanel.transform);
        screens.AudioList_Parent.SetParent(screens.PlayerSettingsPanel.transform);

        Scene.EndLoad();
        return host;
    }

    /// <summary>
    /// Used for ScreenHandler panels that Build reads by field name through Scene.Get rather than
    /// as members, such as MovieListPanel.
    /// </summary>
    static GameObject Panel(ScreenHandler screens, string field) { return Scene.Get<GameObject>(screens, field); }

    /// <summary>
    /// Components are added in the order given, so Toggle goes on ahead of
    /// SubtitleAudioTrackTemplate.
    /// </summary>
    static void Template(GameObject holder, GameObject template, params Type[] components)
    {
        template.transform.SetParent(holder.transform);
        template.SetActive(true);
        foreach (var type in components) template.AddComponent(type);
    }

    /// <summary>A row's fields that end in a number (text1, avatar1) sit inside its item of that number (item1).</summary>
    static void GroupItems(InfinityBaseItem row)
    {
        // Looks for public fields named item plus digits that hold a GameObject. With item1,
        // fields text1 and avatar1 move under it, while text11 stays because the character before
        // its final 1 is a digit.
        foreach (var field in row.GetType().GetFields())
        {
            var match = Regex.Match(field.Name, @"^item(\d+)$");
            if (!match.Success || !(field.GetValue(row) is GameObject item)) continue;
            foreach (var other in row.GetType().GetFields().Where(f => f.Name != field.Name && f.Name.EndsWith(match.Groups[1].Value) && !char.IsDigit(f.Name[f.Name.Length - match.Groups[1].Value.Length - 1])))
                if (other.GetValue(row) is Component part && part.transform.parent == row.transform) part.transform.SetParent(item.transform);
        }
    }
}
