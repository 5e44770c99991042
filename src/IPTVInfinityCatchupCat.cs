/*
 * Holds the catch-up channel list read by IPTVCatchupCatItems and sizes its infinity scroll view.
 * Reload stores the list count as totalItem, sets each scrollbar that exists to value 1, and sets
 * up count/5 + 1 rows.
 */
using System.Collections.Generic;
using OneP.InfinityScrollView;
using OneP.Samples;
using UnityEngine;
using UnityEngine.UI;

public class IPTVInfinityCatchupCat : SingletonMono<IPTVInfinityCatchupCat>
{
    public InfinityScrollView verticleScroll;
    private int totalItem = 100;
    public List<AvailableChannel> TCatchupCat = new List<AvailableChannel>();

    public int GetTotalItem()
    {
        return this.totalItem;
    }

    void Start()
    {
    }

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
        // With 12 channels this gives 12/5 + 1 = 3 rows, the last showing entries 10 and 11; with
        // 10 channels the third row exists but all its slots are hidden.
        int rows = num / 5; // Items per row
        rows++;
        verticleScroll.Setup(rows);
        if (num / 5 > 0)
        { // 5 items per a row.
            // Runs only with at least five channels; with one to four, only Setup is called.
            verticleScroll.InternalReload();
        }
    }

    void Update()
    {
    }
}
