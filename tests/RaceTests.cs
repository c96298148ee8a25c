/*
 * Runs whole races in the scene that SceneTest.Race builds and checks the results, places, timers,
 * saved level states and game-over paths. RunToResult steps frames until race.result is set, and
 * the tests then read the race's GameManager and Statistics. Crashes are forced by moving the
 * player onto an Env wall. OnApplicationPause is called by reflection.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : SceneTest
{
    [Fact]
    public void TimeTrialPlacesThePlayerAmongTheReferenceTimes()
    {
        // At the default top speed of 50 the player finishes in about 22 s, between the 20 s and
        // 25 s reference times, so place 2. Level 0 gets state 4 and level 1 opens.
        var race = Race(Enums.GameType.TimeTrial);
        RunToResult(race);
        Assert.Equal("onFinish", race.result);
        Assert.Equal(2, race.game.place);
        Assert.StartsWith("Place:2\tTime:0:22", race.game.timerText.text);
        float time = race.game.timer;
        // Five more seconds leave timer unchanged, so the clock stops at the finish.
        Run(5);
        Assert.Equal(time, race.game.timer);
        Assert.Equal(new[] { "00:20", "00:22", "00:25", "00:30" }, race.statistics.CompleteText.Select(t => t.text));
        Assert.True(race.statistics.underline[1].activeSelf);
        Assert.Equal((4, 1), (Statistics.getLevelState(0), Statistics.getLevelState(1)));
    }

    [Fact]
    public void TimeTrialSlowerThanAllReferenceTimesIsLostButOpensTheNextLevel()
    {
        // At top speed 30 the run is slower than all four reference times. It takes place 4 with
        // result onFinishButLost, stores 2 for level 0 and still opens level 1.
        var race = Race(Enums.GameType.TimeTrial, 0, 30);
        RunToResult(race);
        Assert.Equal("onFinishButLost", race.result);
        Assert.Equal(4, race.game.place);
        Assert.Equal((2, 1), (Statistics.getLevelState(0), Statistics.getLevelState(1)));
    }

    [Fact]
    public void EnemyTrialBotsThatFinishFirstPushThePlayersPlace()
    {
        // On EnemyTrial level 3 the bots finish first and push the player to place 3, which
        // underlines entry 2 and stores state 3.
        var race = Race(Enums.GameType.EnemyTrial, 3);
        RunToResult(race);
        Assert.Equal("onFinish", race.result);
        Assert.Equal(3, race.game.place);
        Assert.True(race.statistics.underline[2].activeSelf);
        Assert.Equal((3, 1), (Statistics.getLevelState(3), Statistics.getLevelState(4)));
    }

    [Fact]
    public void CrashWithoutAdIsGameOverWithLevelCompletedShown()
    {
        var race = Race(Enums.GameType.TimeTrial);
        Run(0.1f);
        // With no rewarded ad ready the crash ends the game at once, and leftText shows 50% for y
        // -550 on level 0.
        race.player.transform.position = new Vector3(0, -550, 0);
        Wall(new Vector3(0, -550, 0));
        Run(0.1f);
        Assert.Equal("onGameOver", race.result);
        Assert.False(race.game.gameRunning);
        Assert.Equal("Level completed: 50%", race.statistics.leftText.text);
    }

    [Fact]
    public void AdOnFirstFallThenContinueIsInvulnerableForInvTime()
    {
        var race = Race(Enums.GameType.TimeTrial);
        Run(0.1f);
        // With a video ready, the first crash reports onAdsReadyAndFall instead of game over. The
        // wall is then removed so that Continue does not land on it.
        UnityADS.instance.rewardedVideoReady = true;
        race.player.transform.position = new Vector3(30, -100, 0);
        var wall = Wall(new Vector3(30, -100, 0));
        Run(0.1f);
        Assert.Equal("onAdsReadyAndFall", race.result);
        Object.DestroyImmediate(wall);

        // Continue puts the player back at x 0 and disables invCollider. A Fall in that window
        // keeps the game running; only after invTime does a Fall end it.
        race.game.Continue();
        Assert.Equal(0, race.player.transform.position.x);
        Assert.False(race.game.invCollider.enabled);
        race.game.Fall();
        Assert.True(race.game.gameRunning);
        Run(race.game.invTime + 0.1f);
        Assert.True(race.game.invCollider.enabled);
        race.game.Fall();
        Assert.Equal("onGameOver", race.result);
    }

    [Fact]
    public void PauseFreezesTheGameAndResumeRestoresIt()
    {
        var race = Race(Enums.GameType.TimeTrial);
        string log = "";
        race.game.onPause.AddListener(() => log += "P");
        race.game.onUnPause.AddListener(() => log += "U");
        Run(0.1f);
        // Pause(true) sets timeScale to 0, so y stays fixed. Pause(false) sets it back to 1 and
        // the player falls again.
        race.game.Pause(true);
        float y = race.player.transform.position.y;
        Run(0.5f);
        Assert.Equal((0f, y), (Time.timeScale, race.player.transform.position.y));
        race.game.Pause(false);
        Run(0.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(race.player.transform.position.y < y);
        // The second application-pause call adds no onPause, so the log reads PUP and the game
        // stays stopped.
        var applicationPause = typeof(GameManager).GetMethod("OnApplicationPause", BindingFlags.Instance | BindingFlags.NonPublic);
        applicationPause.Invoke(race.game, new object[] { true });
        applicationPause.Invoke(race.game, new object[] { true });
        Assert.Equal("PUP", log);
        Assert.False(race.game.gameRunning);
    }

    [Fact]
    public void EndlessExtremeFencesKeepComingAndACrashShowsDistanceAndBest()
    {
        // After 20 s there are fences at x -80 and 80 near the player's height, so new fences keep
        // appearing along the fall.
        var race = Race(Enums.GameType.EndlessExtreme);
        Run(20);
        float y = race.player.transform.position.y;
        var fences = Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.tag == "Env" && Mathf.Abs(c.transform.position.y - y) < 10);
        Assert.Equal(new float[] { -80, 80 }, fences.Select(c => c.transform.position.x).Distinct().OrderBy(x => x));

        // Steering right ends on the fence past x 70. Distance is the fall in units of 80,
        // rounded; for example, y -4000 gives 50. As the first result it is marked new and stored
        // as HighDistance.
        Input.SetAxis("Horizontal", 1);
        RunToResult(race);
        Assert.Equal("onGameOver", race.result);
        Assert.True(race.player.transform.position.x > 70);
        int distance = (int)Mathf.Round(-race.player.transform.position.y / 80);
        Assert.Equal(distance + "", race.statistics.DistanceText.text);
        Assert.Equal(distance + " - new", race.statistics.HighDistanceText.text);
        Assert.Equal(distance, Statistics.HighDistance);

        // SetFailedText reads the stored HighDistance again, so a raised best shows without the
        // new mark.
        Statistics.HighDistance = 1000;
        race.statistics.SetFailedText();
        Assert.Equal("1000", race.statistics.HighDistanceText.text);
        Assert.Equal(1000, race.statistics.GetTopDist());
    }

    [Fact]
    public void GameOverZoomsOnThePlayerAndSharesItsScreenshot()
    {
        // With StartZoom on onGameOver, 1.5 s after a Fall the camera is at size 20 and timeScale
        // is 1. The screenshot sprite matches the 64 by 32 RenderTexture and sharing writes it to
        // the console.
        var race = Race(Enums.GameType.TimeTrial);
        var zoom = race.camera.AddComponent<GameOverZoom>();
        zoom.zoomedCameraSize = 20;
        zoom.zoomSpeed = 2;
        zoom.zoomTimeScale = 0.2f;
        zoom.screenshotCamera = Add<Camera>();
        zoom.screenshotCamera.enabled = false;
        zoom.screenshot = new RenderTexture(64, 32, 24);
        zoom.screenshotImage = Add<Image>();
        race.game.onGameOver.AddListener(zoom.StartZoom);
        Run(0.1f);
        race.game.Fall();
        Run(1.5f);
        Assert.Equal((20f, 1f), (Camera.main.orthographicSize, Time.timeScale));
        Assert.Equal((64f, 32f), (zoom.screenshotImage.sprite.rect.width, zoom.screenshotImage.sprite.rect.height));
        Assert.Contains("[image 64x32]", Output(zoom.ShareScreenShot));
    }
}
