/*
 * Checks small event scripts: start with and without a delay, Timer counting down whole seconds,
 * onEnable forwarding enable and disable, onFixedUpdate counting physics steps, and
 * AnimationEvents and TEST raising their events.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class EventHelperTests : SceneTest
{
    [Fact]
    public void StartFiresAtOnceWithoutDelayAndAfterItsDelayOtherwise()
    {
        int now = 0, later = 0;
        var a = Add<start>();
        Get<UnityEvent>(a, "OnStart").AddListener(() => now++);
        var b = Add<start>();
        b.delay = 0.5f;
        Get<UnityEvent>(b, "OnStart").AddListener(() => later++);
        // After 0.02 seconds only the undelayed script has fired; after 0.42 seconds in all the
        // 0.5-second one still has not, and by 0.62 it has, once.
        EngineLoop.Frame(0.02f);
        Assert.Equal((1, 0), (now, later));
        Run(0.4f);
        Assert.Equal(0, later);
        Run(0.2f);
        Assert.Equal((1, 1), (now, later));
    }

    [Fact]
    public void TimerShowsWholeSecondsLeftAndEndsOnce()
    {
        var go = Inactive();
        var timer = go.AddComponent<Timer>();
        timer.time = 2;
        timer.text = go.AddComponent<Text>();
        int ended = 0;
        timer.onEnd.AddListener(() => ended++);
        go.SetActive(true);
        // With timeScale 0 the text still counts down: 2 after 0.7 seconds, 1 after 1.7, and onEnd
        // fires once by 2.7.
        Time.timeScale = 0;
        Run(0.7f, 0.1f);
        Assert.Equal("2", timer.text.text);
        Run(1f, 0.1f);
        Assert.Equal("1", timer.text.text);
        Assert.Equal(0, ended);
        Run(1f, 0.1f);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void OnEnableForwardsEnableAndDisable()
    {
        var go = Inactive();
        var e = go.AddComponent<onEnable>();
        string log = "";
        e.onEnableEvent.AddListener(() => log += "+");
        e.onDisableEvent.AddListener(() => log += "-");
        go.SetActive(true);
        e.enabled = false;
        go.SetActive(false);
        e.enabled = true;
        go.SetActive(true);
        // Tracing the stub: activation sends OnEnable (+), disabling the script sends OnDisable
        // (-), deactivating with the script disabled sends nothing, re-enabling while inactive
        // sends nothing, and the final activation sends OnEnable (+).
        Assert.Equal("+-+", log);
    }

    [Fact]
    public void OnFixedUpdateFiresOnPhysicsStepsOnly()
    {
        var f = Add<onFixedUpdate>();
        int steps = 0;
        f.onFixedUpdateEvent.AddListener(() => steps++);
        EngineLoop.Frame(0.1f);
        // Five steps in a 0.1-second frame means a 0.02-second fixed step; with timeScale 0 no
        // further step happens.
        Assert.Equal(5, steps);
        Time.timeScale = 0;
        Run(1f);
        Assert.Equal(5, steps);
    }

    [Fact]
    public void AnimationEventsAndTestForward()
    {
        var a = Add<AnimationEvents>();
        var test = Add<TEST>();
        int completed = 0, tested = 0;
        a.OnAnimationComplite.AddListener(() => completed++);
        test.test.AddListener(() => tested++);
        a.onAnimationComplite();
        EngineLoop.Frame(0.02f);
        // The TEST event is expected to fire from this Space press during the following run.
        Input.Press(KeyCode.Space);
        Run(0.1f);
        Assert.Equal((1, 1), (completed, tested));
    }
}
