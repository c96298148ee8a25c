/*
 * Checks the camera scripts: SmoothCamera2D tracking a target within a band, Follow and ZY copying
 * positions with an offset, SwapCamStyle cycling styles and keeping the choice in the TopCam pref
 * and a static, and CameraToggle showing that stored choice on its two toggles.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests : SceneTest
{
    [Fact]
    public void SmoothCameraTracksInsideItsBandAndLagsOutside()
    {
        // A GameManager instance is registered because each case switches its gameRunning flag.
        GameManager.instance = Inactive().AddComponent<GameManager>();
        var target = new GameObject("Car").transform;
        var go = Inactive("Main Camera");
        go.AddComponent<Camera>().orthographicSize = 60;
        go.AddComponent<SmoothCamera2D>().target = target;
        go.SetActive(true);
        // While running, a target at x 10 is matched but one at 50 leaves the camera at 42, 8
        // behind; while not running the camera reaches 50, and a target at 90 then leaves it at
        // 70, 20 behind; y always reaches -100.
        foreach (var (running, x, expected) in new[] { (true, 10f, 10f), (true, 50f, 42f), (false, 50f, 50f), (false, 90f, 70f) })
        {
            GameManager.instance.gameRunning = running;
            target.position = new Vector3(x, -100, 0);
            Run(6);
            Assert.Equal(expected, go.transform.position.x, 1);
            Assert.Equal(-100, go.transform.position.y, 1);
        }
    }

    [Fact]
    public void FollowAddsOffsetOnFollowedAxesAndZyCopiesY()
    {
        var target = new GameObject("Car").transform;
        target.position = new Vector3(5, 6, 7);
        var follow = Add<Follow>();
        follow.transform.position = new Vector3(0, 0, -10);
        follow.target = target;
        follow.x = follow.y = true;
        follow.offset = new Vector3(1, 2, 3);
        var zy = Add<ZY>();
        zy.transform.position = new Vector3(1, 4, 0);
        zy.offset = new Vector3(0, 0, -1);
        Run(0.1f);
        // Follow adds the offset on x and y only: 5 + 1 = 6 and 6 + 2 = 8, while z stays at its
        // own -10.
        Assert.Equal(new Vector3(6, 8, -10), follow.transform.position);
        // ZY takes its z from its own y plus the offset z, 4 + (-1) = 3, and keeps x and y.
        Assert.Equal(new Vector3(1, 4, 3), zy.transform.position);
    }

    /// <summary>
    /// Builds the rig inactive with an orthographic style at (0, 0, -10) and a perspective one at
    /// (0, -20, -30) tilted -30 degrees, then activates it and runs one frame so its start-up has
    /// applied the stored style.
    /// </summary>
    static SwapCamStyle Swap()
    {
        var go = Inactive("Rig");
        var style = go.AddComponent<SwapCamStyle>();
        style.cam = Add<Camera>("Cam");
        style.camPoint = new GameObject("Point").transform;
        style.camSettings = new[]
        {
            new SwapCamStyle.CamType { projection = SwapCamStyle.CamTypeEnum.Orthographic, pos = new Vector3(0, 0, -10), fieldOfView = 60 },
            new SwapCamStyle.CamType { projection = SwapCamStyle.CamTypeEnum.Perspective, pos = new Vector3(0, -20, -30), rot = new Vector3(-30, 0, 0), fieldOfView = 50 },
        };
        go.SetActive(true);
        EngineLoop.Frame(0.02f);
        return style;
    }

    [Fact]
    public void SwapCamStyleStepsThroughStylesAndRemembersTheChoice()
    {
        // Clears any value another test left in the static before the first rig is built.
        SwapCamStyle.currentCamStatic = -1;
        var style = Swap();
        style.SetNextType();
        Assert.False(style.cam.orthographic);
        Assert.Equal((50f, new Vector3(0, -20, -30)), (style.cam.fieldOfView, style.camPoint.localPosition));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("TopCam"), SwapCamStyle.currentCamStatic));
        style.SetNextType();
        Assert.True(style.cam.orthographic);
        Assert.Equal(SwapCamStyle.CamTypeEnum.Orthographic, style.currentCam);

        style.SetType(1);
        // A fresh rig built after the engine reset must come up in the perspective style chosen by
        // SetType(1), so the choice outlives the objects.
        EngineLoop.Reset();
        style = Swap();
        Assert.Equal(SwapCamStyle.CamTypeEnum.Perspective, style.currentCam);
        Assert.Equal(new Vector3(0, -20, -30), style.cam.transform.localPosition);
        Assert.False(style.cam.orthographic);
    }

    [Fact]
    public void CameraToggleShowsPerspectiveOnFirstRunAndTheStoredChoiceLater()
    {
        // The first pass leaves TopCam unset and expects the perspective toggle on with 1 stored;
        // the second stores 0 first and expects the top toggle on with 0 stored.
        foreach (var (stored, top) in new[] { (-1, false), (0, true) })
        {
            if (stored >= 0) PlayerPrefs.SetInt("TopCam", stored);
            var go = Inactive();
            var toggles = go.AddComponent<CameraToggle>();
            toggles.toggleTop = Add<Toggle>();
            toggles.togglePer = Add<Toggle>();
            go.SetActive(true);
            Assert.Equal((top, !top), (toggles.toggleTop.isOn, toggles.togglePer.isOn));
            Assert.Equal((top ? 0 : 1, top ? 0 : 1), (PlayerPrefs.GetInt("TopCam"), SwapCamStyle.currentCamStatic));
        }
    }
}
