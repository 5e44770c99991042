/*
 * Draws one row of up to four movies in the movie infinity scroll and handles each slot's play and
 * info buttons. Slot k of row Index shows MoviesChannel[Index * 4 + k] from
 * IPTVInfinityMovie.Instance, with its upper-case name and a poster. GetSprite takes the poster
 * from the PNG file cache under persistentDataPath, or downloads it and then caches it. Play
 * buttons make the slot's movie GameController's current channel and call CheckRecentWatch with
 * "MOVIES". Info buttons show the progress bar and request the movie's details through Movie_Info.
 */
using ArabicSupport;
using OneP.InfinityScrollView;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class IPTVMovieItems : InfinityBaseItem
{

    /// <summary>
    /// Placeholder poster during loads and for movies with no icon; GetSprite never destroys it.
    /// </summary>
    public Sprite spriteDefault;

    public GameObject item1;
    public Text text1;
    public Image avatar1;

    public GameObject item2;
    public Text text2;
    public Image avatar2;

    public GameObject item3;
    public Text text3;
    public Image avatar3;

    public GameObject item4;
    public Text text4;
    public Image avatar4;

    int total;

    /// <summary>
    /// A slot is shown only when its list position _index * 4 + k is below the total and the list
    /// is not empty. With 10 movies, row 2 covers positions 8 to 11, so slots 1 and 2 show movies 8
    /// and 9 and slots 3 and 4 are hidden. StopAllCoroutines first cancels poster loads left from
    /// the row's previous contents.
    /// </summary>
    public override void Reload(InfinityScrollView _infinity, int _index)
    {
        base.Reload(_infinity, _index);
        StopAllCoroutines();
        // The total is read again on each Reload, so rows follow the latest
        // IPTVInfinityMovie.Reload.
        total = IPTVInfinityMovie.Instance.GetTotalItem();

        if ((_index * 4) < total)
        {

            // Guards the list lookups when MoviesChannel is empty.
            if (IPTVInfinityMovie.Instance.MoviesChannel.Count > 0)
            {
                if (GameController.Instance.isArabic)
                {
                    text1.text = ArabicFixer.Fix(IPTVInfinityMovie.Instance.MoviesChannel[Index * 4].name.ToUpper());
                }
                else
                {
                    text1.text = IPTVInfinityMovie.Instance.MoviesChannel[Index * 4].name.ToUpper();
                }
                
                if (!string.IsNullOrEmpty(IPTVInfinityMovie.Instance.MoviesChannel[Index * 4].stream_icon))
                {

                    StartCoroutine(GetSprite(IPTVInfinityMovie.Instance.MoviesChannel[Index * 4].stream_icon, avatar1));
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
        if ((_index * 4) + 1 < total)
        {

            if (IPTVInfinityMovie.Instance.MoviesChannel.Count > 0)
            {
                if (GameController.Instance.isArabic)
                {
                    text2.text = ArabicFixer.Fix(IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 1].name.ToUpper());
                }
                else
                {
                    text2.text = IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 1].name.ToUpper();
                }

                

                if (!string.IsNullOrEmpty(IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 1].stream_icon))
                {

                    StartCoroutine(GetSprite(IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 1].stream_icon, avatar2));
                }
                else
                {
                    avatar2.sprite = spriteDefault;
                }
                item2.SetActive(true);
            }
            else
            {
                item2.SetActive(false);
            }
        }
        else
        {
            item2.SetActive(false);
        }

        if ((_index * 4) + 2 < total)
        {

            if (IPTVInfinityMovie.Instance.MoviesChannel.Count > 0)
            {
                if (GameController.Instance.isArabic)
                {
                    text3.text = ArabicFixer.Fix(IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 2].name.ToUpper());
                }
                else
                {
                    text3.text = IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 2].name.ToUpper();
                }
                

                if (!string.IsNullOrEmpty(IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 2].stream_icon))
                {

                    StartCoroutine(GetSprite(IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 2].stream_icon, avatar3));
                }
                else
                {
                    avatar3.sprite = spriteDefault;
                }
                item3.SetActive(true);
            }
            else
            {
                item3.SetActive(false);
            }
        }
        else
        {
            item3.SetActive(false);
        }


        if ((_index * 4) + 3 < total)
        {

            if (IPTVInfinityMovie.Instance.MoviesChannel.Count > 0)
            {
                if (GameController.Instance.isArabic)
                {
                    text4.text = ArabicFixer.Fix(IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 3].name.ToUpper());
                }
                else
                {
                    text4.text = IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 3].name.ToUpper();
                }

                if (!string.IsNullOrEmpty(IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 3].stream_icon))
                {

                    StartCoroutine(GetSprite(IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 3].stream_icon, avatar4));
                }
                else
                {
                    avatar4.sprite = spriteDefault;
                }
                item4.SetActive(true);
            }
            else
            {
                item4.SetActive(false);
            }
        }
        else
        {
            item4.SetActive(false);
        }
    }

    /// <summary>
    /// Follows the same cache flow as the live channel rows. The default sprite shows until a
    /// cached file is read or a download succeeds, and a downloaded poster is written to the cache
    /// only if no file exists for it yet.
    /// </summary>
    IEnumerator GetSprite(string url, Image img)
    {
        // The sprite and texture made for this image's previous load are released first.
        if (img.sprite != null && img.sprite != spriteDefault) { Destroy(img.sprite.texture); Destroy(img.sprite); }
        img.sprite = spriteDefault;
        if (!IsImageCached(url))
        {

            WWW www = new WWW(url);
            yield return www;
            // An error or an empty body leaves the default sprite in place.
            if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            {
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
            var bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + fileName);
            var texture = new Texture2D(50, 50);
            texture.LoadImage(bytes);
            texture.Apply();
            img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            img.gameObject.SetActive(true);
        }

    }

    private bool IsImageCached(string fileName)
    {
        if (!File.Exists(ResolvePath(fileName)))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Writes only when the file is missing; the parameter receives the poster URL, which
    /// ResolvePath maps to the file.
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
    /// GetSprite builds this path inline for reads, so both mappings must stay the same.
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
    /// Buttons 1 to 4 pick slots 0 to 3 of this row. The movie is read from the list at click time,
    /// so it matches whatever the row currently shows.
    /// </summary>
    public void OnPlayButtonClick1()
    {
        GameController.Instance.currentAvailableChannel = IPTVInfinityMovie.Instance.MoviesChannel[Index * 4];
        GameController.Instance.CheckRecentWatch("MOVIES");

    }

    public void OnPlayButtonClick2()
    {
        GameController.Instance.currentAvailableChannel = IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 1];
        GameController.Instance.CheckRecentWatch("MOVIES");

    }

    public void OnPlayButtonClick3()
    {
        GameController.Instance.currentAvailableChannel = IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 2];
        GameController.Instance.CheckRecentWatch("MOVIES");

    }

    public void OnPlayButtonClick4()
    {
        GameController.Instance.currentAvailableChannel = IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4) + 3];
        GameController.Instance.CheckRecentWatch("MOVIES");

    }

    /// <summary>
    /// Each info button shows the progress bar and then starts ShowInfo with its slot offset.
    /// </summary>
    public void OnInfoButtonClick1()
    {
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(true);
        StartCoroutine(ShowInfo(0));

    }

    public void OnInfoButtonClick2()
    {
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(true);
        StartCoroutine(ShowInfo(1));

    }
    public void OnInfoButtonClick3()
    {
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(true);
        StartCoroutine(ShowInfo(2));

    }
    public void OnInfoButtonClick4()
    {
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(true);
        StartCoroutine(ShowInfo(3));

    }

    /// <summary>
    /// StopAllCoroutines also cancels poster loads still running on this row; the lines after it
    /// run before the coroutine's only yield. MovieIndex is the movie's position in the current
    /// category list, or -1 when it is not there. The details request passes stream_id as a string.
    /// </summary>
    IEnumerator ShowInfo(int itemNo)
    {
        StopAllCoroutines();
        GameController.Instance.blnShowMovieInfo = true;
        AvailableChannel channel = IPTVInfinityMovie.Instance.MoviesChannel[(Index * 4)+ itemNo];
        GameController.Instance.MovieIndex = GameController.Instance.CurrentCategories.availableChannel.IndexOf(channel);
        GameController.Instance.currentAvailableChannel = channel;
        GameController.Instance.APIhandlerInstance.Movie_Info(channel.stream_id + "");
        yield return new WaitForSeconds(0.0f);

    }


}
