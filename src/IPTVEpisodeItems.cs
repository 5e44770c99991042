/*
 * Shows a series' episodes four to a row in a recycled infinity-scroll row. Slots are bound to
 * entries Index*4 through Index*4+3 of the IPTVInfinityEpisode singleton's Episode list, and slots
 * past GetTotalItem are hidden. Each shown slot gets the upper-cased title and an image from
 * GetSprite, which reads a PNG cached under Application.persistentDataPath or downloads the image
 * and saves it there. A click stores the chosen episode as GameController.currentEpisodes and
 * calls CheckRecentWatch("EPISODE").
 */
using OneP.InfinityScrollView;
using OneP.Samples;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class IPTVEpisodeItems : InfinityBaseItem
{
    /// <summary>
    /// Placeholder set on each avatar while its image loads and kept when the download fails;
    /// GetSprite never destroys it.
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

    /// <summary>
    /// Copy of IPTVInfinityEpisode.GetTotalItem taken at each Reload. With 10 episodes, row 2 shows
    /// entries 8 and 9 and hides slots 3 and 4.
    /// </summary>
    private int total;
    public override void Reload(InfinityScrollView _infinity, int _index)
    {
        base.Reload(_infinity, _index);
        // Stops image coroutines left from this row's earlier binding, so a slow download cannot
        // write an old episode's picture into a reused slot.
        StopAllCoroutines();
        total = SingletonMono<IPTVInfinityEpisode>.Instance.GetTotalItem();
        if (_index * 4 < total && SingletonMono<IPTVInfinityEpisode>.Instance.Episode.Count > 0)
        {
            text1.text = SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4].title.ToUpper();
            // An episode whose info is null or whose movie_image is empty uses the cover of
            // GameController.currentAvailableChannel_Stream, so a coroutine starts for every shown
            // slot.
            if (SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4].info != null && !string.IsNullOrEmpty(SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4].info.movie_image))
            {
                StartCoroutine(GetSprite(SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4].info.movie_image, avatar1));
            }
            else
            {
                StartCoroutine(GetSprite(GameController.Instance.currentAvailableChannel_Stream.cover, avatar1));
            }
            item1.SetActive(true);
        }
        else
        {
            item1.SetActive(false);
        }

        // Same binding as slot 1 at offset 1; the remaining two blocks use offsets 2 and 3.
        if (_index * 4 + 1 < total && SingletonMono<IPTVInfinityEpisode>.Instance.Episode.Count > 0)
        {
            text2.text = SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 1].title.ToUpper();
            if (SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 1].info != null && !string.IsNullOrEmpty(SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 1].info.movie_image))
            {
                StartCoroutine(GetSprite(SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 1].info.movie_image, avatar2));
            }
            else
            {
                StartCoroutine(GetSprite(GameController.Instance.currentAvailableChannel_Stream.cover, avatar2));
            }
            item2.SetActive(true);
        }
        else
        {
            item2.SetActive(false);
        }

        if (_index * 4 + 2 < total && SingletonMono<IPTVInfinityEpisode>.Instance.Episode.Count > 0)
        {
            text3.text = SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 2].title.ToUpper();
            if (SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 2].info != null && !string.IsNullOrEmpty(SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 2].info.movie_image))
            {
                StartCoroutine(GetSprite(SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 2].info.movie_image, avatar3));
            }
            else
            {
                StartCoroutine(GetSprite(GameController.Instance.currentAvailableChannel_Stream.cover, avatar3));
            }
            item3.SetActive(true);
        }
        else
        {
            item3.SetActive(false);
        }

        if (_index * 4 + 3 < total && SingletonMono<IPTVInfinityEpisode>.Instance.Episode.Count > 0)
        {
            text4.text = SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 3].title.ToUpper();
            if (SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 3].info != null && !string.IsNullOrEmpty(SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 3].info.movie_image))
            {
                StartCoroutine(GetSprite(SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 3].info.movie_image, avatar4));
            }
            else
            {
                StartCoroutine(GetSprite(GameController.Instance.currentAvailableChannel_Stream.cover, avatar4));
            }
            item4.SetActive(true);
        }
        else
        {
            item4.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the placeholder first, then loads the image from the disk cache in the same frame or
    /// waits for a WWW download. A downloaded texture is wrapped in a full-size sprite with a
    /// bottom-left pivot and passed to SaveImageToCache without waiting.
    /// </summary>
    IEnumerator GetSprite(string url, Image img)//Getting Sprite from server for Movies Posters.
    {
        // The sprite and texture made for this image's previous load are released first.
        if (img.sprite != null && img.sprite != spriteDefault) { Destroy(img.sprite.texture); Destroy(img.sprite); }
        img.sprite = spriteDefault;
        if (!IsImageCached(url))
        {
            WWW www = new WWW(url);
            yield return www;
            // A request that reports an error or returns an empty body leaves the placeholder in
            // place and writes nothing to the cache.
            if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            {
                Texture2D tex = www.texture;
                img.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
                img.gameObject.SetActive(true);
                StartCoroutine(SaveImageToCache(tex, url));
                yield return new WaitForSeconds(0);
            }
            www.Dispose();
            www = null;
        }
        else
        {
            // Rebuilds ResolvePath's name inline: removing "/", ".", ":", "=" and "?" turns
            // "img/e1.jpg?v=2" into "imge1jpgv2", read from "imge1jpgv2.png".
            string fileName = url.Replace("/", "");
            fileName = fileName.Replace(".", "");
            fileName = fileName.Replace(":", "");
            fileName = fileName.Replace("=", "");
            fileName = fileName.Replace("?", "");
            fileName = fileName + ".png";
            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + fileName);
            // LoadImage resizes the texture to the decoded PNG, so the 50x50 start size does not
            // limit the sprite.
            Texture2D texture = new Texture2D(50, 50);
            texture.LoadImage(bytes);
            texture.Apply();
            img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            img.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Takes the image URL, not a file name, and reports whether the cache file derived from it
    /// exists.
    /// </summary>
    bool IsImageCached(string fileName)
    {
        if (!File.Exists(ResolvePath(fileName)))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Writes the texture as PNG to the URL's cache path only when no file is there yet.
    /// </summary>
    IEnumerator SaveImageToCache(Texture2D tex, string fileName)
    {
        byte[] pngByteArray = tex.EncodeToPNG();
        string filepath = ResolvePath(fileName);
        if (!File.Exists(filepath))
        {
            Stream stream = File.Open(filepath, FileMode.OpenOrCreate);
            BinaryWriter bw = new BinaryWriter(stream);
            bw.Write(pngByteArray);
            bw.Close();
            stream.Close();
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Maps a URL to persistentDataPath/&lt;URL without "/", ".", ":", "=", "?"&gt;.png; URLs that
    /// differ only in those characters resolve to one file.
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

    /// <summary>
    /// Button n reads entry Index*4 + n - 1, so button 3 on row 5 picks entry 22. The entry is
    /// stored as currentEpisodes before CheckRecentWatch is called.
    /// </summary>
    public void OnPlayButtonClick1()
    {
        GameController.Instance.currentEpisodes = SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4];
        GameController.Instance.CheckRecentWatch("EPISODE");
    }

    public void OnPlayButtonClick2()
    {
        GameController.Instance.currentEpisodes = SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 1];
        GameController.Instance.CheckRecentWatch("EPISODE");
    }

    public void OnPlayButtonClick3()
    {
        GameController.Instance.currentEpisodes = SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 2];
        GameController.Instance.CheckRecentWatch("EPISODE");
    }

    public void OnPlayButtonClick4()
    {
        GameController.Instance.currentEpisodes = SingletonMono<IPTVInfinityEpisode>.Instance.Episode[Index * 4 + 3];
        GameController.Instance.CheckRecentWatch("EPISODE");
    }
}
