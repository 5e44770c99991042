/*
 * Passes scroll-wheel events on to the ScrollRect of the object tagged ParentScroller, found in
 * Start, instead of scrolling itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class CustomScroller : ScrollRect
{

    ScrollRect parentScrollRect;

    protected override void Start()
    {
        parentScrollRect = GameObject.FindGameObjectWithTag("ParentScroller").GetComponent<ScrollRect>();
    }

    //for childitems
    public override void OnScroll(PointerEventData eventData)
    {
        parentScrollRect.OnScroll(eventData);
    }

}
