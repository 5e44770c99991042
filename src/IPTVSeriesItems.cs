/*
 * Each scroll-view item shows up to four series tiles from the shared IPTVInfinitySeries list,
 * with slot n showing list position Index*4+n. Reload sets each tile's title, uppercased and
 * passed through ArabicFixer when the game is in Arabic, hides slots past the total, and starts
 * cover loads. GetSprite either downloads a cover and saves it as a PNG under persistentDataPath,
 * or reads that saved file back; ResolvePath decides the file name for both. Info and play buttons
 * store the picked series on GameController and request its series info, setting blnShowSeriesnfo
 * to false or true respectively.
 */
using ArabicSupport;
using OneP.InfinityScrollView;
using OneP.Samples;
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class IPTVSeriesItems : InfinityBaseItem
{
    /// <summary>
    /// Placeholder cover, used for empty cover URLs and while a cover loads; GetSprite compares
    /// against it so that this shared sprite is never destroyed.
    /// </summary>
    public Sprite spriteDefault;
    /// <summary>
    /// Each slot has a root object, a title and an avatar; slot 1 maps to list position Index*4,
    /// slot 4 to Index*4+3.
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
    /// <summary>
    /// Refreshed from GetTotalItem on every Reload and used only for the per-slot bounds checks.
    /// </summary>
    private int total;

    public override void Reload(InfinityScrollView _infinity, int _index)
    {
        base.Reload(_infinity, _index);
        // Cancels cover loads still running from this item's previous index, so a late download
        // cannot put an old cover on the reused item.
        base.StopAllCoroutines();
        this.total = SingletonMono<IPTVInfinitySeries>.Instance.GetTotalItem();
        // Slot bounds check, e.g. index 2 with total 10 shows positions 8 and 9 and hides the
        // slots for 10 and 11; an empty TSeries list hides every slot whatever the total says.
        if (((_index * 4) < this.total) && (SingletonMono<IPTVInfinitySeries>.Instance.TSeries.Count > 0))
        {
            if (GameController.Instance.isArabic)
                this.text1.text = ArabicFixer.Fix(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[base.Index * 4].name.ToUpper());
            else
                this.text1.text = SingletonMono<IPTVInfinitySeries>.Instance.TSeries[base.Index * 4].name.ToUpper();

            // With no cover URL the placeholder is set at once and no coroutine starts.
            if (!string.IsNullOrEmpty(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[base.Index * 4].cover))
                base.StartCoroutine(this.GetSprite(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[base.Index * 4].cover, this.avatar1));
            else
                this.avatar1.sprite = this.spriteDefault;

            this.item1.SetActive(true);
        }
        else
            this.item1.SetActive(false);

        if (((_index * 4) + 1 < this.total) && (SingletonMono<IPTVInfinitySeries>.Instance.TSeries.Count > 0))
        {
            if (GameController.Instance.isArabic)
                this.text2.text = ArabicFixer.Fix(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 1].name.ToUpper());
            else
                this.text2.text = SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 1].name.ToUpper();

            if (!string.IsNullOrEmpty(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 1].cover))
                base.StartCoroutine(this.GetSprite(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 1].cover, this.avatar2));
            else
                this.avatar2.sprite = this.spriteDefault;

            this.item2.SetActive(true);
        }
        else
            this.item2.SetActive(false);

        if (((_index * 4) + 2 < this.total) && (SingletonMono<IPTVInfinitySeries>.Instance.TSeries.Count > 0))
        {
            if (GameController.Instance.isArabic)
                this.text3.text = ArabicFixer.Fix(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 2].name.ToUpper());
            else
                this.text3.text = SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 2].name.ToUpper();

            if (!string.IsNullOrEmpty(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 2].cover))
                base.StartCoroutine(this.GetSprite(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 2].cover, this.avatar3));
            else
                this.avatar3.sprite = this.spriteDefault;
            this.item3.SetActive(true);
        }
        else
            this.item3.SetActive(false);

        if (((_index * 4) + 3 < this.total) && (SingletonMono<IPTVInfinitySeries>.Instance.TSeries.Count > 0))
        {
            if (GameController.Instance.isArabic)
                this.text4.text = ArabicFixer.Fix(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 3].name.ToUpper());
            else
                this.text4.text = SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 3].name.ToUpper();
            if (!string.IsNullOrEmpty(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 3].cover))
                base.StartCoroutine(this.GetSprite(SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index * 4) + 3].cover, this.avatar4));
            else
                this.avatar4.sprite = this.spriteDefault;
            this.item4.SetActive(true);
        }
        else
            this.item4.SetActive(false);
    }

    /// <summary>
    /// Runs as a coroutine on this item, so StopAllCoroutines in Reload or ShowInfo can abandon it
    /// mid-download.
    /// </summary>
    private IEnumerator GetSprite(string url, Image img)
    {
        // The sprite and texture made for this image's previous load are released first.
        if (img.sprite != null && img.sprite != this.spriteDefault) { Destroy(img.sprite.texture); Destroy(img.sprite); }
        // The default sprite shows while the cover loads and stays if the download fails.
        img.sprite = this.spriteDefault;
        // The cache is keyed by the URL turned into a file path by ResolvePath, not by the URL
        // itself.
        if (!this.IsImageCached(url))
        {
            WWW www = new WWW(url);
            yield return www;
            // The download counts as successful only without an error status and with non-empty
            // text; otherwise no sprite is made and nothing is cached.
            if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
            {
                Texture2D tex = www.texture;
                // The pivot (0,0) puts the sprite's origin at its bottom-left corner.
                img.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0f, 0f));
                img.gameObject.SetActive(true);
                // Saving runs as its own coroutine; the sprite is already shown before the file is
                // written.
                base.StartCoroutine(this.SaveImageToCache(tex, url));
                yield return new WaitForSeconds(0f);
            }
            www.Dispose();
            www = null;
        }
        else
        {
            // Same character stripping as ResolvePath, so this rebuilds the path
            // IsImageCached just found; the two must stay identical or cached covers are
            // never read back.
            string fileName = url.Replace("/", "");
            fileName = fileName.Replace(".", "");
            fileName = fileName.Replace(":", "");
            fileName = fileName.Replace("=", "");
            fileName = fileName.Replace("?", "");
            fileName = fileName + ".png";
            // The cached file is read synchronously, so this branch finishes in the same frame it
            // starts.
            byte[] image = File.ReadAllBytes(Application.persistentDataPath + "/" + fileName);
            // The 50x50 size is only a starting size; LoadImage resizes the texture to the decoded
            // image.
            Texture2D texture = new Texture2D(50, 50);
            texture.LoadImage(image);
            texture.Apply();
            img.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0f, 0f));
            img.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The argument is the cover URL, which ResolvePath turns into the file path.
    /// </summary>
    private bool IsImageCached(string fileName)
    {
        return File.Exists(this.ResolvePath(fileName));
    }

    private IEnumerator SaveImageToCache(Texture2D tex, string fileName)
    {
        // The PNG is encoded before the existence check, so this encoding work is done even when
        // the file is already there.
        byte[] texBytes = tex.EncodeToPNG();
        // Only the first save for a given path writes; later saves of the same URL leave the file
        // as it is.
        if (!File.Exists(this.ResolvePath(fileName)))
        {
            FileStream fileStream = File.Open(this.ResolvePath(fileName), FileMode.OpenOrCreate);
            BinaryWriter writer = new BinaryWriter(fileStream);
            writer.Write(texBytes);
            writer.Close();
            fileStream.Close();
            yield return new WaitForEndOfFrame();
        }
    }

    private string ResolvePath(string fileName)
    {
        fileName = fileName.Replace("/", "");
        fileName = fileName.Replace(".", "");
        fileName = fileName.Replace(":", "");
        fileName = fileName.Replace("=", "");
        fileName = fileName.Replace("?", "");
        return (Application.persistentDataPath + "/" + fileName + ".png");
    }

    public void OnInfoButtonClick1()
    {
        // The progress bar is shown before the coroutine starts; this item sets it active but
        // never turns it off.
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(true);
        base.StartCoroutine(this.ShowInfo(0));
    }

    public void OnInfoButtonClick2()
    {
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(true);
        base.StartCoroutine(this.ShowInfo(1));
    }

    public void OnInfoButtonClick3()
    {
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(true);
        base.StartCoroutine(this.ShowInfo(2));
    }

    public void OnInfoButtonClick4()
    {
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(true);
        base.StartCoroutine(this.ShowInfo(3));
    }

    private IEnumerator ShowInfo( int itemNo)
    {
        // Stops this item's running coroutines, including cover downloads for its other slots,
        // before the series info request.
        base.StopAllCoroutines();
        // itemNo 0 to 3 picks the clicked slot, e.g. Index 2 with itemNo 3 reads list position 11.
        AvailableChannel_Stream channel = SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index*4)+ itemNo];
        GameController.Instance.currentAvailableChannel_Stream = channel;
        // false marks this request as the info path; ShowEpisode sends the same request with true.
        GameController.Instance.blnShowSeriesnfo = false;
        GameController.Instance.APIhandlerInstance.CallSeriesInfo(channel.series_id.ToString());
        // The zero-second wait only gives the method a yield point; nothing here waits for the API
        // response.
        yield return new WaitForSeconds(0f);
    }

    public void OnPlayButtonClick1()
    {
        // Play buttons differ from info buttons in the blnShowSeriesnfo value, in turning on the
        // progress bar inside the coroutine, and in not stopping cover loads.
        base.StartCoroutine(this.ShowEpisode(0));
    }

    public void OnPlayButtonClick2()
    {
        base.StartCoroutine(this.ShowEpisode(1));
    }

    public void OnPlayButtonClick3()
    {
        base.StartCoroutine(this.ShowEpisode(2));
    }

    public void OnPlayButtonClick4()
    {
        base.StartCoroutine(this.ShowEpisode(3));
    }

    private IEnumerator ShowEpisode(int itemNo)
    {
        GameController.Instance.UIControllerInstance.ProgressBar.SetActive(true);
        AvailableChannel_Stream channel = SingletonMono<IPTVInfinitySeries>.Instance.TSeries[(base.Index *4) + itemNo];
        GameController.Instance.currentAvailableChannel_Stream = channel;
        GameController.Instance.blnShowSeriesnfo = true;
        // Only the series id is passed; the full channel entry is left on GameController for later
        // steps to read.
        GameController.Instance.APIhandlerInstance.CallSeriesInfo(channel.series_id.ToString());
        yield return new WaitForSeconds(0f);
    }
}
