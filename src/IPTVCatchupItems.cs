/*
 * Lists one stream's catch-up programmes two to a row in a recycled infinity-scroll row, reading
 * entries Index*2 and Index*2+1 from the IPTVInfinityCatchup singleton's TCatchupCat list. Each
 * shown slot gets its Base64 title decoded as UTF-8 and a start–end time range. A click runs
 * SetVid, which turns the programme's start and end and the singleton's streamid into a timeshift
 * URL through CreateVideoURL, then starts playback on GameController's UMP_Other player.
 */
using OneP.InfinityScrollView;
using OneP.Samples;
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class IPTVCatchupItems : InfinityBaseItem
{
    public GameObject item1;
    public Text title1;
    public Text time1;

    public GameObject item2;
    public Text title2;
    public Text time2;

    /// <summary>
    /// Snapshot of IPTVInfinityCatchup.GetTotalItem. Slot 1 shows when _index*2 &lt; total and slot
    /// 2 when _index*2+1 &lt; total, so row 4 shows entries 8 and 9.
    /// </summary>
    private int total;
    public override void Reload(InfinityScrollView _infinity, int _index)
    {
        base.Reload(_infinity, _index);
        StopAllCoroutines();
        total = SingletonMono<IPTVInfinityCatchup>.Instance.GetTotalItem();
        if (_index * 2 < total && SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat.Count > 0)
        {
            // If title is not valid Base64, Convert.FromBase64String throws here and the rest of
            // Reload does not run.
            byte[] data = System.Convert.FromBase64String(SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat[Index * 2].title);
            title1.text = System.Text.Encoding.UTF8.GetString(data).ToUpper();
            // start and end go through Convert.ToDateTime and are shown as 24-hour clock times,
            // such as "20:00 - 21:30".
            time1.text = System.Convert.ToDateTime(SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat[Index * 2].start).ToString("HH:mm") + " - " + System.Convert.ToDateTime(SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat[Index * 2].end).ToString("HH:mm");
            item1.SetActive(true);
        }
        else
        {
            item1.SetActive(false);
        }

        if (_index * 2 + 1 < total && SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat.Count > 0)
        {
            byte[] data = System.Convert.FromBase64String(SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat[Index * 2 + 1].title);
            title2.text = System.Text.Encoding.UTF8.GetString(data).ToUpper();
            time2.text = System.Convert.ToDateTime(SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat[Index * 2 + 1].start).ToString("HH:mm") + " - " + System.Convert.ToDateTime(SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat[Index * 2 + 1].end).ToString("HH:mm");
            item2.SetActive(true);
        }
        else
        {
            item2.SetActive(false);
        }
    }

    public void OnPlayButtonClick1()
    {
        StartCoroutine(SetVid(0));
    }

    public void OnPlayButtonClick2()
    {
        StartCoroutine(SetVid(1));
    }

    IEnumerator SetVid(int itemNo)
    {
        // The player UI is put in its playing state and the error text hidden before the new Path
        // is set and Play is called.
        GameController.Instance.UIControllerInstance.PlayToFullScreenToggle(true);
        GameController.Instance.umpPlayerObj_Other.SetActive(true);
        GameController.Instance.UIControllerInstance.PlayerProgressBar.SetActive(true);
        GameController.Instance.UIControllerInstance.PlayerErrorText.SetActive(false);

        // A programme from 20:00 to 21:30 gives a span of 1:30, so durationMinutes is 90 and the
        // total-time label reads "01:30:00".
        TimeSpan span = Convert.ToDateTime(SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat[Index * 2 + itemNo].end) - Convert.ToDateTime(SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat[Index * 2 + itemNo].start);
        double durationMinutes = span.TotalMinutes;
        GameController.Instance.UIControllerInstance.MediaTotalTimeCat.text = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
        // Start is written as year-month-day, a colon, then hour and minute joined by a dash. With
        // the minutes written in invariant culture (a dot before any fraction, as in 90.5) and
        // streamid, this forms "90/<start>/<streamid>", which CreateVideoURL uses as the stream
        // part.
        string catchupTime = Convert.ToDateTime(SingletonMono<IPTVInfinityCatchup>.Instance.TCatchupCat[Index * 2 + itemNo].start).ToString("yyyy-MM-dd:HH-mm");
        GameController.Instance.UMP_Other.Path = CreateVideoURL(durationMinutes.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/" + catchupTime + "/" + SingletonMono<IPTVInfinityCatchup>.Instance.streamid.ToString(), "timeshift");//Passing FULL STREAM_ID
        GameController.Instance.UMP_Other.Play();
        // Keeps the device screen from sleeping while the catch-up stream plays.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        yield return new WaitForSeconds(0.0f);
    }

    /// <summary>
    /// Builds the play URL from the stored server URL, username and password. With no
    /// "PlayerSteamFormat" preference, "live" gives serverurl/username/password/streamID and any
    /// other api gives serverurl/api/username/password/streamID.ts. With the preference set, its
    /// value is appended to streamID in place of ".ts". SetVid passes "timeshift", so its URL takes
    /// one of the last two forms.
    /// </summary>
    string CreateVideoURL(string streamID, string api)//Creating Live Stream URL.
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerSteamFormat")))//Checking STREAM_FORMAT
        {
            if (api == "live")
            {
                // The logged URL shows "****" in the password segment, while the returned URL
                // carries the stored password.
                Debug.Log(GameController.Instance.CurrentUserData.server_info.serverurl + "/" + GameController.Instance.CurrentUserData.user_info.username +
                    "/****/" + streamID);
                return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + GameController.Instance.CurrentUserData.user_info.username +
                    "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID;
            }
            else
            {
                Debug.Log(GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username +
                    "/****/" + streamID + ".ts");
                return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username +
                    "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID + ".ts";
            }
        }
        else
        {
            Debug.Log(GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username +
              "/****/" + streamID + PlayerPrefs.GetString("PlayerSteamFormat"));
            return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username +
                  "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID + PlayerPrefs.GetString("PlayerSteamFormat");
        }
    }
}
