/*
 * Draws one live channel per infinity scroll row and starts that channel playing when the row's
 * button is pressed. Reload reads the channel from IPTVInfinityLive.Instance.TLive, sets its
 * upper-case name and starts GetSprite, which reads the icon from a PNG file cache under
 * persistentDataPath or downloads it and then saves it. SetVid sends the stream either to the
 * single live player or to the multi-screen panes. The panes' chosen channels persist in
 * PlayerPrefs keys MSPath1 to MSPath4 as indexes into available_channels_LiveStream.
 * CreateLiveVideoURL builds stream URLs from the current user's server URL, username and password.
 */
using ArabicSupport;
using OneP.InfinityScrollView;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using OneP.Samples;

public class IPTVLiveItems : InfinityBaseItem
{

    /// <summary>
    /// Shown while an icon loads, when a channel has no icon, and after a failed download;
    /// GetSprite never destroys it.
    /// </summary>
    public Sprite spriteDefault;

    public GameObject item1;
    public Text text1;
    public Image avatar1;

    /// <summary>
    /// Copied from IPTVInfinityLive on every Reload and used only for the bounds check there.
    /// </summary>
    int total;

    public Button btnCat;

    /// <summary>
    /// Backing field of Play; assigning this public field directly skips the button colour change.
    /// </summary>
    public bool play;
    /// <summary>
    /// The row is shown only when _index is below the total and TLive is not empty; otherwise item1
    /// is hidden. The check uses _index, while the lookups below use Index. StopAllCoroutines
    /// cancels icon loads started for whatever channel this recycled row showed before, so a late
    /// download cannot overwrite the new icon.
    /// </summary>
    public override void Reload(InfinityScrollView _infinity, int _index)
    {
        base.Reload(_infinity, _index);
        StopAllCoroutines();
        total = IPTVInfinityLive.Instance.GetTotalItem();
        if (_index < total)
        {

            if (IPTVInfinityLive.Instance.TLive.Count > 0)
            {

                if (GameController.Instance.isArabic)
                {
                    text1.text = ArabicFixer.Fix(IPTVInfinityLive.Instance.TLive[Index].name.ToUpper(),false,false);
                }
                else
                {
                    text1.text = IPTVInfinityLive.Instance.TLive[Index].name.ToUpper();
                }
                if (!string.IsNullOrEmpty(IPTVInfinityLive.Instance.TLive[Index].stream_icon))
                {

                    StartCoroutine(GetSprite(IPTVInfinityLive.Instance.TLive[Index].stream_icon, avatar1));
                }
                else
                {
                    avatar1.sprite = spriteDefault;
                }
                item1.SetActive(true);
            }
            else
            {
                item1.SetActive(false);
            }


        }
        else
        {
            item1.SetActive(false);
        }
    }



