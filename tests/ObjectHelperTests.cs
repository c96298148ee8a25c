/*
 * Tests the small helper components one at a time: game speed, the splash start event, the Android
 * switch, keeping an object through a scene load, dropped point markers, the first-run fade and
 * the global level holder. Frames are driven through EngineLoop or Run. Private events and the
 * static first-run flag are reached by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class ObjectHelperTests : SceneTest
{
    [Fact]
    public void GameSpeedHoldsTheSpeedSet()
    {
        // The static speed is reset first because it outlives instances. The extra frame shows
        // that the set speed still holds later.
        GameSpeed.speed = 1;
        var speed = Add<GameSpeed>();
        EngineLoop.Frame(0.02f);
        speed.SetSpeed(2);
        EngineLoop.Frame(0.02f);
        Assert.Equal(2, Time.timeScale);
        EngineLoop.Frame(0.02f);
        Assert.Equal((2f, 2f), (Time.timeScale, GameSpeed.speed));
    }

    [Fact]
    public void SplashFiresOnceAfterTheSplashScreenWithAndWithoutDelay()
    {
        // Neither Splash fires while the splash shows. Afterwards the undelayed one fires within
        // 0.2 s and the 0.3 s one within the next 0.5 s, and each fires just once.
        Application.isShowingSplashScreen = true;
        int now = 0, later = 0;
        var a = Add<Splash>();
        Get<UnityEvent>(a, "OnStart").AddListener(() => now++);
        var b = Add<Splash>();
        b.delay = 0.3f;
        Get<UnityEvent>(b, "OnStart").AddListener(() => later++);
        Run(0.2f);
        Assert.Equal((0, 0), (now, later));
        Application.isShowingSplashScreen = false;
        Run(0.2f);
        Assert.Equal((1, 0), (now, later));
        Run(0.5f);
        Assert.Equal((1, 1), (now, later));
    }

    [Fact]
    public void DisableIfAndroidHidesItsObjectOnlyOnAndroid()
    {
        Assert.True(Add<DisableIfAndroid>().gameObject.activeSelf);
        Application.platform = RuntimePlatform.Android;
        Assert.False(Add<DisableIfAndroid>().gameObject.activeSelf);
    }

    [Fact]
    public void DontDestroyOnLoadKeepsItsObjectThroughASceneLoad()
    {
        Add<DontDestroyOnLoad>("Keep");
        new GameObject("Other");
        // Reset serves as the scene load here; only the object holding DontDestroyOnLoad is still
        // found.
        EngineLoop.Reset();
        Assert.NotNull(GameObject.Find("Keep"));
        Assert.Null(GameObject.Find("Other"));
    }

    [Fact]
    public void InstPointsDropsAPointEveryInstTime()
    {
        var points = Add<InstPoints>();
        points.instTime = 0.5f;
        points.transform.position = new Vector3(3, 4, 0);
        // 1.1 s at a 0.5 s interval gives three points, which shows that one is dropped at the
        // start too. They sit under Points at the holder's position.
        Run(1.1f);
        var dropped = GameObject.Find("Points").GetComponentsInChildren<Transform>().Skip(1).ToArray();
        Assert.Equal(new[] { "point_0", "point_1", "point_2" }, dropped.Select(p => p.name));
        Assert.All(dropped, p => Assert.Equal(new Vector3(3, 4, 0), p.position));
    }

    /// <summary>
    /// The CanvasGroup is assigned to cg while the object is inactive, so it is set before
    /// AwakeFirstRun wakes.
    /// </summary>
    static AwakeFirstRun News()
    {
        var go = Inactive("News");
        go.AddComponent<Image>();
        var first = go.AddComponent<AwakeFirstRun>();
        first.cg = go.AddComponent<CanvasGroup>();
        Add<Text>().transform.parent = go.transform;
        go.SetActive(true);
        return first;
    }

    [Fact]
    public void AwakeFirstRunKeepsTheFirstCanvasGroupAndLaterOnesFade()
    {
        // firstRun is static and outlives tests, so it is set back to true first. The first News
        // keeps its CanvasGroup at full alpha; the later one loses it and fades below 0.01 within
        // 1.5 s.
        typeof(AwakeFirstRun).GetField("firstRun", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        var first = News();
        var later = News();
        first.StartFade();
        later.StartFade();
        Run(1.5f);
        Assert.NotNull(first.GetComponent<CanvasGroup>());
        Assert.Equal(1, first.GetComponent<Image>().color.a);
        Assert.Null(later.GetComponent<CanvasGroup>());
        Assert.True(later.GetComponent<Image>().color.a < 0.01f);
    }

    [Fact]
    public void GlobalKeepsTheLevelAndPrintsIt()
    {
        var global = Add<Global>();
        Assert.Same(global, Global.instance);
        global.SetLevel("3-1");
        Assert.Equal("3-1", Output(global.GetLevel).Trim());
    }
}
