/*
 * Drives the landing screens from one GameObject that also carries GameController, UIController
 * and Language. It switches panels on and off and builds the saved-user list, the category and
 * item lists for live TV, movies, series, episodes and catch-up, the EPG table and the user-info
 * screen. Category lists are built by coroutines that re-sort the shared lists on
 * GameController.Instance. On the first open of a section, the build selects a default category
 * and hands its items to the scrolling views through Reload. Every search keystroke reruns a build
 * with the current sort and search text. Adult-named categories sit behind a PIN kept in
 * PlayerPrefs, and two flags plus StopAllCoroutines keep overlapping builds in order.
 */
using ArabicSupport;
using LitJson;
using MaterialUI;
using OneP.Samples;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// This script used to manage all the views on the landing page
/// </summary>
public class ScreenHandler : MonoBehaviour
{
    public bool blnEpisode;

    /// <summary>
    /// The panel references below are scene objects that the navigation methods toggle with
    /// SetActive, so a panel that must close on a given navigation has to be listed in that method.
    /// </summary>
    [Header("Panels")]
    [SerializeField] GameObject LoginOptionPanel;
    [SerializeField] GameObject loginPanel;
    [SerializeField] public GameObject ManageUserPanel;
    [SerializeField] GameObject DashBoardPanel;
    [SerializeField] public GameObject CatergoryListPanel;
    [SerializeField] GameObject MovieListPanel;
    [SerializeField] public GameObject SeriesListPanel;
    [SerializeField] GameObject MovieInfoPanel;
    [SerializeField] public GameObject SeriesInfoPanel;
    [SerializeField] GameObject EpisodePanel;
    [SerializeField] GameObject UserInfoPanel;
    [SerializeField] GameObject AboutUsPanel;
    [SerializeField] GameObject ClientLoginPanel;
    [SerializeField] public GameObject CatchupCatergoryListPanel;
    [SerializeField] public GameObject CatchupChannelListPanel;
    [SerializeField] public GameObject SettingsPanel;
    [SerializeField] public GameObject PlayerSettingsPanel;

    /// <summary>
    /// Fetched in OnEnable from this same GameObject and used only for event wiring; everything
    /// else reaches shared state through the static GameController.Instance.
    /// </summary>
    GameController gameController;

    [Header("ManageUserList")]
    public GameObject ManageUserListTemplate;
    public Transform ManageUserList_Parent;

    [Header("CategoryList")]
    public GameObject ChannelTemplate;
    public Transform ChannelList_Parent;

    [Header("ChannelList")]
    public GameObject ChannelLISTTemplate;
    /// <summary>
    /// channelList_Text and the other *_Text objects below are "nothing found" placeholders; each
    /// build method shows its placeholder when the list handed to the scrolling view is empty and
    /// hides it otherwise.
    /// </summary>
    public GameObject channelList_Text;

    [Header("MOVIES")]
    public Transform MovieCategoryList_Parent;
    public GameObject MovieList_Text;

    [Header("SERIES")]
    public Transform SeriesCategoryList_Parent;
    public GameObject SeriesList_Text;

    [Header("EPISODE")]
    public Transform EpisodeCategoryList_Parent;
    public GameObject EpisodeList_Text;

    [Header("CatchupCategoryList")]
    public Transform CatchupChannelList_Parent;
    public GameObject CatchupchannelList_Text;

    [Header("CatchupDateList")]
    public Transform CatchupDateListing_Parent;
    public Transform CatchupListing_Parent;
    public GameObject CatchupDateList_Text;

    [Header("Userinfo")]
    [SerializeField] Text Username;
    [SerializeField] Text AccountStatus;
    [SerializeField] Text ExpiryDate;
    [SerializeField] Text IsTrial;
    [SerializeField] Text ActiveConnection;
    [SerializeField] Text CreatedAt;
    [SerializeField] Text MaxConnection;

    [Header("EpgList")]
    public GameObject EpgPanel;
    public Transform Epg_Parent;
    public GameObject EpgStartTemplate;
    public GameObject EpgEndTimeTemplate;
    public GameObject EpgTitleTemplate;
    public GameObject EpgDescTemplate;
    [SerializeField] Text EpgChannelName;
    [SerializeField] public Image EpgChannelImage;
    /// <summary>
    /// Fallback icon used when a channel has no stream_icon or no cached file; GenerateList never
    /// destroys this sprite when it swaps icons.
    /// </summary>
    [SerializeField] public Sprite EpgChannelImageBlank;
    public Transform Epg_StartImg;
    public Transform Epg_EndImg;
    public Transform Epg_TitleImg;
    public Transform Epg_Descimg;
    public GameObject EpgRecordNotFound;
    public GameObject ObjEpgInstall;

    /// <summary>
    /// GenerateEpgList sets this label to the update text when the EPG database file already exists
    /// and to the install text otherwise.
    /// </summary>
    [SerializeField] Text btnEpgInstall;

    [Header("Subtitle")]
    public GameObject SubtitleTemplate;
    public Transform SubtitleList_Parent;

    [Header("AudioTrack")]
    public GameObject AudioTemplate;
    public Transform AudioList_Parent;

    [SerializeField] public Sprite[] ToggleImg;
    /// <summary>
    /// Fonts for the EPG table: index 1 for header cells and index 0 for programme cells, so the
    /// array needs at least two entries.
    /// </summary>
    [SerializeField] Font[] fonts;

    /// <summary>
    /// Holds the last live-channel search result. CreateCatchupChannelList also overwrites it with
    /// its own search result, so it reflects whichever of the two lists was searched last.
    /// </summary>
    [HideInInspector]
    List<AvailableChannel> AvailableChannelLive = new List<AvailableChannel>();
    [HideInInspector]
    List<AvailableChannel> AvailableChannelMovie = new List<AvailableChannel>();
    [HideInInspector]
    List<AvailableChannel_Stream> AvailableChannelSeries = new List<AvailableChannel_Stream>();
    [HideInInspector]
    List<Episode> AvailableChannelEpisode = new List<Episode>();
    /// <summary>
    /// Reassigned per category in the catch-up branch of CreateCategoryList, so after a build it
    /// holds the archived channels of the last category visited, which may be empty.
    /// </summary>
    [HideInInspector]
    public List<AvailableChannel> availablecatchupChannel = new List<AvailableChannel>();
    /// <summary>
    /// Archived channels of the catch-up category on screen. OpenCatergotyListPanel seeds it with
    /// the first live category that has a channel with tv_archive == 1, and
    /// CreateCatchupChannelList sorts and filters from it rather than from its own argument.
    /// </summary>
    [HideInInspector]
    public List<AvailableChannel> CurrentCatchupCat = new List<AvailableChannel>();
    /// <summary>
    /// Scratch list for the categories matching the current category search; each search branch
    /// replaces it.
    /// </summary>
    [HideInInspector]
    List<Categories> FilterCategory = new List<Categories>();
    [HideInInspector]
    List<Categories> SelectedCategory = new List<Categories>();
    [HideInInspector]
    List<M3UCategory> FilterM3UCategory = new List<M3UCategory>();
    /// <summary>
    /// blnReturnFirstTime is false while a section is opening, which makes SortData ignore calls,
    /// and becomes true once the first build has started. blnFirstCatLoad is set when a section
    /// opens and is cleared by the first build that reaches its first-load step, which then opens
    /// the default category.
    /// </summary>
    [HideInInspector]
    public bool blnReturnFirstTime, blnFirstCatLoad;
    /// <summary>
    /// Row currently highlighted by CheckCurrentSelectedCat. It is shared by every category,
    /// catch-up and day list, so the highlight moves between lists as well as within one.
    /// </summary>
    [SerializeField] GameObject lastCatSelected;
    /// <summary>
    /// Same role as lastCatSelected, but for live channel items highlighted by
    /// CheckCurrentSelectedChannel.
    /// </summary>
    GameObject lastChannelSelected;

    void Start()
    {
    }

    void Update()
    {
    }

    // Subscribe the events
    private void OnEnable()
    {
        // GameController must sit on this same GameObject, or the subscriptions below throw on a
        // null reference. Adding in OnEnable and removing in OnDisable keeps one handler per
        // enable cycle, so login and info results only drive panels while this component is
        // active.
        gameController = GetComponent<GameController>();
        gameController.LoginSuccessful += LoginSuccessful;
        gameController.MovieInfoGetSuccessfully += OpenMovieInfoPanel;
        gameController.SeriesInfoGetSuccessfully += OpenSeriesInfoPanel;
    }
    // Unsubscribe the events
    private void OnDisable()
    {
        // Must remove exactly the handlers added in OnEnable. A handler left attached would keep
        // calling into the disabled component, and the next enable would add it a second time.
        gameController.LoginSuccessful -= LoginSuccessful;
        gameController.MovieInfoGetSuccessfully -= OpenMovieInfoPanel;
        gameController.SeriesInfoGetSuccessfully -= OpenSeriesInfoPanel;
    }

    #region Manage user

    /// <summary>
    /// Used to initilize fields when user successfully logged in
    /// </summary>
    public void LoginSuccessful()
    {
        // Raised through GameController's LoginSuccessful event; the content panels are closed
        // first so no list or player screen stays visible behind the user list.
        ClientLoginPanel.SetActive(false);
        loginPanel.SetActive(false);
        ManageUserPanel.SetActive(false);
        DashBoardPanel.SetActive(false);
        CatergoryListPanel.SetActive(false);
        MovieInfoPanel.SetActive(false);
        SeriesInfoPanel.SetActive(false);
        UserInfoPanel.SetActive(false);
        AboutUsPanel.SetActive(false);
        MovieListPanel.SetActive(false);
        EpgPanel.SetActive(false);
        CatchupCatergoryListPanel.SetActive(false);
        CatchupChannelListPanel.SetActive(false);
        SeriesListPanel.SetActive(false);
        EpisodePanel.SetActive(false);
        SettingsPanel.SetActive(false);

        // The coroutine is started before the panel is activated; because it adds rows over
        // several frames, the panel appears first and then fills in.
        StartCoroutine(GenerateUserList());
        ManageUserPanel.SetActive(true);
    }

    /// <summary>
    /// used when user click submit button with remeber me
    /// </summary>
    public void LoginSuccessfulWithRemeberMe()
    {
        // Only activates the dashboard; any panel already open stays as it is.
        DashBoardPanel.SetActive(true);
    }

    /// <summary>
    /// Used to delete user from user list
    /// </summary>
    public void Deleteuser()
    {
        // Only rebuilds the visible list from what DataHandler returns now, so the entry must
        // already be gone from that store when this runs.
        StartCoroutine(GenerateUserList());
    }

    /// <summary>
    /// Used to genrate the logined user list
    /// </summary>
    /// <returns></returns>
    IEnumerator GenerateUserList()
    {
        // One row is shown per dictionary entry, in the dictionary's enumeration order.
        Dictionary<string, USERDATA> userData = DataHandler.GetUsersdata();

        // Unity defers Destroy to the end of the frame, so the children stay in place while this
        // loop walks them by index and childCount does not shrink during the loop.
        for (int i = 0; i < ManageUserList_Parent.childCount; i++)
        {
            Destroy(ManageUserList_Parent.GetChild(i).gameObject);
        }
        foreach (KeyValuePair<string, USERDATA> kvp in userData)
        {
            GameObject item = Instantiate(ManageUserListTemplate, ManageUserList_Parent);
            // Scale is forced to one so each row appears at unit scale whatever the template or
            // the parent carried.
            item.transform.localScale = Vector3.one;
            item.GetComponent<ManageUser>().Init(kvp.Value);

            // Yields once per row so a long user list is spread over several frames instead of
            // stalling one.
            yield return true;
        }
    }

    /// <summary>
    /// Use to show the dashboard panel
    /// </summary>
    public void ShowDashBoard()
    {
        // CancelInvokePlayer is called half a second later by its name as a string, so renaming
        // that method breaks this call without any compile error.
        Invoke("CancelInvokePlayer", 0.5f);
        // Stops every coroutine this component started, so a category or EPG build still adding
        // rows cannot reopen or refill a panel after the dashboard is shown.
        StopAllCoroutines();
        loginPanel.SetActive(false);
        ManageUserPanel.SetActive(false);
        CatergoryListPanel.SetActive(false);
        MovieInfoPanel.SetActive(false);
        SeriesInfoPanel.SetActive(false);
        UserInfoPanel.SetActive(false);
        AboutUsPanel.SetActive(false);
        ClientLoginPanel.SetActive(false);
        MovieListPanel.SetActive(false);
        EpgPanel.SetActive(false);
        CatchupCatergoryListPanel.SetActive(false);
        CatchupChannelListPanel.SetActive(false);
        SeriesListPanel.SetActive(false);
        EpisodePanel.SetActive(false);
        SettingsPanel.SetActive(false);
        DashBoardPanel.SetActive(true);
    }

