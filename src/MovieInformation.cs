/*
 * Fills a movie details screen from the controller's current channel and its fetched info each
 * time the controller raises MovieInfoGetSuccessfully. It also lets the user add or remove that
 * movie from favourites, writing both the channel list and the favourites list to device storage
 * under a key of username plus server URL. Poster and backdrop images are loaded by coroutine and
 * cached as files under persistentDataPath, so later views read them from disk. Playback methods
 * build a stream URL from the server info and the channel's stream id and extension, then hand it
 * to the player. Next and previous move MovieIndex through the current category and play the
 * channel found there, and text passes through ArabicFixer whenever isArabic is set.
 */
using ArabicSupport;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public class MovieInformation : MonoBehaviour
{
    /// <summary>
    /// Channel picked by the next and previous playback coroutines, which also write it back as the
    /// controller's currentAvailableChannel.
    /// </summary>
    AvailableChannel mChannel;

    #region Info UI

    [SerializeField]
    private Text MovieName;
    [SerializeField]
    private Text Description;
    [SerializeField]
    private Text DirectedBy;
    [SerializeField]
    private Text Duration;
    [SerializeField]
    private Text Releasedate;
    [SerializeField]
    private Text Genre;
    [SerializeField]
    private Text StarCast;
    [SerializeField]
    private Image movieImage;
    [SerializeField]
    private Image backdropImage;
    [SerializeField]
    private Image[] MovieRating;
    [SerializeField]
    private Sprite blankMovieImg;
    [SerializeField]
    private Sprite fullstar;
    [SerializeField]
    private Sprite halfStar;

    #endregion

    /// <summary>
    /// Found in OnEnable and used for the event subscription, the user's channel and favourite
    /// lists and the current channel; other reads go through GameController.Instance.
    /// </summary>
    private GameController gameController;
    [SerializeField] private Button play_Btn;
    [SerializeField] private Button AddToFavBtn;
    [SerializeField] private Button RemoveToFavBtn;

    private void Awake()
    {

    }

    /// <summary>
    /// Subscribes on each enable, and OnDisable removes the same handler from the controller found
    /// here, so only one subscription is live at a time and a disabled screen ignores new movie
    /// info.
    /// </summary>
    private void OnEnable()
    {
        gameController = FindObjectOfType<GameController>();
        gameController.MovieInfoGetSuccessfully += Init;
    }

    private void OnDisable()
    {
        gameController.MovieInfoGetSuccessfully -= Init;
    }

    /// <summary>
    /// Rebuilds the whole screen from currentAvailableChannel and currentMovieInfo, so both must be
    /// set before MovieInfoGetSuccessfully fires. Empty fields fall back to "N/A" text, a blank
    /// rating or hidden images.
    /// </summary>
    private void Init()
    {

        // Starts in the not-favourite state. The loop below flips the buttons if the current
        // channel is found in the first movie category of the user's channels, which AddToFav and
        // RemoveToFav keep in step with the favourites.
        AddToFavBtn.gameObject.SetActive(true);
        RemoveToFavBtn.gameObject.SetActive(false);

        foreach (AvailableChannel c in gameController.CurrentUserChannels.categories_Movie[0].availableChannel)
        {
            if (c == gameController.currentAvailableChannel)
            {
                AddToFavBtn.gameObject.SetActive(false);
                RemoveToFavBtn.gameObject.SetActive(true);

            }
        }

        movieImage.gameObject.SetActive(false);

        if (GameController.Instance.isArabic)
        {
            MovieName.text = ArabicFixer.Fix(gameController.currentAvailableChannel.name.ToUpper());
        }
        else
        {
            MovieName.text = gameController.currentAvailableChannel.name.ToUpper();
        }


        // Only non-blank descriptions go through ArabicFixer; a blank or null one is assigned as
        // it is.
        if (GameController.Instance.isArabic && !string.IsNullOrWhiteSpace(GameController.Instance.currentMovieInfo.info.description))
        {
            Description.text = ArabicFixer.Fix(GameController.Instance.currentMovieInfo.info.description);
        }
        else
        {
            Description.text = GameController.Instance.currentMovieInfo.info.description;
        }


        //Directed By
        if (string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.director))
        {
            DirectedBy.text = "N/A";
        }
        else
        {
            if (GameController.Instance.isArabic)
            {
                DirectedBy.text = ArabicFixer.Fix(GameController.Instance.currentMovieInfo.info.director);
            }
            else
            {
                DirectedBy.text = GameController.Instance.currentMovieInfo.info.director;
            }
        }


        //Duration
        if (string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.video.duration))
        {
            Duration.text = "N/A";
        }
        else
        {
            // Duration is a count of seconds parsed as a number, so "5400" becomes 01:30:00. Text
            // that is not a number makes Double.Parse throw here, and the rest of Init does not
            // run.
            TimeSpan t = TimeSpan.FromSeconds(Double.Parse(GameController.Instance.currentMovieInfo.info.video.duration));
            Duration.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
        }

        //Release Date
        if (string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.releasedate))
        {
            Releasedate.text = "N/A";
        }
        else
        {
            Releasedate.text = GameController.Instance.currentMovieInfo.info.releasedate;
        }


        //Genre
        if (string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.genre))
        {
            Genre.text = "N/A";
        }
        else
        {
            if (GameController.Instance.isArabic)
            {
                Genre.text = ArabicFixer.Fix(GameController.Instance.currentMovieInfo.info.genre);
            }
            else
            {
                Genre.text = GameController.Instance.currentMovieInfo.info.genre;
            }
        }


        //Cast
        if (string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.actors))
        {
            StarCast.text = "N/A";
        }
        else
        {
            if (GameController.Instance.isArabic)
            {
                StarCast.text = ArabicFixer.Fix(GameController.Instance.currentMovieInfo.info.actors);
            }
            else
            {
                StarCast.text = GameController.Instance.currentMovieInfo.info.actors;
            }

        }

        //Rating
        if (!string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.rating))
        {
            // Null and empty ratings both reach RatingUI as "", which draws no stars.
            RatingUI(GameController.Instance.currentMovieInfo.info.rating);
        }
        else
        {
            RatingUI("");
        }


        if (!string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.cover_big))
        {
            // The blank placeholder shows until the download in GetSprite replaces it.
            movieImage.sprite = blankMovieImg;
            movieImage.gameObject.SetActive(true);
            StartCoroutine(GetSprite(GameController.Instance.currentMovieInfo.info.cover_big, movieImage));
        }
        // When both images are present, movie_image is requested last, so it normally ends up on
        // movieImage. movieImage is hidden only when neither is present.
        if (!string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.movie_image))
        {
            movieImage.sprite = blankMovieImg;
            StartCoroutine(GetSprite(GameController.Instance.currentMovieInfo.info.movie_image, movieImage));
            movieImage.gameObject.SetActive(true);
        }
        else if (string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.cover_big))
        {
            movieImage.gameObject.SetActive(false);
        }

        // Cleared so the previous movie's backdrop is not left on screen while the new one loads
        // or when none is given.
        backdropImage.sprite = null;


        // Only the first entry of backdrop_path is used; an empty list or an empty first entry
        // hides the backdrop.
        if (GameController.Instance.currentMovieInfo.info.backdrop_path.Count > 0)
        {
            if (!string.IsNullOrEmpty(GameController.Instance.currentMovieInfo.info.backdrop_path[0]))
            {
                StartCoroutine(GetSprite(GameController.Instance.currentMovieInfo.info.backdrop_path[0], backdropImage));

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

        // Removing old listeners first keeps one handler per button. Without it, each Init would
        // add another handler and one click would run the action several times.
        AddToFavBtn.onClick.RemoveAllListeners();
        AddToFavBtn.onClick.AddListener(OnClickAddToFav);

        RemoveToFavBtn.onClick.RemoveAllListeners();
        RemoveToFavBtn.onClick.AddListener(OnClickRemoveToFav);

    }

    /// <summary>
    /// Adds the current channel to the first movie category of the user's channels and to the
    /// favourites list. For each list it reads the whole stored dictionary, replaces the entry
    /// keyed by username plus server URL with the in-memory object and saves it back. List.Add
    /// keeps duplicates, so a channel added twice appears twice.
    /// </summary>
    async Task AddToFav()
    {
        //Save UserData On Phone       
        gameController.CurrentUserChannels.categories_Movie[0].availableChannel.Add(GameController.Instance.currentAvailableChannel);
        Dictionary<string, ServerAPIDATA> ChannelInfo =
            DataHandler.GetChannelInfo();
        ChannelInfo[gameController.CurrentUserData.user_info.username +
            gameController.CurrentUserData.server_info.url] = gameController.CurrentUserChannels;
        DataHandler.SaveUsers_ChannelInfo(ChannelInfo);

        Dictionary<string, FAVDATA> FavInfo =
            DataHandler.GetFavInfo();

        gameController.CurrentFavData.FavMovies.Add(GameController.Instance.currentAvailableChannel);
        FavInfo[gameController.CurrentUserData.user_info.username +
            gameController.CurrentUserData.server_info.url] = gameController.CurrentFavData;
        DataHandler.SaveFav(FavInfo);

        AddToFavBtn.gameObject.SetActive(false);
        RemoveToFavBtn.gameObject.SetActive(true);

        // Everything above runs synchronously before this first await, so both lists are saved
        // before the click handler yields.
        await Task.Delay(1);

    }

    /// <summary>
    /// Wraps AddToFav so it fits the parameterless button listener.
    /// </summary>
    async void OnClickAddToFav()
    {
        await AddToFav();
    }

    void OnClickRemoveToFav()
    {
        StartCoroutine(RemoveToFav());
    }

    /// <summary>
    /// Waits half a second, then mirrors AddToFav: it removes the current channel from the category
    /// list and the favourites, saves both dictionaries under the same key and swaps the buttons
    /// back. List.Remove drops only the first equal entry and does nothing when none is found.
    /// </summary>
    IEnumerator RemoveToFav()
    {
        //Save UserData On Phone      
        yield return new WaitForSeconds(0.5f);
        gameController.CurrentUserChannels.categories_Movie[0].availableChannel.Remove(GameController.Instance.currentAvailableChannel);
        Dictionary<string, ServerAPIDATA> ChannelInfo = DataHandler.GetChannelInfo();
        ChannelInfo[gameController.CurrentUserData.user_info.username + gameController.CurrentUserData.server_info.url] = gameController.CurrentUserChannels;
        DataHandler.SaveUsers_ChannelInfo(ChannelInfo);

        Dictionary<string, FAVDATA> FavInfo = DataHandler.GetFavInfo();

        gameController.CurrentFavData.FavMovies.Remove(GameController.Instance.currentAvailableChannel);
        FavInfo[gameController.CurrentUserData.user_info.username +
            gameController.CurrentUserData.server_info.url] = gameController.CurrentFavData;
        DataHandler.SaveFav(FavInfo);

        AddToFavBtn.gameObject.SetActive(true);
        RemoveToFavBtn.gameObject.SetActive(false);

    }

    /// <summary>
    /// Starts the current channel in the UMP_Other player at once: shows the full-screen player and
    /// progress bar, hides any error text, sets the player title and records the channel's position
    /// in CurrentCategories as MovieIndex. If the channel is not in that list, IndexOf gives -1, so
    /// a later SetNextVideo steps to index 0 and plays the first movie.
    /// </summary>
    public void SetVideo()
    {
        GameController.Instance.UIControllerInstance.PlayToFullScreenToggle(true);
        GameController.Instance.UIControllerInstance.PlayerProgressBar.SetActive(true);
        GameController.Instance.UIControllerInstance.PlayerErrorText.SetActive(false);
        GameController.Instance.MovieIndex = GameController.Instance.CurrentCategories.availableChannel.IndexOf(GameController.Instance.currentAvailableChannel);

        if (GameController.Instance.isArabic)
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = ArabicFixer.Fix(GameController.Instance.currentAvailableChannel.name);
        }
        else
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = GameController.Instance.currentAvailableChannel.name;
        }

        GameController.Instance.umpPlayerObj_Other.SetActive(true);
        GameController.Instance.UMP_Other.Path = CreateVideoURL(GameController.Instance.currentAvailableChannel.stream_id.ToString(), "movie", GameController.Instance.currentAvailableChannel.container_extension);
        GameController.Instance.UMP_Other.Play();
    }
    /// <summary>
    /// Runs the same steps as SetVideo after a 0.2 second wait. It then clears blnShowMovieInfo, so
    /// next and previous stop fetching movie info and refreshing this screen.
    /// </summary>
    public IEnumerator SetVideoMovie()
    {
        yield return new WaitForSeconds(0.2f);
        GameController.Instance.UIControllerInstance.PlayToFullScreenToggle(true);
        GameController.Instance.UIControllerInstance.PlayerProgressBar.SetActive(true);
        GameController.Instance.UIControllerInstance.PlayerErrorText.SetActive(false);
        GameController.Instance.MovieIndex = GameController.Instance.CurrentCategories.availableChannel.IndexOf(GameController.Instance.currentAvailableChannel);

        if (GameController.Instance.isArabic)
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = ArabicFixer.Fix(GameController.Instance.currentAvailableChannel.name);
        }
        else
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = GameController.Instance.currentAvailableChannel.name;
        }

        GameController.Instance.umpPlayerObj_Other.SetActive(true);
        GameController.Instance.UMP_Other.Path = CreateVideoURL(GameController.Instance.currentAvailableChannel.stream_id.ToString(), "movie", GameController.Instance.currentAvailableChannel.container_extension);
        GameController.Instance.UMP_Other.Play();
        GameController.Instance.blnShowMovieInfo = false;
    }
    /// <summary>
    /// Saves the watch position of the current channel before switching. PlayVideo waits for end of
    /// frame before reading MovieIndex, so the increment after StartCoroutine has already happened
    /// when it runs: from index 2 it plays index 3.
    /// </summary>
    public void SetNextVideo()
    {
        GameController.Instance.SaveRecentWatch("MOVIES", GameController.Instance.currentAvailableChannel.stream_id, GameController.Instance.dblPlayedTimeBack);
        GameController.Instance.UIControllerInstance.PlayerProgressBar.SetActive(true);
        GameController.Instance.UIControllerInstance.PlayerErrorText.SetActive(false);
        StartCoroutine(PlayVideo());
        GameController.Instance.MovieIndex = GameController.Instance.MovieIndex + 1;
    }

    IEnumerator PlayVideo()
    {
        yield return new WaitForEndOfFrame();

        // Past the end, the index is reset to the current channel's position.
        if (GameController.Instance.CurrentCategories.availableChannel.Count > GameController.Instance.MovieIndex)
        {
            mChannel = GameController.Instance.CurrentCategories.availableChannel[GameController.Instance.MovieIndex];
            gameController.currentAvailableChannel = mChannel;
            if (GameController.Instance.isArabic)
            {
                GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = ArabicFixer.Fix(mChannel.name);
            }
            else
            {
                GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = mChannel.name;
            }

            if (GameController.Instance.blnShowMovieInfo)
            {
                // Info is fetched again only while blnShowMovieInfo is set, which triggers
                // MovieInfoGetSuccessfully and refreshes this screen.
                GameController.Instance.APIhandlerInstance.Movie_Info(mChannel.stream_id.ToString());
            }
            GameController.Instance.UMP_Other.Path = CreateVideoURL(mChannel.stream_id.ToString(), "movie", mChannel.container_extension);
            GameController.Instance.UMP_Other.Play();

        }
        else
        {
            // The current channel stays as it is and nothing new is started, so on the last movie
            // a next request only saves the watch position and shows the progress bar.
            GameController.Instance.MovieIndex = GameController.Instance.CurrentCategories.availableChannel.IndexOf(GameController.Instance.currentAvailableChannel);
        }
    }

    /// <summary>
    /// Works like SetNextVideo but steps back, and the decrement also lands before
    /// PlayPreviousVideo reads the index. At index 0 the index stays 0, so the first movie is
    /// played again.
    /// </summary>
    public void SetPreviousVideo()
    {
        GameController.Instance.SaveRecentWatch("MOVIES", GameController.Instance.currentAvailableChannel.stream_id, GameController.Instance.dblPlayedTimeBack);
        GameController.Instance.UIControllerInstance.PlayerProgressBar.SetActive(true);
        GameController.Instance.UIControllerInstance.PlayerErrorText.SetActive(false);
        StartCoroutine(PlayPreviousVideo());

        if (GameController.Instance.MovieIndex > 0)
        {
            GameController.Instance.MovieIndex = GameController.Instance.MovieIndex - 1;
        }
        else
        {
            GameController.Instance.MovieIndex = 0;
        }
    }

    IEnumerator PlayPreviousVideo()
    {

        yield return new WaitForEndOfFrame();
        // Relies on MovieIndex lying within CurrentCategories.availableChannel; SetPreviousVideo
        // keeps it at 0 or above.
        mChannel = GameController.Instance.CurrentCategories.availableChannel[GameController.Instance.MovieIndex];
        if (GameController.Instance.blnShowMovieInfo)
        {
            GameController.Instance.APIhandlerInstance.Movie_Info(mChannel.stream_id.ToString());
        }
        gameController.currentAvailableChannel = mChannel;
        if (GameController.Instance.isArabic)
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = ArabicFixer.Fix(mChannel.name);
        }
        else
        {
            GameController.Instance.UIControllerInstance.OnPlayerMovieName.text = mChannel.name;
        }

        GameController.Instance.UMP_Other.Path = CreateVideoURL(mChannel.stream_id.ToString(), "movie", mChannel.container_extension);
        GameController.Instance.UMP_Other.Play();

    }

    /// <summary>
    /// Joins server URL, api segment, username, password, stream id and extension. For stream 42,
    /// api "movie" and extension "mkv", the result ends in
    /// "/movie/&lt;username&gt;/&lt;password&gt;/42.mkv". The logged copy puts asterisks in place
    /// of the password.
    /// </summary>
    private string CreateVideoURL(string streamID, string api, string extension)
    {

        Debug.Log(GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username + "/****/" + streamID + "." + extension);

        return GameController.Instance.CurrentUserData.server_info.serverurl + "/" + api + "/" + GameController.Instance.CurrentUserData.user_info.username + "/" + GameController.Instance.CurrentUserData.user_info.password + "/" + streamID + "." + extension;
    }

    //Getting PNG and JPG
    private IEnumerator GetSprite(string url, Image img)
    {
        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }

        // Looks for the file that ResolvePath derives from the URL. On a miss it downloads the
        // image, shows it and then caches it; on a hit it decodes the saved file. Each result goes
        // straight to img, so when two requests target the same Image, the one finishing last
        // wins.
        if (IsImageCached(ResolvePath(url)) == false)
        {
            WWW www = new WWW(url);

            yield return www;

            // An error status or an empty body is taken as a failed download, so nothing is shown
            // or cached for it.
            if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            {
                Texture2D tex = www.texture;
                // The rect covers the whole texture, and the (0,0) pivot is its bottom-left
                // corner.
                img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));

                yield return new WaitForSeconds(0);

                // Save Image in Phone
                StartCoroutine(SaveImageToCache(tex, url));
            }

        }
        else
        {

            // Load Image in Phone

            string fileName = url.Replace("/", "");
            fileName = fileName.Replace(".", "");
            fileName = fileName.Replace(":", "");
            fileName += ".jpg";

            // Uses the same name ResolvePath builds: "img/a.png" loses its slash, dot and colon
            // and gains ".jpg", giving "imgapng.jpg". The two must stay in step or cached files
            // are never read.
            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + fileName);

            // The 50 by 50 size is only a starting value, since LoadImage resizes the texture to
            // the decoded image. LoadImage reads PNG as well as JPG data, which matters because
            // the cache writes PNG bytes.
            Texture2D tex = new Texture2D(50, 50);

            tex.LoadImage(bytes);

            tex.Apply();

            img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));

            yield return new WaitForSeconds(0);
        }
    }

    /// <summary>
    /// Takes a full path as built by ResolvePath, not a bare file name.
    /// </summary>
    private bool IsImageCached(String fileName)
    {
        return File.Exists(fileName);
    }

    /// <summary>
    /// Encodes the downloaded texture as PNG and writes it to the path ResolvePath builds from the
    /// URL passed as fileName. The write is skipped if that file already exists.
    /// </summary>
    private IEnumerator SaveImageToCache(Texture2D tex, String fileName)
    {

        byte[] itemBGBytes = tex.EncodeToPNG();

        if (!File.Exists(ResolvePath(fileName)))
        {
            //Create it
            FileStream file = File.Open(ResolvePath(fileName), FileMode.OpenOrCreate);
            BinaryWriter binary = new BinaryWriter(file);

            binary.Write(itemBGBytes);
            binary.Close();
            file.Close();

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Turns a URL into a cache path by removing every slash, dot and colon and adding ".jpg". URLs
    /// that differ only in those characters share one file.
    /// </summary>
    private string ResolvePath(String fileName)
    {
        fileName = fileName.Replace("/", "");
        fileName = fileName.Replace(".", "");
        fileName = fileName.Replace(":", "");

        return Application.persistentDataPath + "/" + fileName + ".jpg";
    }

    private void RatingUI(string rating)
    {
        // Every slot is hidden first, so stars from the previous movie never remain.
        for (int i = 0; i < MovieRating.Length; i++)
        {
            MovieRating[i].gameObject.SetActive(false);
        }

        // Takes only the part before any '/', so "7.4/10" gives 7.4. The score is read as out of
        // ten and shown as up to five stars.
        float stars = 0;
        float.TryParse(rating.Split('/')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out stars);

        // Halving maps the ten-point score to stars: 7.4 becomes 3.7 and 7 becomes 3.5. A score
        // that does not parse leaves 0, so no stars show.
        stars /= 2;
        // The cast truncates toward zero, giving the number of whole stars: 3.7 gives 3.
        int FullStarNumber = (int)stars;

        for (int i = 0; i < FullStarNumber; i++)
        {
            MovieRating[i].sprite = fullstar;
            MovieRating[i].gameObject.SetActive(true);
        }

        // The fraction of a star adds one more star after the full ones: up to a half gives a
        // half star and more gives a full star. No fraction adds nothing, so "7.4" shows 4 full
        // stars, "7.0" shows 3 and a half, and "8.0" shows 4.
        float halfStarNumber = stars - FullStarNumber;
        if (halfStarNumber != 0)
        {
            // This slot is the one just after the last full star, so MovieRating needs at
            // least FullStarNumber + 1 entries whenever a fraction is present.
            MovieRating[FullStarNumber].gameObject.SetActive(true);
            if (halfStarNumber <= 0.5f)
            {
                MovieRating[FullStarNumber].sprite = halfStar;
            }
            else
            {
                MovieRating[FullStarNumber].sprite = fullstar;
            }
        }
    }

}
