/*
 * Drives the guide lines, progress sliders and status objects of the live, movie and multi-screen
 * players from the players' events and the loaded guide. Start subscribes handlers on all six
 * players. StartEpgProcess records the channel for the screen named by the ScreenNo preference and
 * FillEpg picks that channel's current and next programme. A once-a-second repeat, invoked by
 * method name, then calls UpdateSeek until nothing is on air. The per-screen arrays carry the
 * channel and programme bounds between these calls; all other state lives on
 * GameController.Instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;
using UMP;

/// <summary>
/// Sits beside GameController. Fills the now/next guide lines of the live screen (0) and of the
/// four multi-screen tiles (1 to 4), follows the players' playing, error and time events, toggles
/// the live favourite and lists the playing stream's subtitle and audio tracks.
/// </summary>
public class VideoPanelChannel : MonoBehaviour
{
    // Index 0 is the live screen, 1 to 4 the multi-screen tiles.
    private AvailableChannel[] epgChannel = new AvailableChannel[5];
    /// <summary>
    /// Bounds of the programme on air on each screen, read by Elapsed and UpdateSeek. FillEpg sets
    /// them only when it finds a current programme; until then they hold DateTime.MinValue.
    /// </summary>
    private DateTime[] epgStart = new DateTime[5];
    private DateTime[] epgStop = new DateTime[5];

    void Start()
    {
        // Each tile's delegates bind a fixed screen number, so one handler pair serves all four
        // tiles.
        GameController gameController = GetComponent<GameController>();

        gameController.UMP_Live.AddPlayingEvent(OnLivePlaying);
        gameController.UMP_Live.AddEncounteredErrorEvent(OnLiveError);

        gameController.UMP_Other.AddPlayingEvent(OnOtherPlaying);
        gameController.UMP_Other.AddEncounteredErrorEvent(OnOtherError);
        gameController.UMP_Other.AddTimeChangedEvent(OnOtherTimeChanged);

        gameController.UMP_MultiScreen1.AddPlayingEvent(delegate { OnTilePlaying(1); });
        gameController.UMP_MultiScreen1.AddEncounteredErrorEvent(delegate { OnTileError(1); });
        gameController.UMP_MultiScreen2.AddPlayingEvent(delegate { OnTilePlaying(2); });
        gameController.UMP_MultiScreen2.AddEncounteredErrorEvent(delegate { OnTileError(2); });
        gameController.UMP_MultiScreen3.AddPlayingEvent(delegate { OnTilePlaying(3); });
        gameController.UMP_MultiScreen3.AddEncounteredErrorEvent(delegate { OnTileError(3); });
        gameController.UMP_MultiScreen4.AddPlayingEvent(delegate { OnTilePlaying(4); });
        gameController.UMP_MultiScreen4.AddEncounteredErrorEvent(delegate { OnTileError(4); });
    }

    #region EPG
    /// <summary>
    /// Shows the now and next programme of the channel on the screen stored in "ScreenNo" and keeps
    /// that screen's slider moving once a second.
    /// </summary>
    public void StartEpgProcess(AvailableChannel channel)
    {
        // A missing ScreenNo preference reads as 0, the live screen; the value must stay within 0
        // to 4 because it indexes the five-slot arrays.
        int screenNo = PlayerPrefs.GetInt("ScreenNo");
        // Cancelling first means a channel change never leaves two repeats running on one screen.
        // The repeat starts only when a programme is on air: first after one second, then every
        // second.
        CancelInvoke(SeekMethod(screenNo));
        epgChannel[screenNo] = channel;
        if (FillEpg(screenNo))
        {
            InvokeRepeating(SeekMethod(screenNo), 1, 1);
        }
    }

    string SeekMethod(int screenNo)
    {
        // Invoke finds methods by name, so these strings must match the public SetEpgSeek methods
        // below; screen 3 gives SetEpgSeekMS3.
        return screenNo == 0 ? "SetEpgSeek" : "SetEpgSeekMS" + screenNo;
    }

    /// <summary>
    /// Writes now/next for one screen. Returns false when the guide has no current programme for
    /// the channel.
    /// </summary>
    bool FillEpg(int screenNo)
    {
        Text nowPlaying, nextProgramme, nowTime, nextTime;
        Slider slider;
        GetEpgFields(screenNo, out nowPlaying, out nextProgramme, out nowTime, out nextTime, out slider);

        programme now = null;
        programme next = null;
        DateTime nowStart = DateTime.MinValue, nowStop = DateTime.MinValue, nextStart = DateTime.MinValue, nextStop = DateTime.MinValue;
        AvailableChannel channel = epgChannel[screenNo];
        EPGDATA epgData = GameController.Instance.CurrentEPGData;

        // A channel without a guide id gets no lookup, so both programmes stay null and the screen
        // shows the no-information text.
        if (!string.IsNullOrEmpty(channel.epg_channel_id))
        {
            DateTime dtNow = DateTime.Now;
            // Start strings begin with yyyyMMddHHmmss, so ordering them is chronological.
            List<programme> programmes = epgData.epgProgramme.FindAll(x => x.channel == channel.epg_channel_id).OrderBy(o => o.start).ToList();
            foreach (programme p in programmes)
            {
                DateTime dtStart = EpgTime(p.start), dtStop = EpgTime(p.stop);
                if (now == null)
                {
                    // Start is inclusive and stop exclusive, so a programme ending exactly now is
                    // not on air.
                    if (dtStart <= dtNow && dtNow < dtStop)
                    {
                        now = p; nowStart = dtStart; nowStop = dtStop;
                    }
                    else if (dtStart > dtNow && next == null)
                    {
                        // Nothing on air now: the first coming programme is still shown as next.
                        next = p; nextStart = dtStart; nextStop = dtStop;
                    }
                }
                else if (dtStart >= nowStop)
                {
                    // Once now is found, the first programme starting at or after its end becomes
                    // next and the scan stops, passing over programmes that overlap the current
                    // one. At 14:30, with shows 14:00-15:00, 14:45-15:30 and 15:00-16:00, now is
                    // the first and next is the third.
                    next = p; nextStart = dtStart; nextStop = dtStop;
                    break;
                }
            }
        }

        // The slider always spans 0 to 1 and shows the elapsed fraction of the current programme.
        slider.minValue = 0;
        slider.maxValue = 1;
        if (now != null)
        {
            nowPlaying.text = Fix(now.title);
            nowTime.text = nowStart.ToString("HH:mm") + " - " + nowStop.ToString("HH:mm");
            epgStart[screenNo] = nowStart;
            epgStop[screenNo] = nowStop;
            slider.value = Elapsed(screenNo);
        }
        else
        {
            nowPlaying.text = GetComponent<Language>().LiveTvNowInfo.text;
            nowTime.text = "";
            slider.value = 0;
        }
        if (next != null)
        {
            nextProgramme.text = Fix(next.title);
            nextTime.text = nextStart.ToString("HH:mm") + " - " + nextStop.ToString("HH:mm");
        }
        else
        {
            nextProgramme.text = "";
            nextTime.text = "";
        }
        // The result decides whether the once-a-second repeat keeps running.
        return now != null;
    }

    void GetEpgFields(int screenNo, out Text nowPlaying, out Text nextProgramme, out Text nowTime, out Text nextTime, out Slider slider)
    {
        GameController gc = GameController.Instance;
        // Screens 1 to 4 map to the tiles' fields; 0 and any other number fall through to the live
        // screen's fields on the UI controller.
        switch (screenNo)
        {
            case 1:
                nowPlaying = gc.MS1NowPlaying; nextProgramme = gc.MS1nextProgramme; nowTime = gc.MS1NowProgrammeTime; nextTime = gc.MS1NextProgrammeTime; slider = gc.MS1LiveSlider;
                break;
            case 2:
                nowPlaying = gc.MS2NowPlaying; nextProgramme = gc.MS2nextProgramme; nowTime = gc.MS2NowProgrammeTime; nextTime = gc.MS2NextProgrammeTime; slider = gc.MS2LiveSlider;
                break;
            case 3:
                nowPlaying = gc.MS3NowPlaying; nextProgramme = gc.MS3nextProgramme; nowTime = gc.MS3NowProgrammeTime; nextTime = gc.MS3NextProgrammeTime; slider = gc.MS3LiveSlider;
                break;
            case 4:
                nowPlaying = gc.MS4NowPlaying; nextProgramme = gc.MS4nextProgramme; nowTime = gc.MS4NowProgrammeTime; nextTime = gc.MS4NextProgrammeTime; slider = gc.MS4LiveSlider;
                break;
            default:
                UIController ui = gc.UIControllerInstance;
                nowPlaying = ui.NowPlaying; nextProgramme = ui.nextProgramme; nowTime = ui.NowProgrammeTime; nextTime = ui.NextProgrammeTime; slider = ui.LiveSlider;
                break;
        }
    }

    /// <summary>
    /// Reads a guide time "yyyyMMddHHmmss +HHMM" as local time, as GenerateEpgList does.
    /// </summary>
    DateTime EpgTime(string strTime)
    {
        // The colon inserted two characters from the end turns an offset such as +0530 into
        // +05:30, the form zzz needs. A string in any other shape makes ParseExact throw.
        return DateTimeOffset.ParseExact(strTime.Insert(strTime.Length - 2, ":"), "yyyyMMddHHmmss zzz", CultureInfo.InvariantCulture).LocalDateTime;
    }

    float Elapsed(int screenNo)
    {
        double total = (epgStop[screenNo] - epgStart[screenNo]).TotalSeconds;
        // A zero or negative length would divide by zero or invert the bar, so it yields 0.
        if (total <= 0)
        {
            return 0;
        }
        // Clamping holds the value within 0 to 1 before the start and after the stop; from 14:00
        // to 15:00, at 14:30 it gives 1800 / 3600 = 0.5.
        return Mathf.Clamp01((float)((DateTime.Now - epgStart[screenNo]).TotalSeconds / total));
    }

    string Fix(string text)
    {
        // Titles are passed through ArabicFixer, without vowel marks or Hindu digits, only when
        // the app language is Arabic.
        return GameController.Instance.isArabic ? ArabicFixer.Fix(text, false, false) : text;
    }

    /// <summary>
    /// Moves a screen's slider; once the programme is over the next one is looked up.
    /// </summary>
    void UpdateSeek(int screenNo)
    {
        // Once the stored stop time has passed, FillEpg reads the guide again for the same
        // channel. The early return keeps the slider value FillEpg just set, and the repeat is
        // cancelled when nothing is on air.
        if (DateTime.Now >= epgStop[screenNo])
        {
            if (!FillEpg(screenNo))
            {
                CancelInvoke(SeekMethod(screenNo));
            }
            return;
        }
        GetEpgFields(screenNo, out _, out _, out _, out _, out Slider slider);
        slider.value = Elapsed(screenNo);
    }

    /// <summary>
    /// These are the targets of InvokeRepeating, found by the names SeekMethod builds; renaming one
    /// stops its screen's slider.
    /// </summary>
    public void SetEpgSeek() { UpdateSeek(0); }
    public void SetEpgSeekMS1() { UpdateSeek(1); }
    public void SetEpgSeekMS2() { UpdateSeek(2); }
    public void SetEpgSeekMS3() { UpdateSeek(3); }
    public void SetEpgSeekMS4() { UpdateSeek(4); }
    #endregion

    #region PLAYER EVENTS
    void OnLivePlaying()
    {
        GameController.Instance.liveTvLoader.SetActive(false);
        GameController.Instance.liveTvError.gameObject.SetActive(false);
    }

    void OnLiveError()
    {
        // Both outcomes hide the live loader; on an error the label is shown instead of hidden.
        GameController.Instance.liveTvLoader.SetActive(false);
        GameController.Instance.liveTvError.gameObject.SetActive(true);
    }

    /// <summary>
    /// Movies, episodes and catch-up play on UMP_Other. A movie or episode resumes at dblPlayedTime
    /// (milliseconds, the player's own unit), which is used once.
    /// </summary>
    void OnOtherPlaying()
    {
        GameController gc = GameController.Instance;
        gc.UIControllerInstance.PlayerProgressBar.SetActive(false);
        gc.UIControllerInstance.PlayerErrorText.SetActive(false);
        // Catch-up playback neither seeks to a resume point nor records one here.
        if (!IsCatchup())
        {
            // Zeroing dblPlayedTime after the seek keeps a later playing event, such as one after
            // a pause, from jumping back to the old point.
            if (gc.dblPlayedTime > 0)
            {
                gc.UMP_Other.Time = (long)gc.dblPlayedTime;
                gc.dblPlayedTimeBack = gc.dblPlayedTime;
                gc.dblPlayedTime = 0;
            }
            else
            {
                // Without a saved point, the resume point starts at the player's current time.
                gc.dblPlayedTimeBack = gc.UMP_Other.Time;
            }
        }
    }

    void OnOtherError()
    {
        GameController.Instance.UIControllerInstance.PlayerProgressBar.SetActive(false);
        GameController.Instance.UIControllerInstance.PlayerErrorText.SetActive(true);
    }

    void OnOtherTimeChanged(long time)
    {
        GameController gc = GameController.Instance;
        UIController ui = gc.UIControllerInstance;
        long length = gc.UMP_Other.Length;
        // A length of 0 yields 0 rather than dividing by zero; 30000 ms of 120000 gives 0.25.
        float value = length > 0 ? Mathf.Clamp01((float)time / length) : 0;
        if (IsCatchup())
        {
            // The catch-up total is written by IPTVCatchupItems from the programme's length.
            ui.MediaPlayedTimeCat.text = FormatTime(time);
            ui.MedaiSliderCat.minValue = 0;
            ui.MedaiSliderCat.maxValue = 1;
            ui.MedaiSliderCat.value = value;
        }
        else
        {
            // The resume point saved by CallSaveRecentWatchOnBack.
            gc.dblPlayedTimeBack = time;
            ui.MediaPlayedTime.text = FormatTime(time);
            ui.MediaTotalTime.text = FormatTime(length);
            ui.MedaiSlider.minValue = 0;
            ui.MedaiSlider.maxValue = 1;
            ui.MedaiSlider.value = value;
        }
    }

    bool IsCatchup()
    {
        // Catch-up is recognised only by its category panel being shown, so the catch-up branches
        // apply only while that panel is active.
        return GameController.Instance.ScreenHandlerInstance.CatchupCatergoryListPanel.activeInHierarchy;
    }

    string FormatTime(long ms)
    {
        TimeSpan t = TimeSpan.FromMilliseconds(ms);
        // Hours come from TotalHours, so they run past 24: 90061000 ms gives 25:01:01.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);
    }

    void OnTilePlaying(int screenNo)
    {
        TileLoader(screenNo).SetActive(false);
        TileError(screenNo).SetActive(false);
    }

    void OnTileError(int screenNo)
    {
        TileLoader(screenNo).SetActive(false);
        TileError(screenNo).SetActive(true);
    }

    GameObject TileLoader(int screenNo)
    {
        GameController gc = GameController.Instance;
        // Any number other than 1, 2 or 3 selects tile 4; TileError below follows the same rule.
        return screenNo == 1 ? gc.MSProgressBar1 : screenNo == 2 ? gc.MSProgressBar2 : screenNo == 3 ? gc.MSProgressBar3 : gc.MSProgressBar4;
    }

    GameObject TileError(int screenNo)
    {
        GameController gc = GameController.Instance;
        return screenNo == 1 ? gc.MSErrorText1 : screenNo == 2 ? gc.MSErrorText2 : screenNo == 3 ? gc.MSErrorText3 : gc.MSErrorText4;
    }
    #endregion

    #region FAVOURITE LIVE TV
    /// <summary>
    /// The live favourite button: adds the playing channel to, or removes it from, the favourites
    /// and the favourites category (live category 0), saves both stores and recolours the button.
    /// </summary>
    public void OnLiveFavClick()
    {
        GameController gc = GameController.Instance;
        AvailableChannel channel = gc.currentAvailableChannel;
        // The unsorted list keeps the favourites category first; a name sort moves it.
        List<AvailableChannel> favCategory = gc.Default_categories_LiveStream[0].availableChannel;

        // Favourites match by stream_id, so a different copy of the same channel counts as the
        // same favourite.
        AvailableChannel favLive = gc.CurrentFavData.FavLive.Find(x => x.stream_id == channel.stream_id);
        if (favLive != null)
        {
            gc.CurrentFavData.FavLive.Remove(favLive);
            // Removal drops every copy from the category but only the first match from FavLive.
            favCategory.RemoveAll(x => x.stream_id == channel.stream_id);
        }
        else
        {
            gc.CurrentFavData.FavLive.Add(channel);
            // When adding, a channel already in the category is not added to it again.
            if (favCategory.Find(x => x.stream_id == channel.stream_id) == null)
            {
                favCategory.Add(channel);
            }
        }

        Dictionary<string, ServerAPIDATA> ChannelInfo = DataHandler.GetChannelInfo();
        // Each store is read whole, this account's entry (keyed by username followed by server
        // url) is replaced, and the whole dictionary is written back, keeping other accounts'
        // entries.
        ChannelInfo[gc.CurrentUserData.user_info.username + gc.CurrentUserData.server_info.url] = gc.CurrentUserChannels;
        DataHandler.SaveUsers_ChannelInfo(ChannelInfo);

        Dictionary<string, FAVDATA> FavInfo = DataHandler.GetFavInfo();
        FavInfo[gc.CurrentUserData.user_info.username + gc.CurrentUserData.server_info.url] = gc.CurrentFavData;
        DataHandler.SaveFav(FavInfo);

        gc.CheckFavLive(channel.stream_id);
    }
    #endregion

    #region PLAYER SETTINGS
    /// <summary>
    /// Lists the subtitle and audio tracks of the playing player (the live one while the live
    /// category panel shows, otherwise the movie/series/catch-up one) and shows the settings panel.
    /// </summary>
    public void OpenPlayerSettings()
    {
        GameController gc = GameController.Instance;
        ScreenHandler screenHandler = gc.ScreenHandlerInstance;
        // The live player is chosen only while the live category panel shows and the other
        // player's object is hidden; otherwise UMP_Other is used.
        bool isLive = screenHandler.CatergoryListPanel.activeInHierarchy && !gc.umpPlayerObj_Other.activeInHierarchy;
        UniversalMediaPlayer player = isLive ? gc.UMP_Live : gc.UMP_Other;

        // Destroy takes effect at the end of the frame, so childCount does not shrink during these
        // loops and the forward index reaches every old row; until then the old rows sit beside
        // the new ones.
        for (int i = 0; i < screenHandler.SubtitleList_Parent.childCount; i++)
        {
            Destroy(screenHandler.SubtitleList_Parent.GetChild(i).gameObject);
        }
        for (int i = 0; i < screenHandler.AudioList_Parent.childCount; i++)
        {
            Destroy(screenHandler.AudioList_Parent.GetChild(i).gameObject);
        }

        for (int i = 0; i < player.SpuTracks.Length; i++)
        {
            // Copies come from the templates Build activated under the hidden holder. The index
            // passed is the track's position in the array, not its Id.
            GameObject item = Instantiate(screenHandler.SubtitleTemplate, screenHandler.SubtitleList_Parent);
            item.transform.localScale = Vector3.one;
            item.GetComponent<SubtitleAudioTrackTemplate>().Init(player.SpuTracks[i].Name, i, "SUB", isLive);
        }
        for (int i = 0; i < player.AudioTracks.Length; i++)
        {
            GameObject item = Instantiate(screenHandler.AudioTemplate, screenHandler.AudioList_Parent);
            item.transform.localScale = Vector3.one;
            item.GetComponent<SubtitleAudioTrackTemplate>().Init(player.AudioTracks[i].Name, i, "AUDIO", isLive);
        }
        screenHandler.PlayerSettingsPanel.SetActive(true);
    }
    #endregion
}
