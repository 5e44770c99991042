using System.Collections.Generic;
using OneP.InfinityScrollView;
using OneP.Samples;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton holding catch-up programmes for one channel (streamid), laid out two per row.
/// </summary>
public class IPTVInfinityCatchup : SingletonMono<IPTVInfinityCatchup>
{
    public InfinityScrollView verticleScroll;
    private int totalItem = 100;
    public List<Catchup> TCatchupCat = new List<Catchup>();
    public int streamid;

    public int GetTotalItem()
    {
        return this.totalItem;
    }

    void Start()
    {
    }

    /// <summary>
    /// Recomputes the row count from the list. Count is never negative, so the fallback of 100 is
    /// never reached.
    /// </summary>
    public void Reload()
    {
        int num = this.TCatchupCat.Count;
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
        // Always one row more than num/2. For example, 5 items give 3 rows, and 4 items give 3
        // rows with the last one empty.
        int rows = num / 2; // Items per row
        rows++;
        verticleScroll.Setup(rows);
        // InternalReload is skipped when fewer than two items exist, even when there is one.
        if (num / 2 > 0)
        { // 2 items per a row.
            verticleScroll.InternalReload();
        }
    }

    void Update()
    {
    }
}
