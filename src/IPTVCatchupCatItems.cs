/*
 * Shows catch-up channels five to a row in a recycled infinity-scroll row. Reload binds the slots
 * to entries Index*5 through Index*5+4 of the TCatchupCat list on the IPTVInfinityCatchupCat
 * singleton, and hides any slot whose index is not below GetTotalItem. Channel icons go through
 * GetSprite, which reads a PNG cached under Application.persistentDataPath when ResolvePath finds
 * one; otherwise it downloads the icon, shows it and writes it to that cache through
 * SaveImageToCache. A click on a slot runs OpenCatchupDates with the slot's zero-based position,
 * which stores the chosen channel on GameController, clears the old date list, shows the
 * channel-list panel and calls InstallCatchup for that channel.
 */
using OneP.InfinityScrollView;
using OneP.Samples;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class IPTVCatchupCatItems : InfinityBaseItem
{
    /// <summary>
    /// Placeholder shown while an icon loads, when a channel has no stream_icon, or after a failed
    /// download; GetSprite never destroys this sprite when it replaces an avatar.
    /// </summary>
    public Sprite spriteDefault;

    /// <summary>
    /// Each numbered group of GameObject, Text and Image is one slot; slot k shows list entry
    /// Index*5 + k - 1.
    /// </summary>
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

    public GameObject item5;
    public Text text5;
    public Image avatar5;

    /// <summary>
    /// Copy of IPTVInfinityCatchupCat.GetTotalItem taken at each Reload; a slot is shown only while
    /// its list index is below it.
    /// </summary>
    private int total;
    public override void Reload(InfinityScrollView _infinity, int _index)
    {
        base.Reload(_infinity, _index);
        // Cancels the icon coroutines still running from this row's earlier binding, so a late
        // download cannot put an old channel's icon into a recycled slot.
        StopAllCoroutines();
        total = SingletonMono<IPTVInfinityCatchupCat>.Instance.GetTotalItem();
        // Slot 1 holds entry _index*5. For row 3 that is entry 15, shown only if 15 < total and
        // the list is not empty; otherwise the slot is hidden. The four blocks below repeat this
        // with offsets 1 to 4.
        if (_index * 5 < total && SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat.Count > 0)
        {
            text1.text = SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5].name.ToUpper();
            if (!string.IsNullOrEmpty(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5].stream_icon))
            {
                StartCoroutine(GetSprite(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5].stream_icon, avatar1));
            }
            else
            {
                // With no icon URL no coroutine is started, so the default sprite is set here
                // directly.
                avatar1.sprite = spriteDefault;
            }
            item1.SetActive(true);
        }
        else
        {
            item1.SetActive(false);
        }

        if (_index * 5 + 1 < total && SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat.Count > 0)
        {
            text2.text = SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 1].name.ToUpper();
            if (!string.IsNullOrEmpty(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 1].stream_icon))
            {
                StartCoroutine(GetSprite(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 1].stream_icon, avatar2));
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

        if (_index * 5 + 2 < total && SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat.Count > 0)
        {
            text3.text = SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 2].name.ToUpper();
            if (!string.IsNullOrEmpty(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 2].stream_icon))
            {
                StartCoroutine(GetSprite(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 2].stream_icon, avatar3));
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

        if (_index * 5 + 3 < total && SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat.Count > 0)
        {
            text4.text = SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 3].name.ToUpper();
            if (!string.IsNullOrEmpty(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 3].stream_icon))
            {
                StartCoroutine(GetSprite(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 3].stream_icon, avatar4));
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

        if (_index * 5 + 4 < total && SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat.Count > 0)
        {
            text5.text = SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 4].name.ToUpper();
            if (!string.IsNullOrEmpty(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 4].stream_icon))
            {
                StartCoroutine(GetSprite(SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + 4].stream_icon, avatar5));
            }
            else
            {
                avatar5.sprite = spriteDefault;
            }
            item5.SetActive(true);
        }
        else
        {
            item5.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the placeholder at once, then either loads the cached PNG in the same frame or waits
    /// for the WWW download. A downloaded texture becomes a full-size sprite with a bottom-left
    /// pivot and is passed to SaveImageToCache without waiting for it.
    /// </summary>
    IEnumerator GetSprite(string url, Image img)//Getting Sprite from server for Series and Movies Posters.
    {
        // The sprite and texture made for this image's previous load are released first.
        if (img.sprite != null && img.sprite != spriteDefault) { Destroy(img.sprite.texture); Destroy(img.sprite); }
        img.sprite = spriteDefault;
        // IsImageCached and the branch below use the same name rule, so an icon saved once is read
        // from disk on every later load.
        if (!IsImageCached(url))
        {
            WWW www = new WWW(url);
            yield return www;
            // An error status or an empty response body is treated as a failed download, and the
            // slot keeps the default sprite.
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
            // Builds the same path as ResolvePath: "/", ".", ":", "=" and "?" are removed and
            // ".png" is added, so "a/b.jpg?x=1" becomes "abjpgx1.png".
            string fileName = url.Replace("/", "");
            fileName = fileName.Replace(".", "");
            fileName = fileName.Replace(":", "");
            fileName = fileName.Replace("=", "");
            fileName = fileName.Replace("?", "");
            fileName = fileName + ".png";
            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/" + fileName);
            // LoadImage resizes the texture to the decoded image, so the 50x50 start size does not
            // limit the sprite rectangle below.
            Texture2D texture = new Texture2D(50, 50);
            texture.LoadImage(bytes);
            texture.Apply();
            img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            img.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Takes the image URL, not a file name, and is true when the cache file ResolvePath derives
    /// from it exists.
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
    /// Encodes the texture to PNG and writes it to the URL's cache path, leaving an existing file
    /// as it is; writer and stream are closed before the end-of-frame yield.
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
    /// Flattens a URL into one file name under persistentDataPath. URLs that differ only in the
    /// removed characters share the same cache file.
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
    /// Buttons 1 to 5 pass 0 to 4, which OpenCatchupDates adds to Index*5 to find the channel.
    /// </summary>
    public void OnPlayButtonClick1()
    {
        StartCoroutine(OpenCatchupDates(0));
    }

    public void OnPlayButtonClick2()
    {
        StartCoroutine(OpenCatchupDates(1));
    }

    public void OnPlayButtonClick3()
    {
        StartCoroutine(OpenCatchupDates(2));
    }

    public void OnPlayButtonClick4()
    {
        StartCoroutine(OpenCatchupDates(3));
    }

    public void OnPlayButtonClick5()
    {
        StartCoroutine(OpenCatchupDates(4));
    }

    IEnumerator OpenCatchupDates(int itemNo)
    {
        // Defers all the work below to a later frame.
        yield return new WaitForSeconds(0.0f);
        GameController.Instance.ScreenHandlerInstance.blnFirstCatLoad = true;
        AvailableChannel channel = SingletonMono<IPTVInfinityCatchupCat>.Instance.TCatchupCat[Index * 5 + itemNo];
        GameController.Instance.currentAvailableChannel = channel;
        // Destroy takes effect only at the end of the frame, so childCount and GetChild(i) stay
        // valid while this loop walks every old date entry.
        for(int i = 0;  i < GameController.Instance.ScreenHandlerInstance.CatchupDateListing_Parent.childCount; i++)
        {
            Destroy(GameController.Instance.ScreenHandlerInstance.CatchupDateListing_Parent.GetChild(i).gameObject);
        }
        GameController.Instance.ScreenHandlerInstance.CatchupChannelListPanel.SetActive(true);
        // The rich-text size tag draws "CATCH UP | " at size 50 and the channel name at the Text's
        // own size.
        GameController.Instance.UIControllerInstance.CatchupChannelHeading.text = "<size=50>CATCH UP | </size> " + channel.name;
        GameController.Instance.APIhandlerInstance.InstallCatchup(channel.stream_id, channel.name);
    }
}
