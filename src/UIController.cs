/*
 * Holds the Inspector references for the login, dashboard, list, player and misc panels, and reads
 * login input according to GameController.Instance.blnClientApp: client builds use the Client*
 * fields and the DNS toggle group, other builds use the plain fields and the typed link. Each
 * frame it writes the dashboard clock. Player overlays are shown by ShowPlayerTools and hidden
 * again by a repeating invoke that counts ticks in toolPanelTicks. ToggleFullScreen moves the live
 * player between a docked rect and the full parent rect. ShowPlayerTools and FullScreenButton
 * detect fullscreen by checking for anchorMax (1,1) rather than reading isFullScreen.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
		#region LOGIN_PANEL
		[SerializeField]
		public InputField SearchCatInputfield;
		[SerializeField]
		public InputField SearchChannel_Text;
		[SerializeField]
		public InputField UserName_InputField;
		[SerializeField]
		public InputField Password_InputField;
		[SerializeField]
		public InputField  ClientAnyName_InputField;
		[SerializeField]
		public InputField  ClientUserName_InputField;
		[SerializeField]
		public InputField  ClientPassword_InputField;
		[SerializeField]
		public Toggle toggleCheckbox;
		[SerializeField]
		public InputField Link_InputField;
		[SerializeField]
		public InputField NickName_InputField;
		[SerializeField]
		private Text LiveChannelheading;
		[SerializeField]
		private Text Episodeheading;
		[SerializeField]
		private GameObject ManageUserBTN;
		[SerializeField]
		private GameObject ManageUserBTNClient;
		[SerializeField]
		public Button LoginBTN;
		[SerializeField]
		public Dropdown SortLiveCategoryDropdown;

		#endregion

		#region DASHBOARD_PANEL
		[Header ("DasboardPanel")]
		[SerializeField]
		private Text Dasboard_TimeTxt;
		[SerializeField]
		private Text Dasboard_DateTxt;
		[SerializeField]
		private Text Dasboard_LoggedInNicKNameTxt;
		[SerializeField]
		private Text Dasboard_ExpDateTxt;
		[SerializeField]
		private GameObject btnSwitchUser;
		[SerializeField]
		private GameObject ClientDasboard_LoggedInNicKNameTxt;
		[SerializeField]
		private GameObject DashboardAboutus;







		#endregion

		#region CATEGORIES_LIST
		[Header ("CategoryListPanel")]
		[SerializeField]
		private Text ChannleListPanelheading;
		[SerializeField]
		private Text ChannleList_TimeTxt;
		[SerializeField]
		private Text ChannleList_DateTxt;
		#endregion

		#region MOVIES_STUFF
		[Header ("MOVIES")]
		[SerializeField]
		public Dropdown SortMoviesDropdown;
		[SerializeField]
		public InputField SearchMovCatInputfield;
		[SerializeField]
		public InputField SearchMovInputField;
		[SerializeField]
		public Text MovieChannelheading;
		#endregion
	
	#region SERIES_STUFF
		[Header ("SERIES")]
		[SerializeField]
		public Dropdown SortSeriesDropdown;
		[SerializeField]
		public InputField SearchSeriesCatInputfield;
		[SerializeField]
		public InputField SearchSeriesInputField;
		[SerializeField]
		public Text SeriesChannelheading;
		#endregion

	#region EPISODE
		[Header ("EPISODE")]
		[SerializeField]
		public Dropdown SortEpisodeDropdown;
		[SerializeField]
		public InputField SearchEpisodeCatInputfield;
		[SerializeField]
		public InputField SearchEpisodeInputField;
		[SerializeField]
		public Text EpisodeChannelheading;

		#endregion

		#region CATCHUP
		[Header ("CATCHUP")]
		[SerializeField]
		public Dropdown SortCatchupDropdown;
		[SerializeField]
		public InputField SearchCatchupCatInputfield;
		[SerializeField]
		public InputField SearchCatchupInputField;
		[SerializeField]
		public Text CatchupHeading;
		[SerializeField]
		public Text CatchupChannelHeading;
		#endregion

		#region M3U
		[Header ("M3U")]
		[SerializeField]
		public Dropdown SortM3UDropdown;
		[SerializeField]
		public InputField SearchM3UCatInputfield;
		[SerializeField]
		public InputField SearchM3UInputField;
		[SerializeField]
		public Text M3UHeading;
		#endregion
	#region PLAYER_PANEL
		[Header ("PLAYER PANEL")]
		[SerializeField]
		public GameObject playerUpperPanel;
		[SerializeField]
		public GameObject playerToolsPanel;
		[SerializeField]
		public GameObject playerToolsMovies;
		[SerializeField]
		public GameObject playerToolsCatchup;
		[SerializeField]
		public Text NowPlaying;
		[SerializeField]
		public Text nextProgramme;
		[SerializeField]
		public Text NowProgrammeTime;
		[SerializeField]
		public Text NextProgrammeTime;

		[SerializeField]
		public Slider LiveSlider;
		[SerializeField]
		public GameObject objNowPlaying;
		[SerializeField]
		public GameObject objNextPlaying;
		[SerializeField]
		public GameObject PlayerErrorText;
		[SerializeField]
		public GameObject PlayerProgressBar;
		[SerializeField]
		public Text OnPlayerMovieName;
		[SerializeField]
		public Sprite[] imgMuteUnmute;

		[SerializeField]
		public Toggle toggleMuteUnmute;
		[SerializeField]
		public Slider volLiveSlider;

		[SerializeField]
		public Toggle toggleMuteUnmuteMovies;
		[SerializeField]
		public Slider volMovieSlider;
		[SerializeField]
		public Text MediaPlayedTime;
		[SerializeField]
		public Text MediaTotalTime;
		[SerializeField]
		public Slider MedaiSlider;

		[SerializeField]
		public Text MediaPlayedTimeCat;
		[SerializeField]
		public Text MediaTotalTimeCat;
		[SerializeField]
		public Slider MedaiSliderCat;

		[SerializeField]
		public Toggle toggleMuteUnmuteCatchup;
		[SerializeField]
		public GameObject liveTvRawImage;
		[SerializeField]
		public GameObject btnFullScreenLive;
		#endregion

		#region OTHERS
		[Header ("OTHERS")]
		[SerializeField]
		public Text SeasonsText;
		[SerializeField]
		public Text AddFavTextSeries;
		[SerializeField]
		public Text RemoveFavTextSeries;
		[SerializeField]
		public Text AddFavTextMov;
		[SerializeField]
		public Text RemoveFavTextMov;
		[SerializeField]
		public Text WatchMov;
		[SerializeField]
		public Toggle FullScreen;
		[SerializeField]
		public ToggleGroup multiDnsToggleGroup;
		[SerializeField]
		public Toggle[] multiDnsToggle;
		[SerializeField]
		public GameObject ProgressBar;
		#endregion
		/// <summary>
		/// Counts DisblePlayerToolPanel ticks since InvokeToolPnael last reset it to zero.
		/// </summary>
		[HideInInspector]
		private  int toolPanelTicks;

	#region LOGIN_PANEL
	/// <summary>
	/// Start this instance.
	/// </summary>
		void Start ()
		{
                    
			// ActivateInputField gives the matching username field keyboard focus on start, so the
			// user can type at once.
			if (GameController.Instance.blnClientApp) {
				ClientUserName_InputField.ActivateInputField ();
			} else {

				UserName_InputField.ActivateInputField ();

			}


		}
		/// <summary>
		/// Only ToggleFullScreen reads or flips this flag; other methods infer fullscreen from the
		/// live player's anchors.
		/// </summary>
		bool isFullScreen = false;
		// Update is called once per frame
		void Update ()
		{
				
				
				// "HH:mm" is a 24-hour clock, e.g. 14:05 rather than 2:05; it is rewritten every
				// frame, and the date text is not touched here.
				Dasboard_TimeTxt.text = DateTime.Now.ToString ("HH:mm");

		}


		/// <summary>
		/// Gets the sever UserName_InputField_Password credential.
		/// </summary>
		/// <returns>The user name.</returns>
		public string UserName ()
		{
				// Password and NickName pick between client and non-client fields by the same
				// flag.
				if (GameController.Instance.blnClientApp) {
						return ClientUserName_InputField.text;
				} else {
						return UserName_InputField.text;

				}
		}

		public string Password ()
		{
				if (GameController.Instance.blnClientApp) {
						return ClientPassword_InputField.text;
				} else {
						return Password_InputField.text;
				}
		}


		/// <summary>
		/// Gets the sever link.
		/// </summary>
		/// <returns>The sever link.</returns>
		public string Link ()
		{
			if (GameController.Instance.blnClientApp) {
				// Without a loaded DNS list the link is an empty string and no toggle is read.
				if(GameController.Instance.dnsList == null) {
					return "";
				}
                // The active toggle's GameObject name picks the URL: "3" returns DNS_URL_3, and
                // any name other than "1" to "4" falls through to DNS_URL_5.
                Toggle selection = multiDnsToggleGroup.ActiveToggles().FirstOrDefault();
					if (selection.gameObject.name == "1") {
						return GameController.Instance.dnsList.DNS_URL_1;
					}
					if (selection.gameObject.name == "2") {
						return GameController.Instance.dnsList.DNS_URL_2;
					}
					if (selection.gameObject.name == "3") {
						return GameController.Instance.dnsList.DNS_URL_3;
					}
					if (selection.gameObject.name == "4") {
						return GameController.Instance.dnsList.DNS_URL_4;
					} 
					return GameController.Instance.dnsList.DNS_URL_5;
				}
				// Non-client builds use whatever link the user typed.
				return Link_InputField.text;
			
		}

		/// <summary>
		/// Gets the name of the sever nick.
		/// </summary>
		/// <returns>The sever nick name.</returns>
		public string NickName ()
		{


			// The test is negated, so the branches appear in reverse order from UserName, yet the
			// mapping is the same: client builds read ClientAnyName_InputField.
			if (!GameController.Instance.blnClientApp) {
					return NickName_InputField.text;
				} else {
					return ClientAnyName_InputField.text;
				}
				
		}
		/// <summary>
		/// Sets the Expiration Date.
		/// </summary>
		/// <param name="exp">Exp.</param>
		public void SetExpDate (string exp = null)
		{
		
		// Null or empty shows the Expiration prefix followed by "Unlimited".
		if (String.IsNullOrEmpty (exp)) {
			exp = "Unlimited";
			Dasboard_ExpDateTxt.text = GameController.Instance.Expiration + exp;
			return;
		}
		// exp is parsed as Unix seconds, and double.Parse throws on non-numeric text; with a UTC
		// device clock, "86400" becomes "January 02,1970" (no space after the comma).
		Dasboard_ExpDateTxt.text = GameController.Instance.Expiration + UnixTimeStampToDateTime (double.Parse (exp)).ToString ("MMMM dd,yyyy");
		
		}

		/// <summary>
		/// Sets the channel name heading.
		/// </summary>
		/// <param name="name">Name.</param>
		public void SetLiveChannelHeading (string name)
		{
			LiveChannelheading.text = name;
		}

		/// <summary>
		/// Sets the channel name heading.
		/// </summary>
		/// <param name="name">Name.</param>
		public void SetEpisodeListheading (string name)
		{
			Episodeheading.text = name;
		}

		/// <summary>
		/// Unixs the time stamp to date time.
		/// </summary>
		/// <returns>The time stamp to date time.</returns>
		/// <param name="unixTimeStamp">Unix time stamp.</param>
		public static DateTime UnixTimeStampToDateTime (double unixTimeStamp)
		{
		
			// Seconds are added to the UTC epoch and then converted to the device's local zone, so
			// the displayed day can shift; fractional seconds are kept.
			return new DateTime (1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc).AddSeconds (unixTimeStamp).ToLocalTime ();
		}

		/// <summary>
		/// User can switch user only after logged in for above time interval.
		/// </summary>
		/// <param name="flag">If set to <c>true</c> flag.</param>
		public void ManageUserVisiablity (bool flag)
		{

			// The non-client and client manage-user buttons are always shown or hidden together.
			ManageUserBTN.SetActive(flag);
			ManageUserBTNClient.SetActive (flag);

			
		}

		#endregion

		/// <summary>
		/// Sets the full screen.
		/// </summary>
		/// <param name="isFullScreen">If set to <c>true</c> is full screen.</param>
		public void PlayToFullScreenToggle (bool isFullScreen)
		{
			// Entering fullscreen only records the current window size for the exit branch; it
			// doesn't set Screen.fullScreen itself.
			if (isFullScreen) {
					GameController.Instance.intScreenHeight = Screen.height;
					GameController.Instance.intScreenWidth = Screen.width;
			} else {
					// Leaving fullscreen restores the size saved on entry, in windowed mode.
					Screen.fullScreen = false;
					Screen.SetResolution (GameController.Instance.intScreenWidth, GameController.Instance.intScreenHeight, false);
					// Half a second later any Reconnect invokes scheduled on UMP_Other are
					// cancelled.
					Invoke ("CancelInvokePlayer", 0.5f);
					// GameObject.Find only returns active objects, so recent-watch progress is
					// saved only while one of these panels is showing.
					GameObject movieInfoPanel = GameObject.Find ("MovieInfo");
					GameObject moviesPanel = GameObject.Find ("MoviePanel");
					GameObject episodePanel = GameObject.Find ("EpisodePanel");
					if (movieInfoPanel || episodePanel || moviesPanel) {
						GameController.Instance.CallSaveRecentWatchOnBack ();
					}
					// The secondary player object and settings panel are hidden only after the
					// save call, then playback stops.
					GameController.Instance.umpPlayerObj_Other.SetActive (false);
					GameController.Instance.ScreenHandlerInstance.PlayerSettingsPanel.SetActive (false);
					GameController.Instance.UMP_Other.Stop ();
			}
		}

		/// <summary>
		/// Cancels the invoke player.
		/// </summary>
		private void CancelInvokePlayer ()
		{

			// CancelInvoke by name only stops Invoke or InvokeRepeating calls that UMP_Other
			// scheduled for Reconnect.
			GameController.Instance.UMP_Other.CancelInvoke ("Reconnect");

		}
	
	#region DASHBOARD_PANEL

		/// <summary>
		/// Shows the player tools.
		/// </summary>
		public void ShowPlayerTools ()
		{
			RectTransform playerRectTransform = GameController.Instance.umpPlayerObj_Live.GetComponent<RectTransform> ();
			Vector2 fullScreenAnchor = new Vector2 (1f, 1f);

			// Works as a toggle: if the upper panel is already active (Find only sees active
			// objects), every tool panel and live overlay is hidden and the pending auto-hide is
			// cancelled.
			if (GameObject.Find ("PlayerUpperPanel")) {
					CancelInvoke ("DisblePlayerToolPanel");
					playerToolsPanel.SetActive (false);
					playerToolsMovies.SetActive (false);
					playerUpperPanel.SetActive (false);
					playerToolsCatchup.SetActive (false);
					GameController.Instance.liveTvUpperPanel.SetActive (false);
					GameController.Instance.liveTvLowerPanel.SetActive (false);
					return;
			}
			GameObject categoryList = GameObject.Find ("CategoryList");
			GameObject catchupPanel = GameObject.Find ("CatchupPanel");
			// Live overlays appear only when the category list is showing and the live player is
			// fullscreen; otherwise the catchup toolbar appears if the catchup panel is active,
			// else the movie toolbar.
			if (categoryList && playerRectTransform.anchorMax == fullScreenAnchor) {
					GameController.Instance.liveTvUpperPanel.SetActive (true);
					GameController.Instance.liveTvLowerPanel.SetActive (true);
			} else if (catchupPanel) {
					playerToolsCatchup.SetActive (true);
			}
			else {
					playerToolsMovies.SetActive (true);
			}
			// The upper panel is shown in every branch, which is what lets the next call hide
			// everything.
			playerUpperPanel.SetActive (true);
			// Starts the auto-hide countdown.
			InvokeToolPnael ();
		}

		/// <summary>
		/// Invokes the Tool_Panael.
		/// </summary>
		public void InvokeToolPnael ()
		{
				// After 5 seconds, checks once per second; toolPanelTicks is reset so the count starts
				// fresh.
				InvokeRepeating ("DisblePlayerToolPanel", 5, 1);
				toolPanelTicks = 0;
		}
	
		/// <summary>
		/// Disables the player tool panel.
		/// </summary>
		public void DisblePlayerToolPanel ()
		{
				// Ticks begin 5 s after InvokeToolPnael and then come every second: at 5 s the
				// count is 1, and at 10 s it is 6, which passes the > 5 test.
				toolPanelTicks++;
				if (toolPanelTicks > 5) {
						// Stopping the repeat first means no more ticks arrive once the panels are
						// hidden.
						CancelInvoke ("DisblePlayerToolPanel");
						playerToolsPanel.SetActive (false);
                        playerUpperPanel.SetActive(false);
                        playerToolsMovies.SetActive (false);
					playerToolsCatchup.SetActive (false);
					GameController.Instance.liveTvUpperPanel.SetActive (false);
					GameController.Instance.liveTvLowerPanel.SetActive (false);
				}
		}

		/// <summary>
		/// Called when [mute volume button click].
		/// </summary>
		/// <param name="newValue">If set to <c>true</c> new value.</param>
		public void OnMuteVolumeButtonClick (bool newValue)
		{
				// true shows sprite 0 and false shows sprite 1 on all three mute toggles (live,
				// movies, catchup), keeping their icons in step; imgMuteUnmute needs at least two
				// entries.
				if (newValue) {
						toggleMuteUnmute.GetComponent<Image> ().sprite = imgMuteUnmute [0];
					toggleMuteUnmuteMovies.GetComponent<Image> ().sprite = imgMuteUnmute [0];
					toggleMuteUnmuteCatchup.GetComponent<Image> ().sprite = imgMuteUnmute[0];

				} else {
						toggleMuteUnmute.GetComponent<Image> ().sprite = imgMuteUnmute [1];
					toggleMuteUnmuteMovies.GetComponent<Image> ().sprite = imgMuteUnmute [1];
					toggleMuteUnmuteCatchup.GetComponent<Image> ().sprite = imgMuteUnmute[1];


				}
		}
		/// <summary>
		/// Sets the full screen.
		/// </summary>
		public void SetFullScreen ()
		{
			// Stores the choice as 1 or 0 under the PlayerPrefs key "FullScreen", so it persists
			// between sessions; the screen mode itself is not changed here.
			if (FullScreen.isOn) {
				PlayerPrefs.SetInt ("FullScreen", 1);
			} else {
				PlayerPrefs.SetInt ("FullScreen", 0);
			}

		}
		/// <summary>
		/// Opens the email link.
		/// </summary>
		public void OpenEmailLink ()
		{
			Application.OpenURL ("mailto:contact@examplevision.example");
		}

		/// <summary>
		/// Opens the fb link.
		/// </summary>
		public void OpenFbLink ()
		{
			Application.OpenURL ("https://www.facebook.com/examplevision/");
		}

		/// <summary>
		/// Opens the insta link.
		/// </summary>
		public void OpenInstaLink ()
		{
			Application.OpenURL ("https://www.instagram.com/examplevision/");
		}

		/// <summary>
		/// Toggles the full screen.
		/// </summary>
		public void ToggleFullScreen ()
		{
			// Each call flips isFullScreen and moves the live player's rect to match.
			RectTransform playerRectTransform = GameController.Instance.umpPlayerObj_Live.GetComponent<RectTransform> ();
				if (isFullScreen) {
					isFullScreen = false;
				// These fractions of the parent define the docked rect; zeroing the vertical
				// offsets makes the rect fit the anchors exactly, while the horizontal offsets
				// stay as they were.
				playerRectTransform.anchorMin = new Vector2 (0.6206828f, 0.318f);
				playerRectTransform.anchorMax = new Vector2 (0.989f, 0.7337348f);
				playerRectTransform.offsetMin = new Vector2 (playerRectTransform.offsetMin.x, 0);
				playerRectTransform.offsetMax = new Vector2 (playerRectTransform.offsetMax.x, 0);
					// Leaving fullscreen also hides the live overlays, the EPG panel and the
					// settings panel.
					GameController.Instance.liveTvUpperPanel.SetActive (false);
					GameController.Instance.liveTvLowerPanel.SetActive (false);
					GameController.Instance.ScreenHandlerInstance.EpgPanel.SetActive (false);
					GameController.Instance.ScreenHandlerInstance.PlayerSettingsPanel.SetActive (false);
					return;
			}
				isFullScreen = true;
			// Anchors from (0,0) to (1,1) fill the parent, and anchorMax (1,1) is exactly the
			// value ShowPlayerTools and FullScreenButton test for.
			playerRectTransform.anchorMax = new Vector2 (1f, 1f);
			playerRectTransform.anchorMin = new Vector2 (0f, 0f);
			playerRectTransform.offsetMin = new Vector2 (playerRectTransform.offsetMin.x, 0);
			playerRectTransform.offsetMax = new Vector2 (playerRectTransform.offsetMax.x, 0);
			// Entering fullscreen shows the tools at once; with the category list active, this
			// brings up the live overlays.
			ShowPlayerTools ();

		}

		/// <summary>
		/// Fulls the screen button.
		/// </summary>
		/// <param name="visible">If set to <c>true</c> visible.</param>
		public void FullScreenButton (bool visible)
		{
			RectTransform playerRectTransform = GameController.Instance.umpPlayerObj_Live.GetComponent<RectTransform> ();
			Vector2 fullScreenAnchor = new Vector2 (1f, 1f);
			// While the live player is fullscreen the button keeps its current state; only the
			// docked view shows or hides it.
			if (playerRectTransform.anchorMax == fullScreenAnchor) {
				return;
			}
			btnFullScreenLive.SetActive (visible);
		}
	#endregion
}
