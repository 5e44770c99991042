/*
 * Fills a series detail panel from GameController's current series stream and drives episode
 * playback on the UMP_Other player. While the panel is enabled, each SeriesInfoGetSuccessfully
 * event runs Init, which sets the text fields, the favourite buttons, the rating stars and the
 * images, and rebinds the season and favourite buttons. Favourite changes edit both the user's
 * channel list and the favourite data, then save each through DataHandler under a key made of the
 * username plus the server url. Episode navigation moves GameController.EpisodeIndex and starts a
 * coroutine that, at the end of the frame, plays the episode at that index. Images are downloaded
 * once and then read back from a file cache in persistentDataPath.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ArabicSupport;

public class SeriesInformation : MonoBehaviour
{

    /// <summary>
    /// The episode last sent to the player; the next and previous methods save its watch time, and
    /// PlayVideo restores the index from it when there is no next episode.
    /// </summary>
    private Episode mEpisode;
    /// <summary>
    /// Set in Awake, so a SeriesInformation that wakes later replaces an earlier one.
    /// </summary>
    public static SeriesInformation Instance;
    [SerializeField] private Text SeriesName, Description, DirectedBy, Releasedate, Genre, StarCast;
    [SerializeField] private Image SeriesImage, backdropImage;
    /// <summary>
    /// Star images in the order RatingUI fills them, starting at index 0.
    /// </summary>
    [SerializeField] private Image[] SeriesRating;
    [SerializeField] private Sprite fullstar, halfStar;
    /// <summary>
    /// Found in OnEnable; Init and the favourite coroutines read the user's channels and favourites
    /// through it, while the other members use GameController.Instance.
    /// </summary>
    private GameController gameController;
    [SerializeField] private Button AddToFavBtn, RemoveToFavBtn, SeasonButton;
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a hidden panel is never updated, and
    /// Init is not attached twice across enable cycles.
    /// </summary>
    private void OnEnable()
    {
        gameController = FindObjectOfType<GameController>();
        gameController.SeriesInfoGetSuccessfully += Init;
    }
    private void OnDisable()
    {
        gameController.SeriesInfoGetSuccessfully -= Init;
    }

    /// <summary>
    /// Reads every value from currentAvailableChannel_Stream, so that field must be set before the
    /// event is raised.
    /// </summary>
    private void Init()
    {
        // Starts with the add button showing; the loop switches to the remove button if the
        // current series is already in the first series category, which is the list AddToFav adds
        // to.
        AddToFavBtn.gameObject.SetActive(true);
        RemoveToFavBtn.gameObject.SetActive(false);
        foreach (AvailableChannel_Stream series in gameController.CurrentUserChannels.categories_SeriesStream[0].availableChannel_Stream)
        {
            if (series == gameController.currentAvailableChannel_Stream)
            {
                AddToFavBtn.gameObject.SetActive(false);
                RemoveToFavBtn.gameObject.SetActive(true);
            }
        }
        // Kept hidden until GetSprite has loaded the new cover, so the previous cover does not
        // appear in the meantime.
        SeriesImage.gameObject.SetActive(false);

        if (GameController.Instance.isArabic)
        {
            // The name goes through ArabicFixer only when isArabic is set, while plot, director,
            // genre and cast always go through it.
            SeriesName.text = ArabicFixer.Fix(GameController.Instance.currentAvailableChannel_Stream.name);
        }
        else
        {
            SeriesName.text = GameController.Instance.currentAvailableChannel_Stream.name;
        }

        // An empty plot clears the text, whereas the other fields show N/A.
        if (string.IsNullOrEmpty(GameController.Instance.currentAvailableChannel_Stream.plot))
        {
            Description.text = "";
        }
        else
        {
            Description.text = ArabicFixer.Fix(GameController.Instance.currentAvailableChannel_Stream.plot,true,false);
        }
        // Rebuilds the canvas layout at once, so sizes that depend on the new description text are
        // current within this frame.
        Canvas.ForceUpdateCanvases();

        if (string.IsNullOrEmpty(GameController.Instance.currentAvailableChannel_Stream.director))
        {
            DirectedBy.text ="N/A";
        }
        else
        {
            DirectedBy.text = ArabicFixer.Fix(GameController.Instance.currentAvailableChannel_Stream.director, true, false);          
        }

        if (string.IsNullOrEmpty(GameController.Instance.currentAvailableChannel_Stream.releaseDate))
        {
            Releasedate.text = "N/A";
        }
        else
        {
            // The release date is shown as given, without ArabicFixer.
            Releasedate.text = GameController.Instance.currentAvailableChannel_Stream.releaseDate;
        }

        if (string.IsNullOrEmpty(GameController.Instance.currentAvailableChannel_Stream.genre))
        {
            Genre.text = "N/A";
        }
        else
        {
            Genre.text = ArabicFixer.Fix(GameController.Instance.currentAvailableChannel_Stream.genre, true, false);            
        }

        if (string.IsNullOrEmpty(GameController.Instance.currentAvailableChannel_Stream.cast))
        {
            StarCast.text = "N/A";
        }
        else
        {
            StarCast.text = ArabicFixer.Fix(GameController.Instance.currentAvailableChannel_Stream.cast, true, false);
        }

        // RatingUI hides every star before drawing; without a rating it draws none, so the
        // previous series' stars do not stay.
        if (!string.IsNullOrEmpty(GameController.Instance.currentAvailableChannel_Stream.rating))
        {
            RatingUI(GameController.Instance.currentAvailableChannel_Stream.rating);
        }
        else
        {
            RatingUI("");
        }
        // Cleared so the previous series' backdrop is not shown while the new one loads.
        backdropImage.sprite = null;
        // Only the first backdrop path is used; a null list, an empty list or an empty first path
        // hides the backdrop.
        if ((GameController.Instance.currentAvailableChannel_Stream.backdrop_path != null)&&(GameController.Instance.currentAvailableChannel_Stream.backdrop_path.Count>0))
        {
            if (!string.IsNullOrEmpty(GameController.Instance.currentAvailableChannel_Stream.backdrop_path[0]))
            {
                StartCoroutine(GetSprite(GameController.Instance.currentAvailableChannel_Stream.backdrop_path[0], backdropImage));
                // Shown before the coroutine finishes; GetSprite hides it again if the download
                // reports an error.
                backdropImage.gameObject.SetActive(true);
            }
            else
            {
                backdropImage.gameObject.SetActive(false);
            }
        }
        else
        {
            backdropImage.gameObject.SetActive(false);
        }

        // An empty cover URL makes GetSprite return at once, so SeriesImage stays hidden.
        StartCoroutine(GetSprite(GameController.Instance.currentAvailableChannel_Stream.cover, SeriesImage));
        // Init runs on every series load, so clearing the listeners first keeps each button at a
        // single handler.
        SeasonButton.onClick.RemoveAllListeners();
        SeasonButton.onClick.AddListener(GetSeriesEpisode);

        AddToFavBtn.onClick.RemoveAllListeners();
        AddToFavBtn.onClick.AddListener(OnClickAddToFav);

        RemoveToFavBtn.onClick.RemoveAllListeners();
        RemoveToFavBtn.onClick.AddListener(OnClickRemoveToFav);

        Canvas.ForceUpdateCanvases();
        

    }

    void OnClickAddToFav()
    {
        StartCoroutine(AddToFav());
    }


    /// <summary>
    /// Adds the current series to both the first series category and FavSeries, then writes each
    /// into its saved dictionary. There is no duplicate check here; this method and Init swap the
    /// buttons so that Add shows only while the series is absent from that category. All saving
    /// happens before the zero-second yield.
    /// </summary>
    IEnumerator AddToFav()
    {
        gameController.CurrentUserChannels.categories_SeriesStream[0].availableChannel_Stream.Add(GameController.Instance.currentAvailableChannel_Stream);

        var channelInfo = DataHandler.GetChannelInfo();
        // The key is the username followed directly by the server url, so data is kept per account
        // per server, and the whole object replaces any earlier entry.
        channelInfo[gameController.CurrentUserData.user_info.username + gameController.CurrentUserData.server_info.url] = gameController.CurrentUserChannels;
        DataHandler.SaveUsers_ChannelInfo(channelInfo);

        var FavInfo = DataHandler.GetFavInfo();
        gameController.CurrentFavData.FavSeries.Add(GameController.Instance.currentAvailableChannel_Stream);
        FavInfo[gameController.CurrentUserData.user_info.username + gameController.CurrentUserData.server_info.url] = gameController.CurrentFavData;
        DataHandler.SaveFav(FavInfo);
        AddToFavBtn.gameObject.SetActive(false);
        RemoveToFavBtn.gameObject.SetActive(true);
        yield return new WaitForSeconds(0);
    }
    void OnClickRemoveToFav()
    {
        StartCoroutine(RemoveToFav());
    }

    IEnumerator RemoveToFav()
    {
        // Mirrors AddToFav: removes the series from the same two lists, saves both under the same
        // key and swaps the buttons back.
        gameController.CurrentUserChannels.categories_SeriesStream[0].availableChannel_Stream.Remove(GameController.Instance.currentAvailableChannel_Stream);
        var channelInfo = DataHandler.GetChannelInfo();
        channelInfo[gameController.CurrentUserData.user_info.username + gameController.CurrentUserData.server_info.url] = gameController.CurrentUserChannels;
        DataHandler.SaveUsers_ChannelInfo(channelInfo);

        var FavInfo = DataHandler.GetFavInfo();
        gameController.CurrentFavData.FavSeries.Remove(GameController.Instance.currentAvailableChannel_Stream);
        FavInfo[gameController.CurrentUserData.user_info.username + gameController.CurrentUserData.server_info.url] = gameController.CurrentFavData;
        DataHandler.SaveFav(FavInfo);
        AddToFavBtn.gameObject.SetActive(true);
        RemoveToFavBtn.gameObject.SetActive(false);
        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Bound to the season button by Init; if CurrentCategories has no episodes, it does nothing
    /// and the info panel stays open.
    /// </summary>
    private void GetSeriesEpisode()
    {
        if (GameController.Instance.CurrentCategories.availableEpisode.Count > 0)
        {
            GameController.Instance.ScreenHandlerInstance.SeriesInfoPanel.SetActive(false);
            GameController.Instance.ScreenHandlerInstance.OpenCatergotyListPanel("Episode");
        }
    }

    /// <summary>
    /// After half a second, plays currentEpisodes and sets EpisodeIndex to that episode's position
    /// in CurrentCategories.availableEpisode, which is the index the next and previous methods step
    /// from.
    /// </summary>
    public IEnumerator SetVideo()
    {
        yield return new WaitForSeconds(0.5f);
        GameController.Instance.UIControllerInstance.PlayToFullScreenToggle(true);
        GameController.Instance.UIControllerInstance.PlayerProgressBar.SetActive(true);
        GameController.Instance.UIControllerInstance.PlayerErrorText.SetActive(false);
        GameController.Instance.EpisodeIndex = GameController.Instance.CurrentCategories.availableEpisode.IndexOf(GameController.Instance.currentEpisodes);
        GameController.Instance.umpPlayerObj_Other.SetActive(true);
        if (GameController.Instance.isArabic)
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = ArabicFixer.Fix(GameController.Instance.currentEpisodes.title);
        }
        else
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = GameController.Instance.currentEpisodes.title;
        }

        GameController.Instance.UMP_Other.Path = CreateVideoURL(GameController.Instance.currentEpisodes.id+"", "series", GameController.Instance.currentEpisodes.container_extension);
        GameController.Instance.UMP_Other.Play();
        // Stored so that SetNextVideo and SetPreviousVideo can save watch progress for this
        // episode before switching.
        mEpisode = GameController.Instance.currentEpisodes;
    }


    /// <summary>
    /// Saves the playing episode's watch time, then raises EpisodeIndex after starting PlayVideo;
    /// because PlayVideo waits for the end of the frame, it reads the new index. Example: at index
    /// 2 of 5 episodes, index 3 plays; at index 4 the index becomes 5, nothing plays, and PlayVideo
    /// sets it back to 4.
    /// </summary>
    public void SetNextVideo()
    {
        // Relies on mEpisode having been set by SetVideo or an earlier next or previous step.
        GameController.Instance.SaveRecentWatch("EPISODE", Convert.ToInt32(mEpisode.id), GameController.Instance.dblPlayedTimeBack);

        GameController.Instance.UIControllerInstance.PlayerProgressBar.SetActive(true);
        GameController.Instance.UIControllerInstance.PlayerErrorText.SetActive(false);
        // Also stops image loads and any earlier play coroutine still waiting on this component,
        // so only the latest request starts playback.
        StopAllCoroutines();
        StartCoroutine(PlayVideo());
        GameController.Instance.EpisodeIndex +=1;
        
    }

    IEnumerator PlayVideo()
    {
        yield return new WaitForEndOfFrame();
        // Past the end, nothing plays and the index returns to mEpisode's position, so pressing
        // next on the last episode keeps it there.
        if (GameController.Instance.CurrentCategories.availableEpisode.Count > GameController.Instance.EpisodeIndex)
        {
            mEpisode = GameController.Instance.CurrentCategories.availableEpisode[GameController.Instance.EpisodeIndex];
            GameController.Instance.currentEpisodes = mEpisode;

            if (GameController.Instance.isArabic)
            {
                GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = ArabicFixer.Fix(GameController.Instance.currentEpisodes.title);
                
            }
            else
            {
                GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = GameController.Instance.currentEpisodes.title;
            }
            GameController.Instance.umpPlayerObj_Other.SetActive(true);
            GameController.Instance.UMP_Other.Path = CreateVideoURL(GameController.Instance.currentEpisodes.id + "", "series", GameController.Instance.currentEpisodes.container_extension);
            GameController.Instance.UMP_Other.Play();
        }
        else
        {
            GameController.Instance.EpisodeIndex = GameController.Instance.CurrentCategories.availableEpisode.IndexOf(mEpisode);
        }
    }

    /// <summary>
    /// Works like SetNextVideo but lowers the index, never below 0. Example: at index 0 the index
    /// stays 0 and the first episode plays again.
    /// </summary>
    public void SetPreviousVideo()
    {
        GameController.Instance.SaveRecentWatch("EPISODE", Convert.ToInt32(mEpisode.id), GameController.Instance.dblPlayedTimeBack);
        GameController.Instance.UIControllerInstance.PlayerProgressBar.SetActive(true);
        GameController.Instance.UIControllerInstance.PlayerErrorText.SetActive(false);
        StopAllCoroutines();
        StartCoroutine(PlayPreviousVideo());

        if (GameController.Instance.EpisodeIndex > 0)
        {
            GameController.Instance.EpisodeIndex -= 1;
        }
        else
        {
            GameController.Instance.EpisodeIndex = 0;
        }
    }

    IEnumerator PlayPreviousVideo()
    {
        yield return new WaitForEndOfFrame();
        // Runs at the end of the frame, so it reads the index SetPreviousVideo has already
        // lowered.
        mEpisode = GameController.Instance.CurrentCategories.availableEpisode[GameController.Instance.EpisodeIndex];
        GameController.Instance.currentEpisodes = mEpisode;
        if (GameController.Instance.isArabic)
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = ArabicFixer.Fix(GameController.Instance.currentEpisodes.title);
            
        }
        else
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = GameController.Instance.currentEpisodes.title;
        }
        GameController.Instance.umpPlayerObj_Other.SetActive(true);
        GameController.Instance.UMP_Other.Path = CreateVideoURL(GameController.Instance.currentEpisodes.id + "", "series", GameController.Instance.currentEpisodes.container_extension);
        GameController.Instance.UMP_Other.Play();
    }

    /// <summary>
    /// Builds serverurl/api/username/password/streamID.extension; for example, api "series", id
    /// "12" and extension "mkv" end in /series/username/password/12.mkv. The log prints the same
    /// URL with a fixed mask in place of the password.
    /// </summary>
    string CreateVideoURL(string streamID, string api, string extension)
    {
        Debug.Log(GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username + "/***/" + streamID + "." + extension);
        return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username + "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID + "." + extension;
    }

    /// <summary>
    /// Loads an image into img, from the disk cache when a file exists for the URL and otherwise by
    /// download. A download error hides img; success shows it and caches the texture. An empty URL
    /// returns without touching img.
    /// </summary>
    IEnumerator GetSprite(string url, Image img)
    {
        if (string.IsNullOrEmpty(url))
            yield break;

        if (!IsImageCached(ResolvePath(url)))
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                img.gameObject.SetActive(false);
            }
            else
            {
                Texture2D texture = www.texture;
                // The rect covers the whole texture, and the (0,0) pivot puts the sprite's origin
                // at its bottom-left corner.
                img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
                img.gameObject.SetActive(true);
                yield return new WaitForSeconds(0);
                // Saves under the name ResolvePath gives, so the next request for this URL takes
                // the file branch. The file holds PNG bytes under a .jpg name, and
                // Texture2D.LoadImage reads either format.
                StartCoroutine(SaveImageToCache(texture, url));
            }
        }
        else
        {
            // Produces the same name as ResolvePath: slashes, dots and colons are removed and .jpg
            // is appended, so "x:/y.z" becomes "xyz.jpg".
            string fileName = url.Replace("/", "");
            fileName = fileName.Replace(".", "");
            fileName = fileName.Replace(":", "");
            fileName += ".jpg";
            byte[] txByte = File.ReadAllBytes(Application.persistentDataPath + "/" + fileName);
            // LoadImage replaces the 50x50 size with the stored image's size.
            Texture2D _texture = new Texture2D(50, 50);
            _texture.LoadImage(txByte);
            _texture.Apply(updateMipmaps: true);
            img.sprite = Sprite.Create(_texture, new Rect(0, 0, _texture.width, _texture.height), new Vector2(0.0f, 0.0f));
            img.gameObject.SetActive(true);
            yield return new WaitForSeconds(0);
        }
    }

    /// <summary>
    /// Takes a full path as built by ResolvePath, not a URL.
    /// </summary>
    bool IsImageCached(string fileName)
    {
        if (!File.Exists(fileName))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Writes the texture as PNG bytes to the cache path for the URL passed in as fileName, and
    /// skips URLs that already have a file.
    /// </summary>
    IEnumerator SaveImageToCache(Texture2D tex, string fileName)
    {
        byte[] bytes = tex.EncodeToPNG();
        if (!File.Exists(ResolvePath(fileName)))
        {
            FileStream fileStream = File.Open(ResolvePath(fileName), FileMode.OpenOrCreate);
            var binary = new BinaryWriter(fileStream);
            binary.Write(bytes);
            binary.Close();
            fileStream.Close();
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Maps a URL to one flat file in persistentDataPath; for example, "x:/y.z" gives
    /// persistentDataPath/xyz.jpg.
    /// </summary>
    string ResolvePath(string fileName)
    {
        fileName = fileName.Replace("/", "");
        fileName = fileName.Replace(".", "");
        fileName = fileName.Replace(":", "");
        return Application.persistentDataPath + "/" + fileName + ".jpg";
    }

    /// <summary>
    /// Expects a 10-point rating such as "7.5" or "7.5/10", halved into stars (7.5 gives 3.75). A
    /// non-zero fraction of a star adds one star: up to a half gives a half star, above a half a
    /// full star. So "7.0" shows 3.5 stars, "7.5" shows 4 and "8.0" shows 4. An unparsable
    /// rating gives no stars.
    /// </summary>
    void RatingUI(string rating)
    {
        // Hides every star first, so a lower rating does not leave stars from an earlier one.
        for (int j = 0; j < SeriesRating.Length; j++)
        {
            SeriesRating[j].gameObject.SetActive(false);
        }
        float stars = 0;
        // Only the text before the first '/' is parsed, using invariant culture so '.' is always
        // the decimal mark whatever the device locale.
        float.TryParse(rating.Split('/')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out stars);
        stars = stars / 2;
        // The cast truncates, so 3.75 gives 3 full stars and a remainder of 0.75.
        int fullStarCount = (int)stars;
        for (int i = 0; i < fullStarCount; i++)
        {
            SeriesRating[i].sprite = fullstar;
            SeriesRating[i].gameObject.SetActive(true);
        }
        float decimalRating = stars - fullStarCount;
        if (decimalRating != 0)
        {
            // SeriesRating needs at least fullStarCount+1 images here. For example, "9.5"
            // uses index 4.
            SeriesRating[fullStarCount].gameObject.SetActive(true);
            // Example: 6.8 gives 3.4 stars, and the 0.4 remainder picks halfStar; 7.6 gives 3.8,
            // and the 0.8 remainder picks fullstar.
            if (decimalRating <= 0.5f)
            {
                SeriesRating[fullStarCount].sprite = halfStar;
            }
            else
            {
                SeriesRating[fullStarCount].sprite = fullstar;
            }
        }
    }
}
