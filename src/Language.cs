/*
 * Switches the app's visible wording between six languages at run time. Inspector-wired Text
 * components and plain string fields together act as one shared table of labels. ChangeLanguage
 * reads the zero-based index of the LanguageSlider dropdown and runs the matching branch. That
 * branch overwrites the Text components directly and refills the string fields, which other code
 * can read when it builds popups and headings. The same call rewrites the expiry prefix held by
 * GameController, asks its UI controller to redraw the expiry date, and finally stores the chosen
 * index in PlayerPrefs under PlayerLanguage.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Xml.Serialization;
using System.Net.Http;

/// <summary>
/// ChangeLanguage is the only method here. Every field is either a UI Text whose text property that
/// method replaces, or a string it replaces and leaves for other code to read. Each Text that
/// ChangeLanguage writes must be assigned in the Inspector before the method runs. The first
/// unassigned one throws when its text is set, which aborts the rest of that branch and skips the
/// PlayerPrefs write at the end.
/// </summary>
public class Language : MonoBehaviour
{

    /// <summary>
    /// Reference to the language panel object, set in the Inspector.
    /// </summary>
    [SerializeField] public GameObject LanuagePanel;

    /// <summary>
    /// A Dropdown whose value is the zero-based index of the selected option. ChangeLanguage maps 0
    /// through 5 to its six branches, so the option order in the scene decides which table each
    /// entry shows. For example, if the dropdown lists English, Italian, French, Spanish,
    /// Portuguese and Turkish in that order, choosing the third entry gives value 2 and runs the
    /// French table.
    /// </summary>
    [SerializeField] public Dropdown LanguageSlider;

    /// <summary>
    /// Header only puts a caption above the next field in the Inspector and has no run-time effect.
    /// Every branch rewrites the six dashboard Texts that follow, so the dashboard shows the last
    /// language whose index matched a branch.
    /// </summary>
    [Header("DasboardPanel")]
    [SerializeField] public Text Live;
    [SerializeField] public Text Movies;
    [SerializeField] public Text Series;
    [SerializeField] public Text Catchup;
    [SerializeField] public Text MultiScreen;
    [SerializeField] public Text Logout;

    /// <summary>
    /// Client sign-in Texts, all five set in every branch. In each language the heading and the
    /// button receive identical literals, held twice rather than shared, so rewording one means
    /// editing both.
    /// </summary>
    [Header("ClientLoginPanel")]
    [SerializeField] public Text LoginDetails;
    [SerializeField] public Text UserNamePlaceholder;
    [SerializeField] public Text PasswordPlaceholder;
    [SerializeField] public Text RememberMe;
    [SerializeField] public Text LoginButton;

    /// <summary>
    /// Second sign-in form. Every branch writes MagLoginDetails, both placeholder Texts and
    /// AddUserButton. Unlike the client form, the heading and the button differ in some languages,
    /// such as index 3.
    /// </summary>
    [Header("MagPortalLoginPanel")]
    [SerializeField] public Text MagLoginDetails;
    [SerializeField] public Text ManageUser;
    [SerializeField] public Text MagUserNamePlaceholder;
    [SerializeField] public Text MagPasswordPlaceholder;
    [SerializeField] public Text AddUserButton;

    /// <summary>
    /// Heading of the user list panel; each branch writes it once.
    /// </summary>
    [Header("ManageUserPanel")]
    [SerializeField] public Text MUHeadingtext;

    /// <summary>
    /// LiveTvHeading is a plain string rather than a Text, so a language switch changes nothing on
    /// screen through it. A heading already drawn from it keeps the old wording until code reads
    /// the field again.
    /// </summary>
    [Header("ChannelList")]
    public string LiveTvHeading;
    [SerializeField] public Text ChLHeadingtext;
    /// <summary>
    /// Channel search placeholder; in every branch CSearchBarPlaceholder for catch-up receives this
    /// same wording.
    /// </summary>
    [SerializeField] public Text SearchBarPlaceholder;
    /// <summary>
    /// Empty channel-list message; in each language CategoryNoRecordFound and
    /// CatchupCatNoRecordFound receive this same text as well.
    /// </summary>
    [SerializeField] public Text ChLNoRecordFound;

    [SerializeField] public Text CatSearchBarPlaceholder;

    /// <summary>
    /// Movie search placeholders for titles and for categories, both set in every branch.
    /// </summary>
    [Header("Movies")]
    [SerializeField] public Text MNoRecordFound;
    [SerializeField] public Text MSearchBarPlaceholder;
    [SerializeField] public Text MSearchBarCatPlaceholder;


    /// <summary>
    /// Catch-up search placeholders, title and category, set in every branch.
    /// </summary>
    [Header("Catchup")]
    [SerializeField] public Text CatchupHeading;
    [SerializeField] public Text CatchupChannelHeading;
    [SerializeField] public Text CSearchBarPlaceholder;
    [SerializeField] public Text CSearchBarCatPlaceholder;

    [Header("SERIES")]
    [SerializeField] public Text SSearchBarPlaceholder;

    [SerializeField] public Text SSearchBarCatPlaceholder;

    /// <summary>
    /// Episode search placeholders. The category box is worded as a session search in every
    /// language, for example "Search Session..." at index 0.
    /// </summary>
    [Header("EPISODE")]
    [SerializeField] public Text ESearchBarPlaceholder;

    [SerializeField] public Text ESearchBarCatPlaceholder;

    /// <summary>
    /// Account details Texts. ChangeLanguage writes the heading and the seven field captions, and
    /// every caption ends with " :" in all six languages.
    /// </summary>
    [Header("UserAccountInfo")]
    [SerializeField] public Text Headingtext;
    [SerializeField] public Text IbluserName;
    [SerializeField] public Text IblAccountStatus;
    [SerializeField] public Text IblExpiryDate;
    [SerializeField] public Text IsTrial;
    [SerializeField] public Text IblActiveConnection;
    [SerializeField] public Text IblCreatedAt;
    [SerializeField] public Text IblMaxConnection;
    /// <summary>
    /// Live player Texts. On every switch, both the now line and the next line are set to the
    /// no-EPG message. Any programme details shown there at that moment are replaced and stay
    /// replaced until other code writes them again.
    /// </summary>
    [Header("VideoPanel_Live_UMP")]
    [SerializeField] public Text LiveTvNowInfo;
    [SerializeField] public Text LiveTvNextInfo;
    [SerializeField] public Text LiveTvError;

    /// <summary>
    /// Category side-menu captions, held as Inspector-wired Texts.
    /// </summary>
    [Header("CategoryMenuPanel")]
    [SerializeField] public Text CatHome;
    [SerializeField] public Text CatMovies;
    [SerializeField] public Text CatSeries;
    [SerializeField] public Text CatRefreshChannelsMoviesandSeries;
    [SerializeField] public Text CatEPG;
    [SerializeField] public Text CatAccount;
    [SerializeField] public Text CatSettings;
    [SerializeField] public Text CatLogout;

    /// <summary>
    /// EpgNoRecordFound changes on screen at once. The four Epg strings after it are captions held
    /// as strings, so anything already built from them keeps the old wording.
    /// </summary>
    [Header("EPGPanel")]
    [SerializeField] public Text EpgNoRecordFound;

    public string EpgStartTime;
    public string EpgEndTime;
    public string EpgTitle;
    public string EpgDesc;

    /// <summary>
    /// Settings screen Texts. Subtitle and Audio belong here too, but each branch writes them in
    /// their own small block later on. Order among these assignments does not matter because none
    /// of them reads another.
    /// </summary>
    [Header("SettingsPanel")]
    [SerializeField] public Text SelectLanguage;
    [SerializeField] public Text Automation;
    [SerializeField] public Text AutoUpChMoviesSeries;
    [SerializeField] public Text StreamFormat;
    [SerializeField] public Text Subtitle;
    [SerializeField] public Text Audio;
    [SerializeField] public Text PlayerSelection;
    [SerializeField] public Text ParentalControl;
    [SerializeField] public Text Settings;


    /// <summary>
    /// HideInInspector hides these strings from the Inspector, yet Unity still serializes public
    /// fields, so a value saved in the scene can sit here until ChangeLanguage first runs. From
    /// then on, every branch from 0 to 5 overwrites each of these strings. A popup picks up the
    /// current language only if its text is read from these fields when the popup opens.
    /// </summary>
    [Header("POPUPS")]
    [HideInInspector] public string LogoutPopupHeader;
    [HideInInspector] public string LogoutPopup;
    [HideInInspector] public string DeletePopupHeader;
    [HideInInspector] public string DeletePopup;
    [HideInInspector] public string LoaderPopupHeader;
    [HideInInspector] public string LoaderPopup;
    [HideInInspector] public string RefreshPopupHeader;
    [HideInInspector] public string RefreshPopup;
    [HideInInspector] public string RefreshLoaderPopupHeader;
    [HideInInspector] public string RefreshLoaderPopup;
    [HideInInspector] public string RefreshSuccessToastPopup;

    /// <summary>
    /// Exit confirmation heading and question, kept separate from the sign-out pair above.
    /// </summary>
    [HideInInspector] public string ExitPopupHeader;
    [HideInInspector] public string ExitPopup;



    /// <summary>
    /// Wording for the playback-failure popup with its NEXT and RETRY captions, and for the
    /// close-window warning.
    /// </summary>
    [HideInInspector] public string PlayerReconnetingToast;
    [HideInInspector] public string PlayerPopupHeader;
    [HideInInspector] public string PlayerPopup;
    [HideInInspector] public string PlayerNextButton;
    [HideInInspector] public string PlayerRetryButton;
    [HideInInspector] public string PlayerClosePopupHeader;
    [HideInInspector] public string PlayerClosePopup;


    /// <summary>
    /// Messages for a rejected sign-in, a suspended or a disabled account, and a successfully added
    /// user.
    /// </summary>
    [HideInInspector] public string LoginInvalidUserPassPopup;
    [HideInInspector] public string LoginAccountStatusExpiredPopup;
    [HideInInspector] public string LoginAccountStatusDisablePopup;
    [HideInInspector] public string LoginUserAddedPopup;



    /// <summary>
    /// Prompts shown for an empty name, username, password or URL.
    /// </summary>
    [HideInInspector] public string FillNicknameToast;
    [HideInInspector] public string FillUsernameToast;
    [HideInInspector] public string FillPasswordToast;
    [HideInInspector] public string FillLinkToast;


    /// <summary>
    /// EPG download strings: a confirmation heading and question, progress text, and a success
    /// toast. The heading is the literal EPG in all six languages.
    /// </summary>
    [HideInInspector] public string EpgPopupHeader;
    [HideInInspector] public string EpgPopup;
    [HideInInspector] public string EpgLoader;
    [HideInInspector] public string EpgSuccessToast;


    /// <summary>
    /// Empty-result Texts for categories, movies, series, episodes and catch-up. Each branch writes
    /// them together in one block near its end.
    /// </summary>
    [SerializeField] public Text CategoryNoRecordFound;


    [SerializeField] public Text MoviesNoRecordFound;

    /// <summary>
    /// List headings kept as strings, so they apply the next time a heading is set from them rather
    /// than at once.
    /// </summary>
    [HideInInspector] public string MoviesHeading;
    [HideInInspector] public string SeriesHeading;


    [SerializeField] public Text SeriesNoRecordFound;
    [HideInInspector] public string EpisodeHeading;

    [SerializeField] public Text EpisodeNoRecordFound;

    [HideInInspector] public string CatchupCatHead;



    [SerializeField] public Text CatchupCatNoRecordFound;


    [SerializeField] public Text CatchupNoRecordFound;


    /// <summary>
    /// Resume prompt: a question plus captions for starting over and for continuing.
    /// </summary>
    [HideInInspector] public string RecentWatchPopupHeading;
    [HideInInspector] public string RecentWatchPopupStart;
    [HideInInspector] public string RecentWatchPopupResume;


    /// <summary>
    /// Shared answer captions whose lengths vary widely; the longest No value is the two-word one
    /// at index 5.
    /// </summary>
    [HideInInspector] public string Yes;
    [HideInInspector] public string No;


    /// <summary>
    /// Parental password dialog wording. Separate headings exist for setting a first password and
    /// for updating an existing one. ChangeLanguage refreshes both and does not pick between them.
    /// </summary>
    [HideInInspector] public string parentalPassword;
    [HideInInspector] public string parentalConfirmPassword;
    [HideInInspector] public string parentalOldPassword;
    [HideInInspector] public string parentalNewPassword;
    [HideInInspector] public string parentalPasswordMismatch;
    [HideInInspector] public string parentalPasswordSuccess;
    [HideInInspector] public string parentalInvalidPassword;
    [HideInInspector] public string parentalSave;
    [HideInInspector] public string parentalCancel;
    [HideInInspector] public string parentalUpdateHEading;
    [HideInInspector] public string parentalSetHeading;
    [HideInInspector] public string parentalControlHeading;

    /// <summary>
    /// The one Text whose wording depends on stored state rather than on the language alone. Each
    /// branch checks for a ParentalPin key in PlayerPrefs and shows the update caption if the key
    /// exists, the set caption if not.
    /// </summary>
    [SerializeField] public Text parentalSetPin;



    /// <summary>
    /// Rewrites every language-dependent label from the dropdown's current index, then stores that
    /// index. Each branch is a complete, self-contained table for one language. Adding a language
    /// means a new else-if for the next index plus a matching dropdown option; adding a label means
    /// a new field plus an assignment in all six branches. Assignments take effect one at a time.
    /// If one throws, the labels before it show the new language, the labels after it keep the old
    /// one, and the index is not saved.
    /// </summary>
    public void ChangeLanguage()
    {
        // Index 0 holds the English table. The tests run top to bottom, so a value of 3 fails
        // three comparisons before reaching its branch. A value that no test matches skips every
        // branch and goes straight to the save at the end.
        if (LanguageSlider.value == 0)
        {
            // Dashboard captions. Text changes made within one call are rebuilt together before
            // the next frame is drawn, so the labels appear at once rather than one by one.
            Live.text = "LIVE TV";
            Movies.text = "MOVIES";
            Series.text = "SERIES";
            Catchup.text = "CATCH UP";
            MultiScreen.text = "MULTI SCREEN";
            Logout.text = "LOGOUT";

            // The expiry prefix lives on GameController rather than in a Text here. It is replaced
            // first and SetExpDate is called afterwards, so if SetExpDate uses that prefix it
            // already sees the new language.
            GameController.Instance.Expiration = "Expire : ";
            // Passes the signed-in user's raw exp_date. This line dereferences both
            // CurrentUserData and its user_info. If either is null, ChangeLanguage throws here,
            // after the dashboard captions have changed but before the sign-in texts and the saved
            // index.
            GameController.Instance.UIControllerInstance.SetExpDate(GameController.Instance.CurrentUserData.user_info.exp_date);

            LoginDetails.text = "SIGN IN";
            UserNamePlaceholder.text = "Username";
            PasswordPlaceholder.text = "Password";
            RememberMe.text = "Remember me";
            LoginButton.text = "SIGN IN";

            MagLoginDetails.text = "SIGN UP";
            MagUserNamePlaceholder.text = "Username";
            MagPasswordPlaceholder.text = "Password";
            AddUserButton.text = "SIGN UP";


            MUHeadingtext.text = "USER LIST";

            LiveTvHeading = "LIVE TV";
            SearchBarPlaceholder.text = "Search Channels...";
            ChLNoRecordFound.text = "NO CHANNELS FOUND";

            CatSearchBarPlaceholder.text = "Search Category...";


            MSearchBarPlaceholder.text = "Search Movies...";
            MSearchBarCatPlaceholder.text = "Search Category...";




            // Catch-up category search takes the same literal as CatSearchBarPlaceholder in every
            // language.
            CSearchBarPlaceholder.text = "Search Channels...";
            CSearchBarCatPlaceholder.text = "Search Category...";


            SSearchBarPlaceholder.text = "Search Series...";
            SSearchBarCatPlaceholder.text = "Search Category...";


            ESearchBarPlaceholder.text = "Search Episode...";
            ESearchBarCatPlaceholder.text = "Search Session...";


            Headingtext.text = "ACCOUNT DETAILS";
            IbluserName.text = "Username :";
            IblAccountStatus.text = "Account Status :";
            IblExpiryDate.text = "Expiry Date :";
            IblCreatedAt.text = "Created At :";
            IsTrial.text = "Is Trial :";
            IblActiveConnection.text = "Active Connection :";
            IblMaxConnection.text = "Max Connection :";


            LiveTvNowInfo.text = "No EPG found";
            LiveTvNextInfo.text = "No EPG found";
            LiveTvError.text = "There was a problem while playing";

            SelectLanguage.text = "Language";
            Automation.text = "Auto Update";
            AutoUpChMoviesSeries.text = "Live TV, Movies & Series";
            StreamFormat.text = "Stream Format";
            PlayerSelection.text = "Player Selection";
            ParentalControl.text = "Parental Control";
            Settings.text = "Settings";


            // These three are plain strings. Unlike the Text assignments around them, setting them
            // changes nothing visible, so a resume prompt that is already open keeps its earlier
            // wording.
            RecentWatchPopupHeading = "Do you want to resume?";
            RecentWatchPopupStart = "BEGIN";
            RecentWatchPopupResume = "RESUME";


            Subtitle.text = "SUBTITLE";
            Audio.text = "AUDIO";



            EpgNoRecordFound.text = "NO EPG FOUND";
            EpgStartTime = "START TIME";
            EpgEndTime = "END TIME";
            EpgTitle = "TITLE";
            EpgDesc = "DESCRIPTION";



            // Generic loading popup strings. The refresh and EPG flows below carry their own
            // progress texts, so rewording these leaves those untouched.
            LoaderPopupHeader = "LOADING";
            LoaderPopup = "Please wait...";



            LogoutPopupHeader = "SIGNING OUT";
            LogoutPopup = "Are you sure you want to sign out?";

            DeletePopupHeader = "CONFIRM DELETE";
            DeletePopup = "Are you sure you want to delete?";


            // Refresh strings: a confirmation heading and question, a progress heading and text,
            // and a success toast.
            RefreshPopupHeader = "CONFIRM UPDATING";
            RefreshPopup = "Are you sure you want to update Live TV, Movies & Series?";
            RefreshLoaderPopupHeader = "DOWNLOADING";
            RefreshLoaderPopup = "Downloading Live TV, Movies & Series...";
            RefreshSuccessToastPopup = "Live TV, Movies and Series updated successfully";


            ExitPopupHeader = "EXIT";
            ExitPopup = "Are you sure you want to exit the application?";



            // Playback strings. RETRY is the same literal at indices 0 and 1, yet each branch
            // still writes its own copy.
            PlayerReconnetingToast = "An error occurred";
            PlayerPopupHeader = "Sorry, this video cannot be played";
            PlayerPopup = "There was a problem while playing.";
            PlayerNextButton = "NEXT";
            PlayerRetryButton = "RETRY";
            PlayerClosePopupHeader = "WARNING";
            PlayerClosePopup = "Are you sure you want to close this window?";



            LoginInvalidUserPassPopup = "Invalid Username or Password";
            LoginAccountStatusExpiredPopup = "Your account has been suspended";
            LoginAccountStatusDisablePopup = "Your account is disabled";
            LoginUserAddedPopup = "User Added Successfully";


            FillNicknameToast = "Please enter any name!";
            FillUsernameToast = "Please enter username!";
            FillPasswordToast = "Please enter password!";
            FillLinkToast = "Please enter URL!";


            EpgPopupHeader = "EPG";
            EpgPopup = "Are you sure you want to download EPG?";
            EpgLoader = "Downloading EPG...";
            EpgSuccessToast = "EPG downloaded successfully";


            // In every branch, these two headings equal the dashboard Movies and Series captions,
            // held as separate literals.
            MoviesHeading = "MOVIES";
            SeriesHeading = "SERIES";
            EpisodeHeading = "EPISODE";
            CatchupCatHead = "CATCHUP";


            // The two category Texts reuse the channel wording set for ChLNoRecordFound.
            CategoryNoRecordFound.text = "NO CHANNELS FOUND";
            MoviesNoRecordFound.text = "NO MOVIES FOUND";
            SeriesNoRecordFound.text = "NO SERIES FOUND";
            EpisodeNoRecordFound.text = "NO EPISODE FOUND";
            CatchupCatNoRecordFound.text = "NO CHANNELS FOUND";
            CatchupNoRecordFound.text = "NO CATCHUP FOUND";


            Yes = "YES";
            No = "NO";



            parentalPassword = "Password";
            parentalConfirmPassword = "Confirm Password";
            parentalOldPassword = "Old Password";
            parentalNewPassword = "New Password";
            parentalPasswordMismatch = "Password and confirm password mismatch!";
            parentalPasswordSuccess = "Parental Control password successfully updated!";
            parentalInvalidPassword = "Invalid old password!";
            parentalSave = "SAVE";
            parentalCancel = "CANCEL";
            parentalUpdateHEading = "UPDATE PARENTAL CONTROL PASSWORD";
            parentalSetHeading = "SET PARENTAL CONTROL PASSWORD";
            parentalControlHeading = "PARENTAL CONTROL PASSWORD";


            // HasKey only reports that the key exists, not what it holds, so a stored empty pin
            // still counts as set and shows the update caption. The check runs on every language
            // switch, so the caption reflects a pin added or removed since the previous call.
            if (PlayerPrefs.HasKey("ParentalPin"))
            {
                parentalSetPin.text = "Update Pin";
            }
            else
            {
                parentalSetPin.text = "Set Pin";
            }

        }
        else if (LanguageSlider.value == 1)
        {
            Live.text = "DIRETTA TV";
            Movies.text = "FILM";
            Series.text = "SERIE";
            Catchup.text = "RAGGIUNGERE";
            MultiScreen.text = "MULTISCHERMO";
            Logout.text = "DISCONNETTERSI";

            // Italian expiry prefix, set before the redraw call that follows for the same reason
            // as in the index 0 branch.
            GameController.Instance.Expiration = "Scadere : ";
            GameController.Instance.UIControllerInstance.SetExpDate(GameController.Instance.CurrentUserData.user_info.exp_date);

            LoginDetails.text = "REGISTRATI";
            UserNamePlaceholder.text = "Nome utente";
            PasswordPlaceholder.text = "Parola d'ordine";
            RememberMe.text = "Ricordati di me";
            LoginButton.text = "REGISTRATI";

            MagLoginDetails.text = "ISCRIVITI";
            MagUserNamePlaceholder.text = "Nome utente";
            MagPasswordPlaceholder.text = "Parola d'ordine";
            AddUserButton.text = "ISCRIVITI";


            MUHeadingtext.text = "LISTA UTENTI";

            LiveTvHeading = "DIRETTA TV";
            SearchBarPlaceholder.text = "Cerca canali...";
            ChLNoRecordFound.text = "NESSUN CANALE TROVATO";

            CatSearchBarPlaceholder.text = "Cerca categoria...";


            MSearchBarPlaceholder.text = "Cerca film...";
            MSearchBarCatPlaceholder.text = "Cerca categoria...";




            CSearchBarPlaceholder.text = "Cerca canali...";
            CSearchBarCatPlaceholder.text = "Cerca categoria...";


            SSearchBarPlaceholder.text = "Cerca serie";
            SSearchBarCatPlaceholder.text = "Cerca categoria";


            ESearchBarPlaceholder.text = "Cerca Episodio...";
            ESearchBarCatPlaceholder.text = "Cerca Sessione...";


            Headingtext.text = "DETTAGLI ACCOUNT";
            IbluserName.text = "Nome utente :";
            IblAccountStatus.text = "Stato dell'Account :";
            IblExpiryDate.text = "Data di scadenza :";
            IblCreatedAt.text = "Creato At :";
            IsTrial.text = "È di prova :";
            IblActiveConnection.text = "Connessione attiva :";
            IblMaxConnection.text = "Connessione massima :";




            LiveTvNowInfo.text = "No EPG trovato";
            LiveTvNextInfo.text = "No EPG trovato";
            LiveTvError.text = "C'è stato un problema mentre giocando";

            // Category menu captions, written as Texts so the side menu changes in this same
            // frame.
            CatHome.text = "CASA";
            CatMovies.text = "FILM";
            CatSeries.text = "SERIE";
            CatRefreshChannelsMoviesandSeries.text = "AGGIORNARE";
            CatEPG.text = "EPG";
            CatAccount.text = "ACCOUNT";
            CatSettings.text = "IMPOSTAZIONI";
            CatLogout.text = "DISCONNETTERSI";



            SelectLanguage.text = "Linguaggio";
            Automation.text = "Aggiornamento automatico";
            AutoUpChMoviesSeries.text = "Diretta TV, Film & Serie";
            StreamFormat.text = "Formato Stream";
            PlayerSelection.text = "Selezione del giocatore";
            ParentalControl.text = "Controllo dei genitori";
            Settings.text = "Impostazioni";


            RecentWatchPopupHeading = "Vuoi riprendere?";
            RecentWatchPopupStart = "INIZIO";
            RecentWatchPopupResume = "CURRICULUM VITAE";


            Subtitle.text = "SOTTOTITOLO";
            Audio.text = "AUDIO";



            EpgNoRecordFound.text = "NESSUN EPG TROVATO";
            EpgStartTime = "ORARIO DI INIZIO";
            EpgEndTime = "FINE DEL TEMPO";
            EpgTitle = "TITOLO";
            EpgDesc = "DESCRIZIONE";



            LoaderPopupHeader = "CARICAMENTO IN CORSO";
            LoaderPopup = "Pttendere prego...";



            LogoutPopupHeader = "DISCONNESSIONE";
            LogoutPopup = "Sei sicuro di voler uscire?";

            DeletePopupHeader = "CONFERMA CANCELLAZIONE";
            DeletePopup = "Sei sicuro di voler eliminare?";


            RefreshPopupHeader = "CONFERMA AGGIORNAMENTO";
            RefreshPopup = "Sei sicuro di voler aggiornare Diretta TV, Film & Serie?";
            RefreshLoaderPopupHeader = "SCARICAMENTO";
            RefreshLoaderPopup = "Scaricamento Diretta TV, Film & Serie...";
            RefreshSuccessToastPopup = "Diretta TV, Film and Serie aggiornato con successo";


            ExitPopupHeader = "USCITA";
            ExitPopup = "Sei sicuro di voler uscire dall'applicazione?";



            PlayerReconnetingToast = "C'è stato un errore";
            PlayerPopupHeader = "Spiacente questo video non può essere riprodotto";
            PlayerPopup = "C'è stato un problema nel video.";
            PlayerNextButton = "IL PROSSIMO";
            PlayerRetryButton = "RETRY";
            PlayerClosePopupHeader = "AVVERTIMENTO";
            PlayerClosePopup = "Sei sicuro di voler chiudere questa finestra?";



            LoginInvalidUserPassPopup = "Nome utente o password errati";
            LoginAccountStatusExpiredPopup = "il tuo account è stato sospeso";
            LoginAccountStatusDisablePopup = "Il tuo account è disabilitato";
            LoginUserAddedPopup = "Utente aggiunto con successo";


            FillNicknameToast = "Per favore inserisci un nome!";
            FillUsernameToast = "Si prega di inserire il nome utente";
            FillPasswordToast = "Per favore, inserisci la password!";
            FillLinkToast = "Per favore, inserisci il URL!";


            EpgPopupHeader = "EPG";
            EpgPopup = "Sei sicuro di voler scaricare EPG?";
            EpgLoader = "Scaricamento EPG...";
            EpgSuccessToast = "EPG scaricato correttamente";


            MoviesHeading = "FILM";
            SeriesHeading = "SERIE";
            EpisodeHeading = "EPISODIO";
            CatchupCatHead = "RAGGIUNGERE";


            CategoryNoRecordFound.text = "NESSUN CANALE TROVATO";
            MoviesNoRecordFound.text = "NESSUN FILMATO TROVATO";
            SeriesNoRecordFound.text = "NESSUNA SERIE TROVATA";
            EpisodeNoRecordFound.text = "NESSUN EPISODIO TROVATO";
            CatchupCatNoRecordFound.text = "NESSUN CANALE TROVATO";
            CatchupNoRecordFound.text = "NESSUN RAGGIUNGERE TROVATO";


            Yes = "SÌ";
            No = "NO";


            parentalPassword = "Parola d'ordine";
            parentalConfirmPassword = "Conferma Parola d'ordine";
            parentalOldPassword = "Vecchia Parola d'ordine";
            parentalNewPassword = "Nuova Parola d'ordine";
            parentalPasswordMismatch = "Parola d'ordine e Conferma Parola d'ordine mismatch!";
            parentalPasswordSuccess = "Parental Control Parola d'ordine aggiornata con successo!";
            parentalInvalidPassword = "Vecchio non valido Parola d'ordine!";
            parentalSave = "SALVARE";
            parentalCancel = "ANNULLA";
            parentalUpdateHEading = "AGGIORNA PASSWORD CONTROLLO GENITOR";
            parentalSetHeading = "IMPOSTA PASSWORD CONTROLLO GENITORI";
            parentalControlHeading = "PASSWORD CONTROLLO GENITORI";


            // Same stored-pin test as index 0. The key name is compared exactly, case included, so
            // it must match the name used wherever the pin is saved; otherwise the set caption
            // appears even when a pin exists.
            if (PlayerPrefs.HasKey("ParentalPin"))
            {
                parentalSetPin.text = "Pin di aggiornamento";
            }
            else
            {
                parentalSetPin.text = "Set Pin";
            }

        }
        else if (LanguageSlider.value == 2)
        {
            Live.text = "TV EN DIRECT";
            Movies.text = "FILMS";
            Series.text = "SERIES";
            Catchup.text = "RATTRAPER";
            MultiScreen.text = "MULTI ÉCRAN";
            Logout.text = "CONNECTEZ - OUT";

            // French expiry prefix. The redraw call that follows reads the same user data as in
            // every branch, so a missing user fails here too.
            GameController.Instance.Expiration = "Expirer : ";
            GameController.Instance.UIControllerInstance.SetExpDate(GameController.Instance.CurrentUserData.user_info.exp_date);

            LoginDetails.text = "SE CONNECTER";
            UserNamePlaceholder.text = "Nom d'utilisateur";
            PasswordPlaceholder.text = "Mot de passe";
            RememberMe.text = "Souviens-toi de moi";
            LoginButton.text = "SE CONNECTER";

            MagLoginDetails.text = "s'inscrire";
            MagUserNamePlaceholder.text = "Nom d'utilisateur";
            MagPasswordPlaceholder.text = "Mot de passe";
            AddUserButton.text = "S'INSCRIRE";


            MUHeadingtext.text = "LISTE D'UTILISATEUR";

            LiveTvHeading = "TV EN DIRECT";
            SearchBarPlaceholder.text = "Chaînes de recherche...";
            ChLNoRecordFound.text = "AUCUN CANAL N'EST TROUVÉ";

            CatSearchBarPlaceholder.text = "Catégorie de recherche...";


            MSearchBarPlaceholder.text = "Search Films...";
            MSearchBarCatPlaceholder.text = "Catégorie de recherche...";




            CSearchBarPlaceholder.text = "Chaînes de recherche...";
            CSearchBarCatPlaceholder.text = "Catégorie de recherche...";


            SSearchBarPlaceholder.text = "Série de recherche...";
            SSearchBarCatPlaceholder.text = "Catégorie de recherche...";


            ESearchBarPlaceholder.text = "Episode de recherche...";
            ESearchBarCatPlaceholder.text = "Session de recherche...";


            Headingtext.text = "DETAILS DU COMPTE";
            IbluserName.text = "Nom d'utilisateur :";
            IblAccountStatus.text = "Statut du compte :";
            IblExpiryDate.text = "Date d'expiration :";
            IblCreatedAt.text = "Créé à :";
            IsTrial.text = "Est procès :";
            IblActiveConnection.text = "Connexion active :";
            IblMaxConnection.text = "Connexion maximale :";




            LiveTvNowInfo.text = "Aucun EPG trouvé";
            LiveTvNextInfo.text = "Aucun EPG trouvé";
            LiveTvError.text = "Il y avait un problème en jouant";

            // Category menu captions. The logout caption repeats the dashboard Logout literal, so
            // both must be edited together to stay identical.
            CatHome.text = "MAISON";
            CatMovies.text = "FILMS";
            CatSeries.text = "SERIES";
            CatRefreshChannelsMoviesandSeries.text = "METTRE À JOUR";
            CatEPG.text = "EPG";
            CatAccount.text = "COMPTE";
            CatSettings.text = "RÉGLAGES";
            CatLogout.text = "CONNECTEZ - OUT";



            SelectLanguage.text = "La langue";
            Automation.text = "Mise à jour automatique";
            AutoUpChMoviesSeries.text = "TV en direct, films et séries";
            StreamFormat.text = "Courant Format";
            PlayerSelection.text = "Sélection du joueur";
            ParentalControl.text = "Contrôle parental";
            Settings.text = "Réglages";


            RecentWatchPopupHeading = "Tu veux reprendre?";
            RecentWatchPopupStart = "COMMENCER";
            RecentWatchPopupResume = "REPRENDRE";


            Subtitle.text = "SOUS-TITRE";
            Audio.text = "L'AUDIO";



            EpgNoRecordFound.text = "AUCUN EPG TROUVÉ";
            EpgStartTime = "HEURE DE DÉBUT";
            EpgEndTime = "HEURE DE FIN";
            EpgTitle = "TITRE";
            EpgDesc = "LA DESCRIPTION";



            LoaderPopupHeader = "CHARGEMENT";
            LoaderPopup = "S'il vous plaît, attendez...";



            LogoutPopupHeader = "DÉCONNECTER";
            LogoutPopup = "Êtes-vous certain de vouloir vous déconnecter?";

            DeletePopupHeader = "CONFIRMATION DE LA SUPPRESSION";
            DeletePopup = "Êtes-vous sûr de vouloir supprimer?";


            RefreshPopupHeader = "CONFIRMER LA MISE À JOUR";
            RefreshPopup = "Êtes - vous sûr de vouloir mettre à jour TV EN Direct, Films &Series ?? ";
            RefreshLoaderPopupHeader = "TÉLÉCHARGEMENT";
            RefreshLoaderPopup = "Téléchargement TV EN Direct, Films & Series...";
            RefreshSuccessToastPopup = "Direct TV, Films and Series Mis à jour avec succés";


            ExitPopupHeader = "SORTIE";
            ExitPopup = "Êtes - vous sûr de vouloir quitter l'application?";



            PlayerReconnetingToast = "Une erreur est survenue";
            PlayerPopupHeader = "Désolé, cette vidéo ne peut être lue";
            PlayerPopup = "Il y avait un problème en jouant.";
            PlayerNextButton = "SUIVANTE";
            PlayerRetryButton = "RÉESSAYEZ";
            PlayerClosePopupHeader = "ATTENTION";
            PlayerClosePopup = "Êtes - vous sûr de vouloir fermer cette fenêtre?? ";



            LoginInvalidUserPassPopup = "Nom d'utilisateur ou mot de passe invalide";
            LoginAccountStatusExpiredPopup = "votre compte a été suspendu";
            LoginAccountStatusDisablePopup = "Votre compte est désactivé";
            LoginUserAddedPopup = "Utilisateur ajouté avec succès";


            FillNicknameToast = "S'il vous plaît entrer un nom!";
            FillUsernameToast = "Veuillez entrer votre nom d'utilisateur!";
            FillPasswordToast = "Veuillez entrer le mot de passe!";
            FillLinkToast = "S'il vous plaît entrer l'URL!";


            EpgPopupHeader = "EPG";
            EpgPopup = "Êtes - vous sûr de vouloir télécharger EPG ? ";
            EpgLoader = "Téléchargement de EPG...";
            EpgSuccessToast = "EPG téléchargé avec succès";


            MoviesHeading = "FILMS";
            SeriesHeading = "SERIES";
            EpisodeHeading = "ÉPISODE";
            CatchupCatHead = "RATTRAPER";


            CategoryNoRecordFound.text = "AUCUN CANAL N'EST TROUVÉ";
            MoviesNoRecordFound.text = "AUCUN FILMS TROUVÉS";
            SeriesNoRecordFound.text = "AUCUNE SÉRIE TROUVÉE";
            EpisodeNoRecordFound.text = "PAS D'ÉPISODE TROUVÉ";
            CatchupCatNoRecordFound.text = "AUCUN CANAL N'EST TROUVÉ";
            CatchupNoRecordFound.text = "AUCUNE PRISE DE RECHERCHE";


            Yes = "OUI";
            No = "NON";


            parentalPassword = "Mot de passe";
            parentalConfirmPassword = "Confirmer Mot de passe";
            parentalOldPassword = "Vieille Mot de passe";
            parentalNewPassword = "Nouvelle Mot de passe";
            parentalPasswordMismatch = "Mot de passe et confirmez la non correspondance des mots de passe!";
            parentalPasswordSuccess = "Mot de passe de contrôle parental mis à jour avec succès!";
            parentalInvalidPassword = "Ancien mot de passe invalide!";
            parentalSave = "ENREGISTRER";
            parentalCancel = "ANNULER";
            parentalUpdateHEading = "METTRE À JOUR LE MOT DE PASSE DU CONTRÔLE PARENTAL";
            parentalSetHeading = "SET MOT DE PASSE CONTRÔLE PARENTAL";
            parentalControlHeading = "MOT DE PASSE CONTRÔLE PARENTAL";


            // Another stored-pin check. Only the presence of the ParentalPin key is consulted
            // here; its value is not read.
            if (PlayerPrefs.HasKey("ParentalPin"))
            {
                parentalSetPin.text = "Broche de mise à jour";
            }
            else
            {
                parentalSetPin.text = "Set Pin";
            }

        }
        else if (LanguageSlider.value == 3)
        {
            Live.text = "TV EN VIVO";
            Movies.text = "PELÍCULAS";
            Series.text = "SERIE";
            Catchup.text = "ALCANZAR";
            MultiScreen.text = "PANTALLA MULTIPLE";
            Logout.text = "DESCONECTAR";

            GameController.Instance.Expiration = "Expirar : ";
            GameController.Instance.UIControllerInstance.SetExpDate(GameController.Instance.CurrentUserData.user_info.exp_date);

            LoginDetails.text = "REGISTRARSE";
            UserNamePlaceholder.text = "Nombre de usuario";
            PasswordPlaceholder.text = "Contraseña";
            RememberMe.text = "Recuérdame";
            LoginButton.text = "REGISTRARSE";

            MagLoginDetails.text = "REGISTRARSE";
            MagUserNamePlaceholder.text = "Nombre de usuario";
            MagPasswordPlaceholder.text = "Contraseña";
            AddUserButton.text = "REGÍSTRATE";


            MUHeadingtext.text = "LISTA DE USUARIOS";

            LiveTvHeading = "TV EN VIVO";
            SearchBarPlaceholder.text = "Buscar canales...";
            ChLNoRecordFound.text = "NO SE ENCONTRARON CANALES";

            CatSearchBarPlaceholder.text = "Buscar categoría...";

            MSearchBarPlaceholder.text = "Search películas...";
            MSearchBarCatPlaceholder.text = "Buscar categoría...";




            CSearchBarPlaceholder.text = "Buscar canales...";
            CSearchBarCatPlaceholder.text = "Buscar categoría...";


            SSearchBarPlaceholder.text = "Search Serie...";
            SSearchBarCatPlaceholder.text = "Buscar categoría...";


            ESearchBarPlaceholder.text = "Buscar episodio...";
            ESearchBarCatPlaceholder.text = "Sesión de búsqueda...";


            Headingtext.text = "DETALLES DE LA CUENTA";
            IbluserName.text = "Nombre de usuario :";
            IblAccountStatus.text = "Estado de la cuenta :";
            IblExpiryDate.text = "Fecha de caducidad :";
            IblCreatedAt.text = "Creado en :";
            IsTrial.text = "Es juicio :";
            IblActiveConnection.text = "Conexión activa :";
            IblMaxConnection.text = "Conexión máxima :";



            LiveTvNowInfo.text = "No se encontró EPG";
            LiveTvNextInfo.text = "No se encontró EPG";
            LiveTvError.text = "Hubo un problema al jugar";

            SelectLanguage.text = "Idioma";
            Automation.text = "Auto actualización";
            AutoUpChMoviesSeries.text = "TV en vivo, películas y series";
            StreamFormat.text = "Formato de transmisión";
            PlayerSelection.text = "Selección de jugador";
            ParentalControl.text = "Control parental";
            Settings.text = "Configuraciones";


            RecentWatchPopupHeading = "Quieres reanudar?";
            RecentWatchPopupStart = "EMPEZAR";
            RecentWatchPopupResume = "CURRÍCULUM";


            Subtitle.text = "SUBTITULAR";
            Audio.text = "AUDIO";



            EpgNoRecordFound.text = "NO SE ENCONTRÓ EPG";
            EpgStartTime = "HORA DE INICIO";
            EpgEndTime = "HORA DE FINALIZACIÓN";
            EpgTitle = "TÍTULO";
            EpgDesc = "DESCRIPCIÓN";



            LoaderPopupHeader = "CARGANDO";
            LoaderPopup = "Por favor espera...";



            LogoutPopupHeader = "CERRANDO SESIÓN";
            LogoutPopup = "¿Estás seguro de que quieres cerrar sesión?";

            DeletePopupHeader = "CONFIRMAR ELIMINACIÓN";
            DeletePopup = "¿Estas seguro que quieres borrarlo?";


            RefreshPopupHeader = "CONFIRMAR ACTUALIZACIÓN";
            RefreshPopup = "¿Seguro que quieres actualizar TV en vivo, películas y series?";
            RefreshLoaderPopupHeader = "DESCARGANDO";
            RefreshLoaderPopup = "Descargando TV en vivo, películas y series...";
            RefreshSuccessToastPopup = "TV en vivo, películas y series actualizadas con éxito";


            ExitPopupHeader = "SALIDA";
            ExitPopup = "¿Estás seguro de que quieres salir de la aplicación?";



            PlayerReconnetingToast = "Ocurrió un error";
            PlayerPopupHeader = "Lo sentimos, este vídeo no puede ser reproducido";
            PlayerPopup = "Hubo un problema al jugar.";
            PlayerNextButton = "PRÓXIMA";
            PlayerRetryButton = "PROCESAR DE NUEVO";
            PlayerClosePopupHeader = "ADVERTENCIA";
            PlayerClosePopup = "¿Seguro que quieres cerrar esta ventana?";



            LoginInvalidUserPassPopup = "Usuario o contraseña invalido";
            LoginAccountStatusExpiredPopup = "Tu cuenta ha sido suspendida";
            LoginAccountStatusDisablePopup = "Tu cuenta está desactivada";
            LoginUserAddedPopup = "Usuario agregado exitosamente";

            FillNicknameToast = "Por favor ingrese cualquier nombre!";
            FillUsernameToast = "Por favor ingrese nombre de usuario!";
            FillPasswordToast = "Por favor, ingrese contraseña!";
            FillLinkToast = "Por favor, introduzca la URL!";


            EpgPopupHeader = "EPG";
            EpgPopup = "¿Seguro que quieres descargar EPG?";
            EpgLoader = "Descargando EPG...";
            EpgSuccessToast = "EPG descargado con éxito";


            MoviesHeading = "PELÍCULAS";
            SeriesHeading = "SERIE";
            EpisodeHeading = "EPISODIO";
            CatchupCatHead = "ALCANZAR";


            CategoryNoRecordFound.text = "NO SE ENCONTRARON CANALES";
            MoviesNoRecordFound.text = "NO SE ENCONTRARON PELÍCULAS";
            SeriesNoRecordFound.text = "NO SE ENCONTRÓ SERIE";
            EpisodeNoRecordFound.text = "NO SE ENCONTRÓ EPISODIO";
            CatchupCatNoRecordFound.text = "NO SE ENCONTRARON CANALES";
            CatchupNoRecordFound.text = "NO SE ENCONTRÓ LA CAPTURA";


            Yes = "SÍ";
            No = "NO";




            parentalPassword = "Contraseña";
            parentalConfirmPassword = "Confirmar Contraseña";
            parentalOldPassword = "Antigua Contraseña";
            parentalNewPassword = "Nueva Contraseña";
            parentalPasswordMismatch = "Contraseña y confirmar Contraseña desajuste!";
            parentalPasswordSuccess = "Control parental actualizado con éxito!";
            parentalInvalidPassword = "Contraseña antigua no válida!";
            parentalSave = "SALVAR";
            parentalCancel = "CANCELAR";
            parentalUpdateHEading = "ACTUALIZAR CONTRASEÑA DE CONTROL PATERNO";
            parentalSetHeading = "CONFIGURAR CONTRASEÑA DE CONTROL PATERNO";
            parentalControlHeading = "CONTRASEÑA DE CONTROL PATERNO";


            // The pin caption is chosen at the moment of the switch. If a pin is set or cleared
            // later, this Text keeps the older caption until ChangeLanguage runs again, unless
            // something else writes it.
            if (PlayerPrefs.HasKey("ParentalPin"))
            {
                parentalSetPin.text = "Actualizar pin";
            }
            else
            {
                parentalSetPin.text = "Establecer pin";
            }

        }
        else if (LanguageSlider.value == 4)
        {
            Live.text = "TV AO VIVO";
            Movies.text = "FILMES";
            Series.text = "SERIES";
            Catchup.text = "ALCANÇAR";
            MultiScreen.text = "TELA MULTI";
            Logout.text = "SAIR";

            // Same prefix literal as index 3, held separately, so changing one language's prefix
            // leaves the other untouched.
            GameController.Instance.Expiration = "Expirar : ";
            GameController.Instance.UIControllerInstance.SetExpDate(GameController.Instance.CurrentUserData.user_info.exp_date);

            LoginDetails.text = "ASSINAR EM";
            UserNamePlaceholder.text = "Nome de usuário";
            PasswordPlaceholder.text = "Senha";
            RememberMe.text = "Lembre de mim";
            LoginButton.text = "ASSINAR EM";

            MagLoginDetails.text = "INSCREVER-SE";
            MagUserNamePlaceholder.text = "Nome de usuário";
            MagPasswordPlaceholder.text = "Senha";
            AddUserButton.text = "INSCREVER-SE";


            MUHeadingtext.text = "LISTA DE USUÁRIOS";

            LiveTvHeading = "TV AO VIVO";
            SearchBarPlaceholder.text = "Canais de pesquisa...";
            ChLNoRecordFound.text = "NENHUM CANAL ENCONTRADO";

            CatSearchBarPlaceholder.text = "Categoria de pesquisa...";

            MSearchBarPlaceholder.text = "Pesquisar filmes...";
            MSearchBarCatPlaceholder.text = "Categoria de pesquisa...";




            CSearchBarPlaceholder.text = "Canais de pesquisa...";
            CSearchBarCatPlaceholder.text = "Categoria de pesquisa...";


            SSearchBarPlaceholder.text = "Pesquisar Series...";
            SSearchBarCatPlaceholder.text = "Categoria de pesquisa...";


            ESearchBarPlaceholder.text = "Pesquisar Episódio...";
            ESearchBarCatPlaceholder.text = "Pesquisar Sessão...";


            Headingtext.text = "DETALHES DA CONTA";
            IbluserName.text = "Nome de usuário :";
            IblAccountStatus.text = "Status da Conta :";
            IblExpiryDate.text = "Data de validade :";
            IblCreatedAt.text = "Criado em :";
            IsTrial.text = "É julgamento :";
            IblActiveConnection.text = "Conexão ativa :";
            IblMaxConnection.text = "Conexão Máxima :";


            LiveTvNowInfo.text = "Nenhum EPG encontrado";
            LiveTvNextInfo.text = "Nenhum EPG encontrado";
            LiveTvError.text = "Houve um problema ao jogar";

            SelectLanguage.text = "Língua";
            Automation.text = "Atualização automática";
            AutoUpChMoviesSeries.text = "TV ao vivo, filmes e séries";
            StreamFormat.text = "Formato de Fluxo";
            PlayerSelection.text = "Seleção de Jogador";
            ParentalControl.text = "Controle dos pais";
            Settings.text = "Definições";


            RecentWatchPopupHeading = "Você quer retomar?";
            RecentWatchPopupStart = "INÍCIO";
            RecentWatchPopupResume = "CURRÍCULO";


            Subtitle.text = "SUBTÍTULO";
            Audio.text = "ÁUDIO";



            EpgNoRecordFound.text = "NENHUM EPG ENCONTRADO";
            EpgStartTime = "HORA DE INÍCIO";
            EpgEndTime = "FIM DO TEMPO";
            EpgTitle = "TÍTULO";
            EpgDesc = "DESCRIÇÃO";



            LoaderPopupHeader = "CARREGANDO";
            LoaderPopup = "Por favor, espere...";



            LogoutPopupHeader = "ASSINANDO";
            LogoutPopup = "Você tem certeza que deseja sair?";

            DeletePopupHeader = "CONFIRMAR APAGAR";
            DeletePopup = "Tem certeza de que deseja excluir?";


            RefreshPopupHeader = "CONFIRMAR ATUALIZAÇÃO";
            RefreshPopup = "Tem certeza de que deseja atualizar a TV ao vivo, filmes e séries?";
            RefreshLoaderPopupHeader = "BAIXAR";
            RefreshLoaderPopup = "Baixando TV ao vivo, filmes e séries...";
            RefreshSuccessToastPopup = "TV ao vivo, filmes e séries atualizadas com sucesso";


            ExitPopupHeader = "SAÍDA";
            ExitPopup = "Tem certeza de que deseja sair do aplicativo?";



            PlayerReconnetingToast = "Um erro ocorreu";
            PlayerPopupHeader = "Desculpe, este vídeo não pode ser reproduzido";
            PlayerPopup = "Houve um problema ao jogar.";
            PlayerNextButton = "PRÓXIMA";
            PlayerRetryButton = "REPETIR";
            PlayerClosePopupHeader = "AVISO";
            PlayerClosePopup = "Tem certeza de que deseja fechar esta janela?";



            LoginInvalidUserPassPopup = "Nome de usuário ou senha inválidos";
            LoginAccountStatusExpiredPopup = "A sua conta foi suspensa";
            LoginAccountStatusDisablePopup = "Sua conta está desativada";
            LoginUserAddedPopup = "Usuário adicionado com sucesso";

            FillNicknameToast = "Por favor digite qualquer nome!";
            FillUsernameToast = "Por favor insira o nome de usuário!";
            FillPasswordToast = "Por favor insira a senha!";
            FillLinkToast = "Por favor, insira URL!";


            EpgPopupHeader = "EPG";
            EpgPopup = "Tem certeza de que deseja baixar o EPG?";
            EpgLoader = "Baixar EPG...";
            EpgSuccessToast = "EPG baixado com sucesso";


            MoviesHeading = "FILMES";
            SeriesHeading = "SERIES";
            EpisodeHeading = "EPISÓDIO";
            CatchupCatHead = "ALCANÇAR";


            CategoryNoRecordFound.text = "NENHUM CANAL ENCONTRADO";
            MoviesNoRecordFound.text = "NENHUM FILME ENCONTRADO";
            SeriesNoRecordFound.text = "NENHUMA SÉRIE ENCONTRADA";
            EpisodeNoRecordFound.text = "NENHUM EPISÓDIO ENCONTRADO";
            CatchupCatNoRecordFound.text = "NENHUM CANAL ENCONTRADO";
            CatchupNoRecordFound.text = "NÃO ENCONTRA ACHADO";


            Yes = "SIM";
            No = "NÃO";





            parentalPassword = "Senha";
            parentalConfirmPassword = "Confirme a Senha";
            parentalOldPassword = "Senha Antiga";
            parentalNewPassword = "Nova senha";
            parentalPasswordMismatch = "Senha e confirmação de incompatibilidade de senha!";
            parentalPasswordSuccess = "Senha de controle dos pais atualizada com sucesso!";
            parentalInvalidPassword = "Senha antiga inválida!";
            parentalSave = "SALVE";
            parentalCancel = "CANCELAR";
            parentalUpdateHEading = "ATUALIZAR SENHA DE CONTROLE PARENTAL";
            parentalSetHeading = "DEFINIR SENHA DE CONTROLE PARENTAL";
            parentalControlHeading = "SENHA DE CONTROLE PARENTAL";


            if (PlayerPrefs.HasKey("ParentalPin"))
            {
                parentalSetPin.text = "Atualizar pin";
            }
            else
            {
                parentalSetPin.text = "Definir pin";
            }

        }
        else if (LanguageSlider.value == 5)
        {
            Live.text = "CANLI TV";
            Movies.text = "FİLMLER";
            Series.text = "DİZİ";
            Catchup.text = "YAKALAMAK";
            MultiScreen.text = "ÇOKLU EKRAN";
            Logout.text = "ÇIKIŞ YAP";

            // Turkish expiry prefix. It is stored on GameController, so it remains there after
            // this redraw until another language switch replaces it.
            GameController.Instance.Expiration = "Sona ermek : ";
            GameController.Instance.UIControllerInstance.SetExpDate(GameController.Instance.CurrentUserData.user_info.exp_date);

            LoginDetails.text = "OTURUM AÇ";
            UserNamePlaceholder.text = "Kullanıcı adı";
            PasswordPlaceholder.text = "Parola";
            RememberMe.text = "Beni Hatırla";
            LoginButton.text = "OTURUM AÇ";

            MagLoginDetails.text = "KAYDOL";
            MagUserNamePlaceholder.text = "Kullanıcı adı";
            MagPasswordPlaceholder.text = "Parola";
            AddUserButton.text = "KAYDOL";


            MUHeadingtext.text = "KULLANICI LİSTESİ";

            LiveTvHeading = "CANLI TV";
            SearchBarPlaceholder.text = "Kanalları Ara...";
            ChLNoRecordFound.text = "KANAL YOK";

            CatSearchBarPlaceholder.text = "Arama Kategorisi...";

            MSearchBarPlaceholder.text = "Filmlerde Ara...";
            MSearchBarCatPlaceholder.text = "Arama Kategorisi...";




            CSearchBarPlaceholder.text = "Kanalları Ara...";
            CSearchBarCatPlaceholder.text = "Arama Kategorisi...";


            SSearchBarPlaceholder.text = "Dizilerde Ara...";
            SSearchBarCatPlaceholder.text = "Arama Kategorisi...";


            ESearchBarPlaceholder.text = "Bölüm Ara...";
            ESearchBarCatPlaceholder.text = "Arama Oturumu...";


            Headingtext.text = "HESAP DETAYLARI";
            IbluserName.text = "Kullanıcı adı :";
            IblAccountStatus.text = "Hesap durumu :";
            IblExpiryDate.text = "Son kullanma tarihi :";
            IblCreatedAt.text = "Oluşturulma tarihi :";
            IsTrial.text = "Deneme mi :";
            IblActiveConnection.text = "Aktif bağlantı :";
            IblMaxConnection.text = "Maksimum bağlantı :";



            LiveTvNowInfo.text = "EPG bulunamadı";
            LiveTvNextInfo.text = "EPG bulunamadı";
            LiveTvError.text = "Oynarken bir sorun vardı";

            SelectLanguage.text = "Dil";
            Automation.text = "Otomatik güncelleme";
            AutoUpChMoviesSeries.text = "Canlı TV, Filmler ve Diziler";
            StreamFormat.text = "Akış Biçimi";
            PlayerSelection.text = "Oyuncu seçimi";
            ParentalControl.text = "Ebeveyn Kontrolü";
            Settings.text = "Ayarlar";


            RecentWatchPopupHeading = "Devam etmek ister misin?";
            RecentWatchPopupStart = "BAŞLA";
            RecentWatchPopupResume = "DEVAM ET";


            Subtitle.text = "ALT YAZI";
            Audio.text = "SES";



            EpgNoRecordFound.text = "EPG YOK";
            EpgStartTime = "BAŞLAMA ZAMANI";
            EpgEndTime = "BİTİŞ ZAMANI";
            EpgTitle = "BAŞLIK";
            EpgDesc = "AÇIKLAMA";



            LoaderPopupHeader = "YÜKLENİYOR";
            LoaderPopup = "Lütfen bekle...";



            LogoutPopupHeader = "ÇIKIŞ";
            LogoutPopup = "Çıkış yapmak istediğinizden emin misiniz?";

            DeletePopupHeader = "ONAY SİL";
            DeletePopup = "Silmek istediğine emin misin?";


            RefreshPopupHeader = "ONAYI GÜNCELLEME";
            RefreshPopup = "Canlı TV, Film ve Dizileri güncellemek istediğinize emin misiniz?";
            RefreshLoaderPopupHeader = "İNDİRME";
            RefreshLoaderPopup = "Canlı TV, Film ve Dizileri İndirme...";
            RefreshSuccessToastPopup = "Canlı TV, Filmler ve Diziler başarıyla güncellendi";


            ExitPopupHeader = "ÇIKIŞ";
            ExitPopup = "Uygulamadan çıkmak istediğinize emin misiniz?";



            PlayerReconnetingToast = "Bir hata oluştu";
            PlayerPopupHeader = "Maalesef, bu video oynatılamıyor";
            PlayerPopup = "Oynarken bir sorun vardı.";
            PlayerNextButton = "SONRAKİ";
            PlayerRetryButton = "TEKRAR DENE";
            PlayerClosePopupHeader = "UYARI";
            PlayerClosePopup = "Bu pencereyi kapatmak istediğinize emin misiniz?";



            LoginInvalidUserPassPopup = "Geçersiz kullanıcı adı veya şifre";
            LoginAccountStatusExpiredPopup = "Hesabınız askıya alındı";
            LoginAccountStatusDisablePopup = "Hesabınız devre dışı";
            LoginUserAddedPopup = "Kullanıcı Başarıyla Eklendi";


            FillNicknameToast = "Lütfen herhangi bir isim girin!";
            FillUsernameToast = "Lütfen kullanıcı adınızı giriniz!";
            FillPasswordToast = "Lütfen şifre giriniz!";
            FillLinkToast = "Lütfen URL’yi girin!";


            EpgPopupHeader = "EPG";
            EpgPopup = "EPG'yi indirmek istediğinizden emin misiniz?";
            EpgLoader = "EPG İndiriliyor...";
            EpgSuccessToast = "EPG başarıyla indirildi";


            MoviesHeading = "FİLMLER";
            SeriesHeading = "DİZİ";
            EpisodeHeading = "BÖLÜM";
            CatchupCatHead = "YAKALAMAK";


            CategoryNoRecordFound.text = "KANAL YOK";
            MoviesNoRecordFound.text = "FİLM YOK";
            SeriesNoRecordFound.text = "SERİ YOK";
            EpisodeNoRecordFound.text = "EPİSOD YOK";
            CatchupCatNoRecordFound.text = "KANAL YOK";
            CatchupNoRecordFound.text = "YAKALAMAK YOK";


            Yes = "EVET";
            // This No caption is two words, the longest of the six No values.
            No = "YOK HAYIR";



            parentalPassword = "Parola";
            parentalConfirmPassword = "Şifreyi Onayla";
            parentalOldPassword = "Eski Şifre";
            parentalNewPassword = "Yeni Şifre";
            parentalPasswordMismatch = "Şifre ve şifre uyumsuzluğunu onaylayın!";
            parentalPasswordSuccess = "Ebeveyn Kontrolü şifresi başarıyla güncellendi!";
            parentalInvalidPassword = "Geçersiz eski şifre!";
            parentalSave = "KAYIT ETMEK";
            parentalCancel = "İPTAL ETMEK";
            parentalUpdateHEading = "GÜNCELLEME PARENTAL KONTROL ŞİFRE";
            parentalSetHeading = "PARLAK KONTROL ŞİFRE";
            parentalControlHeading = "PARENTAL KONTROL ŞİFRE";


            // Last of the six pin checks. Each branch needs its own copy, because a branch without
            // it would leave the previous language's pin caption on screen.
            if (PlayerPrefs.HasKey("ParentalPin"))
            {
                parentalSetPin.text = "Pin Güncelle";
            }
            else
            {
                parentalSetPin.text = "Pin Ayarla";
            }

        }







        // Runs after whichever branch matched, and also when none did. For example, if the
        // dropdown has a seventh option, choosing it gives value 6, no label changes, and 6 is
        // still saved. Unity writes PlayerPrefs to storage when the application quits or when
        // PlayerPrefs.Save is called, so an abnormal exit before either can lose this choice. A
        // later read of PlayerLanguage gets back the raw dropdown index, not a language name.
        PlayerPrefs.SetInt("PlayerLanguage", LanguageSlider.value);


    }



}
