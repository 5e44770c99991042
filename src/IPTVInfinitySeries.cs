/*
 * Holds the series list behind a vertical infinity scroll view. Reload stores its count as the
 * total item number, returns both scrollbars to value 1 and sets up count / 4 + 1 rows.
 */
using System.Collections.Generic;
using UnityEngine;
using OneP.Samples;
using OneP.InfinityScrollView;
using UnityEngine.UI;

public class IPTVInfinitySeries : SingletonMono<IPTVInfinitySeries>
{

    public InfinityScrollView verticleScroll;
    private int totalItem = 100;

    public List<AvailableChannel_Stream> TSeries = new List<AvailableChannel_Stream>();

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
        int count = TSeries.Count;
        if (count < 0)
            count = 100;
        totalItem = count;

        // With Unity's default bottom-to-top direction, value 1 puts the vertical bar at the top.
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

        // With 7 series, 7 / 4 = 1, so 2 rows are set up; with 3 series one row is set up, and
        // InternalReload below is skipped.
        int rows = count / 4;
        rows++;
        verticleScroll.Setup(rows);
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
