// Rules of helper classes that the album and character jobs (G9, G10) rest on: Scroll_SwipePage's paging.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace MiveVel.Tests;

[Collection("Engine")]
public class CodesTests
{
    static (GameObject go, Scroll_SwipePage pages, List<string> heard) Album(int count)
    {
        Host.Reset();
        Host.EchoLog = false;
        var go = new GameObject("Scroll_list");
        var scroll = go.AddComponent<ScrollRect>();
        scroll.content = (RectTransform)new GameObject("Item_Parent").transform;
        for (int i = 0; i < count; i++) new GameObject(i.ToString()).transform.SetParent(scroll.content);
        var pages = go.AddComponent<Scroll_SwipePage>();
        var heard = new List<string>();
        pages.AddObserver_CenterItem(t => heard.Add(t.name));
        pages.Initialize();
        return (go, pages, heard);
    }

    [Fact]
    public void Paging_StopsAtTheEnds_AndReportsThePageItLandsOn()
    {
        var (_, pages, heard) = Album(3);
        pages.Reset_Page(7, true);     // "next" on the last illustration
        pages.Reset_Page(-1, true);    // "previous" on the first
        Assert.Equal(new[] { "0", "2", "0" }, heard);
    }

    [Fact]
    public void Swipe_TurnsOnePage_AfterGliding_AndAShortOneStays()
    {
        var (_, pages, heard) = Album(3);
        Host.DragUI("Scroll_list", new Vector2(-300, 0));
        Assert.True(Host.RunUntil(() => heard.Count == 2, 200));
        Host.DragUI("Scroll_list", new Vector2(10, 0));
        Assert.True(Host.RunUntil(() => heard.Count == 3, 200));
        Assert.Equal(new[] { "0", "1", "1" }, heard);
    }
}
