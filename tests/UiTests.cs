/*
 * Covers the sound manager, the drag slider of cars, the gradient and outline mesh effects, and
 * analytics. The mesh tests build a quad with VertexHelper and read the flat triangle stream, six
 * vertices per copy of the quad. Output captures the console lines the components write for sound,
 * sharing and analytics.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest
{
    [Fact]
    public void SoundManagerSharesOneSourceAndAppliesTheStoredMute()
    {
        // The first manager writes its click. muteToggle stores Mute as 0 and mutes both the
        // source and the listener, after which PlayButtonSfx writes nothing.
        var first = Add<SoundManager>();
        first.buttonSfx = new AudioClip { name = "click" };
        string log = "";
        first.onMute.AddListener(() => log += "M");
        first.onUnMute.AddListener(() => log += "U");
        EngineLoop.Frame(0.02f);
        Assert.Contains("Sound: click", Output(first.PlayButtonSfx));

        first.muteToggle();
        Assert.Equal((0, true, 0f), (PlayerPrefs.GetInt("Mute"), first.AS.mute, AudioListener.volume));
        Assert.Equal("", Output(first.PlayButtonSfx));

        // The second manager reuses the first's AudioSource and applies the stored mute when it
        // starts. After Reset only one AudioSource is left.
        var second = Add<SoundManager>();
        second.onMute.AddListener(() => log += "m");
        EngineLoop.Frame(0.02f);
        Assert.Same(first.AS, second.AS);
        // U comes from the first start applying the unmuted default, M from the toggle, and m from
        // the second manager's start.
        Assert.Equal("UMm", log);
        EngineLoop.Reset();
        Assert.Single(Object.FindObjectsOfType<AudioSource>());
    }

    [Fact]
    public void CarSliderMovesOneCarPerShortDragAndSnapsBackOnALongOne()
    {
        var canvas = new GameObject("Canvas").AddComponent<RectTransform>();
        canvas.sizeDelta = new Vector2(1000, 2000);
        // The slider is built inactive so that canvas, size, dots and audio are set before it
        // wakes. The canvas is 1000 wide, which is one car's step.
        var go = Inactive("Cars");
        go.AddComponent<RectTransform>();
        var slider = go.AddComponent<Draggable>();
        slider.canvas = canvas;
        slider.size = 3;
        slider.dots = Enumerable.Range(0, 3).Select(i => Add<Image>("Dot" + i)).ToArray();
        slider.audioSource = go.AddComponent<AudioSource>();
        slider.velocityToVolume = 1000;
        slider.audioDampTime = 0.05f;
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        // Each drag is one begin, move and end whose delta is screens times Screen.width, so -0.5
        // is half a screen to the left.
        void Drag(float screens)
        {
            var data = new PointerEventData { delta = new Vector2(screens * Screen.width, 0) };
            slider.OnBeginDrag(data);
            slider.OnDrag(data);
            slider.OnEndDrag(data);
        }

        // Half a screen left moves to car 1: the slider settles at x -1000 with dot 1 lit, and the
        // slide sound rises, then fades.
        Drag(-0.5f);
        Run(0.2f);
        Assert.True(slider.audioSource.volume > 0.1f);
        Run(4);
        Assert.Equal(-1000, ((RectTransform)slider.transform).anchoredPosition.x, 0);
        Assert.Equal(new[] { 0f, 1f, 0f }, slider.dots.Select(d => Mathf.Round(d.color.a)));
        Assert.True(slider.audioSource.volume < 0.05f);

        var steps = new List<int>();
        // Starting from car 1, the -1.5 drag is too long and snaps back to 1. Two right drags
        // reach 0 and stay there; three left drags reach 2, which is size minus 1, and stop.
        foreach (var screens in new[] { -1.5f, 0.5f, 0.5f, -0.5f, -0.5f, -0.5f })
        {
            Drag(screens);
            steps.Add(slider.curent);
        }
        Assert.Equal(new[] { 1, 0, 0, 1, 2, 2 }, steps);
    }

    /// <summary>
    /// The quad spans y -10 to 30 so that vertices fall on both sides of 0. alpha feeds the outline
    /// alpha checks.
    /// </summary>
    static VertexHelper Quad(byte alpha = 255)
    {
        var vh = new VertexHelper();
        foreach (var (x, y) in new[] { (0, -10), (0, 30), (10, 30), (10, -10) })
            vh.AddVert(new UIVertex { position = new Vector3(x, y, 0), color = new Color32(255, 255, 255, alpha) });
        vh.AddTriangle(0, 1, 2);
        vh.AddTriangle(2, 3, 0);
        return vh;
    }

    static List<UIVertex> Stream(VertexHelper vh)
    {
        var stream = new List<UIVertex>();
        vh.GetUIVertexStream(stream);
        return stream;
    }

    [Fact]
    public void GradientColoursFromBottomToTop()
    {
        var gradient = Add<Gradient>();
        gradient.topColor = new Color32(255, 0, 0, 255);
        gradient.bottomColor = new Color32(0, 0, 255, 255);
        var vh = Quad();
        // Vertices above y 0 get topColor and those below get bottomColor.
        gradient.ModifyMesh(vh);
        foreach (var v in Stream(vh))
            Assert.Equal(v.position.y > 0 ? gradient.topColor : gradient.bottomColor, v.color);
    }

    [Fact]
    public void OutlinesAddShadowCopiesUnderTheOriginal()
    {
        var outline = Add<Outline8>();
        outline.effectDistance = new Vector2(2, 3);
        outline.effectColor = new Color(0, 0, 0, 1);
        var vh = Quad(128);
        var original = Stream(vh);
        // Outline8 puts eight copies before the original, 54 vertices in all, with the last 6
        // unchanged. Each copy has its own offset, with x at plus or minus 2 or y at plus or minus
        // 3, and keeps the graphic's alpha of 128.
        outline.ModifyMesh(vh);
        var result = Stream(vh);
        Assert.Equal(6 * 9, result.Count);
        Assert.Equal(original, result.Skip(48));
        var offsets = Enumerable.Range(0, 8).Select(i => (result[i * 6].position.x - original[0].position.x, result[i * 6].position.y - original[0].position.y));
        Assert.Equal(8, offsets.Distinct().Count());
        Assert.All(offsets, o => Assert.True(o.Item1 * o.Item1 == 4 || o.Item2 * o.Item2 == 9));
        Assert.Equal(128, result[0].color.a);

        // Even with useGraphicAlpha off, the first copy keeps alpha 128. By default the counts
        // give 4 + 6 copies plus the original; firstSample 6 gives 6 + 8. When disabled the mesh
        // is left as it was.
        var circle = Add<CircleOutline>();
        circle.useGraphicAlpha = false;
        vh = Quad(128);
        circle.ModifyMesh(vh);
        Assert.Equal(6 * (4 + 6 + 1), Stream(vh).Count);
        Assert.Equal(128, Stream(vh)[0].color.a);
        circle.firstSample = 6;
        circle.ModifyMesh(vh = Quad());
        Assert.Equal(6 * (6 + 8 + 1), Stream(vh).Count);
        circle.enabled = false;
        circle.ModifyMesh(vh = Quad());
        Assert.Equal(6, Stream(vh).Count);
    }

    [Fact]
    public void AnalyticsLogsTheCurrentScreenThroughGAv4()
    {
        // With a GAv4 object present, OnStart fires on the first frame. LogScreenCurent names the
        // game type with a level pair, for example 2-2 for level 10 and 1-1 for level 0.
        // EndlessExtreme has no pair and None prints none.
        new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
        var analytics = Add<Analitics>();
        int started = 0;
        Get<UnityEvent>(analytics, "OnStart").AddListener(() => started++);
        EngineLoop.Frame(0.02f);
        Assert.Equal(1, started);
        var screens = new[] { (Enums.GameType.TimeTrial, 10), (Enums.GameType.EnemyTrial, 0), (Enums.GameType.EndlessExtreme, 0), (Enums.GameType.None, 0) }
            .Select(s => { Levels.gameType = s.Item1; Levels.currentLevel = s.Item2; return Output(analytics.LogScreenCurent).Trim(); });
        Assert.Equal(new[] { "TimeTrial, 2-2", "EnemyTrial, 1-1", "EndlessExtreme", "none" }.Select(t => "Analytics screen: " + t), screens);
    }

    [Fact]
    public void AnalyticsWithoutGAv4SkipsOnStart()
    {
        // Without GAv4 the first frame writes "GAv4 not found." and OnStart never fires.
        var analytics = Add<Analitics>();
        int started = 0;
        Get<UnityEvent>(analytics, "OnStart").AddListener(() => started++);
        Assert.Contains("GAv4 not found.", Output(() => EngineLoop.Frame(0.02f)));
        Assert.Equal(0, started);
    }
}
