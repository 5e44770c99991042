/*
 * Signs a user in against a player_api.php server and downloads that user's live, movie and series
 * catalogue, series seasons, movie details, XMLTV guide and catch-up listings into GameController
 * and DataHandler's per-user stores. Each public entry is an async void method that awaits
 * GetText, directly or through GetJson, parses with LitJson or XDocument, then updates the UI;
 * request and parse failures are caught and reported through Failed, ShowPopup or a toast. Stores
 * are keyed by username plus the server's reported url, built the way Login_Method builds it.
 * Movie_Info, CallSeriesInfo, InstallCatchup and DownloadEpg read CurrentUserData, and
 * CallSeriesInfo writes into CurrentUserChannels, so a signed-in current user and a completed
 * GetUserChannels must come first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using LitJson;
using MaterialUI;
using UnityEngine;

/// <summary>
/// Talks to the provider's web API (player_api.php and xmltv.php) and fills GameController with
/// what it answers. Every request is awaited, so the results arrive on the frame loop.
/// </summary>
public class APIhandler : MonoBehaviour
{
    /// <summary>
    /// The field is static, so every request of every APIhandler instance shares this one client.
    /// </summary>
    static readonly HttpClient client = new HttpClient();

    // Name of the favourites category at index 0 of the live, movie and series category lists.
    const string FavouritesName = "FAVOURITES";

    #region Login
    /// <summary>
    /// Signs in at link; on success stores the user (and an empty favourites record for a new one)
    /// and raises LoginSuccessful, otherwise shows the matching popup.
    /// </summary>
    public async void Login_Method(string username, string password, string link)
    {
        GameController gc = GameController.Instance;
        Language lang = gc.GetComponent<Language>();
        try
        {
            // Trim removes surrounding spaces and TrimEnd removes every trailing slash, so "
            // host// " becomes "host" and the appended "/player_api.php" never gets a double
            // slash; this cleaned link is also stored as serverurl, which later requests are built
            // from.
            link = link.Trim().TrimEnd('/');
            // This is the same endpoint ApiUrl builds but without an action, so the server answers
            // with the account's user_info and server_info objects; username and password are
            // escaped, the link is used as typed.
            JsonData json = await GetJson(link + "/player_api.php?username=" + Uri.EscapeDataString(username) + "&password=" + Uri.EscapeDataString(password));
            // Obj gives null when user_info is missing or the answer is not an object, and the
            // first check treats that as wrong credentials.
            JsonData info = Obj(json, "user_info");
            // Hiding the loader before the checks means every popup below appears over a stopped
            // loader.
            gc.UIControllerInstance.ProgressBar.SetActive(false);

            // The order matters: bad credentials are reported before status, and only "Expired"
            // and "Disabled" are refused, so any other status signs in.
            if (info == null || Int(info, "auth") == 0)
            {
                ShowPopup(lang.LoginInvalidUserPassPopup);
                return;
            }
            if (Str(info, "status") == "Expired")
            {
                ShowPopup(lang.LoginAccountStatusExpiredPopup);
                return;
            }
            if (Str(info, "status") == "Disabled")
            {
                ShowPopup(lang.LoginAccountStatusDisablePopup);
                return;
            }

            // Missing user_info fields become "" or 0 through Str and Int rather than failing the
            // sign-in.
            USERDATA user = new USERDATA();
            user.user_info.username = username;
            user.user_info.password = password;
            user.user_info.auth = Int(info, "auth");
            user.user_info.status = Str(info, "status");
            user.user_info.exp_date = Str(info, "exp_date");
            user.user_info.is_trial = Str(info, "is_trial");
            user.user_info.active_cons = Str(info, "active_cons");
            user.user_info.created_at = Str(info, "created_at");
            user.user_info.max_connections = Str(info, "max_connections");
            user.server_info.url = Str(Obj(json, "server_info"), "url");
            user.server_info.serverurl = link;
            // Example: username "bob" and a server url "srv" give the key "bobsrv", so the same
            // user on the same server maps to one record and signing in again replaces it.
            string key = user.user_info.username + user.server_info.url;

            Dictionary<string, USERDATA> users = DataHandler.GetUsersdata();
            users[key] = user;
            DataHandler.SaveUsersdata(users);

            // Favourites and resume points are read without a null check, so every user has a
            // record; an existing one is kept.
            Dictionary<string, FAVDATA> favs = DataHandler.GetFavInfo();
            if (!favs.ContainsKey(key) || favs[key] == null)
            {
                favs[key] = new FAVDATA();
                DataHandler.SaveFav(favs);
            }

            // The sign-in is remembered only when the box is ticked; an unticked box leaves any
            // earlier PlayerLoginOnce value unchanged.
            if (gc.UIControllerInstance.toggleCheckbox.isOn)
            {
                PlayerPrefs.SetInt("PlayerLoginOnce", 1);
            }
            gc.UIControllerInstance.ManageUserVisiablity(true);
            ToastManager.Show(lang.LoginUserAddedPopup, 2f, Color.white, Color.black, 36);
            // This is raised last, after both stores are saved, so its handlers find the user and
            // its favourites record already stored.
            gc.Call_LoginSuccessful();
        }
        catch (Exception e)
        {
            // Network errors, non-success status codes and malformed JSON all end here: the
            // message is logged and the generic reconnecting popup is shown.
            Debug.Log("Login: " + e.Message);
            gc.UIControllerInstance.ProgressBar.SetActive(false);
            ShowPopup(lang.PlayerReconnetingToast);
        }
    }
    #endregion

    #region Channels
    /// <summary>
    /// Downloads the live, movie and series categories and lists, puts the user's favourites in
    /// category 0 of each, and stores the result for the current user.
    /// </summary>
    public async void GetUserChannels(string username, string password, string URL)
    {
        GameController gc = GameController.Instance;
        Language lang = gc.GetComponent<Language>();
        // The request is built from the parameters, but the store key comes from CurrentUserData.
        string key = gc.CurrentUserData.user_info.username + gc.CurrentUserData.server_info.url;
        // The same user's channels already in memory: this is a refresh.
        bool isRefresh = gc.CurrentUserChannels != null && gc.CurrentUserChannels.userKey == key;
        // This is cleared before the first await, so anything reading the flag sees the download
        // as running until the method ends.
        gc.IsUpdationCompleted = false;
        gc.UIControllerInstance.ProgressBar.SetActive(true);
        ToastManager.Show(lang.RefreshLoaderPopup, 2f, Color.white, Color.black, 36);
        try
        {
            // The six requests run one after another; if any fails, nothing below is assigned or
            // saved, and the channels already in memory and in the store stay as they were.
            string api = ApiUrl(URL, username, password);
            JsonData liveCats = await GetJson(api + "get_live_categories");
            JsonData liveStreams = await GetJson(api + "get_live_streams");
            JsonData vodCats = await GetJson(api + "get_vod_categories");
            JsonData vodStreams = await GetJson(api + "get_vod_streams");
            JsonData seriesCats = await GetJson(api + "get_series_categories");
            JsonData series = await GetJson(api + "get_series");

            // When there is no favourites record yet, an empty one makes every favourites category
            // empty instead of failing.
            FAVDATA fav = gc.CurrentFavData != null ? gc.CurrentFavData : new FAVDATA();
            ServerAPIDATA data = new ServerAPIDATA();
            data.userKey = key;

            data.available_channels_LiveStream = Items(liveStreams).Select(ToChannel).ToList();
            // Favourites are matched by stream_id against the freshly downloaded items, so
            // category 0 holds the server's current copies, and a stored favourite the server no
            // longer lists does not appear there.
            HashSet<int> favLive = new HashSet<int>(fav.FavLive.Select(x => x.stream_id));
            data.categories_LiveStream = BuildCategories(liveCats, data.available_channels_LiveStream, x => x.category_id,
                x => favLive.Contains(x.stream_id), (cat, list) => cat.availableChannel = list);

            data.available_channele_Movie = Items(vodStreams).Select(ToChannel).ToList();
            HashSet<int> favMovies = new HashSet<int>(fav.FavMovies.Select(x => x.stream_id));
            data.categories_Movie = BuildCategories(vodCats, data.available_channele_Movie, x => x.category_id,
                x => favMovies.Contains(x.stream_id), (cat, list) => cat.availableChannel = list);

            data.available_channels_SeriesStream = Items(series).Select(ToSeries).ToList();
            // Series favourites are matched by series_id instead.
            HashSet<int> favSeries = new HashSet<int>(fav.FavSeries.Select(x => x.series_id));
            data.categories_SeriesStream = BuildCategories(seriesCats, data.available_channels_SeriesStream, x => x.category_id,
                x => favSeries.Contains(x.series_id), (cat, list) => cat.availableChannel_Stream = list);

            // These become the lists the screens start from; Default_availableSeries holds every
            // series, not just one category's.
            gc.CurrentUserChannels = data;
            gc.Default_categories_LiveStream = data.categories_LiveStream;
            gc.Default_AvailableMovCat = data.categories_Movie;
            gc.Default_availableSeries = data.available_channels_SeriesStream;
            gc.Default_AvailableSeriesCat = data.categories_SeriesStream;

            // The whole store is read, updated for this key and written back, so other users'
            // channels are kept.
            Dictionary<string, ServerAPIDATA> store = DataHandler.GetChannelInfo();
            store[key] = data;
            DataHandler.SaveUsers_ChannelInfo(store);

            // This records when the channels were last fully downloaded; Epg writes the same key
            // after a guide-only update.
            PlayerPrefs.SetString("ChannelAutoUpdate", DateTime.Now.ToString());
            // A first load shows no success toast; only a reload of channels already in memory for
            // the same user does.
            if (isRefresh)
            {
                ToastManager.Show(lang.RefreshSuccessToastPopup, 2f, Color.white, Color.black, 36);
            }
        }
        catch (Exception e)
        {
            Failed("Channels", e);
        }
        // Set on failure too: the EPG update waits for it.
        gc.IsUpdationCompleted = true;
        gc.UIControllerInstance.ProgressBar.SetActive(false);
    }

    /// <summary>
    /// The favourites category (id "0") followed by one category per entry of cats, each holding
    /// the items with its category_id.
    /// </summary>
    static List<Categories> BuildCategories<T>(JsonData cats, List<T> items, Func<T, string> categoryId, Func<T, bool> isFavourite, Action<Categories, List<T>> fill)
    {
        // Example: cats with ids "3" and "7", items with category ids "3", "3" and "9", one of
        // them a favourite, give FAVOURITES (1 item), 3 (2 items), 7 (0 items); the "9" item
        // appears in no category except possibly favourites.
        List<Categories> list = new List<Categories>();
        Categories favourites = new Categories();
        favourites.category_id = "0";
        favourites.category_name = FavouritesName;
        // The fill delegate chooses which list of Categories receives the items, so one builder
        // serves channels (availableChannel) and series (availableChannel_Stream).
        fill(favourites, items.Where(isFavourite).ToList());
        list.Add(favourites);

        // The lookup is built once, so each category is filled without scanning all items; an id
        // with no items gives an empty sequence, not an error, and category order follows cats.
        ILookup<string, T> byCategory = items.ToLookup(categoryId);
        foreach (JsonData c in Items(cats))
        {
            Categories category = new Categories();
            category.category_id = Str(c, "category_id");
            category.category_name = Str(c, "category_name");
            fill(category, byCategory[category.category_id].ToList());
            list.Add(category);
        }
        return list;
    }

    /// <summary>
    /// Missing fields become "" or 0 through Str and Int, so a partial entry still gives a channel.
    /// </summary>
    static AvailableChannel ToChannel(JsonData j)
    {
        AvailableChannel c = new AvailableChannel();
        c.num = Int(j, "num");
        c.name = Str(j, "name");
        c.stream_id = Int(j, "stream_id");
        c.stream_icon = Str(j, "stream_icon");
        c.epg_channel_id = Str(j, "epg_channel_id");
        c.added = Str(j, "added");
        c.category_id = Str(j, "category_id");
        c.tv_archive = Int(j, "tv_archive");
        c.container_extension = Str(j, "container_extension");
        return c;
    }

    /// <summary>
    /// This follows the same rules as ToChannel; backdrop_path is read as a list of strings.
    /// </summary>
    static AvailableChannel_Stream ToSeries(JsonData j)
    {
        AvailableChannel_Stream s = new AvailableChannel_Stream();
        s.num = Int(j, "num");
        s.name = Str(j, "name");
        s.series_id = Int(j, "series_id");
        s.cover = Str(j, "cover");
        s.plot = Str(j, "plot");
        s.cast = Str(j, "cast");
        s.director = Str(j, "director");
        s.genre = Str(j, "genre");
        s.releaseDate = Str(j, "releaseDate");
        s.rating = Str(j, "rating");
        s.backdrop_path = StrList(j, "backdrop_path");
        s.category_id = Str(j, "category_id");
        return s;
    }
    #endregion

    #region Movie and series info
    /// <summary>
    /// Reads a movie's details into currentMovieInfo and raises MovieInfoGetSuccessfully.
    /// </summary>
    public async void Movie_Info(string vodId)
    {
        GameController gc = GameController.Instance;
        try
        {
            // vodId is appended as given, without escaping.
            JsonData json = await GetJson(UserApiUrl() + "get_vod_info&vod_id=" + vodId);
            // When info is absent, every Str below returns "", and a missing video object gives an
            // empty duration.
            JsonData info = Obj(json, "info");
            Movie_INFO movie = new Movie_INFO();
            movie.info.movie_image = Str(info, "movie_image");
            movie.info.cover_big = Str(info, "cover_big");
            movie.info.description = Str(info, "description");
            movie.info.director = Str(info, "director");
            movie.info.actors = Str(info, "actors");
            movie.info.genre = Str(info, "genre");
            movie.info.releasedate = Str(info, "releasedate");
            movie.info.rating = Str(info, "rating");
            movie.info.backdrop_path = StrList(info, "backdrop_path");
            movie.info.video.duration = Str(Obj(info, "video"), "duration");
            gc.currentMovieInfo = movie;
            // On this path the loader is hidden here; on failure Failed hides it.
            gc.UIControllerInstance.ProgressBar.SetActive(false);
            gc.Call_MovieInfoGetSuccesFully();
        }
        catch (Exception e)
        {
            Failed("Movie info", e);
        }
    }

    /// <summary>
    /// Reads a series' seasons and episodes: one category per season ("Season N") in
    /// categories_Seasons, all episodes in available_episodes, the first season current. Then opens
    /// the episode list (blnShowSeriesnfo) or raises SeriesInfoGetSuccessfully.
    /// </summary>
    public async void CallSeriesInfo(string seriesId)
    {
        GameController gc = GameController.Instance;
        try
        {
            JsonData json = await GetJson(UserApiUrl() + "get_series_info&series_id=" + seriesId);
            List<Categories> seasons = new List<Categories>();
            List<Episode> episodes = new List<Episode>();

            // Episodes come grouped by season, in an object keyed by season number.
            JsonData groups = Obj(json, "episodes");
            // The group key is only used to reach the group; each episode's own season field
            // decides which season category it joins.
            foreach (string k in groups.Keys)
            {
                ReadEpisodes(groups[k], episodes, seasons);
            }
            // Seasons are sorted as numbers, so ids "1", "10", "2" come out as 1, 2, 10 rather
            // than in text order; the episode list keeps the server's order.
            seasons = seasons.OrderBy(s => int.Parse(s.category_id)).ToList();

            // This requires CurrentUserChannels to exist, and opening another series replaces
            // these lists.
            gc.CurrentUserChannels.categories_Seasons = seasons;
            gc.CurrentUserChannels.available_episodes = episodes;
            gc.Default_AvailableSessionCat = seasons;
            // With no episodes, an empty category becomes current, so the episode list opens empty
            // instead of throwing.
            gc.CurrentCategories = seasons.Count > 0 ? seasons[0] : new Categories();
            gc.Default_availableEpisode = gc.CurrentCategories.availableEpisode;

            if (gc.blnShowSeriesnfo)
            {
                gc.ScreenHandlerInstance.OpenCatergotyListPanel("Episode");
            }
            else
            {
                gc.UIControllerInstance.ProgressBar.SetActive(false);
                gc.Call_SeriesInfoGetSuccesFully();
            }
        }
        catch (Exception e)
        {
            Failed("Series info", e);
        }
    }

    /// <summary>
    /// Adds one season's episodes to episodes and to the season's category, made when first needed.
    /// </summary>
    static void ReadEpisodes(JsonData group, List<Episode> episodes, List<Categories> seasons)
    {
        foreach (JsonData e in Items(group))
        {
            Episode episode = new Episode();
            episode.id = Str(e, "id");
            episode.episode_num = Int(e, "episode_num");
            episode.title = Str(e, "title");
            episode.container_extension = Str(e, "container_extension");
            episode.season = Int(e, "season");
            episode.info.movie_image = Str(Obj(e, "info"), "movie_image");
            episodes.Add(episode);

            // This is a linear search by the season number as text: the first episode with season
            // 2 creates "Season 2" with id "2", and later ones join it.
            Categories season = seasons.Find(s => s.category_id == episode.season.ToString());
            if (season == null)
            {
                season = new Categories();
                season.category_id = episode.season.ToString();
                season.category_name = "Season " + episode.season;
                seasons.Add(season);
            }
            season.availableEpisode.Add(episode);
        }
    }
    #endregion

    #region EPG
    /// <summary>
    /// The confirmed guide download: loader, then a toast.
    /// </summary>
    public async void InstallEPG()
    {
        GameController gc = GameController.Instance;
        Language lang = gc.GetComponent<Language>();
        gc.UIControllerInstance.ProgressBar.SetActive(true);
        ToastManager.Show(lang.EpgLoader, 2f, Color.white, Color.black, 36);
        // DownloadEpg turns its own failures into false, so the loader is hidden and exactly one
        // of the two toasts is shown.
        bool done = await DownloadEpg();
        gc.UIControllerInstance.ProgressBar.SetActive(false);
        ToastManager.Show(done ? lang.EpgSuccessToast : lang.PlayerReconnetingToast, 2f, Color.white, Color.black, 36);
    }

    /// <summary>
    /// The silent guide update. It dates the daily check (a guide-only update downloads no channels)
    /// and ends the loader OpenCatergotyListPanel showed.
    /// </summary>
    public async void Epg()
    {
        if (await DownloadEpg())
        {
            // Only a successful download updates the date; a failed one leaves the previous value.
            PlayerPrefs.SetString("ChannelAutoUpdate", DateTime.Now.ToString());
        }
        // The loader is hidden whether or not the download worked.
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(false);
    }

    /// <summary>
    /// Reads the XMLTV guide into CurrentEPGData and the guide store. False when it failed.
    /// </summary>
    async Task<bool> DownloadEpg()
    {
        GameController gc = GameController.Instance;
        try
        {
            // The request uses serverurl, the address signed in with, while the store key below
            // uses url, the server's own.
            USERDATA user = gc.CurrentUserData;
            string xml = await GetText(user.server_info.serverurl + "/xmltv.php?username=" + Uri.EscapeDataString(user.user_info.username)
                + "&password=" + Uri.EscapeDataString(user.user_info.password));
            EPGDATA epg = new EPGDATA();
            // XDocument.Parse throws on malformed XML, which the catch turns into false; a guide
            // with no programme elements still counts as a successful, empty guide.
            foreach (XElement p in XDocument.Parse(xml).Descendants("programme"))
            {
                programme item = new programme();
                // Casting a missing attribute gives null, so start, stop or channel may be null,
                // while a missing title or desc becomes "".
                item.start = (string)p.Attribute("start");
                item.stop = (string)p.Attribute("stop");
                item.channel = (string)p.Attribute("channel");
                item.title = (string)p.Element("title") ?? "";
                item.desc = (string)p.Element("desc") ?? "";
                epg.epgProgramme.Add(item);
            }

            Dictionary<string, EPGDATA> store = DataHandler.GetEpgInfo();
            // The user's previous guide is replaced whole, not merged.
            store[user.user_info.username + user.server_info.url] = epg;
            DataHandler.SaveEpg(store);
            // This is set only after saving, so memory and the store hold the same guide.
            gc.CurrentEPGData = epg;
            return true;
        }
        catch (Exception e)
        {
            Debug.Log("EPG: " + e.Message);
            return false;
        }
    }
    #endregion

    #region Catch-up
    /// <summary>
    /// Reads a channel's archived listings and lets ScreenHandler list them by day.
    /// </summary>
    public async void InstallCatchup(int streamId, string name)
    {
        GameController gc = GameController.Instance;
        Language lang = gc.GetComponent<Language>();
        // The empty and failure paths hide the loader again; the success path leaves it showing
        // when it hands over to ScreenHandler.
        gc.UIControllerInstance.ProgressBar.SetActive(true);
        try
        {
            JsonData json = await GetJson(UserApiUrl() + "get_simple_data_table&stream_id=" + streamId);
            CATCHUPDATA data = new CATCHUPDATA();
            // If epg_listings is missing, Obj gives null and Items throws on it, which ends in
            // Failed.
            foreach (JsonData l in Items(Obj(json, "epg_listings")))
            {
                Catchup c = new Catchup();
                c.title = Str(l, "title");
                c.start = Str(l, "start");
                c.end = Str(l, "end");
                c.now_playing = Int(l, "now_playing");
                c.has_archive = Int(l, "has_archive");
                data.epg_listings.Add(c);
            }

            // The day list opens its first day, so it needs at least one finished, archived listing.
            if (data.epg_listings.Exists(x => x.now_playing == 0 && x.has_archive == 1))
            {
                // The listings are passed serialised with JsonMapper.ToJson, so the coroutine
                // receives text rather than the object.
                gc.ScreenHandlerInstance.StartCoroutine(gc.ScreenHandlerInstance.CreateCatchupDateList(JsonMapper.ToJson(data), streamId, name));
            }
            else
            {
                gc.UIControllerInstance.ProgressBar.SetActive(false);
                gc.ScreenHandlerInstance.CatchupChannelListPanel.SetActive(false);
                ToastManager.Show(lang.CatchupNoRecordFound.text, 2f, Color.white, Color.black, 36);
            }
        }
        catch (Exception e)
        {
            Failed("Catch-up", e);
        }
    }
    #endregion

    #region Helpers
    static string ApiUrl(string serverUrl, string username, string password)
    {
        // Example: server "h", user "a b", password "p" give
        // "h/player_api.php?username=a%20b&password=p&action="; callers append the action name and
        // then any "&key=value" pairs.
        return serverUrl + "/player_api.php?username=" + Uri.EscapeDataString(username) + "&password=" + Uri.EscapeDataString(password) + "&action=";
    }

    // The API address of the signed-in user.
    static string UserApiUrl()
    {
        // This uses serverurl, the address typed at sign-in, and needs a current user.
        USERDATA user = GameController.Instance.CurrentUserData;
        return ApiUrl(user.server_info.serverurl, user.user_info.username, user.user_info.password);
    }

    static void Failed(string what, Exception e)
    {
        // This is the shared failure path of the entry methods: log the message, hide the loader,
        // show the reconnecting toast.
        Debug.Log(what + ": " + e.Message);
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(false);
        ToastManager.Show(GameController.Instance.GetComponent<Language>().PlayerReconnetingToast, 2f, Color.white, Color.black, 36);
    }

    static void ShowPopup(string text)
    {
        // The alert has a single OK button, and its title comes from LoginDetails.
        DialogManager.ShowAlert(text, null, "OK", GameController.Instance.GetComponent<Language>().LoginDetails.text, MaterialIconHelper.GetIcon(MaterialIconEnum.QUESTION_ANSWER), null, null);
    }

    static async Task<string> GetText(string url)
    {
        HttpResponseMessage response = await client.GetAsync(url);
        // The body is read before the status check.
        string text = await response.Content.ReadAsStringAsync();
        if (!response.IsSuccessStatusCode)
        {
            // The address holds the password, so only the status is reported.
            throw new HttpRequestException("HTTP " + (int)response.StatusCode);
        }
        return text;
    }

    static async Task<JsonData> GetJson(string url)
    {
        // Malformed text makes JsonMapper.ToObject throw, which lands in the calling method's
        // catch.
        return JsonMapper.ToObject(await GetText(url));
    }

    // The elements of a JSON list.
    static List<JsonData> Items(JsonData d)
    {
        List<JsonData> list = new List<JsonData>();
        // d must not be null; reading Count on null throws.
        for (int i = 0; i < d.Count; i++)
        {
            list.Add(d[i]);
        }
        return list;
    }

    static JsonData Obj(JsonData d, string key)
    {
        // Null stands for "absent" throughout, so nested lookups such as Str(Obj(json,
        // "server_info"), "url") give "" instead of throwing.
        return d != null && d.IsObject && d.ContainsKey(key) ? d[key] : null;
    }

    // A value that may be a string, a number or null, as a string ("" for null or missing).
    static string Str(JsonData d, string key)
    {
        JsonData v = Obj(d, key);
        if (v == null) return "";
        if (v.IsString) return (string)v;
        // Invariant culture keeps the decimal dot, so 2.5 reads "2.5" on every device.
        if (v.IsDouble) return ((double)v).ToString(CultureInfo.InvariantCulture);
        // Other kinds, such as whole numbers, use JsonData's own ToString.
        return v.ToString();
    }

    // A value that may be a number or a numeric string, as an int (0 when missing).
    static int Int(JsonData d, string key)
    {
        string v = Str(d, key);
        // Example: 7 and "7" both give 7, and a missing value gives 0; text that is not an integer
        // makes int.Parse throw, which ends in the caller's catch.
        return v == "" ? 0 : int.Parse(v, CultureInfo.InvariantCulture);
    }

    // A list of strings.
    static List<string> StrList(JsonData d, string key)
    {
        // Each element is cast to string, so the list must hold JSON strings.
        return Items(Obj(d, key)).Select(v => (string)v).ToList();
    }
    #endregion
}
