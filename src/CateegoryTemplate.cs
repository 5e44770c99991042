using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using OneP.InfinityScrollView;
using OneP.Samples;

public class CateegoryTemplate : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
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
}