    /// <summary>
    /// Loads a poster into img, using the file cache under persistentDataPath when a file for
    /// this url exists, and the network otherwise.
    /// </summary>
    IEnumerator GetSprite(string url, Image img)
    {
        // The sprite and texture made for this image's previous load are released first.
        if (img.sprite != null && img.sprite != spriteDefault) { Destroy(img.sprite.texture); Destroy(img.sprite); }
        // The default sprite stays visible until the new image is ready.
        img.sprite = spriteDefault;
        // The cache is keyed by the URL: the existence check and the read below map it to the same
        // file name under persistentDataPath.
        if (!IsImageCached(url))
        {

            WWW www = new WWW(url);
            yield return www;
            // An error status or an empty response body skips the poster, and the default sprite
            // then stays.
            if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            {
                // The downloaded texture is shown at once and then written to the cache.
                // SaveImageToCache runs up to its first yield inside this call, so the file is
                // written before GetSprite continues.
                Texture2D tex = www.texture;
                img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
                img.gameObject.SetActive(true);

                StartCoroutine(SaveImageToCache(tex, url));
                yield return new WaitForSeconds(0.0f);
            }
            www.Dispose();
            www = null;
        }
        else
        {
            string fileName = url.Replace("/", "");
            fileName = fileName.Replace(".", "");
            fileName = fileName.Replace(":", "");
            fileName = fileName.Replace("=", "");
            fileName = fileName.Replace("?", "");
            fileName += ".png";
            var bytes = File.ReadAllBytes(Application.persistentDataPath+"/"+ fileName);
            // LoadImage replaces the placeholder 50 by 50 size with the decoded image's own size.
            var texture = new Texture2D(50, 50);
            texture.LoadImage(bytes);
            texture.Apply();
            img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            img.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// True when the file that ResolvePath derives from this URL exists.
    /// </summary>
    private bool IsImageCached(string fileName)
    {
        if (!File.Exists(ResolvePath(fileName)))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Encodes the texture as PNG and writes it only if no file exists yet at the resolved path, so
    /// an existing cache entry is never overwritten. The parameter receives the URL rather than a
    /// file name.
    /// </summary>
    IEnumerator SaveImageToCache(Texture2D tex, string fileName)
    {
        var bytes = tex.EncodeToPNG();
        if (!File.Exists(ResolvePath(fileName)))
        {
            var file = File.Open(ResolvePath(fileName), FileMode.Create);
            var binary = new BinaryWriter(file);
            binary.Write(bytes);
            binary.Close();
            file.Close();

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// GetSprite repeats this mapping inline for reads, so the two must change together.
    /// </summary>
    private string ResolvePath(string fileName)
    {
        fileName = fileName.Replace("/", "");
        fileName = fileName.Replace(".", "");
        fileName = fileName.Replace(":", "");
        fileName = fileName.Replace("=", "");
        fileName = fileName.Replace("?", "");
        return Application.persistentDataPath + "/" + fileName + ".png";

    }
    /// <summary>
    /// CheckCurrentSelectedChannel is started first with this row's object and runs up to its first
    /// yield before SetVid starts the stream.
    /// </summary>
    public void OnPlayButtonClick1()
    {
        StartCoroutine(GameController.Instance.ScreenHandlerInstance.CheckCurrentSelectedChannel(gameObject));
        StartCoroutine(SetVid(0));

    }

    /// <summary>
    /// itemNo is an offset from this row's Index, and OnPlayButtonClick1 passes 0. channelIndex is
    /// the channel's position in the current category list, or -1 when List.IndexOf finds no match.
    /// </summary>
    IEnumerator SetVid(int itemNo)
    {
            AvailableChannel channel = IPTVInfinityLive.Instance.TLive[Index + itemNo];
            GameController.Instance.currentAvailableChannel = channel;
            GameController.Instance.channelIndex = GameController.Instance.CurrentCategories.availableChannel.IndexOf(channel);        
                // A value of 0 plays the channel in the single live player and starts its EPG. Any
                // other value only switches from the category list to the multi-screen panel, and
                // the pane blocks below do the playing.
                if (GameController.Instance.intMultiScreen == 0)
                {
                    GameController.Instance.CheckFavLive(channel.stream_id);
                    PlayerPrefs.SetInt("ScreenNo", 0);

                    GameController.Instance.liveTvLoader.SetActive(true);
                    GameController.Instance.liveTvError.gameObject.SetActive(false);
                    if (GameController.Instance.isArabic)
                    {
                        GameController.Instance.liveTvChannelName.text = ArabicFixer.Fix(channel.name,false,false);
                        GameController.Instance.ChannelNamePanel.text = ArabicFixer.Fix(channel.name, false, false);
                    }
                    else
                    {
                        GameController.Instance.liveTvChannelName.text = channel.name;
                        GameController.Instance.ChannelNamePanel.text = channel.name;
                    }
                    GameController.Instance.UMP_Live.Path = CreateLiveVideoURL(channel.stream_id + "", "live");
                    GameController.Instance.UMP_Live.Play();

                    GameController.Instance.GetComponent<VideoPanelChannel>().StartEpgProcess(channel);
                    GameController.Instance.UMP_Live.intCounter = 0;
            }
                else
                {
                    GameController.Instance.ScreenHandlerInstance.CatergoryListPanel.SetActive(false);
                    GameController.Instance.MultiScreenPanel.SetActive(true);
                }
            // Each pane block runs when it is the selected pane or already has a saved channel, so
            // saved panes restart on every click, even when intMultiScreen is 0. Example:
            // intMultiScreen 2 with only MSPath1 set to "5" replays channel 5 in pane 1. Pane 2
            // gets the clicked channel and MSPath2 stores its index. ScreenNo is left at 2, and
            // "12" is appended to strScreenNo.
            if (GameController.Instance.intMultiScreen == 1 || !string.IsNullOrEmpty(PlayerPrefs.GetString("MSPath1")))
            {
            PlayerPrefs.SetInt("ScreenNo", 1);
            GameController.Instance.strScreenNo = GameController.Instance.strScreenNo + "1" ;
            AvailableChannel paneChannel;

            // An empty MSPath1 means the pane has no channel yet, so it takes the clicked channel
            // and stores its list index as a string. Otherwise the stored index is parsed back and
            // looked up in available_channels_LiveStream.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("MSPath1")))
                {
                    paneChannel = channel;
                    PlayerPrefs.SetString("MSPath1", GameController.Instance.CurrentUserChannels.available_channels_LiveStream.IndexOf(channel) + "");
                }
                else
                {
                    paneChannel = GameController.Instance.CurrentUserChannels.available_channels_LiveStream[int.Parse(PlayerPrefs.GetString("MSPath1"))];
                }


                GameController.Instance.MSProgressBar1.SetActive(true);
                GameController.Instance.MSErrorText1.SetActive(false);
                if (GameController.Instance.isArabic)
                {
                    GameController.Instance.MSChannelName1.text = ArabicFixer.Fix(paneChannel.name,false,false);
                }
                else
                {
                    GameController.Instance.MSChannelName1.text = paneChannel.name;
                }
                GameController.Instance.UMP_MultiScreen1.Path = CreateLiveVideoURL(paneChannel.stream_id + "", "live");
                GameController.Instance.UMP_MultiScreen1.Play();
                GameController.Instance.GetComponent<VideoPanelChannel>().StartEpgProcess(paneChannel);

                GameController.Instance.UMP_MultiScreen1.MS1intCounter = 0;
                GameController.Instance.MSFullScreen1.SetActive(true);
            }
            // Panes 2 to 4 repeat pane 1's rules with their own MSPath key and controls; ScreenNo
            // ends as the number of the last pane that ran.
            if (GameController.Instance.intMultiScreen == 2 || !string.IsNullOrEmpty(PlayerPrefs.GetString("MSPath2")))
            {
            PlayerPrefs.SetInt("ScreenNo", 2);
            GameController.Instance.strScreenNo = GameController.Instance.strScreenNo + "2";
            AvailableChannel paneChannel;
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("MSPath2")))
                {
                    paneChannel = channel;
                    PlayerPrefs.SetString("MSPath2", GameController.Instance.CurrentUserChannels.available_channels_LiveStream.IndexOf(channel) + "");
                }
                else
                {
                    paneChannel = GameController.Instance.CurrentUserChannels.available_channels_LiveStream[int.Parse(PlayerPrefs.GetString("MSPath2"))];
                }



                GameController.Instance.MSProgressBar2.SetActive(true);
                GameController.Instance.MSErrorText2.SetActive(false);
                GameController.Instance.MSChannelName2.text = GameController.Instance.isArabic ? ArabicFixer.Fix(paneChannel.name, false, false) : paneChannel.name;

                GameController.Instance.UMP_MultiScreen2.Path = CreateLiveVideoURL(paneChannel.stream_id + "", "live");
                GameController.Instance.UMP_MultiScreen2.Play();
                GameController.Instance.GetComponent<VideoPanelChannel>().StartEpgProcess(paneChannel);
                GameController.Instance.UMP_MultiScreen2.MS2intCounter = 0;
                GameController.Instance.MSFullScreen2.SetActive(true);
            }
            if (GameController.Instance.intMultiScreen == 3 || !string.IsNullOrEmpty(PlayerPrefs.GetString("MSPath3")))
            {
            PlayerPrefs.SetInt("ScreenNo", 3);
            GameController.Instance.strScreenNo = GameController.Instance.strScreenNo + "3";
            AvailableChannel paneChannel;
                if (string.IsNullOrEmpty(PlayerPrefs.GetString("MSPath3")))
                {
                    paneChannel = channel;
                    PlayerPrefs.SetString("MSPath3", GameController.Instance.CurrentUserChannels.available_channels_LiveStream.IndexOf(channel) + "");
                }
                else
                {
                    paneChannel = GameController.Instance.CurrentUserChannels.available_channels_LiveStream[int.Parse(PlayerPrefs.GetString("MSPath3"))];
                }

                GameController.Instance.MSProgressBar3.SetActive(true);
                GameController.Instance.MSErrorText3.SetActive(false);
                GameController.Instance.MSChannelName3.text = GameController.Instance.isArabic ? ArabicFixer.Fix(paneChannel.name, false, false) : paneChannel.name;

                GameController.Instance.UMP_MultiScreen3.Path = CreateLiveVideoURL(paneChannel.stream_id + "", "live");
                GameController.Instance.UMP_MultiScreen3.Play();
                GameController.Instance.GetComponent<VideoPanelChannel>().StartEpgProcess(paneChannel);
                GameController.Instance.UMP_MultiScreen3.MS3intCounter = 0;
                GameController.Instance.MSFullScreen3.SetActive(true);
            }
            if (GameController.Instance.intMultiScreen == 4 || !string.IsNullOrEmpty(PlayerPrefs.GetString("MSPath4")))
            {
            PlayerPrefs.SetInt("ScreenNo", 4);
            GameController.Instance.strScreenNo = GameController.Instance.strScreenNo + "4";
            AvailableChannel paneChannel;
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("MSPath4")))
                {
                    paneChannel = channel;
                    PlayerPrefs.SetString("MSPath4", GameController.Instance.CurrentUserChannels.available_channels_LiveStream.IndexOf(channel) + "");
                }
                else
                {
                    paneChannel = GameController.Instance.CurrentUserChannels.available_channels_LiveStream[int.Parse(PlayerPrefs.GetString("MSPath4"))];
                }

                GameController.Instance.MSProgressBar4.SetActive(true);
                GameController.Instance.MSErrorText4.SetActive(false);
                GameController.Instance.MSChannelName4.text = GameController.Instance.isArabic ? ArabicFixer.Fix(paneChannel.name, false, false) : paneChannel.name;

                GameController.Instance.UMP_MultiScreen4.Path = CreateLiveVideoURL(paneChannel.stream_id + "", "live");
                GameController.Instance.UMP_MultiScreen4.Play();
                GameController.Instance.GetComponent<VideoPanelChannel>().StartEpgProcess(paneChannel);
                GameController.Instance.UMP_MultiScreen4.MS4intCounter = 0;
                GameController.Instance.MSFullScreen4.SetActive(true);
            }
            // This is the only yield, so everything above runs within the StartCoroutine call.
            yield return new WaitForSeconds(0.0f);
        
    }



    /// <summary>
    /// With no PlayerSteamFormat saved, a live URL is server/username/password/streamID with no API
    /// segment or extension, and any other API gets server/api/username/password/streamID.ts. With
    /// a format saved, every API gets server/api/username/password/streamID followed by that
    /// format. For example, stream 42 with ".m3u8" gives server/live/username/password/42.m3u8.
    /// Every call in this class passes "live".
    /// </summary>
    string CreateLiveVideoURL(string streamID, string api)
    {

        if (string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerSteamFormat")))
        {
            if (api == "live")
                return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + GameController.Instance.CurrentUserData.user_info.username + "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID;
            else
                return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username + "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID + ".ts";
        }
        else
        {
            // The logged copy has **** in place of the password.
            Debug.Log(( GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username + "/****/" + streamID + PlayerPrefs.GetString("PlayerSteamFormat")));
            return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username + "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID + PlayerPrefs.GetString("PlayerSteamFormat");
        }

    }

    /// <summary>
    /// Setting Play turns the btnCat image red when true and gives it the second colour when false;
    /// reading returns the backing field.
    /// </summary>
    public bool Play
    {
        get
        {
            return play;
        }
        set
        {
            play = value;
            if (play)
            {
                btnCat.GetComponent<Image>().color = Color.red;
            }
            else
            {
                btnCat.GetComponent<Image>().color = new Color32(1, 14, 22, 200);
            }
        }
    }
}
