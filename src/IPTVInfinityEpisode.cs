/*
 * Holds the Episode list read by IPTVEpisodeItems and sizes its scroll view. Reload stores the
 * list count as totalItem, sets each scrollbar that exists to value 1, and sets up count/4 + 1
 * rows of four.
 */
using System.Collections.Generic;
using OneP.InfinityScrollView;
using OneP.Samples;
using UnityEngine;
using UnityEngine.UI;

public class IPTVInfinityEpisode : SingletonMono<IPTVInfinityEpisode>
{
    public InfinityScrollView verticleScroll;
    private int totalItem = 100;
    public List<Episode> Episode = new List<Episode>();

    public int GetTotalItem()
    {
        return this.totalItem;
    }

    void Start()
    {
    }

    public void Reload()
    {
        int num = this.Episode.Count;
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
        // With 9 episodes this is 9/4 + 1 = 3 rows, the third showing only entry 8; InternalReload
        // below needs at least four episodes.
        int rows = num / 4; // Items per row
        rows++;
        verticleScroll.Setup(rows);
        if (num / 4 > 0)
        { // 4 items per a row.
            verticleScroll.InternalReload();
        }
    }

    void Update()
    {
    }
}
