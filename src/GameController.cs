/*
 * Coordinates a Unity streaming client from one scene component that other scripts reach through
 * the static Instance. Start restores saved PlayerPrefs into the settings toggles, resets the four
 * multi-screen players, then awaits GetDns, which downloads a server list and fills the login
 * choices; only when that returns 1 does LoginUIProcess pick between the login panel and the
 * stored user list. Login, channel loading, recent-watch resume and favourites all key stored data
 * by username plus server url, through the static DataHandler. The multi-screen methods share the
 * funscreen_MS flags, the "Screen" preference and a tick counter to run one fullscreen tile at a
 * time and hide its tool panels after a delay.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.IO;
using MaterialUI;
using UnityEngine;
using UnityEngine.UI;
using UMP;
using LitJson;
using System.Threading.Tasks;

#region Gamecontroller Class
/// <summary>
/// Awake stores this object in the static Instance, so the component must be present once in the
/// scene before any other script uses GameController.Instance.
/// </summary>
public class GameController : MonoBehaviour
{
    //Access control
    public static GameController Instance;
    /// <summary>
    /// Set to false in Awake on every launch, so any Inspector value is overwritten at startup.
    /// </summary>
    [HideInInspector]
    public bool isArabic;
    public bool clearPlayerPrefs;

    /// <summary>
    /// Scene references assigned in the Inspector; Start and the login methods read from them
    /// without null checks.
    /// </summary>
    public UIController UIControllerInstance;
    public APIhandler APIhandlerInstance;
    public ScreenHandler ScreenHandlerInstance;

    //user and channels information
    [HideInInspector]
    public USERDATA CurrentUserData;
    /// <summary>
    /// Channel, category and movie lists for the active user; GetChannels fills this from the
    /// cached channel file or leaves it for the download to fill.
    /// </summary>
    [HideInInspector]
    public ServerAPIDATA CurrentUserChannels;
    [HideInInspector]
    public Categories CurrentCategories;
    [HideInInspector]
    public AvailableChannel currentAvailableChannel;
    [HideInInspector]
    public AvailableChannel_Stream currentAvailableChannel_Stream;
    [HideInInspector]
    public Episode currentEpisodes;
    [HideInInspector]
    public Movie_INFO currentMovieInfo;
    /// <summary>
    /// Title passed to the resume dialog in OnMovieSriesPlayeResumeClick; CheckRecentWatch sets it
    /// to the movie name or episode title just before the dialog opens.
    /// </summary>
    [HideInInspector]
    private string RecentWatchPopup;

    //Prefabs
    [HideInInspector]
    public string currentDeleteUser;
    /// <summary>
    /// Delete removes the user-store key held in currentDeleteUser, so callers must set it before
    /// calling Delete.
    /// </summary>
    public GameObject logout;

    [HideInInspector]
    public int channelIndex;
    [HideInInspector]
    public int MovieIndex;
    [HideInInspector]
    public int EpisodeIndex;
    //Client Application
    [HideInInspector]
    public bool blnClientApp;

    /// <summary>
    /// The Escape handler in Update opens an exit dialog only while this is null, so a second press
    /// cannot stack another dialog on the first.
    /// </summary>
    [HideInInspector]
    private DialogAlert ExitAlert;

    /// <summary>
    /// Handlers with no arguments, raised through the Call_ methods below once login, movie info or
    /// series info has arrived.
    /// </summary>
    public delegate void GameHandler();
    public delegate void UserDelete(USERDATA userdata);

    //events
    public event GameHandler LoginSuccessful;
    public event GameHandler MovieInfoGetSuccessfully;
    public event GameHandler SeriesInfoGetSuccessfully;

    //Categories
    [HideInInspector]
    public List<Categories> Default_categories_LiveStream;

    //avaialble channnel
    [HideInInspector]
    public List<AvailableChannel> Default_availableChannel;

    //avaialble movie categories
    [HideInInspector]
    public List<Categories> Default_AvailableMovCat;
    [HideInInspector]
    public List<Categories> Default_AvailableSeriesCat;

    //avaialble series channnel
    [HideInInspector]
    public List<AvailableChannel_Stream> Default_availableSeries;

    //avaialble series episode
    [HideInInspector]
    public List<Episode> Default_availableEpisode;

    //avaialble series sessions
    [HideInInspector]
    public List<Categories> Default_AvailableSessionCat;

    //Epg
    [HideInInspector]
    public List<programme> EpgPrograme;
    [HideInInspector]
    public EPGDATA CurrentEPGData;


    //Catchup Reacord
    [HideInInspector]
    public FAVDATA CurrentFavData;
    /// <summary>
    /// Fallback favourites record used when DataHandler has nothing stored for the current user
    /// key, both in GetChannels and in CheckRecentWatch.
    /// </summary>
    [HideInInspector]
    public FAVDATA NullFavData;
    [HideInInspector]
    public CATCHUPDATA currentCatchupData;



    //M3U Playlist
    [HideInInspector]
    public List<M3UPlaylist> AllM3UPlaylist;
    public List<M3UPlaylist> currentM3UPlaylist;
    public List<M3UPlaylist> defaultM3UPlaylist;

    //M3U CATEGORIES
    [HideInInspector]
    public List<M3UCategories> AllM3UCategory;
    public List<M3UCategory> currentM3UCategory;
    public List<M3UCategories> defaultM3UCategory;


    //Live Panel
    [Header("LIVE")]
    public UniversalMediaPlayer UMP_Other;
    public GameObject umpPlayerObj_Other;

    public UniversalMediaPlayer UMP_Live;
    public GameObject umpPlayerObj_Live;

    public Text liveTvChannelName;
    public Text liveTvError;

    public GameObject liveTvUpperPanel;
    public GameObject liveTvLowerPanel;
    public GameObject liveTvLoader;

    public Text ChannelNamePanel;
    public Button liveFavBtn;
    public Text epg1;
    public Text epg2;
    public Text epg3;
    public Text epg4;

    //MultiScreen panel
    [Header("MULTI SCREEN")]
    public UniversalMediaPlayer UMP_MultiScreen1;
    public GameObject PanelMS1;
    public GameObject MSFullScreen1;
    public GameObject FullScreenPanelMS1;

    public UniversalMediaPlayer UMP_MultiScreen2;
    public GameObject PanelMS2;
    public GameObject MSFullScreen2;
    public GameObject FullScreenPanelMS2;

    public UniversalMediaPlayer UMP_MultiScreen3;
    public GameObject PanelMS3;
    public GameObject MSFullScreen3;
    public GameObject FullScreenPanelMS3;

    public UniversalMediaPlayer UMP_MultiScreen4;
    public GameObject PanelMS4;
    public GameObject MSFullScreen4;
    public GameObject FullScreenPanelMS4;

    //MultiScreen player tool
    [Header("MULTI SCREEN PLAYER TOOL")]
    public GameObject MSUpperPanel1;
    public GameObject MSLowerPanel1;
    public Text MSChannelName1;
    [SerializeField]
    public GameObject MSProgressBar1;
    [SerializeField]
    public GameObject MSErrorText1;
    [SerializeField]
    public Toggle MSMuteToggle1;
    [SerializeField]
    public Text MS1NowPlaying;
    [SerializeField]
    public Text MS1nextProgramme;
    [SerializeField]
    public Text MS1NowProgrammeTime;
    [SerializeField]
    public Text MS1NextProgrammeTime;
    [SerializeField]
    public Slider MS1LiveSlider;

    public GameObject MSUpperPanel2;
    public GameObject MSLowerPanel2;
    public Text MSChannelName2;
    [SerializeField]
    public GameObject MSProgressBar2;
    [SerializeField]
    public GameObject MSErrorText2;
    [SerializeField]
    public Toggle MSMuteToggle2;
    [SerializeField]
    public Text MS2NowPlaying;
    [SerializeField]
    public Text MS2nextProgramme;
    [SerializeField]
    public Text MS2NowProgrammeTime;
    [SerializeField]
    public Text MS2NextProgrammeTime;
    [SerializeField]
    public Slider MS2LiveSlider;

    public GameObject MSUpperPanel3;
    public GameObject MSLowerPanel3;
    public Text MSChannelName3;
    [SerializeField]
    public GameObject MSProgressBar3;
    [SerializeField]
    public GameObject MSErrorText3;
    [SerializeField]
    public Toggle MSMuteToggle3;
    [SerializeField]
    public Text MS3NowPlaying;
    [SerializeField]
    public Text MS3nextProgramme;
    [SerializeField]
    public Text MS3NowProgrammeTime;
    [SerializeField]
    public Text MS3NextProgrammeTime;
    [SerializeField]
    public Slider MS3LiveSlider;

    public GameObject MSUpperPanel4;
    public GameObject MSLowerPanel4;
    public Text MSChannelName4;
    [SerializeField]
    public GameObject MSProgressBar4;
    [SerializeField]
    public GameObject MSErrorText4;
    [SerializeField]
    public Toggle MSMuteToggle4;
    [SerializeField]
    public Text MS4NowPlaying;
    [SerializeField]
    public Text MS4nextProgramme;
    [SerializeField]
    public Text MS4NowProgrammeTime;
    [SerializeField]
    public Text MS4NextProgrammeTime;
    [SerializeField]
    public Slider MS4LiveSlider;

    public GameObject MultiScreenPanel;
    /// <summary>
    /// Holds the screen number last passed to SetScreen.
    /// </summary>
    [HideInInspector]
    public int intMultiScreen;
    /// <summary>
    /// Holds screen digits as characters; SetScreen removes a digit from this string, and
    /// ClearAllScreenPrefabe resets it to "0".
    /// </summary>
    [HideInInspector]
    public string strScreenNo = "0";
    /// <summary>
    /// Window height and width saved before a tile goes fullscreen and restored when it leaves; the
    /// defaults apply only if the tile leaves fullscreen before ever entering it.
    /// </summary>
    [HideInInspector]
    public int intScreenHeight = 650;
    [HideInInspector]
    public int intScreenWidth = 1100;
    [HideInInspector]
    public int intMSFullScreen;
    /// <summary>
    /// One flag per multi-screen tile, flipped by MSToggleFullScreen. MSShowPlayeTools checks them
    /// in order 1 to 4, so the lowest-numbered tile wins if several are set.
    /// </summary>
    public bool funscreen_MS1;
    public bool funscreen_MS2;
    public bool funscreen_MS3;
    public bool funscreen_MS4;


    //Catchup Panel
    [Header("CATCHUP")]
    public UniversalMediaPlayer UMP_Cat;
    public GameObject umpPlayerObj_Cat;
    public GameObject umpRawImage_Cat;
    public GameObject RawPanel_Cat;


    #region "CHANNEL UPDATE"
    //Logout handler
    public string Expiration;

    //Completion checker
    [HideInInspector]
    public bool IsUpdationCompleted;

    //Auto update
    [SerializeField]
    public Toggle AutoUpdateToggleChannel;
    /// <summary>
    /// Each auto-update toggle maps to a PlayerPrefs integer: 0 means on and 1 means off. A missing
    /// key reads as 0, so auto-update starts on.
    /// </summary>
    [SerializeField]
    public Toggle AutoUpdateToggleEpg;

    [SerializeField]
    public string EpgPanelBtnInstallEpg;

    [SerializeField]
    public string EpgPanelBtnUpdateEpg;

    /// <summary>
    /// Index 0 stands for no stream extension, index 1 for ".ts" and index 2 for ".m3u8". Start and
    /// SetStreamFormat both rely on this order.
    /// </summary>
    [SerializeField]
    private Toggle[] StreamFormatToggle;

    #endregion "CHANNEL UPDATE"

    #region "PLAYERS CONTROLS"
    /// <summary>
    /// Resume position handed to the movie or series player; SetRecentWatchTime fills it and
    /// SaveRecentWatch resets it to 0.
    /// </summary>
    [HideInInspector]
    public float dblPlayedTime;
    [HideInInspector]
    public float dblPlayedTimeBack;

    //Recent watch value save
    [HideInInspector]
    private RecentWatchMovies recMovVal;
    [HideInInspector]
    private RecentWatchEpisode recEpVal;

    //Play pause
    [HideInInspector]
    private bool IsPaused;
    [SerializeField]
    public GameObject objPlay;
    [SerializeField]
    public GameObject objPause;

    [HideInInspector]
    public string CatchupCatName;
    #endregion "PLAYERS CONTROLS"

    #region "MOVIE SERIES"
    //show mov info
    [HideInInspector]
    public bool blnShowMovieInfo;
    //show series info
    [HideInInspector]
    public bool blnShowSeriesnfo;

    [HideInInspector]
    public ExcelData dnsList;


    #endregion "MOVIE SERIES"

    #region "Splash Screen"

    public GameObject splashScreenPanel;

    [SerializeField]
    public Text txtLoading;

    [SerializeField]
    public Text txtDns1;
    [SerializeField]
    public Text txtDns2;
    [SerializeField]
    public Text txtDns3;
    [SerializeField]
    public Text txtDns4;
    [SerializeField]
    public Text txtDns5;

    #endregion "Splash Screen"

    #region "Default Overrides"
    /// <summary>
    /// Runs before Start. Caps rendering at 20 frames per second and publishes this component as
    /// the shared Instance.
    /// </summary>
    public void Awake()
    {
        isArabic = false;
        Application.targetFrameRate = 20;
        blnClientApp = true;
        Instance = this;
    }

    #region "Main"

    /// <summary>
    /// Async so that startup can await the server-list download without blocking the frame loop;
    /// the splash panel stays up until GetDns hides it.
    /// </summary>
    private async void Start()
    {
        //Set splash screen
        splashScreenPanel.SetActive(true);

        //Settings for player tools
        Screen.fullScreen = false;

        //Clear database if file is not fount
        if (!File.Exists(Application.persistentDataPath + "/USERDATABASE.bin"))
        {
            PlayerPrefs.DeleteAll();
        }

        //Set Prefernce for stream format
        if (!PlayerPrefs.HasKey("PlayerSteamFormat"))
        {
            PlayerPrefs.SetString("PlayerSteamFormat", ".ts");
            StreamFormatToggle[1].isOn = true;
        }
        else
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerSteamFormat")))
            {
                StreamFormatToggle[0].isOn = true;
            }
            else if (PlayerPrefs.GetString("PlayerSteamFormat") == ".ts")
            {
                StreamFormatToggle[1].isOn = true;
            }
            else if (PlayerPrefs.GetString("PlayerSteamFormat") == ".m3u8")
            {
                StreamFormatToggle[2].isOn = true;
            }
        }

        // GetInt returns 0 for a missing key, so a first launch also takes this branch; the slider
        // is then set from the same stored value.
        if (PlayerPrefs.GetInt("PlayerLanguage") == 0)
        {
            GetComponent<Language>().ChangeLanguage();                     
        }
        GetComponent<Language>().LanguageSlider.value = PlayerPrefs.GetInt("PlayerLanguage");


        //Set Prefernce Auto Update
        if (PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 0)
        {
            AutoUpdateToggleChannel.isOn = true;
        }
        else if (PlayerPrefs.GetInt("PlayerChannelAutoUpdate") == 1)
        {
            AutoUpdateToggleChannel.isOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("PlayerChannelAutoUpdate", 0);
        }


        if (PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 0)
        {
            AutoUpdateToggleEpg.isOn = true;
        }
        else if (PlayerPrefs.GetInt("PlayerAutoUpdateEpg") == 1)
        {
            AutoUpdateToggleEpg.isOn = false;
        }
        else
        {
            PlayerPrefs.SetInt("PlayerAutoUpdateEpg", 0);
        }
        // The fullscreen toggle is on only when the stored value is exactly 1; a missing key gives
        // 0, which means off.
        UIControllerInstance.FullScreen.isOn = PlayerPrefs.GetInt("FullScreen") == 1;

        // Clears the saved multi-screen paths and hides every tile overlay before any login screen
        // appears.
        ClearAllScreenPrefabe();

        //geat dns list for app

        if(await GetDns()== 1) LoginUIProcess();        
    }

    /// <summary>
    /// Returns 1 once the server list has been read and the login choices shown, and 0 on any
    /// failure. On a 0 result the splash panel stays visible with an error message and no login
    /// panel opens.
    /// </summary>
    private async Task<int> GetDns()
    {
        try
        {
            string URL = "https://script.google.com/macros/s/YOUR_SCRIPT_ID/exec?action=GETDATA&appid=YOUR_APP_ID";
            // A non-empty Startup.DnsUrl replaces the built-in request address.
            if (!string.IsNullOrEmpty(Startup.DnsUrl)) URL = Startup.DnsUrl;
            HttpResponseMessage response = await new HttpClient().GetAsync(URL);

            var jsondata = await response.Content.ReadAsStringAsync();

            // The body is read before the status check, so a failed response is still read in full
            // before the method falls through to "DNS NOT FOUND...".
            if (response.IsSuccessStatusCode && jsondata != null)
            {
                var jsonObject = JsonMapper.ToObject(jsondata);

                // Only the first element of the "data" array is read. A missing field makes the
                // indexer or ToString throw, which the catch below turns into "INTERNAL ERROR...".
                if (jsonObject.Keys.Contains("data"))
                {
                    dnsList.APP_ID = jsonObject["data"][0]["APP_ID"].ToString();
                    dnsList.APP_DATE = jsonObject["data"][0]["APP_DATE"].ToString();
                    dnsList.APP_NAME = jsonObject["data"][0]["APP_NAME"].ToString();
                    dnsList.APP_TYPE = jsonObject["data"][0]["APP_TYPE"].ToString();
                    dnsList.CLIENT_ID = jsonObject["data"][0]["CLIENT_ID"].ToString();
                    dnsList.CLIENT_NAME = jsonObject["data"][0]["CLIENT_NAME"].ToString();
                    dnsList.CLIENT_EMAIL = jsonObject["data"][0]["CLIENT_EMAIL"].ToString();
                    dnsList.CLIENT_PASSWORD = jsonObject["data"][0]["CLIENT_PASSWORD"].ToString();
                    dnsList.DNS_NAME_1 = jsonObject["data"][0]["DNS_NAME_1"].ToString();
                    dnsList.DNS_URL_1 = jsonObject["data"][0]["DNS_URL_1"].ToString();
                    dnsList.DNS_NAME_2 = jsonObject["data"][0]["DNS_NAME_2"].ToString();
                    dnsList.DNS_URL_2 = jsonObject["data"][0]["DNS_URL_2"].ToString();
                    dnsList.DNS_NAME_3 = jsonObject["data"][0]["DNS_NAME_3"].ToString();
                    dnsList.DNS_URL_3 = jsonObject["data"][0]["DNS_URL_3"].ToString();
                    dnsList.DNS_NAME_4 = jsonObject["data"][0]["DNS_NAME_4"].ToString();
                    dnsList.DNS_URL_4 = jsonObject["data"][0]["DNS_URL_4"].ToString();
                    dnsList.DNS_NAME_5 = jsonObject["data"][0]["DNS_NAME_5"].ToString();
                    dnsList.DNS_URL_5 = jsonObject["data"][0]["DNS_URL_5"].ToString();
                    dnsList.NOTES = jsonObject["data"][0]["NOTES"].ToString();
                    dnsList.IS_ACTIVE = jsonObject["data"][0]["IS_ACTIVE"].ToString();
                    dnsList.LAST_UPDATE = jsonObject["data"][0]["LAST_UPDATE"].ToString();
                }

                if (dnsList == null || dnsList.IS_ACTIVE == "1")
                {
                    splashScreenPanel.SetActive(true);
                    txtLoading.text = "INTERNAL ERROR...";
                    return 0;
                }

                // The first server name is always shown. Servers 2 to 5 appear only when their URL
                // is not blank, and toggle child i-1 stands for server i; for example, a blank
                // DNS_URL_3 leaves child 2 hidden.
                txtDns1.text = dnsList.DNS_NAME_1;

                RectTransform rectToggleGroup = Instance.UIControllerInstance.multiDnsToggleGroup.GetComponent<RectTransform>();
                if (!string.IsNullOrWhiteSpace(dnsList.DNS_URL_2))
                {
                    // With a second server present, the toggle group is moved to a fixed world
                    // position to fit the extra entries.
                    rectToggleGroup.transform.position = new Vector2(300f,300f);
                    Instance.UIControllerInstance.multiDnsToggleGroup.transform.GetChild(1).GetComponent<Toggle>().gameObject.SetActive(true);
                    txtDns2.text = dnsList.DNS_NAME_2;
                }

                if (!string.IsNullOrWhiteSpace(dnsList.DNS_URL_3))
                {
                    Instance.UIControllerInstance.multiDnsToggleGroup.transform.GetChild(2).GetComponent<Toggle>().gameObject.SetActive(true);
                    txtDns3.text = dnsList.DNS_NAME_3;
                }

                if (!string.IsNullOrWhiteSpace(dnsList.DNS_URL_4))
                {
                    Instance.UIControllerInstance.multiDnsToggleGroup.transform.GetChild(3).GetComponent<Toggle>().gameObject.SetActive(true);
                    txtDns4.text = dnsList.DNS_NAME_4;
                }

                if (!string.IsNullOrWhiteSpace(dnsList.DNS_URL_5))
                {
                    Instance.UIControllerInstance.multiDnsToggleGroup.transform.GetChild(4).GetComponent<Toggle>().gameObject.SetActive(true);
                    txtDns5.text = dnsList.DNS_NAME_5;
                }
                
                splashScreenPanel.SetActive(false);
                return 1;
            }

            txtLoading.text = "DNS NOT FOUND...";
            splashScreenPanel.SetActive(true);
            return 0;
        }
        catch (Exception)
        {
            splashScreenPanel.SetActive(true);
            txtLoading.text = "INTERNAL ERROR...";
            return 0;
        }
    }

    #endregion

    /// <summary>
    /// Escape is handled in priority order: leave the fullscreen video panel, then shrink the live
    /// player if its anchors fill the screen, then leave a fullscreen multi-screen tile, and only
    /// then offer to quit. GameObject.Find returns only active objects, so each check tests whether
    /// that panel is showing.
    /// </summary>
    private void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject playerFullscreenPanel = GameObject.Find("VideoPanel_Live_UMP");
            GameObject playerPanel = GameObject.Find("LivePlayerPanel");
            RectTransform rectTransform = umpPlayerObj_Live.GetComponent<RectTransform>();
            Vector2 fullScreenAnchor = new Vector2(1, 1);
            GameObject multiScreenPanel = GameObject.Find("MultiScreen");

            if (playerFullscreenPanel)
            {
                UIControllerInstance.PlayToFullScreenToggle(false);
            }
            else if (playerPanel && rectTransform.anchorMax == fullScreenAnchor)
            {
                UIControllerInstance.ToggleFullScreen();
            }
            else if (multiScreenPanel && PlayerPrefs.GetInt("Screen") > 0)
            {
                MSToggleFullScreen(PlayerPrefs.GetInt("Screen"));
            }
            else if (ExitAlert == null)
            {

                ExitAlert = DialogManager.ShowAlert(GetComponent<Language>().ExitPopup, () => { Quit(); }, GetComponent<Language>().Yes,
                                GetComponent<Language>().ExitPopupHeader, MaterialIconHelper.GetIcon(MaterialIconEnum.EXIT_TO_APP), null, GetComponent<Language>().No);

            }
        }
    }

    #endregion

    #region "INITIAL PROCESS"
    /// <summary>
    /// PlayerLoginOnce has three states. A missing key means first launch: the login panel opens
    /// and the key is set to 0. A value of 1 with stored users skips to the user list. Any other
    /// value, or 1 with no users left, opens the login panel.
    /// </summary>
    public void LoginUIProcess()
    {
        if (!PlayerPrefs.HasKey("PlayerLoginOnce"))
        {
            GetComponent<ScreenHandler>().OpenLoginPanel();
            UIControllerInstance.ManageUserVisiablity(false);
            PlayerPrefs.SetInt("PlayerLoginOnce", 0);
        }
        else if (PlayerPrefs.GetInt("PlayerLoginOnce") == 1)
        {            
            if (DataHandler.GetUsersdata().Count > 0)
            {
                UIControllerInstance.ManageUserVisiablity(true);
                GetComponent<ScreenHandler>().LoginSuccessful();
            }
            else
            {
                GetComponent<ScreenHandler>().OpenLoginPanel();
                // Resets the flag so later launches go straight to the login panel until a login
                // sets it again.
                PlayerPrefs.SetInt("PlayerLoginOnce", 0);
                UIControllerInstance.ManageUserVisiablity(false);
            }
        }
        else
        {
            UIControllerInstance.ManageUserVisiablity(false);
            GetComponent<ScreenHandler>().OpenLoginPanel();
        }
    }

    #endregion "INITIAL PROCESS"    

    #region "LOGIN/LOGOUT/REMOVE PROCESS"
    /// <summary>
    /// Checks username, then password, then link, and stops at the first empty one: that input
    /// field gets focus and a two-second toast appears. The link is required only when blnClientApp
    /// is false. When all checks pass, the progress bar shows and APIhandler.Login_Method takes
    /// over.
    /// </summary>
    public void LoginUser()
    {
        if (string.IsNullOrEmpty(UIControllerInstance.UserName()))
        {
            (blnClientApp ? UIControllerInstance.ClientUserName_InputField : UIControllerInstance.UserName_InputField).ActivateInputField();
            ToastManager.Show(GetComponent<Language>().FillUsernameToast, 2f, Color.white, Color.black, 36);
        }
        else if (string.IsNullOrEmpty(UIControllerInstance.Password()))
        {
            (blnClientApp ? UIControllerInstance.ClientPassword_InputField : UIControllerInstance.Password_InputField).ActivateInputField();
            ToastManager.Show(GetComponent<Language>().FillPasswordToast, 2f, Color.white, Color.black, 36);
        }
        else if (!blnClientApp && string.IsNullOrEmpty(UIControllerInstance.Link()))
        {
            UIControllerInstance.Link_InputField.ActivateInputField();
            ToastManager.Show(GetComponent<Language>().FillLinkToast, 2f, Color.white, Color.black, 36);
        }
        else
        {
            GetComponent<UIController>().ProgressBar.SetActive(true);
            APIhandlerInstance.Login_Method(UIControllerInstance.UserName(), UIControllerInstance.Password(), UIControllerInstance.Link());
        }
    }
    
    /// <summary>
    /// Hides the open menu panels, runs ScreenHandler's LoginSuccessful step and clears the login
    /// input fields; the stored users are kept.
    /// </summary>
    public void Logout()
    {
        Instance.ScreenHandlerInstance.HidePanelsOnMenuClick();
        GetComponent<ScreenHandler>().LoginSuccessful();
        ScreenHandlerInstance.ClearInputFields();
        
    }
    /// <summary>
    /// Removes currentDeleteUser from the user store and saves the result. Removing a key that is
    /// not present changes nothing. If users remain, the user list is shown again; otherwise
    /// LoginUIProcess runs, and with no users stored it opens the login panel.
    /// </summary>
    public void Delete()
    {
        Dictionary<string, USERDATA> datas = DataHandler.GetUsersdata();
        datas.Remove(currentDeleteUser);

        DataHandler.SaveUsersdata(datas);
        if (datas.Count > 0)
        {
            GetComponent<ScreenHandler>().LoginSuccessful();
        }
        else
        {
            LoginUIProcess();
        }
    }

    #endregion "LOGIN/LOGOUT/REMOVE PROCESS"

    #region "CHANNEL PROCESS"
    /// <summary>
    /// userKey is the user-store key, which callers build as username plus server url.
    /// isRefresh false uses the cached channel file when one exists; otherwise, or on refresh,
    /// cached data is deleted and the channels are downloaded again.
    /// </summary>
    public void GetChannels(string userKey, string URL, bool isRefresh)
    {
        GetComponent<ScreenHandler>().ShowDashBoard();
        // userKey must exist in the user store, because CurrentUserData is used right after the
        // lookup with no null check.
        DataHandler.GetUsersdata().TryGetValue(userKey, out CurrentUserData);
        UIControllerInstance.SetExpDate(CurrentUserData.user_info.exp_date);
        CurrentFavData = DataHandler.GetFavData(CurrentUserData.user_info.username + CurrentUserData.server_info.url);
        // Users with no saved favourites share NullFavData, so recent-watch and favourite lookups
        // always have a record to search.
        if (CurrentFavData == null)
        {
            CurrentFavData = NullFavData;
        }

        if (!isRefresh)
        {
            // Cached path: the channel file for this user is loaded, EPG data is loaded only if
            // its file exists, and the category and series lists are copied into the Default_
            // fields used elsewhere. The progress bar is hidden here because no download follows.
            if (DataHandler.GetChannelInfo(CurrentUserData.user_info.username + CurrentUserData.server_info.url) != null)
            {
                CurrentUserChannels = DataHandler.GetChannelInfo(CurrentUserData.user_info.username + CurrentUserData.server_info.url);

                if (File.Exists(Application.persistentDataPath + "/EPGDATABASE.bin"))
                {
                    CurrentEPGData = DataHandler.GetEpgData(CurrentUserData.user_info.username + CurrentUserData.server_info.url);
                }
                else
                {
                    CurrentEPGData.epgProgramme.Clear();
                }

                Default_categories_LiveStream = CurrentUserChannels.categories_LiveStream;
                Default_AvailableMovCat = CurrentUserChannels.categories_Movie;
                Default_availableSeries = CurrentUserChannels.available_channels_SeriesStream;
                Default_AvailableSeriesCat = CurrentUserChannels.categories_SeriesStream;
                Instance.UIControllerInstance.ProgressBar.SetActive(false);
            }
            else
            {
                // With no cached channels, the channel file, stored images and EPG file are all
                // deleted before a fresh download, so stale EPG data cannot pair with new
                // channels.
                DeleteServerAPIBinFile();
                DeleteEpgBinFile();
                CurrentEPGData.epgProgramme.Clear();
                APIhandlerInstance.GetUserChannels(CurrentUserData.user_info.username, CurrentUserData.user_info.password, URL);
            }

        }
        else
        {
            // A refresh deletes the channel file and images but keeps the EPG file, so EPG stays
            // installed across channel updates.
            DeleteServerAPIBinFile();
            APIhandlerInstance.GetUserChannels(CurrentUserData.user_info.username, CurrentUserData.user_info.password, URL);
        }
    }
    /// <summary>
    /// Deletes the channel file and, only when that file existed, every .png and .jpg directly
    /// inside the persistent data folder. FileInfo.Extension includes the dot, as in ".png".
    /// </summary>
    public void DeleteServerAPIBinFile()
    {
        string BinPath = Application.persistentDataPath;
        if (File.Exists(BinPath + "/USERCHANNELDATABASE.bin"))
        {
            File.Delete(BinPath + "/USERCHANNELDATABASE.bin");

            foreach (var file in new DirectoryInfo(BinPath).GetFiles())
            {
                if (file.Extension.EndsWith(".png") || file.Extension.EndsWith(".jpg"))
                    file.Delete();
            }
        }
    }
    public void DeleteEpgBinFile()
    {
        string BinPath = Application.persistentDataPath;
        if (File.Exists(BinPath + "/EPGDATABASE.bin"))
        {
            File.Delete(BinPath + "/EPGDATABASE.bin");
        }
    }

    /// <summary>
    /// Each Call_ method invokes its event only when something has subscribed, so calling one with
    /// no listeners does nothing.
    /// </summary>
    public void Call_LoginSuccessful()
    {
        if (LoginSuccessful != null)
        {
            LoginSuccessful.Invoke();
        }
    }

    public void Call_MovieInfoGetSuccesFully()
    {
        if (MovieInfoGetSuccessfully != null)
        {
            MovieInfoGetSuccessfully.Invoke();
        }
    }

    public void Call_SeriesInfoGetSuccesFully()
    {
        if (SeriesInfoGetSuccessfully != null)
        {
            SeriesInfoGetSuccessfully.Invoke();
        }
    }

    public void Quit()
    {
        Application.Quit();
    }

    #endregion

    #region "CONTROLS"
    /// <summary>
    /// Acts only while the fullscreen video panel is active, switching UMP_Other between paused and
    /// playing and swapping the play and pause icons.
    /// </summary>
    public void PlayPause()
    {
        if (GameObject.Find("VideoPanel_Live_UMP"))
        {
            if (!IsPaused)
            {
                UMP_Other.Pause();
                objPause.SetActive(true);
                objPlay.SetActive(false);
                IsPaused = true;
            }
            else
            {
                UMP_Other.Play();
                objPause.SetActive(false);
                objPlay.SetActive(true);
                IsPaused = false;
            }
        }
    }

    /// <summary>
    /// The movie player handles next and previous while MoviePanel is active; in any other case the
    /// series player handles them.
    /// </summary>
    public void PlayNextVideo()
    {
        if (GameObject.Find("MoviePanel"))
        {
            GetComponent<MovieInformation>().SetNextVideo();
        }
        else
        {
            GetComponent<SeriesInformation>().SetNextVideo();
        }

    }
    public void PlayPreviousVideo()
    {
        if (GameObject.Find("MoviePanel"))
        {
            GetComponent<MovieInformation>().SetPreviousVideo();
        }
        else
        {
            GetComponent<SeriesInformation>().SetPreviousVideo();
        }
    }



    /// <summary>
    /// Moves UMP_Other's position by adding 30000 to its Time or subtracting 10000, so the forward
    /// and back steps differ in size.
    /// </summary>
    public void ForwardBackwardPlayerPosition(bool forward)
    {
        if (forward)
        {
            UMP_Other.Time = UMP_Other.Time + 30000;
        }
        else
        {
            UMP_Other.Time = UMP_Other.Time - 10000;
        }
    }
    #endregion "CONTROLS"

    #region "UPDATE PROCESS"
    private string CreateClientUrl()
    {
        return CurrentUserData.server_info.serverurl;
    }

    /// <summary>
    /// Stops the live player and its pending Reconnect invoke before the refresh, so no reconnect
    /// fires against the old channel list. It then reloads through GetChannels with isRefresh set
    /// to true.
    /// </summary>
    public void UpdateMovieLiveSeries()
    {
        Instance.UMP_Live.CancelInvoke("Reconnect");
        Instance.UMP_Live.Stop();
        Instance.GetChannels(CurrentUserData.user_info.username + CurrentUserData.server_info.url, CreateClientUrl(), true);
    }


    /// <summary>
    /// Stores 0 when the toggle is on and 1 when it is off, the same mapping Start reads back.
    /// </summary>
    public void SetAutoUpdateChannels()
    {
        if (AutoUpdateToggleChannel.isOn)
        {
            PlayerPrefs.SetInt("PlayerChannelAutoUpdate", 0);
        }
        else
        {
            PlayerPrefs.SetInt("PlayerChannelAutoUpdate", 1);
        }
    }
    public void SetAutoUpdateEpg()
    {
        if (AutoUpdateToggleEpg.isOn)
        {
            PlayerPrefs.SetInt("PlayerAutoUpdateEpg", 0);
        }
        else
        {
            PlayerPrefs.SetInt("PlayerAutoUpdateEpg", 1);
        }
    }

    /// <summary>
    /// The first option stores null. Start's IsNullOrEmpty check reads it back as toggle 0, the
    /// no-extension choice.
    /// </summary>
    public void SetStreamFormat()
    {
        if (StreamFormatToggle[0].isOn)
        {
            PlayerPrefs.SetString("PlayerSteamFormat", null);
        }
        else if (StreamFormatToggle[1].isOn)
        {
            PlayerPrefs.SetString("PlayerSteamFormat", ".ts");
        }
        else if (StreamFormatToggle[2].isOn)
        {
            PlayerPrefs.SetString("PlayerSteamFormat", ".m3u8");
        }
    }

    #endregion "UPDATE PROCESS"

    #region "RECENT WATCH"
    /// <summary>
    /// Uses dblPlayedTimeBack, the time captured on back navigation. An episode id that is not
    /// numeric makes int.Parse throw.
    /// </summary>
    public void CallSaveRecentWatchOnBack()
    {
        if (GameObject.Find("MoviePanel"))
        {
            SaveRecentWatch("MOVIES", currentAvailableChannel.stream_id, dblPlayedTimeBack);
        }
        else
        {
            SaveRecentWatch("EPISODE", int.Parse(currentEpisodes.id), dblPlayedTimeBack);
        }
    }

    /// <summary>
    /// Only positive times are written; a time of 0 or less skips the save. Either way
    /// dblPlayedTime is reset to 0. An existing record for the stream gets the new time in place.
    /// Otherwise a new record is appended to CurrentFavData's list and CurrentFavData is stored
    /// under the user key. The whole favourites map is then saved.
    /// </summary>
    public void SaveRecentWatch(string type, int StreamID, float playedTime)
    {
        if (playedTime > 0)
        {
            Dictionary<string, FAVDATA> Favdatas = DataHandler.GetFavInfo();
            // A user with no stored favourites entry gets CurrentFavData as that entry.
            if (!Favdatas.ContainsKey(CurrentUserData.user_info.username + CurrentUserData.server_info.url)) Favdatas[CurrentUserData.user_info.username + CurrentUserData.server_info.url] = CurrentFavData;
            if (type == "EPISODE")
            {
                RecentWatchEpisode savedEpisode = Favdatas[CurrentUserData.user_info.username + CurrentUserData.server_info.url].RecentWatchEpisode.Find(o => o.SeriesStreamid == StreamID);

                if (savedEpisode != null)
                {
                    savedEpisode.Seriestime = playedTime;
                }
                else
                {
                    RecentWatchEpisode recentWatchEpisode = new RecentWatchEpisode();
                    recentWatchEpisode.SeriesStreamid = StreamID;
                    recentWatchEpisode.Seriestime = playedTime;
                    CurrentFavData.RecentWatchEpisode.Add(recentWatchEpisode);
                    Favdatas[CurrentUserData.user_info.username + CurrentUserData.server_info.url] = CurrentFavData;
                }
            }
            else if (type == "MOVIES")
            {
                RecentWatchMovies savedMovie = Favdatas[CurrentUserData.user_info.username + CurrentUserData.server_info.url].RecentWatchMovies.Find(o => o.MovieStreamid == StreamID);

                if (Favdatas[CurrentUserData.user_info.username + CurrentUserData.server_info.url].RecentWatchMovies.Find(o => o.MovieStreamid == StreamID) != null)
                {
                    savedMovie.Movietime = playedTime;
                }
                else
                {
                    RecentWatchMovies recentWatchMovies = new RecentWatchMovies();
                    recentWatchMovies.MovieStreamid = StreamID;
                    recentWatchMovies.Movietime = playedTime;
                    CurrentFavData.RecentWatchMovies.Add(recentWatchMovies);
                    Favdatas[CurrentUserData.user_info.username + CurrentUserData.server_info.url] = CurrentFavData;
                }
            }

            DataHandler.SaveFav(Favdatas);
        }
        Instance.dblPlayedTime = 0f;
    }

    /// <summary>
    /// Reloads favourites so the lookup sees the latest saved times. A saved entry for the selected
    /// movie or episode opens the resume dialog; with no entry, playback starts at once from the
    /// beginning.
    /// </summary>
    public void CheckRecentWatch(string type)
    {
        // NullFavData stands in when nothing is stored, as in GetChannels.
        CurrentFavData = DataHandler.GetFavData(CurrentUserData.user_info.username + CurrentUserData.server_info.url) ?? NullFavData;
        if (type == "MOVIES")
        {
            recMovVal = Instance.CurrentFavData.RecentWatchMovies.Find((RecentWatchMovies o) => o.MovieStreamid == Instance.currentAvailableChannel.stream_id);
            if (recMovVal != null)
            {
                RecentWatchPopup = Instance.currentAvailableChannel.name;
                OnMovieSriesPlayeResumeClick();
            }
            else
            {
                GetComponent<MovieInformation>().SetVideo();
            }
        }
        else
        {
            recEpVal = Instance.CurrentFavData.RecentWatchEpisode.Find((RecentWatchEpisode o) => o.SeriesStreamid == Convert.ToInt32(Instance.currentEpisodes.id));
            if (recEpVal != null)
            {
                RecentWatchPopup = Instance.currentEpisodes.title;
                OnMovieSriesPlayeResumeClick();
            }
            else
            {
                StartCoroutine(GetComponent<SeriesInformation>().SetVideo());
            }
        }
    }

    /// <summary>
    /// intStart 1 resumes from the record CheckRecentWatch stored, and any other value starts at 0,
    /// so this must follow CheckRecentWatch for the same item. For movies, an active MovieInfo
    /// panel plays through SetVideo; otherwise SetVideoMovie runs as a coroutine.
    /// </summary>
    public void SetRecentWatchTime(int intStart)
    {
        if (GameObject.Find("MoviePanel"))
        {
            if (intStart == 1)
            {
                Instance.dblPlayedTime = recMovVal.Movietime;
            }
            else
            {
                Instance.dblPlayedTime = 0;
            }
            if (GameObject.Find("MovieInfo"))
            {
                GetComponent<MovieInformation>().SetVideo();
            }
            else
            {
                StartCoroutine(GetComponent<MovieInformation>().SetVideoMovie());
            }
        }
        else
        {
            if (intStart == 1)
            {
                Instance.dblPlayedTime = recEpVal.Seriestime;
            }
            else
            {
                Instance.dblPlayedTime = 0;
            }
            StartCoroutine(GetComponent<SeriesInformation>().SetVideo());
        }

    }


    #endregion RECENT WATCH

    #region

    /// <summary>
    /// Each menu dialog runs its action only from the Yes button; No just closes the dialog.
    /// </summary>
    public void ShowLogoutDialog()
    {
        DialogManager.ShowAlert(GetComponent<Language>().LogoutPopup, () => { Logout(); }, GetComponent<Language>().Yes,
                                GetComponent<Language>().LogoutPopupHeader, MaterialIconHelper.GetIcon(MaterialIconEnum.EXIT_TO_APP), null, GetComponent<Language>().No);
    }
    public void OnMenuUpdateChannelsClick()
    {
        DialogManager.ShowAlert(GetComponent<Language>().RefreshPopup, () => { UpdateMovieLiveSeries(); }, GetComponent<Language>().Yes,
                                    GetComponent<Language>().RefreshPopupHeader, MaterialIconHelper.GetIcon(MaterialIconEnum.QUESTION_ANSWER), null, GetComponent<Language>().No);
    }

    public void OnMenuUpdateEpgsClick()
    {
        DialogManager.ShowAlert(GetComponent<Language>().EpgPopup, () => { APIhandlerInstance.InstallEPG(); }, GetComponent<Language>().Yes,
                                GetComponent<Language>().EpgPopupHeader, MaterialIconHelper.GetIcon(MaterialIconEnum.QUESTION_ANSWER), null, GetComponent<Language>().No);
    }

    /// <summary>
    /// Resume calls SetRecentWatchTime(1) and start-over calls SetRecentWatchTime(0), with the item
    /// name from RecentWatchPopup as the dialog title.
    /// </summary>
    public void OnMovieSriesPlayeResumeClick()
    {
        DialogManager.ShowAlert(GetComponent<Language>().RecentWatchPopupHeading, () => { SetRecentWatchTime(1); }, GetComponent<Language>().RecentWatchPopupResume,
                                RecentWatchPopup, MaterialIconHelper.GetIcon(MaterialIconEnum.MOVIE), () => { SetRecentWatchTime(0); }, GetComponent<Language>().RecentWatchPopupStart);
    }
    #endregion

    #region

    /// <summary>
    /// Empties one tile: clears its player path and saved path, removes its digit from strScreenNo
    /// and stops its EPG refresh invoke. For example, "0134" with screenNo 3 becomes "014". Numbers
    /// outside 1 to 4 only update intMultiScreen.
    /// </summary>
    public void SetScreen(int screenNo)
    {
        intMultiScreen = screenNo;

        if (screenNo == 1)
        {
            UMP_MultiScreen1.Path = null;
            PlayerPrefs.SetString("MSPath1", null);
            strScreenNo = strScreenNo.Replace("1", "");
            GetComponent<VideoPanelChannel>().CancelInvoke("SetEpgSeekMS1");
        }
        else if (screenNo == 2)
        {
            UMP_MultiScreen2.Path = null;
            PlayerPrefs.SetString("MSPath2", null);
            strScreenNo = strScreenNo.Replace("2", "");
            GetComponent<VideoPanelChannel>().CancelInvoke("SetEpgSeekMS2");
        }
        else if (screenNo == 3)
        {
            UMP_MultiScreen3.Path = null;
            PlayerPrefs.SetString("MSPath3", null);
            strScreenNo = strScreenNo.Replace("3", "");
            GetComponent<VideoPanelChannel>().CancelInvoke("SetEpgSeekMS3");
        }
        else if (screenNo == 4)
        {
            UMP_MultiScreen4.Path = null;
            PlayerPrefs.SetString("MSPath4", null);
            strScreenNo = strScreenNo.Replace("4", "");
            GetComponent<VideoPanelChannel>().CancelInvoke("SetEpgSeekMS4");
        }
    }

    /// <summary>
    /// CancelInvoke with no name cancels every pending invoke on each player component, including
    /// reconnect retries, after the players are stopped.
    /// </summary>
    public void StopAllScreenVideos()
    {
        UMP_MultiScreen1.Stop();
        UMP_MultiScreen1.CancelInvoke();

        UMP_MultiScreen2.Stop();
        UMP_MultiScreen2.CancelInvoke();

        UMP_MultiScreen3.Stop();
        UMP_MultiScreen3.CancelInvoke();

        UMP_MultiScreen4.Stop();
        UMP_MultiScreen4.CancelInvoke();

        GetComponent<VideoPanelChannel>().CancelInvoke("SetEpgSeekMS1");
        GetComponent<VideoPanelChannel>().CancelInvoke("SetEpgSeekMS2");
        GetComponent<VideoPanelChannel>().CancelInvoke("SetEpgSeekMS3");
        GetComponent<VideoPanelChannel>().CancelInvoke("SetEpgSeekMS4");
    }

    /// <summary>
    /// Resets multi-screen state: clears all saved paths, hides every tile's fullscreen button,
    /// loader and error text, marks no tile fullscreen and cancels reconnect retries. Player paths
    /// and funscreen flags are left as they are.
    /// </summary>
    public void ClearAllScreenPrefabe()
    {
        PlayerPrefs.SetString("MSPath1", null);
        PlayerPrefs.SetString("MSPath2", null);
        PlayerPrefs.SetString("MSPath3", null);
        PlayerPrefs.SetString("MSPath4", null);

        MSFullScreen1.SetActive(false);
        MSFullScreen2.SetActive(false);
        MSFullScreen3.SetActive(false);
        MSFullScreen4.SetActive(false);

        MSProgressBar1.SetActive(false);
        MSErrorText1.SetActive(false);

        MSProgressBar2.SetActive(false);
        MSErrorText2.SetActive(false);

        MSProgressBar3.SetActive(false);
        MSErrorText3.SetActive(false);

        MSProgressBar4.SetActive(false);
        MSErrorText4.SetActive(false);

        strScreenNo = "0";
        PlayerPrefs.SetInt("Screen", 0);

        UMP_MultiScreen1.CancelInvoke("MS1Reconnect");
        UMP_MultiScreen2.CancelInvoke("MS2Reconnect");
        UMP_MultiScreen3.CancelInvoke("MS3Reconnect");
        UMP_MultiScreen4.CancelInvoke("MS4Reconnect");

    }

    /// <summary>
    /// Flips the chosen tile's fullscreen flag and applies the new state; numbers outside 1 to 4
    /// are ignored.
    /// </summary>
    public void MSToggleFullScreen(int screenNo)
    {
        switch(screenNo)
        {
            case 1:
                funscreen_MS1 = !funscreen_MS1;
                PlayToFullScreenToggleMS(funscreen_MS1, PanelMS1.GetComponent<RectTransform>(), screenNo);
                break;
            case 2:
                funscreen_MS2 = !funscreen_MS2;
                PlayToFullScreenToggleMS(funscreen_MS2, PanelMS2.GetComponent<RectTransform>(), screenNo);
                break;
            case 3:
                funscreen_MS3 = !funscreen_MS3;
                PlayToFullScreenToggleMS(funscreen_MS3, PanelMS3.GetComponent<RectTransform>(), screenNo);
                break;
            case 4:
                funscreen_MS4 = !funscreen_MS4;
                PlayToFullScreenToggleMS(funscreen_MS4, PanelMS4.GetComponent<RectTransform>(), screenNo);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Entering fullscreen hides every tile's fullscreen button and saves the window size. It then
    /// stretches the tile's anchors over the whole parent and draws it on top with
    /// SetAsLastSibling. The tool panels show, and "Screen" records the tile number.
    /// </summary>
    public void PlayToFullScreenToggleMS( bool isFullScreen, RectTransform rectTrns, int screenNo)
    {
        if (isFullScreen)
        {
            FullScreenPanelMS1.SetActive(false);
            FullScreenPanelMS2.SetActive(false);
            FullScreenPanelMS3.SetActive(false);
            FullScreenPanelMS4.SetActive(false);
            // Saved before the switch so that leaving fullscreen can restore this exact window
            // size.
            intScreenHeight = Screen.height;
            intScreenWidth = Screen.width;
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
            rectTrns.anchorMax = new Vector2(1f, 1f);
            rectTrns.anchorMin = new Vector2(0f, 0f);
            rectTrns.offsetMin = new Vector2(rectTrns.offsetMin.x, 0f);
            rectTrns.offsetMax = new Vector2(rectTrns.offsetMax.x, 0f);
            rectTrns.SetAsLastSibling();
            MSShowPlayeTools();
            MSInvokeToolPnael();
            PlayerPrefs.SetInt("Screen", screenNo);
        }
        else
        {
            Screen.fullScreen = false;
            Screen.SetResolution(intScreenWidth, intScreenHeight, false);
            ScreenHandlerInstance.EpgPanel.SetActive(false);
            PlayerPrefs.SetInt("Screen", 0);

            FullScreenPanelMS1.SetActive(true);
            FullScreenPanelMS2.SetActive(true);
            FullScreenPanelMS3.SetActive(true);
            FullScreenPanelMS4.SetActive(true);

            MSLowerPanel1.SetActive(false);
            MSLowerPanel2.SetActive(false);
            MSLowerPanel3.SetActive(false);
            MSLowerPanel4.SetActive(false);

            MSUpperPanel1.SetActive(false);
            MSUpperPanel2.SetActive(false);
            MSUpperPanel3.SetActive(false);
            MSUpperPanel4.SetActive(false);
            // Each tile returns to its own quadrant: 1 at top left, 2 at top right, 3 at bottom
            // left, 4 at bottom right. The other three players resume and the hide countdown
            // stops.
            if (screenNo == 1)
            {
                rectTrns.anchorMin = new Vector2(0.08879881f, 0.54000f);
                rectTrns.anchorMax = new Vector2(0.477f, 0.9490001f);
                rectTrns.offsetMin = new Vector2(rectTrns.offsetMin.x, 0f);
                rectTrns.offsetMax = new Vector2(rectTrns.offsetMax.x, 0f);
                UMP_MultiScreen2.Play();
                UMP_MultiScreen3.Play();
                UMP_MultiScreen4.Play();
                CancelInvoke("MSDisblePlayerToolPanel");
                MSProgressBar1.SetActive(false);
                return;
            }
            if (screenNo == 2)
            {
                rectTrns.anchorMin = new Vector2(0.5236133f, 0.54000f);
                rectTrns.anchorMax = new Vector2(0.9110001f, 0.9490001f);
                rectTrns.offsetMin = new Vector2(rectTrns.offsetMin.x, 0f);
                rectTrns.offsetMax = new Vector2(rectTrns.offsetMax.x, 0f);
                UMP_MultiScreen1.Play();
                UMP_MultiScreen3.Play();
                UMP_MultiScreen4.Play();
                CancelInvoke("MSDisblePlayerToolPanel");
                MSProgressBar2.SetActive(false);
                return;
            }
            if (screenNo == 3)
            {
                rectTrns.anchorMin = new Vector2(0.09f, 0.05f);
                rectTrns.anchorMax = new Vector2(0.4763f, 0.459f);
                rectTrns.offsetMin = new Vector2(rectTrns.offsetMin.x, 0f);
                rectTrns.offsetMax = new Vector2(rectTrns.offsetMax.x, 0f);
                UMP_MultiScreen1.Play();
                UMP_MultiScreen2.Play();
                UMP_MultiScreen4.Play();
                CancelInvoke("MSDisblePlayerToolPanel");
                MSProgressBar3.SetActive(false);
                return;
            }
            if (screenNo == 4)
            {
                rectTrns.anchorMin = new Vector2(0.5236133f, 0.05f);
                rectTrns.anchorMax = new Vector2(0.9110001f, 0.459f);
                rectTrns.offsetMin = new Vector2(rectTrns.offsetMin.x, 0f);
                rectTrns.offsetMax = new Vector2(rectTrns.offsetMax.x, 0f);
                UMP_MultiScreen1.Play();
                UMP_MultiScreen3.Play();
                UMP_MultiScreen2.Play();
                CancelInvoke("MSDisblePlayerToolPanel");
                MSProgressBar4.SetActive(false);
            }
        }
    }

    /// <summary>
    /// With no tile fullscreen, only the countdown is cancelled. If the upper tool panel is already
    /// showing, a call hides all tool panels. Otherwise it shows the fullscreen tile's panels,
    /// pauses the other three players with their pending invokes and starts the countdown.
    /// </summary>
    public void MSShowPlayeTools()
    {
        if (!funscreen_MS1 && !funscreen_MS2 && !funscreen_MS3 && !funscreen_MS4)
        {
            CancelInvoke("MSDisblePlayerToolPanel");
        }
        else
        {
            if (GameObject.Find("PlayerUpperPanelMultiScreen"))
            {
                CancelInvoke("MSDisblePlayerToolPanel");
                MSLowerPanel1.SetActive(false);
                MSLowerPanel2.SetActive(false);
                MSLowerPanel3.SetActive(false);
                MSLowerPanel4.SetActive(false);

                MSUpperPanel1.SetActive(false);
                MSUpperPanel2.SetActive(false);
                MSUpperPanel3.SetActive(false);
                MSUpperPanel4.SetActive(false);
            }
            else
            { 
                if (funscreen_MS1)
                {
                    MSUpperPanel1.SetActive(true);
                    MSLowerPanel1.SetActive(true);
                    UMP_MultiScreen2.Pause();
                    UMP_MultiScreen2.CancelInvoke();
                    UMP_MultiScreen3.Pause();
                    UMP_MultiScreen3.CancelInvoke();
                    UMP_MultiScreen4.Pause();
                    UMP_MultiScreen4.CancelInvoke();
                }
                else if (funscreen_MS2)
                {
                    MSUpperPanel2.SetActive(true);
                    MSLowerPanel2.SetActive(true);
                    UMP_MultiScreen1.Pause();
                    UMP_MultiScreen1.CancelInvoke();
                    UMP_MultiScreen3.Pause();
                    UMP_MultiScreen3.CancelInvoke();
                    UMP_MultiScreen4.Pause();
                    UMP_MultiScreen4.CancelInvoke();
                }
                else if (funscreen_MS3)
                {
                    MSUpperPanel3.SetActive(true);
                    MSLowerPanel3.SetActive(true);
                    UMP_MultiScreen2.Pause();
                    UMP_MultiScreen2.CancelInvoke();
                    UMP_MultiScreen1.Pause();
                    UMP_MultiScreen1.CancelInvoke();
                    UMP_MultiScreen4.Pause();
                    UMP_MultiScreen4.CancelInvoke();
                }
                else if (funscreen_MS4)
                {
                    MSUpperPanel4.SetActive(true);
                    MSLowerPanel4.SetActive(true);
                    UMP_MultiScreen2.Pause();
                    UMP_MultiScreen2.CancelInvoke();
                    UMP_MultiScreen3.Pause();
                    UMP_MultiScreen3.CancelInvoke();
                    UMP_MultiScreen1.Pause();
                    UMP_MultiScreen1.CancelInvoke();
                }
               
                MSInvokeToolPnael();
            }
        }
    }

    /// <summary>
    /// Cancelling first keeps a single countdown running and restarts it from zero on each call.
    /// </summary>
    public void MSInvokeToolPnael()
    {
        // A pending countdown is cancelled first, so only one runs.
        CancelInvoke("MSDisblePlayerToolPanel");
        // The first tick runs after 5 seconds, then once per second.
        InvokeRepeating("MSDisblePlayerToolPanel", 5f, 1f);
        toolPanelTicks = 0;
    }

    /// <summary>
    /// Counts countdown ticks since the last MSInvokeToolPnael call; it is reset there to 0.
    /// </summary>
    [HideInInspector]
    private int toolPanelTicks;
    /// <summary>
    /// Hides every tool panel once the count passes 5. Traced: ticks 1 to 6 land at 5 through 10
    /// seconds after the countdown starts, so the panels disappear at about 10 seconds unless the
    /// user restarts the countdown.
    /// </summary>
    public void MSDisblePlayerToolPanel()
    {
        toolPanelTicks += 1;
        if (toolPanelTicks > 5)
        {
            CancelInvoke("MSDisblePlayerToolPanel");
            MSLowerPanel1.SetActive(false);
            MSLowerPanel2.SetActive(false);
            MSLowerPanel3.SetActive(false);
            MSLowerPanel4.SetActive(false);

            MSUpperPanel1.SetActive(false);
            MSUpperPanel2.SetActive(false);
            MSUpperPanel3.SetActive(false);
            MSUpperPanel4.SetActive(false);
        }
    }

    /// <summary>
    /// Replaces the category list with the multi-screen panel. Tiles with a path start playing and
    /// show their loader; empty tiles hide their fullscreen button, loader and error text.
    /// </summary>
    public void ShowMultiScreen()
    {
        ScreenHandlerInstance.CatergoryListPanel.SetActive(false);
        MultiScreenPanel.SetActive(true);

        if (!string.IsNullOrEmpty(UMP_MultiScreen1.Path))
        {
            UMP_MultiScreen1.Play();
            MSProgressBar1.SetActive(true);
            MSErrorText1.SetActive(false);
        }
        else
        {
            MSFullScreen1.SetActive(false);
            MSProgressBar1.SetActive(false);
            MSErrorText1.SetActive(false);
        }

        if (!string.IsNullOrEmpty(UMP_MultiScreen2.Path))
        {
            UMP_MultiScreen2.Play();
            MSProgressBar2.SetActive(true);
            MSErrorText2.SetActive(false);
        }
        else
        {
            MSFullScreen2.SetActive(false);
            MSProgressBar2.SetActive(false);
            MSErrorText2.SetActive(false);
        }

        if (!string.IsNullOrEmpty(UMP_MultiScreen3.Path))
        {
            UMP_MultiScreen3.Play();
            MSProgressBar3.SetActive(true);
            MSErrorText3.SetActive(false);
        }
        else
        {
            MSFullScreen3.SetActive(false);
            MSProgressBar3.SetActive(false);
            MSErrorText3.SetActive(false);
        }

        if (!string.IsNullOrEmpty(UMP_MultiScreen4.Path))
        {
            UMP_MultiScreen4.Play();
            MSProgressBar4.SetActive(true);
            MSErrorText4.SetActive(false);
        }
        else
        {
            MSFullScreen4.SetActive(false);
            MSProgressBar4.SetActive(false);
            MSErrorText4.SetActive(false);
        }
    }


    //Small Screen Controls
    public void MSOnMuteVolumeButtonClick(bool newValue)
    {
        // Only the icon of the tile named by "Screen" changes, using sprite 0 for true and sprite
        // 1 for false. When no tile is fullscreen, "Screen" is 0 and nothing changes.
        if (newValue == true)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                MSMuteToggle1.GetComponent<Image>().sprite = UIControllerInstance.imgMuteUnmute[0];
            }
            if (PlayerPrefs.GetInt("Screen") == 2)
            {
                MSMuteToggle2.GetComponent<Image>().sprite = UIControllerInstance.imgMuteUnmute[0];
            }
            if (PlayerPrefs.GetInt("Screen") == 3)
            {
                MSMuteToggle3.GetComponent<Image>().sprite = UIControllerInstance.imgMuteUnmute[0];
            }
            if (PlayerPrefs.GetInt("Screen") == 4)
            {
                MSMuteToggle4.GetComponent<Image>().sprite = UIControllerInstance.imgMuteUnmute[0];
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                MSMuteToggle1.GetComponent<Image>().sprite = UIControllerInstance.imgMuteUnmute[1];
            }
            if (PlayerPrefs.GetInt("Screen") == 2)
            {
                MSMuteToggle2.GetComponent<Image>().sprite = UIControllerInstance.imgMuteUnmute[1];
            }
            if (PlayerPrefs.GetInt("Screen") == 3)
            {
                MSMuteToggle3.GetComponent<Image>().sprite = UIControllerInstance.imgMuteUnmute[1];
            }
            if (PlayerPrefs.GetInt("Screen") == 4)
            {
                MSMuteToggle4.GetComponent<Image>().sprite = UIControllerInstance.imgMuteUnmute[1];
            }
            
        }
    }
    #endregion

    #region "FAVOURITE LIVE TV"
    /// <summary>
    /// Colours the live favourite button red when the stream id appears in the current favourites
    /// list, and light grey otherwise.
    /// </summary>
    public void CheckFavLive(int stream_id)
    {
        if (Instance.CurrentFavData.FavLive.Find((AvailableChannel x) => x.stream_id == stream_id) != null)
        {
            Instance.liveFavBtn.GetComponent<Image>().color = Color.red;
        }
        else
        {
            Instance.liveFavBtn.GetComponent<Image>().color = new Color32(231, 228, 228, 255);
        }
    }
    #endregion "FAVOURITE LIVE TV"
}
#endregion
