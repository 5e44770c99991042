/*
 * Builds a small scene around one UI helper per test and checks how that helper behaves. Each test
 * creates its objects with Add, moves time forward with host.Frame, host.Wait or pointer commands,
 * and then checks component state or lines captured in Output.Lines. xUnit makes a new instance
 * for every test, so the constructor gives each test its own Host and its own persistent-data
 * folder.
 */
using System.IO;
using System.Linq;
using OneP.InfinityScrollView;
using OneP.Samples;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>UI helpers, each built in the engine stand-in as a small scene.</summary>
public class HelperTests
{
    readonly Host host;

    public HelperTests()
    {
        Output.Echo = false;
        // CreateTempSubdirectory makes a new, uniquely named folder on every call, so anything a
        // test saves starts from empty.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("iptv-helpers").FullName;
        host = new Host();
        Scene.BeginLoad();
        Scene.EndLoad();
    }

    /// <summary>
    /// With no parent the object stays at the root, and the component is added only after the
    /// parent is set.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Takes the same lock the other readers of Output.Lines take, and matches whole lines only,
    /// not substrings.
    /// </summary>
    static bool Logged(string line) { lock (Output.Lines) return Output.Lines.Contains(line); }

    [Fact]
    public void LongPressFiresAfterItsHoldTimeOnly()
    {
        var press = Add<ButtonLongPress>("Hold");
        Scene.Set(press, "holdTime", 0.3f);
        int fired = 0;
        press.onLongPress.AddListener(() => fired++);
        // With a hold time of 0.3 s, a release after 0.1 s and an exit after 0.1 s both cancel,
        // even with 0.4 s of idle time afterwards. Only a press held for 0.4 s fires, and it fires
        // exactly once.
        host.Execute("pointer down Hold");
        host.Wait(0.1f);
        host.Execute("pointer up Hold");
        host.Wait(0.4f);
        Assert.Equal(0, fired);
        host.Execute("pointer down Hold");
        host.Wait(0.1f);
        host.Execute("pointer exit Hold");
        host.Wait(0.4f);
        Assert.Equal(0, fired);
        host.Execute("pointer down Hold");
        host.Wait(0.4f);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void CustomScrollerPassesScrollingToTheParentScroller()
    {
        var outer = Add<ScrollRect>("Outer");
        outer.tag = "ParentScroller";
        var inner = Add<CustomScroller>("Inner", outer.gameObject);
        // One frame runs first so the inner scroller has started before the scroll event reaches
        // it.
        host.Frame();
        // A downward delta of 2 moves the outer view from 1 to 0.8, while the inner view stays at
        // the top.
        inner.OnScroll(new PointerEventData(EventSystem.current) { scrollDelta = new Vector2(0, -2) });
        Assert.Equal(0.8f, outer.verticalNormalizedPosition, 3);
        Assert.Equal(1f, inner.verticalNormalizedPosition);
    }

    [Fact]
    public void PoolHandsOutInactiveCopiesAndNullWhenAllAreInUse()
    {
        var prefab = new GameObject("Bullet");
        var pool = Add<Pool>("Pool");
        // Two copies means a third request returns null while both copies are active, and
        // deactivating a copy makes it the next one handed out.
        pool.CreatePool(prefab, 2);
        var first = pool.GetObject();
        var second = pool.GetObject();
        Assert.NotSame(prefab, first);
        Assert.NotSame(first, second);
        Assert.True(first.activeSelf && second.activeSelf);
        Assert.Null(pool.GetObject());
        first.SetActive(false);
        Assert.Same(first, pool.GetObject());
        // A destroyed copy's slot is refilled in one pass and handed out in the next.
        Object.Destroy(second);
        host.Frame();
        Assert.Null(pool.GetObject());
        var refilled = pool.GetObject();
        Assert.True(refilled && refilled != second && refilled.activeSelf);
    }

    [Fact]
    public void ActivateOnEnableRunsItsTweenAfterTheFirstFrame()
    {
        var panel = new GameObject("Panel");
        panel.SetActive(false);
        var tween = Add<EasyTween>("Tween");
        tween.target = panel;
        var activate = Add<ActivateOnEnable>("Activate");
        activate.EasyTweenStart = tween;
        Assert.False(panel.activeSelf);
        // The panel stays hidden until the first frame starts the tween, and it is still active
        // 0.2 s later.
        host.Frame();
        Assert.True(panel.activeSelf);
        host.Wait(0.2f);
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void FixTextsSetTheirTextAtStart()
    {
        var gui = Add<Text>("Gui");
        var guiFix = gui.gameObject.AddComponent<FixGUITextCS>();
        guiFix.text = "سلام 12";
        var mesh = Add<TextMesh>("Mesh");
        var meshFix = mesh.gameObject.AddComponent<Fix3dTextCS>();
        meshFix.text = "سلام 12";
        meshFix.hinduNumbers = false;
        // Neither text component writes its text before Start runs on the first frame.
        Assert.Equal("", gui.text);
        host.Frame();
        // The expected output reverses the letters, and the GUI text also turns its digits into
        // Arabic-Indic digits. With hinduNumbers off, the mesh keeps Latin digits.
        Assert.Equal("مالس ١٢", gui.text);
        Assert.Equal("مالس 12", mesh.text);
    }

    [Fact]
    public void SampleRowsLabelThemselvesAndReportClicks()
    {
        Add<Sample1>("Sample1");
        Add<Sample2>("Sample2");
        Add<Sample3>("Sample3");
        var colorRows = RowsOf<InfinityItemColor>(3, (row, text) => row.text = text);
        Assert.Equal(new[] { "Item_1", "Item_2", "Item_3" }, colorRows.Select(r => r.text.text));
        // Row colours alternate, so rows one and three match and row two differs. Labels count
        // from 1.
        Assert.NotEqual(colorRows[0].text.color, colorRows[1].text.color);
        Assert.Equal(colorRows[0].text.color, colorRows[2].text.color);
        colorRows[1].OnClick();
        Assert.True(Logged("Sample1: item 2 clicked"));

        var numberRows = RowsOf<ItemHorizontal2>(2, (row, text) => row.text = text);
        Assert.Equal(new[] { "1", "2" }, numberRows.Select(r => r.text.text));
        numberRows[1].OnClick();
        Assert.True(Logged("Sample2: item 2 clicked"));

        var skip = Add<ItemSkip>("Skip");
        skip.skipName = "Intro";
        skip.OnClickSkipItem();
        Assert.True(Logged("Sample3: Intro clicked"));
    }

    /// <summary>A list view whose row prefab carries T with its text field, set up with n rows.</summary>
    static T[] RowsOf<T>(int n, System.Action<T, Text> bind) where T : InfinityBaseItem
    {
        var view = Add<InfinityScrollView>(typeof(T).Name + "List");
        var prefab = new GameObject("Row");
        // The bind lambda stores the Label child in the row's text field, so every row built from
        // the prefab can write its own label.
        bind(prefab.AddComponent<T>(), Add<Text>("Label", prefab));
        view.rowPrefab = prefab;
        // Setup builds n rows under the view, and they come back in hierarchy order, so index 0 is
        // the first row.
        view.Setup(n);
        return view.GetComponentsInChildren<T>().ToArray();
    }
}
