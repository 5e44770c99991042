/*
 * Holds the TLive channel list and sizes its scroll view at one channel per row. Reload stores the
 * count as totalItem, sets each scrollbar that exists to value 1, and sets up count + 1 rows.
 */
using System.Collections.Generic;
using OneP.InfinityScrollView;
using OneP.Samples;
using UnityEngine;
using UnityEngine.UI;

public class IPTVInfinityLive : SingletonMono<IPTVInfinityLive>
{
    public InfinityScrollView verticleScroll;
    private int totalItem = 100;
    public List<AvailableChannel> TLive = new List<AvailableChannel>();

    public int GetTotalItem()
    {
        return this.totalItem;
    }

    void Start()
    {
    }

    public void Reload()
    {
        int num = this.TLive.Count;
        if (num < 0)
        {
            num = 100;
        }
        this.totalItem = num;

        Scrollbar scroll = verticleScroll.gameObject.GetComponent<ScrollRect>().horizontalScrollbar;
        if (scroll != null)
            scroll.value = 1;
        scroll = verticleScroll.gameObject.GetComponent<ScrollRect>().verticalScrollbar;
        if (scroll != null)
            scroll.value = 1;

        // With 7 channels Setup gets 8 rows; InternalReload runs only when at least one channel is
        // present.
        int rows = num;
        rows++;
        verticleScroll.Setup(rows);
        if (num > 0)
        {
            verticleScroll.InternalReload();
        }
    }

    void Update()
    {
    }
}
