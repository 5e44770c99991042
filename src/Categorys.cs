using System.Collections.Generic;
using ArabicSupport;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using OneP.InfinityScrollView;
using OneP.Samples;

/// <summary>
/// One category row: a live, movie, series or season category, a catch-up category (its archived
/// channels) or a catch-up day (its listings). Clicking it opens its list; it never starts
/// playback.
/// </summary>
public class Categorys : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    private AvailableChannel mChannel;
    private Catchup mCatchup;

    [SerializeField] private Text Name;	
	[SerializeField] private Text ChannelNumber;
	[SerializeField] private Image Img;
    [SerializeField] private GameObject UpperPanel;
    [SerializeField] private Button btnPlay;
    [SerializeField] private Button btnInfo;
    [HideInInspector] private int mStreamId;
    [HideInInspector] private string mType;
    [HideInInspector] private Categories mCat;
    [HideInInspector] private List<AvailableChannel> mCatchupChannels;
    [HideInInspector] private List<Catchup> mListings;
    [HideInInspector] private string mName;
    [HideInInspector] private string mChannelName;
    [HideInInspector] private bool play;

    
    // This will give the circured size when entering the button
    public void OnPointerEnter(PointerEventData eventData) 
    {
        // Scale is set, not multiplied, so repeated enter events never grow the tile past 1.1.
        transform.localScale = Vector3.one * 1.1f;

        // Only tiles whose mType is exactly "MOVIES" show the action panel. The comparison is
        // case-sensitive.
        if(mType == "MOVIES") { UpperPanel.SetActive(true); }
    }

    // This will give the normal size when dismissing the button
    public void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 1.0f;

        if(mType == "MOVIES") { UpperPanel.SetActive(false); }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Pressing drops the hover enlargement and hides the panel, so a held tile shows at normal
        // size.
        transform.localScale = Vector3.one * 1.0f;

        if(mType == "MOVIES") { UpperPanel.SetActive(false); }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localScale = Vector3.one * 1f;

        if(mType == "MOVIES") { UpperPanel.SetActive(false); }
    }

    /// <summary>
    /// A live, movie, series or season row. type is "LIVE", "MOVIE", "SERIES" or "EPISODE".
    /// </summary>
    public void Init(string name, string count, Categories cat, string type)
    {
        mCat = cat;
        mType = type;
        SetTexts(name, count);
    }

    /// <summary>
    /// A catch-up category row holding the archived channels of one live category.
    /// </summary>
    public void InitCatchup(string name, string count, List<AvailableChannel> channels)
    {
        mCatchupChannels = channels;
        mType = "CATCHUP";
        SetTexts(name, count);
    }

    /// <summary>
    /// A catch-up day row holding that day's listings of one channel.
    /// </summary>
    public void InitCatchupDate(string day, string count, List<Catchup> listings, int streamId, string channelName)
    {
        mListings = listings;
        mStreamId = streamId;
        mChannelName = channelName;
        mType = "CATCHUPDATE";
        SetTexts(day, count);
    }

    private void SetTexts(string name, string count)
    {
        mName = name;
        if (GameController.Instance.isArabic)
        {
            Name.text = ArabicFixer.Fix(name, false, false);
        }
        else
        {
            Name.text = name;
        }
        ChannelNumber.text = count;
        btnPlay.onClick.AddListener(OnClick);
    }

    /// <summary>
    /// Opens this row's list the way the first load opens the first one, then highlights the row.
    /// </summary>
    public void OnClick()
    {
        ScreenHandler screenHandler = GameController.Instance.ScreenHandlerInstance;
        if (mType == "LIVE")
        {
            GameController.Instance.CurrentCategories = mCat;
            GameController.Instance.Default_availableChannel = mCat.availableChannel;
            screenHandler.OpenChannelListPanel(mCat);
        }
        else if (mType == "MOVIE")
        {
            GameController.Instance.CurrentCategories = mCat;
            GameController.Instance.Default_availableChannel = mCat.availableChannel;
            screenHandler.CallMovieList(mCat);
        }
        else if (mType == "SERIES")
        {
            GameController.Instance.CurrentCategories = mCat;
            GameController.Instance.Default_availableSeries = mCat.availableChannel_Stream;
            screenHandler.CallSeriesList(mCat);
        }
        else if (mType == "EPISODE")
        {
            GameController.Instance.CurrentCategories = mCat;
            GameController.Instance.Default_availableEpisode = mCat.availableEpisode;
            screenHandler.CallEpisodeList(mCat);
        }
        else if (mType == "CATCHUP")
        {
            // The catch-up list sorts from CurrentCatchupCat, so it is set before opening.
            screenHandler.CurrentCatchupCat = mCatchupChannels;
            GameController.Instance.CatchupCatName = mName;
            screenHandler.OpenCatchupCategoryListPanel(mCatchupChannels);
        }
        else if (mType == "CATCHUPDATE")
        {
            screenHandler.OpenCatchupList(mListings, mChannelName + " | " + mName, mStreamId);
        }
        StartCoroutine(screenHandler.CheckCurrentSelectedCat(gameObject));
    }

    /// <summary>
    /// Setting this colours the row's button: red when selected, dark translucent otherwise.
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
                btnPlay.GetComponent<Image>().color = Color.red;
            }
            else
            {
                btnPlay.GetComponent<Image>().color = new Color32(1, 14, 22, 200);
            }
        }
    }
}