    /// <summary>
    /// used to open user list panel
    /// </summary>
    public void OpenManageuser()
    {
        // Closes only the dashboard and the two login panels before showing the user list; content
        // panels are left untouched.
        DashBoardPanel.SetActive(false);
        ClientLoginPanel.SetActive(false);
        loginPanel.SetActive(false);
        StartCoroutine(GenerateUserList());
        ManageUserPanel.SetActive(true);
    }



    /// <summary>
    /// This method used to open login panel and close all other panels
    /// </summary>
    public void OpenLoginPanel()
    {
        ManageUserPanel.SetActive(false);
        CatergoryListPanel.SetActive(false);
        MovieInfoPanel.SetActive(false);
        SeriesInfoPanel.SetActive(false);
        UserInfoPanel.SetActive(false);
        AboutUsPanel.SetActive(false);
        MovieListPanel.SetActive(false);
        EpgPanel.SetActive(false);
        CatchupCatergoryListPanel.SetActive(false);
        CatchupChannelListPanel.SetActive(false);
        SeriesListPanel.SetActive(false);
        EpisodePanel.SetActive(false);
        DashBoardPanel.SetActive(false);
        SettingsPanel.SetActive(false);

        // Both login panels are hidden before one is chosen, so exactly one of them ends up
        // visible whatever was shown before.
        loginPanel.SetActive(false);
        ClientLoginPanel.SetActive(false);

        // blnClientApp chooses between the client login panel and the regular one; OpenLogin makes
        // the same choice.
        if (GameController.Instance.blnClientApp)
        {
            ClientLoginPanel.SetActive(true);
        }
        else
        {
            loginPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Used to open login panel
    /// </summary>
    public void OpenLogin()
    {
        // Closes the login-option chooser and shows one login panel; unlike OpenLoginPanel, it
        // leaves all other panels as they are.
        LoginOptionPanel.SetActive(false);
        if (GameController.Instance.blnClientApp)
        {
            ClientLoginPanel.SetActive(true);
        }
        else
        {
            loginPanel.SetActive(true);
        }
    }
    public void OpenMovieInfoPanel()
    {
        // Fired by GameController once movie details are loaded; stopping coroutines first keeps a
        // running list build from changing panels under the info panel.
        StopAllCoroutines();
        MovieInfoPanel.SetActive(true);
    }
    public void OpenSeriesInfoPanel()
    {
        StopAllCoroutines();
        SeriesInfoPanel.SetActive(true);
    }

    /// <summary>
    /// Decides which refresh work starts. (true, true) starts the channel refresh plus an EPG job
    /// that waits for it. (false, true) marks the channel step done at once, so the EPG job runs
    /// right away. (false, false) only sets the completion flag.
    /// </summary>
    public void CheckUpdation(bool blnUpdateChannel, bool blnUpdateEpg)
    {
        if (blnUpdateChannel)
        {
            // On this path the completion flag is left for the refresh code to set when it
            // finishes; UpdateEpg waits on that flag.
            StartCoroutine(UpdateLive());
        }
        else
        {
            GameController.Instance.IsUpdationCompleted = true;
        }

        if (blnUpdateEpg)
        {            
            StartCoroutine(UpdateEpg());
        }
    }

    public IEnumerator UpdateLive()
    {
        // Starts the combined movie, live and series refresh on GameController and yields once;
        // the refresh itself is not awaited here.
        GameController.Instance.UpdateMovieLiveSeries();
        yield return new WaitForSeconds(0.0f);       
    }
    public IEnumerator UpdateEpg()
    {
        // Polls once per frame until the channel refresh reports completion, so the EPG download
        // always starts after the channel data it belongs to.
        while (!GameController.Instance.IsUpdationCompleted)
        {
            yield return null;
        }
        GameController.Instance.APIhandlerInstance.Epg();
    }

    #endregion

    #region Sorting
    /// <summary>
    /// Saves the chosen dropdown index under the section's PlayerPrefs key so the next open
    /// restores it, clears that section's item search box, and rebuilds the category list. Does
    /// nothing while blnReturnFirstTime is false.
    /// </summary>
    public void SortData(string type)
    {
        if (blnReturnFirstTime)
        {
            if (type == "Live_Stream")
            {
                // Setting the text to null clears the item search; a listener on this field then
                // runs SearchChannels with an empty search, which shows the unfiltered list.
                GameController.Instance.UIControllerInstance.SearchChannel_Text.text = null;
                // The key "SortCahnnelCategory" is spelled the same here and in
                // OpenCatergotyListPanel; both sides must keep matching.
                PlayerPrefs.SetInt("SortCahnnelCategory", GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value);
            }
            else if (type == "Movie_Stream")
            {
                GameController.Instance.UIControllerInstance.SearchMovInputField.text = null;
                PlayerPrefs.SetInt("SortMovie", GameController.Instance.UIControllerInstance.SortMoviesDropdown.value);
            }
            else if (type == "Series_Stream")
            {
                GameController.Instance.UIControllerInstance.SearchSeriesInputField.text = null;
                PlayerPrefs.SetInt("SortSeries", GameController.Instance.UIControllerInstance.SortSeriesDropdown.value);
            }
            else if (type == "Episode")
            {
                GameController.Instance.UIControllerInstance.SearchEpisodeInputField.text = null;
                PlayerPrefs.SetInt("SortEpisode", GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value);
            }
            else if (type == "CatchupCategory")
            {
                GameController.Instance.UIControllerInstance.SearchCatchupInputField.text = null;
                PlayerPrefs.SetInt("SortCatchupCategory", GameController.Instance.UIControllerInstance.SortCatchupDropdown.value);
            }
            // The rebuild re-sorts using the dropdown value just saved. An unrecognised type
            // string saves nothing, and the coroutine then matches no branch.
            StartCoroutine(CreateCategoryList(type));
        }
    }

    /// <summary>
    /// Listener target for the category search boxes: each keystroke starts a fresh category build
    /// for the given section.
    /// </summary>
    private void SearchCategory(string streamType)
    {
        StartCoroutine(CreateCategoryList(streamType));
    }

    /// <summary>
    /// This method used to open catergotylist panel with different type
    /// e.g. Live_Stream.TV,Movie_Stream.movies and Channelepisodes.Series
    /// </summary>
    /// <param name="streamType">it takes a string parameter </param>
    public void OpenCatergotyListPanel(string streamType)
    {
        // Stops any build in progress so rows from a previously opened section are not appended
        // after this one starts.
        StopAllCoroutines();
        GetComponent<UIController>().ProgressBar.SetActive(true);
        // SortData is ignored until this open has restored the dropdown value and started the
        // build; blnFirstCatLoad makes that build open a default category.
        blnReturnFirstTime = false;
        blnFirstCatLoad = true;
        // The auto-update checks run before anything is shown. The non-short-circuit & always
        // evaluates both PlayerPrefs reads. When both flags are 0, the channels are refreshed, and
        // the EPG too if its database file exists.
        if (PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 & PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0)
        {
            // ChannelAutoUpdate must hold a string that DateTime.Parse accepts. .Days counts whole
            // days, so 30 hours since the stored time gives 1 and triggers the refresh, while 23
            // hours gives 0.
            if ((System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
            {
                // The EPG refresh is included only when an EPG database file already exists in
                // persistentDataPath.
                if (System.IO.File.Exists(Application.persistentDataPath + "/EPGDATABASE.bin"))
                {
                    CheckUpdation(true, true);
                }
                else
                {
                    CheckUpdation(true, false);
                }
                // Returns after starting a refresh, so this call does not open the category panel,
                // and the progress bar switched on above stays on.
                return;
            }
        }

        // With the EPG flag 1 and the channel flag 0, only the channel refresh starts once a day
        // has passed.
        if (PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 1 & PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0)
        {
            if ((System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
            {
                CheckUpdation(true, false);
                return;
            }
        }

        // With the EPG flag 0, the channel flag 1 and an existing EPG database, only the EPG
        // refresh runs; CheckUpdation marks the channel step done.
        if(File.Exists(Application.persistentDataPath + "/EPGDATABASE.bin") && PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0 & PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 1)
        {
            if ((System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString("ChannelAutoUpdate"))).Days >= 1)
            {
                CheckUpdation(false, true);
                return;
            }
        }

        

        

        // Removes every search listener and empties all search boxes before new listeners are
        // added below; without this, each open would stack another listener, and one keystroke
        // would run the search several times.
        ClearInputFields();
        if (streamType == "Live_Stream")
        {
            if (GameController.Instance.CurrentUserChannels.available_channels_LiveStream.Count > 0)
            {
                // Closes whichever content panel is open, stopping the live player if the live
                // list was showing.
                HidePanelsOnMenuClick();

                // Restores the saved sort choice before building, so the first build already uses
                // it.
                GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value = PlayerPrefs.GetInt("SortCahnnelCategory");
                GameController.Instance.UIControllerInstance.SearchCatInputfield.onValueChanged.AddListener(delegate { SearchCategory(streamType); });
                AddListnerInputfield(streamType);
                // The first category is chosen if it has channels, otherwise the second, so the
                // list must then hold at least two categories.
                if (GameController.Instance.CurrentUserChannels.categories_LiveStream[0].availableChannel.Count > 0)
                {
                    GameController.Instance.CurrentCategories = GameController.Instance.CurrentUserChannels.categories_LiveStream[0];
                }
                else
                {
                    GameController.Instance.CurrentCategories = GameController.Instance.CurrentUserChannels.categories_LiveStream[1];
                }
                // Default_availableChannel keeps the channel list the selected category holds at
                // open time; the channel and movie builds restore it when the sort dropdown is 0.
                GameController.Instance.Default_availableChannel = GameController.Instance.CurrentCategories.availableChannel;

                StartCoroutine(CreateCategoryList(streamType));
                // Set after StartCoroutine, which runs the coroutine up to its first yield at
                // once, so SortData calls triggered during that first step are still ignored.
                blnReturnFirstTime = true;
            }
            else
            {
                // Nothing to show: a two-second toast appears and the progress bar switched on at
                // the start is switched off again.
                ToastManager.Show(GetComponent<Language>().CategoryNoRecordFound.text, 2.0f, Color.white, Color.black, 36, null);
                GetComponent<UIController>().ProgressBar.SetActive(false);
            }
        }
        else if (streamType == "Movie_Stream")
        {
            if (GameController.Instance.CurrentUserChannels.available_channele_Movie.Count > 0)
            {
                HidePanelsOnMenuClick();

                GameController.Instance.UIControllerInstance.SortMoviesDropdown.value = PlayerPrefs.GetInt("SortMovie");
                GameController.Instance.UIControllerInstance.SearchMovCatInputfield.onValueChanged.AddListener(delegate { SearchCategory(streamType); });
                AddListnerInputfield(streamType);
                // Movies always start from the second entry of categories_Movie, so that list
                // needs at least two entries.
                GameController.Instance.CurrentCategories = GameController.Instance.CurrentUserChannels.categories_Movie[1];
                GameController.Instance.Default_availableChannel = GameController.Instance.CurrentCategories.availableChannel;

                StartCoroutine(CreateCategoryList(streamType));
                blnReturnFirstTime = true;
            }
            else
            {
                ToastManager.Show(GetComponent<Language>().MoviesNoRecordFound.text, 2.0f, Color.white, Color.black, 36, null);
                GetComponent<UIController>().ProgressBar.SetActive(false);
            }
        }
        else if (streamType == "Series_Stream")
        {
            if (GameController.Instance.CurrentUserChannels.available_channels_SeriesStream.Count > 0)
            {
                HidePanelsOnMenuClick();

                GameController.Instance.UIControllerInstance.SortSeriesDropdown.value = PlayerPrefs.GetInt("SortSeries");
                GameController.Instance.UIControllerInstance.SearchSeriesCatInputfield.onValueChanged.AddListener(delegate { SearchCategory(streamType); });
                AddListnerInputfield(streamType);
                // Series also start from the second category; Default_availableSeries keeps its
                // series list for CreateSeriesList to restore.
                GameController.Instance.CurrentCategories = GameController.Instance.CurrentUserChannels.categories_SeriesStream[1];
                GameController.Instance.Default_availableSeries = GameController.Instance.CurrentCategories.availableChannel_Stream;
                StartCoroutine(CreateCategoryList(streamType));
                blnReturnFirstTime = true;
            }
            else
            {
                ToastManager.Show(GetComponent<Language>().SeriesNoRecordFound.text, 2.0f, Color.white, Color.black, 36, null);
                GetComponent<UIController>().ProgressBar.SetActive(false);
            }
        }
        else if (streamType == "Episode")
        {
            if (GameController.Instance.CurrentUserChannels.available_episodes.Count > 0)
            {
                HidePanelsOnMenuClick();
                GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value = PlayerPrefs.GetInt("SortEpisode");
                GameController.Instance.UIControllerInstance.SearchEpisodeCatInputfield.onValueChanged.AddListener(delegate { SearchCategory(streamType); });
                AddListnerInputfield(streamType);
                // Episodes start from the first season, and Default_availableEpisode keeps that
                // season's episode list for CreateEpisodeList to restore.
                GameController.Instance.CurrentCategories = GameController.Instance.CurrentUserChannels.categories_Seasons[0];
                GameController.Instance.Default_availableEpisode = GameController.Instance.CurrentCategories.availableEpisode;

                StartCoroutine(CreateCategoryList(streamType));
                blnReturnFirstTime = true;
            }
            else
            {
                ToastManager.Show(GetComponent<Language>().EpisodeNoRecordFound.text, 2.0f, Color.white, Color.black, 36, null);
                GetComponent<UIController>().ProgressBar.SetActive(false);
            }
        }
        else if (streamType == "CatchupCategory")
        {
            // Catch-up starts on the first live category, in current list order, that has at least
            // one channel with tv_archive == 1; that category's name goes to CatchupCatName for
            // the heading.
            CurrentCatchupCat.Clear();
            for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_LiveStream.Count; i++)
            {
                List<AvailableChannel> archivedChannels = GameController.Instance.CurrentUserChannels.categories_LiveStream[i].availableChannel.Where(o => o.tv_archive == 1).ToList();
                if (archivedChannels.Count > 0)
                {
                    // Replaces the list object rather than filling it, so the Clear above only
                    // matters when no category qualifies.
                    CurrentCatchupCat = archivedChannels; GameController.Instance.CatchupCatName = GameController.Instance.CurrentUserChannels.categories_LiveStream[i].category_name;
                    break;
                }
            }
            // When no live category has an archived channel, the list stays empty and the
            // no-record toast is shown instead.
            if (CurrentCatchupCat.Count > 0)
            {
                HidePanelsOnMenuClick();

                GameController.Instance.UIControllerInstance.SortCatchupDropdown.value = PlayerPrefs.GetInt("SortCatchupCategory");
                GameController.Instance.UIControllerInstance.SearchCatchupCatInputfield.onValueChanged.AddListener(delegate { SearchCategory(streamType); });
                AddListnerInputfield(streamType);

                StartCoroutine(CreateCategoryList(streamType));
                blnReturnFirstTime = true;
            }
            else
            {
                ToastManager.Show(GetComponent<Language>().CatchupNoRecordFound.text, 2.0f, Color.white, Color.black, 36, null);
                GetComponent<UIController>().ProgressBar.SetActive(false);
            }
        }
    }


    /// <summary>
    /// This is a corotine used to create the category list depending on the streamType
    /// </summary>
    /// <param name="streamType">it takes a string</param>
    /// <returns></returns>
    IEnumerator CreateCategoryList(string streamType)
    {

        // Each branch clears its parent's rows, shows its panel and re-sorts the shared category
        // list. It then adds one row per category that has items, yielding a frame after each; the
        // catch-up branch adds all its rows without yielding.
        if (streamType == "Live_Stream")
        {
            for (int i = 0; i < ChannelList_Parent.childCount; i++)
            {
                Destroy(ChannelList_Parent.GetChild(i).gameObject);
            }
            // Disable the dashboard and enable the cat panel
            DashBoardPanel.SetActive(false);
            CatergoryListPanel.SetActive(true);

            //Sorting
            if (GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value == 0)
            {
                // Dropdown 0 assigns the default-order list itself, so both fields then refer to
                // the same object; options 1 to 3 build new lists and leave the default untouched.
                GameController.Instance.CurrentUserChannels.categories_LiveStream = GameController.Instance.Default_categories_LiveStream;
            }
            else if (GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value == 1)
            {
                // Sorting replaces categories_LiveStream on GameController itself, so other code
                // reading that list sees the new order. Option 1 sorts by category_id descending,
                // 2 by name A to Z and 3 by name Z to A.
                GameController.Instance.CurrentUserChannels.categories_LiveStream = GameController.Instance.CurrentUserChannels.categories_LiveStream.OrderByDescending(o => o.category_id).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value == 2)
            {
                GameController.Instance.CurrentUserChannels.categories_LiveStream = GameController.Instance.CurrentUserChannels.categories_LiveStream.OrderBy(o => o.category_name).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value == 3)
            {
                GameController.Instance.CurrentUserChannels.categories_LiveStream = GameController.Instance.CurrentUserChannels.categories_LiveStream.OrderByDescending(o => o.category_name).ToList();
            }

            // The category search is a case-insensitive substring test on lowered text; for
            // example "spo" matches both "Sports HD" and "ESPORTS".
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchCatInputfield.text))
            {
                var SelectedCat = from x in GameController.Instance.CurrentUserChannels.categories_LiveStream
                                  where x.category_name.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchCatInputfield.text.ToLower())
                                  select x;
                FilterCategory = SelectedCat.ToList();
                for (int i = 0; i < FilterCategory.Count; i++)
                {
                    if (FilterCategory[i].availableChannel.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, ChannelList_Parent);
                        item.transform.localScale = Vector3.one;
                        item.GetComponent<Categorys>().Init(FilterCategory[i].category_name, FilterCategory[i].availableChannel.Count.ToString(), FilterCategory[i], "LIVE");

                        // The row whose category_id matches CurrentCategories is highlighted; only
                        // one row stays highlighted, because CheckCurrentSelectedCat clears the
                        // previous one.
                        if (GameController.Instance.CurrentCategories.category_id == FilterCategory[i].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }
                        // Yielding per row lets the panel draw progressively; empty categories add
                        // no row and cause no yield.
                        yield return true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_LiveStream.Count; i++)
                {
                    if (GameController.Instance.CurrentUserChannels.categories_LiveStream[i].availableChannel.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, ChannelList_Parent);
                        item.transform.localScale = Vector3.one;
                        item.GetComponent<Categorys>().Init(GameController.Instance.CurrentUserChannels.categories_LiveStream[i].category_name, GameController.Instance.CurrentUserChannels.categories_LiveStream[i].availableChannel.Count.ToString(), GameController.Instance.CurrentUserChannels.categories_LiveStream[i], "LIVE");
                        if (GameController.Instance.CurrentCategories.category_id == GameController.Instance.CurrentUserChannels.categories_LiveStream[i].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }
                        yield return true;
                    }
                }
            }

            // First time open live streaming
            if (blnFirstCatLoad)
            {
                // Cleared before the wait, so another build of this section started meanwhile does
                // not open the default category a second time.
                blnFirstCatLoad = false;
                // Half a second pause after the last row, before the default category's channels
                // are opened.
                yield return new WaitForSeconds(0.5f);

                OpenChannelListPanel(GameController.Instance.CurrentCategories);
                // The first channel of the default category is tuned; IndexOf on the list's first
                // element gives 0, which becomes channelIndex.
                AvailableChannel availableChannel = GameController.Instance.CurrentCategories.availableChannel[0];
                GameController.Instance.currentAvailableChannel = availableChannel;
                GameController.Instance.channelIndex = GameController.Instance.CurrentCategories.availableChannel.IndexOf(availableChannel);
                GameController.Instance.CheckFavLive(availableChannel.stream_id);
                // Set default screen
                PlayerPrefs.SetInt("ScreenNo", 0);

                // Shows the loading indicator and hides any earlier error before playback starts.
                GameController.Instance.liveTvLoader.SetActive(true);
                GameController.Instance.liveTvError.gameObject.SetActive(false);
                GameController.Instance.liveTvChannelName.text = availableChannel.name;

                GameController.Instance.ChannelNamePanel.text = availableChannel.name;
                

                // The URL comes from the saved server, credentials and stream id, as described at
                // CreateLiveVideoURL. The EPG process for the channel starts alongside playback,
                // and the player's counter is reset to zero.
                GameController.Instance.UMP_Live.Path = CreateLiveVideoURL(availableChannel.stream_id.ToString(), "live");
                GameController.Instance.UMP_Live.Play();
                GameController.Instance.GetComponent<VideoPanelChannel>().StartEpgProcess(availableChannel);
                GameController.Instance.UMP_Live.intCounter = 0;
                
            }
        }
        else if (streamType == "Movie_Stream")
        {
            for (int i = 0; i < MovieCategoryList_Parent.childCount; i++)
            {
                Destroy(MovieCategoryList_Parent.GetChild(i).gameObject);
            }

            DashBoardPanel.SetActive(false);
            MovieListPanel.SetActive(true);

            //Sorting
            if (GameController.Instance.UIControllerInstance.SortMoviesDropdown.value == 0)
            {
                // Same sorting scheme as the live branch, applied to categories_Movie, with
                // Default_AvailableMovCat as the default order.
                GameController.Instance.CurrentUserChannels.categories_Movie = GameController.Instance.Default_AvailableMovCat;
            }
            else if (GameController.Instance.UIControllerInstance.SortMoviesDropdown.value == 1)
            {
                GameController.Instance.CurrentUserChannels.categories_Movie = GameController.Instance.CurrentUserChannels.categories_Movie.OrderByDescending(o => o.category_id).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortMoviesDropdown.value == 2)
            {
                GameController.Instance.CurrentUserChannels.categories_Movie = GameController.Instance.CurrentUserChannels.categories_Movie.OrderBy(o => o.category_name).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortMoviesDropdown.value == 3)
            {
                GameController.Instance.CurrentUserChannels.categories_Movie = GameController.Instance.CurrentUserChannels.categories_Movie.OrderByDescending(o => o.category_name).ToList();
            }

            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchMovCatInputfield.text))
            {
                var SelectedCat = from x in GameController.Instance.CurrentUserChannels.categories_Movie
                                  where x.category_name.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchMovCatInputfield.text.ToLower())
                                  select x;
                FilterCategory = SelectedCat.ToList();
                for (int i = 0; i < FilterCategory.Count; i++)
                {
                    // Movie categories are counted by availableChannel, like live ones; the series
                    // and episode branches count availableChannel_Stream and availableEpisode
                    // instead.
                    if (FilterCategory[i].availableChannel.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, MovieCategoryList_Parent);
                        item.transform.localScale = Vector3.one;
                        item.GetComponent<Categorys>().Init(FilterCategory[i].category_name, FilterCategory[i].availableChannel.Count.ToString(), FilterCategory[i], "MOVIE");

                        if (GameController.Instance.CurrentCategories.category_id == FilterCategory[i].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }
                        yield return true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Movie.Count; i++)
                {
                    if (GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, MovieCategoryList_Parent);
                        item.transform.localScale = Vector3.one; item.GetComponent<Categorys>().Init(GameController.Instance.CurrentUserChannels.categories_Movie[i].category_name, GameController.Instance.CurrentUserChannels.categories_Movie[i].availableChannel.Count.ToString(), GameController.Instance.CurrentUserChannels.categories_Movie[i], "MOVIE");
                        if (GameController.Instance.CurrentCategories.category_id == GameController.Instance.CurrentUserChannels.categories_Movie[i].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }
                        yield return true;
                    }
                }
            }

            // First time open movie streaming
            if (blnFirstCatLoad)
            {
                blnFirstCatLoad = false;
                yield return new WaitForSeconds(0.5f);
                // Opens the default movie category, which may first ask for the parental PIN.
                CallMovieList(GameController.Instance.CurrentCategories);
            }
        }
        else if (streamType == "Series_Stream")
        {
            for (int i = 0; i < SeriesCategoryList_Parent.childCount; i++)
            {
                Destroy(SeriesCategoryList_Parent.GetChild(i).gameObject);
            }

            DashBoardPanel.SetActive(false);
            SeriesListPanel.SetActive(true);

            //Sorting
            if (GameController.Instance.UIControllerInstance.SortSeriesDropdown.value == 0)
            {
                GameController.Instance.CurrentUserChannels.categories_SeriesStream = GameController.Instance.Default_AvailableSeriesCat;
            }
            else if (GameController.Instance.UIControllerInstance.SortSeriesDropdown.value == 1)
            {
                GameController.Instance.CurrentUserChannels.categories_SeriesStream = GameController.Instance.CurrentUserChannels.categories_SeriesStream.OrderByDescending(o => o.category_id).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortSeriesDropdown.value == 2)
            {
                GameController.Instance.CurrentUserChannels.categories_SeriesStream = GameController.Instance.CurrentUserChannels.categories_SeriesStream.OrderBy(o => o.category_name).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortSeriesDropdown.value == 3)
            {
                GameController.Instance.CurrentUserChannels.categories_SeriesStream = GameController.Instance.CurrentUserChannels.categories_SeriesStream.OrderByDescending(o => o.category_name).ToList();
            }

            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchSeriesCatInputfield.text))
            {
                // Emptied before being replaced; the assignment below installs a new list
                // regardless.
                FilterCategory.Clear();
                var SelectedCat = from x in GameController.Instance.CurrentUserChannels.categories_SeriesStream
                                  where x.category_name.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchSeriesCatInputfield.text.ToLower())
                                  select x;
                FilterCategory = SelectedCat.ToList();
                for (int i = 0; i < FilterCategory.Count; i++)
                {
                    if (FilterCategory[i].availableChannel_Stream.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, SeriesCategoryList_Parent);
                        item.transform.localScale = Vector3.one; item.GetComponent<Categorys>().Init(FilterCategory[i].category_name, FilterCategory[i].availableChannel_Stream.Count.ToString(), FilterCategory[i], "SERIES");

                        if (GameController.Instance.CurrentCategories.category_id == FilterCategory[i].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }

                        yield return true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_SeriesStream.Count; i++)
                {
                    if (GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, SeriesCategoryList_Parent);
                        item.transform.localScale = Vector3.one; item.GetComponent<Categorys>().Init(GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].category_name, GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].availableChannel_Stream.Count.ToString(), GameController.Instance.CurrentUserChannels.categories_SeriesStream[i], "SERIES");
                        if (GameController.Instance.CurrentCategories.category_id == GameController.Instance.CurrentUserChannels.categories_SeriesStream[i].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }
                        yield return true;
                    }
                }
            }

            // First time open series streaming
            if (blnFirstCatLoad)
            {
                blnFirstCatLoad = false;
                yield return new WaitForSeconds(0.5f);
                // Opens the default series category, subject to the PIN check in CallSeriesList.
                CallSeriesList(GameController.Instance.CurrentCategories);
            }
        }
        else if (streamType == "Episode")
        {
            for (int i = 0; i < EpisodeCategoryList_Parent.childCount; i++)
            {
                Destroy(EpisodeCategoryList_Parent.GetChild(i).gameObject);
            }
            // The episode panel replaces the series list rather than the dashboard, since episodes
            // are opened from a series.
            SeriesListPanel.SetActive(false);
            EpisodePanel.SetActive(true);

            //Sorting
            if (GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value == 0)
            {
                GameController.Instance.CurrentUserChannels.categories_Seasons = GameController.Instance.Default_AvailableSessionCat;
            }
            else if (GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value == 1)
            {
                GameController.Instance.CurrentUserChannels.categories_Seasons = GameController.Instance.CurrentUserChannels.categories_Seasons.OrderByDescending(o => o.category_id).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value == 2)
            {
                GameController.Instance.CurrentUserChannels.categories_Seasons = GameController.Instance.CurrentUserChannels.categories_Seasons.OrderBy(o => o.category_name).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value == 3)
            {
                GameController.Instance.CurrentUserChannels.categories_Seasons = GameController.Instance.CurrentUserChannels.categories_Seasons.OrderByDescending(o => o.category_name).ToList();
            }
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchEpisodeCatInputfield.text))
            {
                FilterCategory.Clear();
                var SelectedCat = from x in GameController.Instance.CurrentUserChannels.categories_Seasons
                                  where x.category_name.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchEpisodeCatInputfield.text.ToLower())
                                  select x;
                FilterCategory = SelectedCat.ToList();
                for (int i = 0; i < FilterCategory.Count; i++)
                {
                    if (FilterCategory[i].availableEpisode.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, EpisodeCategoryList_Parent);
                        item.transform.localScale = Vector3.one; item.GetComponent<Categorys>().Init(FilterCategory[i].category_name, FilterCategory[i].availableEpisode.Count.ToString(), FilterCategory[i], "EPISODE");

                        if (GameController.Instance.CurrentCategories.category_id == FilterCategory[i].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }
                        yield return true;
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_Seasons.Count; i++)
                {
                    if (GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, EpisodeCategoryList_Parent);
                        item.transform.localScale = Vector3.one; item.GetComponent<Categorys>().Init(GameController.Instance.CurrentUserChannels.categories_Seasons[i].category_name, GameController.Instance.CurrentUserChannels.categories_Seasons[i].availableEpisode.Count.ToString(), GameController.Instance.CurrentUserChannels.categories_Seasons[i], "EPISODE");
                        if (GameController.Instance.CurrentCategories.category_id == GameController.Instance.CurrentUserChannels.categories_Seasons[i].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }
                        yield return true;
                    }
                }
            }

            // First time open episode list
            if (blnFirstCatLoad)
            {
                blnFirstCatLoad = false;
                yield return new WaitForSeconds(0.5f);
                // CallEpisodeList has no parental check, so the default season opens directly.
                CallEpisodeList(GameController.Instance.CurrentCategories);
            }
        }
        else if (streamType == "CatchupCategory")
        {
            // Lists the live categories again but counts only channels with tv_archive == 1;
            // InitCatchup gives each row that filtered list.
            for (int i = 0; i < CatchupChannelList_Parent.childCount; i++)
            {
                Destroy(CatchupChannelList_Parent.GetChild(i).gameObject);
            }
            DashBoardPanel.SetActive(false);
            CatchupCatergoryListPanel.SetActive(true);
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchCatchupCatInputfield.text))
            {
                var SelectedCat = from x in GameController.Instance.CurrentUserChannels.categories_LiveStream
                                  where x.category_name.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchCatchupCatInputfield.text.ToLower())
                                  select x;
                FilterCategory = SelectedCat.ToList();
                for (int i = 0; i < FilterCategory.Count; i++)
                {
                    // Reassigned per category, so after the loop it holds only the last category's
                    // archived channels.
                    availablecatchupChannel = FilterCategory[i].availableChannel.Where(o => o.tv_archive == 1).ToList();
                    if (availablecatchupChannel.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, CatchupChannelList_Parent);
                        item.transform.localScale = Vector3.one;
                        item.GetComponent<Categorys>().InitCatchup(FilterCategory[i].category_name, availablecatchupChannel.Count.ToString(), availablecatchupChannel);

                        // Highlighting compares against the first entry of CurrentCatchupCat, so
                        // that list must be non-empty; OpenCatergotyListPanel starts this branch
                        // only when it is.
                        if (CurrentCatchupCat[0].category_id == availablecatchupChannel[0].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < GameController.Instance.CurrentUserChannels.categories_LiveStream.Count; i++)
                {
                    availablecatchupChannel = GameController.Instance.CurrentUserChannels.categories_LiveStream[i].availableChannel.Where(o => o.tv_archive == 1).ToList();
                    if (availablecatchupChannel.Count > 0)
                    {
                        GameObject item = Instantiate(ChannelTemplate, CatchupChannelList_Parent);
                        item.transform.localScale = Vector3.one; item.GetComponent<Categorys>().InitCatchup(GameController.Instance.CurrentUserChannels.categories_LiveStream[i].category_name, availablecatchupChannel.Count.ToString(), availablecatchupChannel);
                        if (CurrentCatchupCat[0].category_id == availablecatchupChannel[0].category_id)
                        {
                            StartCoroutine(CheckCurrentSelectedCat(item));
                        }
                    }
                }
            }

            // First time open catchup list
            if (blnFirstCatLoad)
            {
                blnFirstCatLoad = false;
                yield return new WaitForSeconds(0.5f);
                // Shows the channels of the default catch-up category chosen in
                // OpenCatergotyListPanel.
                OpenCatchupCategoryListPanel(CurrentCatchupCat);
            }
            // When blnFirstCatLoad is false this is the branch's only yield, so all of its rows
            // are added in a single frame.
            yield return true;
        }
    }
    #endregion

    #region SearchChannelList

    /// <summary>
    /// This function used to search items from the list if find then
    /// it will instantiate the item into the channelListview
    /// </summary>
    /// <param name="strType">it takes a string</param>
    public void SearchChannels(string strType)
    {
       

        // Listener target for the item search boxes of every section. Live, movie and series
        // searches on an adult-named category ask for the PIN again on each keystroke before
        // rebuilding; episode and catch-up searches rebuild directly.
        if (strType == "Movie_Stream")
        {
            // The PIN gate applies only once a PIN has been set. A name matches when its
            // upper-cased form contains any of the listed keywords; for example, "Adult Films"
            // matches through "ADULT".
            if (PlayerPrefs.HasKey("ParentalPin"))
            {
                if ((GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADULT")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADULTS")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("XXX")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("PORN")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("FOR ADULTS")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADULTE")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADUL")))
                {
                    // The list is rebuilt only inside this callback, after CheckParentalCategory
                    // has accepted the entered PIN.
                    DialogManager.ShowPrompt(GetComponent<Language>().parentalPassword, (string firstInputFieldValue) =>
                    {
                        CheckParentalCategory(GameController.Instance.CurrentCategories, firstInputFieldValue, false, strType);
                    }, "OK", GetComponent<Language>().parentalControlHeading, MaterialIconHelper.GetIcon(MaterialIconEnum.SETTINGS), null, GetComponent<Language>().parentalCancel);

                    return;
                }

            }

            StartCoroutine(CreateMovieList(GameController.Instance.CurrentCategories));
            
        }
        else if (strType == "Live_Stream")
        {
            if (PlayerPrefs.HasKey("ParentalPin"))
            {
                if ((GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADULT")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADULTS")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("XXX")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("PORN"))  || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("FOR ADULTS")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADULTE")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADUL")))
                {
                    DialogManager.ShowPrompt(GetComponent<Language>().parentalPassword, (string firstInputFieldValue) =>
                    {
                        CheckParentalCategory(GameController.Instance.CurrentCategories, firstInputFieldValue, false, strType);
                    }, "OK", GetComponent<Language>().parentalControlHeading, MaterialIconHelper.GetIcon(MaterialIconEnum.SETTINGS), null, GetComponent<Language>().parentalCancel);

                    return;
                }
            }

            // A live search rebuilds from CurrentCategories, the category whose channels are on
            // screen.
            StartCoroutine(CreateChannelList(GameController.Instance.CurrentCategories));
        }
        else if (strType == "Series_Stream")
        {
            if (PlayerPrefs.HasKey("ParentalPin"))
            {
                if ((GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADULT")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADULTS")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("XXX")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("PORN")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("FOR ADULTS")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADULTE")) || (GameController.Instance.CurrentCategories.category_name.ToUpper().Contains("ADUL")))
                {
                    DialogManager.ShowPrompt(GetComponent<Language>().parentalPassword, (string firstInputFieldValue) =>
                    {
                        CheckParentalCategory(GameController.Instance.CurrentCategories, firstInputFieldValue, false, strType);
                    }, "OK", GetComponent<Language>().parentalControlHeading, MaterialIconHelper.GetIcon(MaterialIconEnum.SETTINGS), null, GetComponent<Language>().parentalCancel);

                    return;
                }
            }
            StartCoroutine(CreateSeriesList(GameController.Instance.CurrentCategories));
        }
        else if (strType == "Episode")
        {
            StartCoroutine(CreateEpisodeList(GameController.Instance.CurrentCategories));
        }
        else if (strType == "CatchupCategory")
        {
            // The catch-up channel search reuses OpenCatchupCategoryListPanel, which filters
            // CurrentCatchupCat by the catch-up search box.
            OpenCatchupCategoryListPanel(CurrentCatchupCat);
        }
    }
    /// <summary>
    /// This is a function to open the channel list panel and close the others
    /// </summary>
    /// <param name="category">the category whose channels are listed</param>
    public void OpenChannelListPanel(Categories category)
    {
        // Entry point when a live category is chosen. With a PIN set and an adult-named category,
        // the progress bar is hidden and the PIN prompt decides whether CreateChannelList runs.
        if (PlayerPrefs.HasKey("ParentalPin"))
        {
            if ((category.category_name.ToUpper().Contains("ADULT")) || (category.category_name.ToUpper().Contains("ADULTS")) || (category.category_name.ToUpper().Contains("XXX")) || (category.category_name.ToUpper().Contains("PORN"))  || (category.category_name.ToUpper().Contains("FOR ADULTS")) || (category.category_name.ToUpper().Contains("ADULTE")) || (category.category_name.ToUpper().Contains("ADUL")))
            {
                GetComponent<UIController>().ProgressBar.SetActive(false);

                DialogManager.ShowPrompt(GetComponent<Language>().parentalPassword, (string firstInputFieldValue) =>
                {

                    CheckParentalCategory(category, firstInputFieldValue, false, "Live_Stream");
                }, "OK", GetComponent<Language>().parentalControlHeading, MaterialIconHelper.GetIcon(MaterialIconEnum.SETTINGS), null, GetComponent<Language>().parentalCancel);

                return;
            }

        }
        GetComponent<UIController>().ProgressBar.SetActive(true);
        StartCoroutine(CreateChannelList(category));
    }
    /// <summary>
    /// All the work happens inside the try during the coroutine's first step; the single yield sits
    /// after the catch, because C# does not allow yield return inside a try block that has a catch
    /// clause.
    /// </summary>
    IEnumerator CreateChannelList(Categories category)
    {
        try
        {
           

            if (GameController.Instance.isArabic)
            {
                // The heading names CurrentCategories, not the argument; with the Arabic flag set,
                // ArabicFixer.Fix reshapes the name for display.
                GetComponent<UIController>().SetLiveChannelHeading("<size=50>" + GetComponent<Language>().LiveTvHeading + " |</size> " + ArabicFixer.Fix(GameController.Instance.CurrentCategories.category_name));
            }
            else
            {
                GetComponent<UIController>().SetLiveChannelHeading("<size=50>" + GetComponent<Language>().LiveTvHeading + " |</size> " + GameController.Instance.CurrentCategories.category_name);
            }

            //Sorting
            if (GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value == 0)
            {
                // Dropdown 0 restores the order saved when the section opened. Options 1 to 3 sort
                // the CurrentCategories list by added descending, by name A to Z or by name Z to
                // A, and store the result on the argument.
                category.availableChannel = GameController.Instance.Default_availableChannel;
            }
            else if (GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value == 1)
            {
                category.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderByDescending(o => o.added).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value == 2)
            {
                category.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderBy(o => o.name).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value == 3)
            {
                category.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderByDescending(o => o.name).ToList();
            }
            // The channel search box filters names case-insensitively; the view receives the
            // filtered list, and the placeholder appears when nothing matches.
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchChannel_Text.text))
            {
                

                var selectchannelLive = from x in category.availableChannel
                                        where x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchChannel_Text.text.ToLower())
                                        select x;
                AvailableChannelLive= selectchannelLive.ToList();

                // The live view is reached through its static instance; Reload follows the list
                // replacement so the view redraws from the new list.
                IPTVInfinityLive.instance.TLive = AvailableChannelLive;
                IPTVInfinityLive.instance.Reload();

                if (AvailableChannelLive.Count == 0)
                {
                    channelList_Text.SetActive(true);
                }
                else
                {
                    channelList_Text.SetActive(false);
                }
            }
            else
            {
                IPTVInfinityLive.instance.TLive = category.availableChannel;
                IPTVInfinityLive.instance.Reload();
                if(category.availableChannel.Count == 0)
                {
                    channelList_Text.SetActive(true);
                }
                else
                {
                    channelList_Text.SetActive(false);
                }
            }

            // Reached only when nothing above threw; the catch also logs the message and hides the
            // progress bar, so the bar is switched off on both paths.
            GetComponent<UIController>().ProgressBar.SetActive(false);
        }
        catch (Exception m)
        {
            Debug.Log(m.Message);
            GetComponent<UIController>().ProgressBar.SetActive(false);
        }
        yield return true;
    }

    /// <summary>
    /// This function used to search items from the list if find then
    /// it will instantiate the item into the channelListview
    /// </summary>
    /// <param name="category">the category whose movies are listed</param>
    public void CallMovieList(Categories category)
    {
        // Movie counterpart of OpenChannelListPanel: the same PIN gate, followed by
        // CreateMovieList.
        if (PlayerPrefs.HasKey("ParentalPin"))
        {
            if ((category.category_name.ToUpper().Contains("ADULT")) || (category.category_name.ToUpper().Contains("ADULTS")) || (category.category_name.ToUpper().Contains("XXX")) || (category.category_name.ToUpper().Contains("PORN")) || (category.category_name.ToUpper().Contains("FOR ADULTS")) || (category.category_name.ToUpper().Contains("ADULTE")) || (category.category_name.ToUpper().Contains("ADUL")))
            {
                GetComponent<UIController>().ProgressBar.SetActive(false);

                DialogManager.ShowPrompt(GetComponent<Language>().parentalPassword, (string firstInputFieldValue) =>
                {

                    CheckParentalCategory(category, firstInputFieldValue, false, "Movie_Stream");
                }, "OK", GetComponent<Language>().parentalControlHeading, MaterialIconHelper.GetIcon(MaterialIconEnum.SETTINGS), null, GetComponent<Language>().parentalCancel);

                return;
            }

        }
        GetComponent<UIController>().ProgressBar.SetActive(true);
        StartCoroutine(CreateMovieList(category));
    }

    /// <summary>
    /// Same structure as CreateChannelList: heading, sort, optional search on SearchMovInputField,
    /// then the list is handed to the IPTVInfinityMovie component on this GameObject.
    /// </summary>
    IEnumerator CreateMovieList(Categories category)
    {
        try
        {
            if (GameController.Instance.isArabic)
            {               
                GetComponent<UIController>().MovieChannelheading.text = "<size=50>" + GetComponent<Language>().MoviesHeading + " |</size> " + ArabicFixer.Fix(GameController.Instance.CurrentCategories.category_name);
            }
            else
            {
                GetComponent<UIController>().MovieChannelheading.text = "<size=50>" + GetComponent<Language>().MoviesHeading + " |</size> " + GameController.Instance.CurrentCategories.category_name;
            }

            //Sorting
            if (GameController.Instance.UIControllerInstance.SortMoviesDropdown.value == 0)
            {
                // Movie dropdown 0 also restores from Default_availableChannel, the field
                // OpenCatergotyListPanel set from the opening movie category.
                category.availableChannel = GameController.Instance.Default_availableChannel;
            }
            else if (GameController.Instance.UIControllerInstance.SortMoviesDropdown.value == 1)
            {
                category.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderByDescending(o => o.added).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortMoviesDropdown.value == 2)
            {
                category.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderBy(o => o.name).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortMoviesDropdown.value == 3)
            {
                category.availableChannel = GameController.Instance.CurrentCategories.availableChannel.OrderByDescending(o => o.name).ToList();
            }
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchMovInputField.text))
            {
                var selectchannelMovie = from x in category.availableChannel
                                         where x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchMovInputField.text.ToLower())
                                         select x;
                AvailableChannelMovie = selectchannelMovie.ToList();
                GetComponent<IPTVInfinityMovie>().MoviesChannel = AvailableChannelMovie;
                GetComponent<IPTVInfinityMovie>().Reload();
                if (AvailableChannelMovie.Count == 0)
                {
                    MovieList_Text.SetActive(true);
                }
                else
                {
                    MovieList_Text.SetActive(false);
                }
            }
            else
            {
                GetComponent<IPTVInfinityMovie>().MoviesChannel = category.availableChannel;
                GetComponent<IPTVInfinityMovie>().Reload();
                if (category.availableChannel.Count == 0)
                {
                    MovieList_Text.SetActive(true);
                }
                else
                {
                    MovieList_Text.SetActive(false);
                }
            }
            GetComponent<UIController>().ProgressBar.SetActive(false);


        }
        catch (Exception m)
        {
            Debug.Log(m.Message);
            GetComponent<UIController>().ProgressBar.SetActive(false);
        }
        yield return true;
    }

    /// <summary>
    /// This function used to search items from the list if find then
    /// it will instantiate the item into the channelListview
    /// </summary>
    /// <param name="category">the category whose series are listed</param>
    public void CallSeriesList(Categories category)
    {
        if (PlayerPrefs.HasKey("ParentalPin"))
        {
            if ((category.category_name.ToUpper().Contains("ADULT")) || (category.category_name.ToUpper().Contains("ADULTS")) || (category.category_name.ToUpper().Contains("XXX")) || (category.category_name.ToUpper().Contains("PORN")) || (category.category_name.ToUpper().Contains("FOR ADULTS")) || (category.category_name.ToUpper().Contains("ADULTE")) || (category.category_name.ToUpper().Contains("ADUL")))
            {
                GetComponent<UIController>().ProgressBar.SetActive(false);

                DialogManager.ShowPrompt(GetComponent<Language>().parentalPassword, (string firstInputFieldValue) =>
                {

                    CheckParentalCategory(category, firstInputFieldValue, false, "Series_Stream");
                }, "OK", GetComponent<Language>().parentalControlHeading, MaterialIconHelper.GetIcon(MaterialIconEnum.SETTINGS), null, GetComponent<Language>().parentalCancel);

                return;
            }
        }
        GetComponent<UIController>().ProgressBar.SetActive(true);
        StartCoroutine(CreateSeriesList(category));
    }
    /// <summary>
    /// Series version of the build: sort option 1 uses series_id descending instead of added, and
    /// the list goes to IPTVInfinitySeries.TSeries.
    /// </summary>
    IEnumerator CreateSeriesList(Categories category)
    {
        try
        {
            if (GameController.Instance.isArabic)
            {
                GetComponent<UIController>().SeriesChannelheading.text = "<size=50>" + GetComponent<Language>().SeriesHeading + " |</size> " + ArabicFixer.Fix(GameController.Instance.CurrentCategories.category_name);
            }
            else
            {
                GetComponent<UIController>().SeriesChannelheading.text = "<size=50>" + GetComponent<Language>().SeriesHeading + " |</size> " + GameController.Instance.CurrentCategories.category_name;
            }
            

            //Sorting
            if (GameController.Instance.UIControllerInstance.SortSeriesDropdown.value == 0)
            {
                // The default order comes from Default_availableSeries, set when the series
                // section opened.
                category.availableChannel_Stream = GameController.Instance.Default_availableSeries;
            }
            else if (GameController.Instance.UIControllerInstance.SortSeriesDropdown.value == 1)
            {
                category.availableChannel_Stream = GameController.Instance.CurrentCategories.availableChannel_Stream.OrderByDescending(o => o.series_id).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortSeriesDropdown.value == 2)
            {
                category.availableChannel_Stream = GameController.Instance.CurrentCategories.availableChannel_Stream.OrderBy(o => o.name).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortSeriesDropdown.value == 3)
            {
                category.availableChannel_Stream = GameController.Instance.CurrentCategories.availableChannel_Stream.OrderByDescending(o => o.name).ToList();
            }
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchSeriesInputField.text))
            {
                var selectchannelSeries = from x in category.availableChannel_Stream
                                         where x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchSeriesInputField.text.ToLower())
                                         select x;
                AvailableChannelSeries = selectchannelSeries.ToList();
                GetComponent<IPTVInfinitySeries>().TSeries = AvailableChannelSeries;
                GetComponent<IPTVInfinitySeries>().Reload();
                if (AvailableChannelSeries.Count == 0)
                {
                    SeriesList_Text.SetActive(true);
                }
                else
                {
                    SeriesList_Text.SetActive(false);
                }
            }
            else
            {
                GetComponent<IPTVInfinitySeries>().TSeries = category.availableChannel_Stream;
                GetComponent<IPTVInfinitySeries>().Reload();
                if (category.availableChannel_Stream.Count == 0)
                {
                    SeriesList_Text.SetActive(true);
                }
                else
                {
                    SeriesList_Text.SetActive(false);
                }
            }
            GetComponent<UIController>().ProgressBar.SetActive(false);
        }
        catch (Exception m)
        {
            Debug.Log(m.Message);
            GetComponent<UIController>().ProgressBar.SetActive(false);
        }
        yield return true;
    }

    /// <summary>
    /// This function used to search items from the list if find then
    /// it will instantiate the item into the channelListview
    /// </summary>
    /// <param name="category">the season whose episodes are listed</param>
    public void CallEpisodeList(Categories category)
    {
        // Seasons have no PIN gate; the episode list is built straight away.
        GetComponent<UIController>().ProgressBar.SetActive(true);
        StartCoroutine(CreateEpisodeList(category));
    }
    IEnumerator CreateEpisodeList(Categories category)
    {
        try
        {
            if (GameController.Instance.isArabic)
            {
                // The heading shows the season name and then the name of the series in
                // currentAvailableChannel_Stream, which must be set before this runs.
                GetComponent<UIController>().EpisodeChannelheading.text = "<size=50>" + ArabicSupport.ArabicFixer.Fix(category.category_name) + " |</size> " + ArabicFixer.Fix(GameController.Instance.currentAvailableChannel_Stream.name);
            }
            else
            {
                GetComponent<UIController>().EpisodeChannelheading.text = "<size=50>" + category.category_name + " |</size> " + GameController.Instance.currentAvailableChannel_Stream.name;
            }

            
            //Sorting
            if (GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value == 0)
            {
                category.availableEpisode = GameController.Instance.Default_availableEpisode;
            }
            else if (GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value == 1)
            {
                // Episode sorting: option 1 by id descending, 2 by title A to Z, 3 by title Z to
                // A; the search also matches titles.
                category.availableEpisode = GameController.Instance.CurrentCategories.availableEpisode.OrderByDescending(o => o.id).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value == 2)
            {
                category.availableEpisode = GameController.Instance.CurrentCategories.availableEpisode.OrderBy(o => o.title).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortEpisodeDropdown.value == 3)
            {
                category.availableEpisode = GameController.Instance.CurrentCategories.availableEpisode.OrderByDescending(o => o.title).ToList();
            }
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchEpisodeInputField.text))
            {
                var selectchannelEpisode = from x in category.availableEpisode
                                         where x.title.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchEpisodeInputField.text.ToLower())
                                         select x;
                AvailableChannelEpisode = selectchannelEpisode.ToList();


                GetComponent<IPTVInfinityEpisode>().Episode = AvailableChannelEpisode;
                GetComponent<IPTVInfinityEpisode>().Reload();
                if (AvailableChannelEpisode.Count == 0)
                {
                    EpisodeList_Text.SetActive(true);
                }
                else
                {
                    EpisodeList_Text.SetActive(false);
                }
            }
            else
            {
                GetComponent<IPTVInfinityEpisode>().Episode = category.availableEpisode;
                GetComponent<IPTVInfinityEpisode>().Reload();
                if (category.availableEpisode.Count == 0)
                {
                    EpisodeList_Text.SetActive(true);
                }
                else
                {
                    EpisodeList_Text.SetActive(false);
                }
            }
            GetComponent<UIController>().ProgressBar.SetActive(false);

           

        }
        catch (Exception m)
        {
            Debug.Log(m.Message);
            GetComponent<UIController>().ProgressBar.SetActive(false);
        }
        yield return true;
    }

    #endregion

    #region Catchup
    /// <summary>
    /// Shows the progress bar and builds the catch-up channel view; CreateCatchupChannelList hides
    /// the bar again on both of its paths.
    /// </summary>
    public void OpenCatchupCategoryListPanel(List<AvailableChannel> CatchupChannel)
    {
        GetComponent<UIController>().ProgressBar.SetActive(true);
        StartCoroutine(CreateCatchupChannelList(CatchupChannel));
    }
    IEnumerator CreateCatchupChannelList(List<AvailableChannel> CatchupChannel)
    {
        try
        {
            if (GameController.Instance.isArabic)
            {
                GetComponent<UIController>().CatchupHeading.text = "<size=50>" + GetComponent<Language>().CatchupCatHead + " |</size> " + ArabicFixer.Fix(GameController.Instance.CatchupCatName);
            }
            else
            {
                GetComponent<UIController>().CatchupHeading.text = "<size=50>" + GetComponent<Language>().CatchupCatHead + " |</size> " + GameController.Instance.CatchupCatName;
            }

            //Sorting
            if (GameController.Instance.UIControllerInstance.SortCatchupDropdown.value == 0)
            {
                // For dropdown values 0 to 3 the argument is replaced by CurrentCatchupCat or a
                // sorted copy of it, so the channels shown come from CurrentCatchupCat.
                CatchupChannel = CurrentCatchupCat;
            }
            else if (GameController.Instance.UIControllerInstance.SortCatchupDropdown.value == 1)
            {
                CatchupChannel = CurrentCatchupCat.OrderByDescending(o => o.added).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortCatchupDropdown.value == 2)
            {
                CatchupChannel = CurrentCatchupCat.OrderBy(o => o.name).ToList();
            }
            else if (GameController.Instance.UIControllerInstance.SortCatchupDropdown.value == 3)
            {
                CatchupChannel = CurrentCatchupCat.OrderByDescending(o => o.name).ToList();
            }
            if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchCatchupInputField.text))
            {
                // The search result is stored in AvailableChannelLive, the same field the live
                // channel search uses.
                AvailableChannelLive.Clear();
                var selectchannelCatchup = from x in CatchupChannel
                                           where x.name.ToLower().Contains(GameController.Instance.UIControllerInstance.SearchCatchupInputField.text.ToLower())
                                           select x;
                AvailableChannelLive = selectchannelCatchup.ToList();

                // Like the live view, the catch-up channel view is reached through its static
                // instance and redrawn once its list is replaced.
                IPTVInfinityCatchupCat.instance.TCatchupCat = AvailableChannelLive;
                IPTVInfinityCatchupCat.instance.Reload();
                if (AvailableChannelLive.Count == 0)
                {
                    CatchupchannelList_Text.SetActive(true);
                }
                else
                {
                    CatchupchannelList_Text.SetActive(false);
                }
            }
            else
            {
                IPTVInfinityCatchupCat.instance.TCatchupCat = CatchupChannel;
                IPTVInfinityCatchupCat.instance.Reload();
                if (CatchupChannel.Count == 0)
                {
                    CatchupchannelList_Text.SetActive(true);
                }
                else
                {
                    CatchupchannelList_Text.SetActive(false);
                }
            }
            GetComponent<UIController>().ProgressBar.SetActive(false);
        }
        catch (Exception m)
        {
            Debug.Log(m.Message);
            GetComponent<UIController>().ProgressBar.SetActive(false);
        }
        yield return true;
    }

    /// <summary>
    /// Builds one row per broadcast day for a channel's catch-up data. The JSON is parsed with
    /// LitJson into CATCHUPDATA and kept on GameController, and only listings that are not now
    /// playing and have an archive are used.
    /// </summary>
    public IEnumerator CreateCatchupDateList(string jsonString, int streamid, string name)
    {
        List<Catchup> FirstDtCatchup = new List<Catchup>();
        DateTime dtDefault = Convert.ToDateTime("1/1/2000 12:00:00 AM");
        GameController.Instance.currentCatchupData = JsonMapper.ToObject<CATCHUPDATA>(jsonString);
        // Sorted by end, so within each day the listing that GroupBy keeps below is the one ending
        // earliest.
        List<Catchup> archivedListings = GameController.Instance.currentCatchupData.epg_listings.FindAll(x => x.now_playing == 0 && x.has_archive == 1).OrderBy(o => o.end).ToList();
        // Listings are grouped by the calendar day of start, formatted dd-MMM-yyyy, and one
        // listing per day is kept. Days are then ordered newest first by their start text;
        // listings spread over three days give three rows, the latest day at the top.
        List<Catchup> dtCatchup = archivedListings.GroupBy(c => (Convert.ToDateTime(c.start).ToString("dd-MMM-yyyy"))).Select(g => g.First()).OrderByDescending(x => x.start).ToList();
        for (int i = 0; i < dtCatchup.Count; i++)
        {
            // A day's listings are found by searching each start string for that day's yyyy-MM-dd
            // text, so start must contain the date in that form.
            List<Catchup> catchup = archivedListings.FindAll(x => x.start.Contains(Convert.ToDateTime(dtCatchup[i].start).ToString("yyyy-MM-dd")));

            GameObject item = Instantiate(ChannelTemplate, CatchupDateListing_Parent);
            item.transform.localScale = Vector3.one;
            // Each row gets the day label, the listing count as text, that day's listings, the
            // stream id and the channel name.
            item.GetComponent<Categorys>().InitCatchupDate(Convert.ToDateTime(dtCatchup[i].start).ToString("dd-MMM-yyyy"), catchup.Count.ToString(), catchup, streamid, name);

            // The newest day is remembered and highlighted; it is the one opened automatically
            // below.
            if (i==0)
            {
                FirstDtCatchup = catchup;
                StartCoroutine(CheckCurrentSelectedCat(item));
            }

            yield return true;
        }
        // On first load, the newest day's listings are shown under the heading "name |
        // dd-MMM-yyyy". This needs at least one archived listing, since FirstDtCatchup[0] is read.
        if (blnFirstCatLoad)
        {
            blnFirstCatLoad = false;
            yield return new WaitForSeconds(0.5f);
            OpenCatchupList(FirstDtCatchup, name+ " | "+ Convert.ToDateTime(FirstDtCatchup[0].start).ToString("dd-MMM-yyyy"), streamid);
        }
    }

    public void OpenCatchupList(List<Catchup> catchupListings, string strName, int Streamid)
    {
        // Starts CreateCatchupList; being public, it lets callers outside this class show one
        // day's listings.
        StartCoroutine(CreateCatchupList(catchupListings, strName, Streamid));

    }
    /// <summary>
    /// Sets the player title and the catch-up heading from strName, then hands the listings and
    /// stream id to IPTVInfinityCatchup; streamid is assigned before Reload, so it is already in
    /// place when the view redraws.
    /// </summary>
    IEnumerator CreateCatchupList(List<Catchup> catchupListings, string strName,int Streamid)
    {
       

        if (GameController.Instance.isArabic)
        {            
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = ArabicFixer.Fix(strName);
            GameController.Instance.UIControllerInstance.CatchupChannelHeading.text = GetComponent<Language>().CatchupCatHead + " | " + ArabicFixer.Fix(strName);           
        }
        else
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = strName;
            GameController.Instance.UIControllerInstance.CatchupChannelHeading.text = GetComponent<Language>().CatchupCatHead + " | " + strName;
        }
        

        IPTVInfinityCatchup.instance.streamid = Streamid;
        IPTVInfinityCatchup.instance.TCatchupCat = catchupListings;
        IPTVInfinityCatchup.instance.Reload();
        if (catchupListings.Count == 0)
        {
            CatchupDateList_Text.SetActive(true);
        }
        else
        {
            CatchupDateList_Text.SetActive(false);
        }
        GetComponent<UIController>().ProgressBar.SetActive(false);
        yield return true;
    }

    #endregion

    #region Userinfo
    /// <summary>
    /// Here user or operators can see all the user data information.
    /// </summary>
    public void UserInfo()
    {
        DashBoardPanel.SetActive(false);
        UserInfoPanel.SetActive(true);
        // Fills the fields from CurrentUserData.user_info, whose values used here are all strings.
        Username.text = GameController.Instance.CurrentUserData.user_info.username;
        AccountStatus.text = GameController.Instance.CurrentUserData.user_info.status;
        // An empty exp_date shows "Unlimited". Otherwise the value is parsed as a number and
        // passed to UIController.UnixTimeStampToDateTime, then shown as the full month name,
        // two-digit day, comma and four-digit year with no space after the comma.
        if (GameController.Instance.CurrentUserData.user_info.exp_date == "")
        {
            ExpiryDate.text = "Unlimited";
        }
        else
        {
            ExpiryDate.text = UIController.UnixTimeStampToDateTime(float.Parse(GameController.Instance.CurrentUserData.user_info.exp_date)).ToString("MMMM dd,yyyy");
        }
        // is_trial must parse as an integer; 0 shows NO and any other value shows YES.
        if(int.Parse(GameController.Instance.CurrentUserData.user_info.is_trial)== 0)
        {
            IsTrial.text = "NO";
        }
        else
        {
            IsTrial.text = "YES";
        }        
        ActiveConnection.text = GameController.Instance.CurrentUserData.user_info.active_cons;
        // created_at goes through the same timestamp conversion and format as the expiry date, so
        // it must also parse as a number.
        CreatedAt.text = UIController.UnixTimeStampToDateTime(float.Parse(GameController.Instance.CurrentUserData.user_info.created_at)).ToString("MMMM dd,yyyy");
        MaxConnection.text = GameController.Instance.CurrentUserData.user_info.max_connections;

    }

    public void BacktoDashboardFromUserInfo()
    {
        UserInfoPanel.SetActive(false);
        DashBoardPanel.SetActive(true);
    }

    #endregion

    #region EpgList On ChannelList
    /// <summary>
    /// Entry point for the EPG panel of the current live channel: it labels the install button,
    /// shows the panel, then builds the table over several frames.
    /// </summary>
    public void GenerateEpgList()
    {
        
        
        // The EPG database file decides only the button label; the table below is built from
        // CurrentEPGData whether or not the file exists.
        if (System.IO.File.Exists(Application.persistentDataPath + "/EPGDATABASE.bin"))
        {
            btnEpgInstall.text = GameController.Instance.EpgPanelBtnUpdateEpg;
        }
        else
        {
            btnEpgInstall.text = GameController.Instance.EpgPanelBtnInstallEpg;
        }

        EpgPanel.SetActive(true);
        StartCoroutine(GenerateList());        
    }

    /// <summary>
    /// An icon counts as cached only when a file with the flattened name produced by ResolvePath
    /// exists.
    /// </summary>
    bool IsImageCached(string fileName)
    {
        if (!File.Exists(ResolvePath(fileName)))
        {
            return false;
        }
        else
        {
            return true;
        }

    }

    /// <summary>
    /// Turns an icon path into a flat file name under persistentDataPath by deleting "/", ".", ":",
    /// "=" and "?" and adding ".png". For example, "img/logo.png?v=2" becomes "imglogopngv2.png",
    /// so sources that differ only in those characters map to the same file.
    /// </summary>
    string ResolvePath(string fileName)
    {
        fileName = fileName.Replace("/", "");
        fileName = fileName.Replace(".", "");
        fileName = fileName.Replace(":", "");
        fileName = fileName.Replace("=", "");
        fileName = fileName.Replace("?", "");
        return Application.persistentDataPath + "/" + fileName + ".png";
    }


    IEnumerator GenerateList()
    {
        string desc = "";
        // The programme list is emptied and then set to null before it is recomputed below.
        GameController.Instance.EpgPrograme.Clear();
        GameController.Instance.EpgPrograme = null;
       

        // With one screen, the channel comes from the current category at channelIndex. With
        // several screens, PlayerPrefs "Screen" (1 to 4) picks the MSPath key holding an index
        // into the full live channel list, and that string must parse as an integer.
        if (GameController.Instance.intMultiScreen == 0)
        {
            GameController.Instance.currentAvailableChannel = GameController.Instance.CurrentCategories.availableChannel[GameController.Instance.channelIndex];
        }
        else
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                GameController.Instance.currentAvailableChannel = GameController.Instance.CurrentUserChannels.available_channels_LiveStream[int.Parse(PlayerPrefs.GetString("MSPath1"))];
            }
            else if (PlayerPrefs.GetInt("Screen") == 2)
            {
                GameController.Instance.currentAvailableChannel = GameController.Instance.CurrentUserChannels.available_channels_LiveStream[int.Parse(PlayerPrefs.GetString("MSPath2"))];
            }
            else if (PlayerPrefs.GetInt("Screen") == 3)
            {
                GameController.Instance.currentAvailableChannel = GameController.Instance.CurrentUserChannels.available_channels_LiveStream[int.Parse(PlayerPrefs.GetString("MSPath3"))];
            }
            else if (PlayerPrefs.GetInt("Screen") == 4)
            {
                GameController.Instance.currentAvailableChannel = GameController.Instance.CurrentUserChannels.available_channels_LiveStream[int.Parse(PlayerPrefs.GetString("MSPath4"))];
            }
        }
        
        // Only programmes whose channel equals the channel's epg_channel_id are kept, ordered by
        // their start text.
        GameController.Instance.EpgPrograme = GameController.Instance.CurrentEPGData.epgProgramme.FindAll(x => x.channel == GameController.Instance.currentAvailableChannel.epg_channel_id).OrderBy(o => o.start).ToList();
        EpgChannelName.text = GameController.Instance.currentAvailableChannel.name;
        if (!string.IsNullOrEmpty(GameController.Instance.currentAvailableChannel.stream_icon))
        {
            if (IsImageCached(GameController.Instance.currentAvailableChannel.stream_icon))
            {
                // Rebuilds the same flattened file name as ResolvePath in order to read the cached
                // bytes.
                string fileName = GameController.Instance.currentAvailableChannel.stream_icon.Replace("/", "");
                fileName = fileName.Replace(".", "");
                fileName = fileName.Replace(":", "");
                fileName = fileName.Replace("=", "");
                fileName = fileName.Replace("?", "");
                fileName = fileName + ".png";
                var bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + fileName);
                // The 50 by 50 size is only a starting point; Texture2D.LoadImage resizes the
                // texture to the image's own dimensions.
                Texture2D texture = new Texture2D(50, 50);
                texture.LoadImage(bytes);
                texture.Apply();
                // The icon made when the panel was last opened is released first.
                if (EpgChannelImage.sprite != null && EpgChannelImage.sprite != EpgChannelImageBlank) { Destroy(EpgChannelImage.sprite.texture); Destroy(EpgChannelImage.sprite); }
                // The sprite covers the whole loaded texture, with its pivot at the bottom-left
                // corner.
                EpgChannelImage.sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.0f, 0.0f));
            }
            else
            {
                EpgChannelImage.sprite = EpgChannelImageBlank;
            }
        }
        else
        {
            EpgChannelImage.sprite = EpgChannelImageBlank;
        }

        // Old table cells are destroyed; as in GenerateUserList, the deferred Destroy keeps the
        // index walk valid.
        for (int i = 0; i < Epg_Parent.childCount; i++)
        {
            Destroy(Epg_Parent.GetChild(i).gameObject);
        }



        // All four header cells are made from EpgStartTemplate in the header font fonts[1]; the
        // programme rows below use a separate template for each column.
        GameObject startHeader = Instantiate(EpgStartTemplate, Epg_Parent);
        startHeader.transform.localScale = Vector3.one;
        startHeader.GetComponent<EpgTemplate>().Init(GetComponent<Language>().EpgStartTime, fonts[1]);

        GameObject endHeader = Instantiate(EpgStartTemplate, Epg_Parent);
        endHeader.transform.localScale = Vector3.one;
        endHeader.GetComponent<EpgTemplate>().Init(GetComponent<Language>().EpgEndTime, fonts[1]);

        GameObject titleHeader = Instantiate(EpgStartTemplate, Epg_Parent);
        titleHeader.transform.localScale = Vector3.one;
        titleHeader.GetComponent<EpgTemplate>().Init(GetComponent<Language>().EpgTitle, fonts[1]);

        GameObject descHeader = Instantiate(EpgStartTemplate, Epg_Parent);
        descHeader.transform.localScale = Vector3.one;
        descHeader.GetComponent<EpgTemplate>().Init(GetComponent<Language>().EpgDesc, fonts[1]);

        if (GameController.Instance.EpgPrograme.Count > 0)
        {
            EpgRecordNotFound.SetActive(false);

            // The guide's time-zone offset is read once, from the first programme. start holds
            // digits, a space, then an offset; Substring(0,3) of the offset gives signed hours and
            // Substring(3,2) gives minutes, so "+0530" becomes 5 hours 30 minutes.
            TimeSpan guideOffset = new TimeSpan(int.Parse(GameController.Instance.EpgPrograme[0].start.Split(' ')[1].Substring(0, 3)), int.Parse(GameController.Instance.EpgPrograme[0].start.Split(' ')[1].Substring(3, 2)), 0);

            foreach (programme prog in GameController.Instance.EpgPrograme)
            {
                // The first token of start is compact digits in yyyyMMddHHmmss order; it is
                // rewritten as "yyyy/MM/dd HH:mm:ss" so that Convert.ToDateTime can parse it.
                string strstart = prog.start.Split(' ')[0].Substring(0, 4) + "/" + prog.start.Split(' ')[0].Substring(4, 2) + "/" + prog.start.Split(' ')[0].Substring(6, 2) + " " + prog.start.Split(' ')[0].Substring(8, 2) + ":" + prog.start.Split(' ')[0].Substring(10, 2) + ":" + prog.start.Split(' ')[0].Substring(12, 2);
                string strStop = prog.stop.Split(' ')[0].Substring(0, 4) + "/" + prog.stop.Split(' ')[0].Substring(4, 2) + "/" + prog.stop.Split(' ')[0].Substring(6, 2) + " " + prog.stop.Split(' ')[0].Substring(8, 2) + ":" + prog.stop.Split(' ')[0].Substring(10, 2) + ":" + prog.stop.Split(' ')[0].Substring(12, 2);

                // Times move from the guide's zone to the device's: with a local offset of +1 hour
                // and a guide offset of +2 hours, a 20:00 programme shows at 19:00. The first
                // programme's guide offset is applied to every row.
                DateTime dtstart = Convert.ToDateTime(strstart).Add(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now) - guideOffset);
                DateTime dtStop = Convert.ToDateTime(strStop).Add(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now) - guideOffset);

                GameObject startCell = Instantiate(EpgStartTemplate, Epg_Parent);
                startCell.transform.localScale = Vector3.one;
                startCell.GetComponent<EpgTemplate>().Init(dtstart.ToString("dd-MMM-yyyy HH:mm"), fonts[0]);

                GameObject endCell = Instantiate(EpgEndTimeTemplate, Epg_Parent);
                endCell.transform.localScale = Vector3.one;
                endCell.GetComponent<EpgTemplate>().Init(dtStop.ToString("dd-MMM-yyyy HH:mm"), fonts[0]);


                GameObject titleCell = Instantiate(EpgTitleTemplate, Epg_Parent);
                titleCell.transform.localScale = Vector3.one;
                titleCell.GetComponent<EpgTemplate>().Init(prog.title, fonts[0]);

                // Long descriptions are cut: over 150 characters keeps the first 149 and appends
                // "...", so a 200-character text shows as 152 characters.
                if (prog.desc.Length > 150)
                {
                    desc = prog.desc.Substring(0, 149) + "...";
                }
                else
                {
                    desc = prog.desc;
                }

                GameObject descCell = Instantiate(EpgDescTemplate, Epg_Parent);
                descCell.transform.localScale = Vector3.one;
                descCell.GetComponent<EpgTemplate>().Init(desc, fonts[0]);
                // One frame per programme row.
                yield return true;
            }
        }
        else
        {
            // No programme for this channel: the table keeps only its headers and the not-found
            // marker is shown.
            EpgRecordNotFound.SetActive(true);
        }

    }

    #endregion

    public void BackCatchupChannelListPanelToCatchupCategory()
    {
        // Returns from a catch-up channel's listing to the catch-up category list, closing the
        // dashboard, user and login panels on the way.
        DashBoardPanel.SetActive(false);
        ManageUserPanel.SetActive(false);
        loginPanel.SetActive(false);
        CatchupChannelListPanel.SetActive(false);
        CatchupCatergoryListPanel.SetActive(true);
    }

    /// <summary>
    /// This funtion is used if on episode clicked at series list then it will called
    /// </summary>
    public void BackFromEpisode()
    {
        // When blnShowSeriesnfo is set, leaving the episodes shows only the series list; otherwise
        // the series info panel is shown again together with the series list.
        if (GameController.Instance.blnShowSeriesnfo)
        {
            EpisodePanel.SetActive(false);
            SeriesListPanel.SetActive(true);
        }
        else
        {
            EpisodePanel.SetActive(false);
            SeriesInfoPanel.SetActive(true);
            SeriesListPanel.SetActive(true);
        }
    }

    /// <summary>
    /// This function is cancel player invoke if panel is changed
    /// </summary>
    void CancelInvokePlayer()
    {
        // Cancels any pending "Reconnect" call scheduled on the live player with Invoke, then
        // hides its error text and loader, so no reconnect fires after live TV has been left.
        GameController.Instance.UMP_Live.CancelInvoke("Reconnect");
        GameController.Instance.liveTvError.gameObject.SetActive(false);
        GameController.Instance.liveTvLoader.SetActive(false);
    }

    /// <summary>
    /// This function is handle open and close all the panels
    /// </summary>
    public void HidePanelsOnMenuClick()
    {
        // Closes only the first open panel found, checking in this order; leaving the live
        // category list also stops live playback and clears its reconnect state half a second
        // later.
        if (CatergoryListPanel.activeInHierarchy)
        {
            Invoke("CancelInvokePlayer", 0.5f);
            CatergoryListPanel.SetActive(false);
            GameController.Instance.UMP_Live.Stop();

        }
        else if (MovieListPanel.activeInHierarchy)
        {
            MovieListPanel.SetActive(false);
        }
        else if (SeriesListPanel.activeInHierarchy)
        {
            SeriesListPanel.SetActive(false);
        }
        else if (EpisodePanel.activeInHierarchy)
        {
            EpisodePanel.SetActive(false);
        }
        else if (CatchupCatergoryListPanel.activeInHierarchy)
        {
            CatchupCatergoryListPanel.SetActive(false);
            CatchupChannelListPanel.SetActive(false);
        }
        else if (CatchupChannelListPanel.activeInHierarchy)
        {
            CatchupChannelListPanel.SetActive(false);
        }
        else if (SettingsPanel.activeInHierarchy)
        {
            SettingsPanel.SetActive(false);
        }
        else if (UserInfoPanel.activeInHierarchy)
        {
            UserInfoPanel.SetActive(false);
        }
    }

    #region ParentalControl

    /// <summary>
    /// This function is used to set or update parental control by using message box.
    /// </summary>
    public void SetParentalControl()
    {
        // With no PIN stored, asks for a new PIN twice; with one stored, asks for the old PIN, a
        // new one and a confirmation. Both prompts end in CheckParental.
        if (!PlayerPrefs.HasKey("ParentalPin"))
        {

            DialogManager.ShowPrompt(GetComponent<Language>().parentalPassword, "Confirm Password", (string firstInputFieldValue, string secondInputFieldValue) =>
            {
                // An empty old PIN is passed, since there is no stored PIN to compare it with.
                CheckParental("", firstInputFieldValue, secondInputFieldValue);
            }, "SAVE", GetComponent<Language>().parentalSetHeading, MaterialIconHelper.GetIcon(MaterialIconEnum.SETTINGS), null, GetComponent<Language>().parentalCancel);
        }
        else
        {
            DialogManager.ShowPrompt(GetComponent<Language>().parentalOldPassword, GetComponent<Language>().parentalNewPassword, GetComponent<Language>().parentalConfirmPassword, (string firstInputFieldValue, string secondInputFieldValue, string thirdInputFieldValue) =>
            {
                CheckParental(firstInputFieldValue, secondInputFieldValue, thirdInputFieldValue);
            }, GetComponent<Language>().parentalSave, GetComponent<Language>().parentalUpdateHEading, MaterialIconHelper.GetIcon(MaterialIconEnum.SETTINGS), null, GetComponent<Language>().parentalCancel);
        }

    }

    /// <summary>
    /// When a PIN exists, oldPin must equal it exactly, and newPin must then equal confirmPin
    /// before the new value is stored under "ParentalPin". The comparison is plain string equality,
    /// so two empty entries also match and are saved.
    /// </summary>
    private void CheckParental(string oldPin, string newPin, string confirmPin)
    {
        if (PlayerPrefs.HasKey("ParentalPin"))
        {
            if (oldPin != PlayerPrefs.GetString("ParentalPin"))
            {
                ToastManager.Show(GetComponent<Language>().parentalInvalidPassword, 2.0f, Color.white, Color.black, 36, null);
                return;
            }
        }

        if (newPin != confirmPin)
        {
            ToastManager.Show(GetComponent<Language>().parentalPasswordMismatch, 2.0f, Color.white, Color.black, 36, null);
            return;
        }
        else
        {
            PlayerPrefs.SetString("ParentalPin", newPin);
            ToastManager.Show(GetComponent<Language>().parentalPasswordSuccess, 2.0f, Color.white, Color.black, 36, null);
        }
    }
    /// <summary>
    /// PIN gate behind the category prompts. A wrong PIN shows a toast and hides the progress bar;
    /// a correct PIN, or no PIN set, rebuilds the list for strType. blnSearch false turns the bar
    /// back on first, and any other strType does nothing after the check.
    /// </summary>
    public void CheckParentalCategory(Categories category, string enteredPin, bool blnSearch, string strType)
    {
        if (PlayerPrefs.HasKey("ParentalPin"))
        {
            if (enteredPin != PlayerPrefs.GetString("ParentalPin"))
            {
                ToastManager.Show(GetComponent<Language>().parentalInvalidPassword, 2.0f, Color.white, Color.black, 36, null);
                GetComponent<UIController>().ProgressBar.SetActive(false);
                return;
            }
        }

        if (!blnSearch)
        {
            GetComponent<UIController>().ProgressBar.SetActive(true);
        }

        if (strType == "Live_Stream")
        {
            StartCoroutine(CreateChannelList(category));
        }
        else if (strType == "Movie_Stream")
        {
            StartCoroutine(CreateMovieList(category));
        }
        else if (strType == "Series_Stream")
        {
            StartCoroutine(CreateSeriesList(category));
        }
    }
    #endregion

    #region M3U Category
    /// <summary>
    /// Opens the M3U section the way OpenCatergotyListPanel opens live TV, reusing the live
    /// category search box and the live sort dropdown restored from "SortM3UList"; no auto-update
    /// check runs here.
    /// </summary>
    public void OpenM3UCatergotyListPanel()
    {
        StopAllCoroutines();
        GetComponent<UIController>().ProgressBar.SetActive(true);        
        blnReturnFirstTime = false;
        blnFirstCatLoad = true;
        ClearInputFields();
        if (GameController.Instance.AllM3UCategory.Count > 0)
        {
            GameController.Instance.UIControllerInstance.SortLiveCategoryDropdown.value = PlayerPrefs.GetInt("SortM3UList");
            GameController.Instance.UIControllerInstance.SearchCatInputfield.onValueChanged.AddListener(delegate { SearchCategory("M3U"); });
            AddListnerInputfield("M3U");

            StartCoroutine(CreateM3UCategoryList("M3U"));
            blnReturnFirstTime = true;
        }
        else
        {
            ToastManager.Show(GetComponent<Language>().CategoryNoRecordFound.text, 2.0f, Color.white, Color.black, 36, null);
            GetComponent<UIController>().ProgressBar.SetActive(false);
        }
    }
    /// <summary>
    /// Clears the live category rows and yields once; on first load it then opens CurrentCategories
    /// through OpenChannelListPanel after half a second.
    /// </summary>
    IEnumerator CreateM3UCategoryList(string streamType)
    {

        for (int i = 0; i < ChannelList_Parent.childCount; i++)
        {
            Destroy(ChannelList_Parent.GetChild(i).gameObject);
        }

        if (!string.IsNullOrEmpty(GameController.Instance.UIControllerInstance.SearchM3UCatInputfield.text))
        {
            yield return true;
        }
        else
        {
            yield return true;
        }

        if (blnFirstCatLoad)
        {
            blnFirstCatLoad = false;
            yield return new WaitForSeconds(0.5f);
            OpenChannelListPanel(GameController.Instance.CurrentCategories);
        }
    }
    #endregion

    /// <summary>
    /// This funtion is using to build user url using username,password and stream id
    /// </summary>
    /// <param name="streamID">current streaming id of user</param>
    /// <param name="api">type of content user live stream, movies,episodes</param>
    /// <returns></returns>
    private string CreateLiveVideoURL(string streamID, string api)
    {
        // With no stream format saved, the URL is serverurl/username/password/streamID. Otherwise
        // it is serverurl/api/username/password/streamID followed by the saved format text; api
        // "live", stream id "42" and a saved ".m3u8" give
        // serverurl/live/username/password/42.m3u8.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerSteamFormat")))
        {
            return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + GameController.Instance.CurrentUserData.user_info.username + "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID;
        }
        else
        {
            return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username + "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID + PlayerPrefs.GetString("PlayerSteamFormat");
        }
        
    }
    /// <summary>
    /// Moves the highlight: clears Play on the remembered row, sets it on obj and remembers obj.
    /// Unity's null check treats a destroyed row as null, so the else branch runs after a list
    /// rebuild. The coroutine ends after one zero-second wait.
    /// </summary>
    public IEnumerator CheckCurrentSelectedCat(GameObject obj)
    {       
        if (lastCatSelected != null)
        {
            lastCatSelected.GetComponent<Categorys>().Play = false;
            obj.GetComponent<Categorys>().Play = true;
            lastCatSelected = obj;
        }
        else
        {
            obj.GetComponent<Categorys>().Play = true;
            lastCatSelected = obj;
        }
        yield return new WaitForSeconds(0.0f);
    }
    /// <summary>
    /// Same highlight handover for live channel items, through IPTVLiveItems.Play.
    /// </summary>
    public IEnumerator CheckCurrentSelectedChannel(GameObject obj)
    {
        if (lastChannelSelected != null)
        {
            lastChannelSelected.GetComponent<IPTVLiveItems>().Play = false;
            obj.GetComponent<IPTVLiveItems>().Play = true;
            lastChannelSelected = obj;
        }
        else
        {
            obj.GetComponent<IPTVLiveItems>().Play = true;
            lastChannelSelected = obj;
        }
        yield return new WaitForSeconds(0.0f);
    }

    public void ClearInputFields()
    {
        // Listeners are removed before each text is set to null: setting the text fires
        // onValueChanged, so this order keeps the clearing from starting searches. The category
        // and item boxes of all five sections are handled.
        GameController.Instance.UIControllerInstance.SearchCatInputfield.onValueChanged.RemoveAllListeners();
        GameController.Instance.UIControllerInstance.SearchChannel_Text.onValueChanged.RemoveAllListeners();

        GameController.Instance.UIControllerInstance.SearchCatInputfield.text = null;
        GameController.Instance.UIControllerInstance.SearchChannel_Text.text = null;

        GameController.Instance.UIControllerInstance.SearchMovCatInputfield.onValueChanged.RemoveAllListeners();
        GameController.Instance.UIControllerInstance.SearchMovInputField.onValueChanged.RemoveAllListeners();

        GameController.Instance.UIControllerInstance.SearchMovCatInputfield.text = null;
        GameController.Instance.UIControllerInstance.SearchMovInputField.text = null;

        GameController.Instance.UIControllerInstance.SearchSeriesCatInputfield.onValueChanged.RemoveAllListeners();
        GameController.Instance.UIControllerInstance.SearchSeriesInputField.onValueChanged.RemoveAllListeners();

        GameController.Instance.UIControllerInstance.SearchSeriesCatInputfield.text = null;
        GameController.Instance.UIControllerInstance.SearchSeriesInputField.text = null;

        GameController.Instance.UIControllerInstance.SearchEpisodeCatInputfield.onValueChanged.RemoveAllListeners();
        GameController.Instance.UIControllerInstance.SearchEpisodeInputField.onValueChanged.RemoveAllListeners();

        GameController.Instance.UIControllerInstance.SearchEpisodeCatInputfield.text = null;
        GameController.Instance.UIControllerInstance.SearchEpisodeInputField.text = null;

        GameController.Instance.UIControllerInstance.SearchCatchupCatInputfield.onValueChanged.RemoveAllListeners();
        GameController.Instance.UIControllerInstance.SearchCatchupInputField.onValueChanged.RemoveAllListeners();

        GameController.Instance.UIControllerInstance.SearchCatchupCatInputfield.text = null;
        GameController.Instance.UIControllerInstance.SearchCatchupInputField.text = null;
    }
    /// <summary>
    /// Wires all five item search boxes to SearchChannels with the same streamType, so typing in
    /// any of them rebuilds the section being opened. ClearInputFields must run first, or listeners
    /// pile up across opens.
    /// </summary>
    public void AddListnerInputfield(string streamType)
    {
        GameController.Instance.UIControllerInstance.SearchChannel_Text.onValueChanged.AddListener(delegate { SearchChannels(streamType); });
        GameController.Instance.UIControllerInstance.SearchMovInputField.onValueChanged.AddListener(delegate { SearchChannels(streamType); });
        GameController.Instance.UIControllerInstance.SearchSeriesInputField.onValueChanged.AddListener(delegate { SearchChannels(streamType); });
        GameController.Instance.UIControllerInstance.SearchEpisodeInputField.onValueChanged.AddListener(delegate { SearchChannels(streamType); });
        GameController.Instance.UIControllerInstance.SearchCatchupInputField.onValueChanged.AddListener(delegate { SearchChannels(streamType); });

    }
}
