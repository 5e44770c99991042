/*
 * Keeps the movie list for a vertical infinity scroll view, whose row items read MoviesChannel and
 * GetTotalItem while drawing. Reload stores the count, returns both scrollbars to value 1 and
 * sizes the view to count / 4 + 1 rows.
 */
using System.Collections.Generic;
using UnityEngine;
using OneP.Samples;
using OneP.InfinityScrollView;
using UnityEngine.UI;

public class IPTVInfinityMovie : SingletonMono<IPTVInfinityMovie>
{

    public InfinityScrollView verticleScroll;
    private int totalItem = 100;

    public List<AvailableChannel> MoviesChannel = new List<AvailableChannel>();

    public int GetTotalItem()
    {
        return totalItem;
    }

    void Start()
    {

    }

    public void Reload()
    {
        // Count is never negative, so the 100 fallback below is not reached.
        int count = MoviesChannel.Count;
        if (count < 0)
            count = 100;
        totalItem = count;

        Scrollbar tempScrollbar = verticleScroll.gameObject.GetComponent<ScrollRect>().horizontalScrollbar;
        if (tempScrollbar != null)
        {
            tempScrollbar.value = 1.0f;
        }
        tempScrollbar = verticleScroll.gameObject.GetComponent<ScrollRect>().verticalScrollbar;
        if (tempScrollbar != null)
        {
            tempScrollbar.value = 1.0f;
        }

        // With 10 movies, 10 / 4 = 2, plus one gives 3 rows; 8 movies also give 3 rows, and the
        // last row stays empty.
        int rows = count / 4;
        rows++;
        verticleScroll.Setup(rows);
        // InternalReload runs only when there are four or more entries.
        if (count / 4 > 0)
        {
            verticleScroll.InternalReload();
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
