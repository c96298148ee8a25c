// The start: plays the engine's part. It sets what the menu hands over in Levels, builds the race
// scene in code as the scene file would, holds the steering axis, runs frames until a result event
// or the time limit, and prints what the game's own code produced.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const string Usage = "usage: dotnet run --project example -- <TimeTrial|EnemyTrial|EndlessExtreme> [level 0-26] [steering -1..1]";

    static int Main(string[] args)
    {
        int level = 0;
        float steering = 0;
        if (args.Length < 1 || args.Length > 3 || !new[] { "TimeTrial", "EnemyTrial", "EndlessExtreme" }.Contains(args[0])
            || (args.Length > 1 && (!int.TryParse(args[1], out level) || level < 0 || level > 26))
            || (args.Length > 2 && (!float.TryParse(args[2], NumberStyles.Float, CultureInfo.InvariantCulture, out steering) || Math.Abs(steering) > 1)))
        {
            Console.Error.WriteLine(Usage);
            return 2;
        }
        Levels.gameType = (Enums.GameType)Enum.Parse(typeof(Enums.GameType), args[0]);
        Levels.currentLevel = level;
        Levels.playerMoveForce = 60;
        Levels.playerMaxSpeed = 50;

        var race = new RaceScene();
        var game = race.game;
        var statistics = race.statistics;
        Input.SetAxis("Horizontal", steering);
        for (int frame = 0; frame < 6000 && race.result == null; frame++) EngineLoop.Frame(0.02f);

        Console.WriteLine("Result: " + (race.result ?? "none within the time limit"));
        Console.WriteLine("Timer: " + game.timerText.text.Replace("\t", "  "));
        for (int i = 0; i < statistics.CompleteText.Length; i++)
            if (statistics.CompleteText[i].text != "")
                Console.WriteLine("Row " + (i + 1) + ": " + statistics.CompleteText[i].text + (statistics.underline[i].activeSelf ? "  <- player" : ""));
        foreach (var text in new[] { statistics.DistanceText, statistics.HighDistanceText, statistics.leftText })
            if (text.text != "") Console.WriteLine(text.name + ": " + text.text);
        Console.WriteLine("Level " + level + " state: " + Statistics.getLevelState(level) + ", level " + (level + 1) + " state: " + Statistics.getLevelState(level + 1));
        return 0;
    }
}

// The race scene as the scene file holds it, with the events wired as the scene wires them.
public class RaceScene
{
    public GameObject player, camera, finish, bots;
    public GameManager game;
    public Statistics statistics;
    public string result;

    public RaceScene()
    {
        // The player's car: GameManager sits beside PlayerController1.
        player = Inactive("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        var body = player.AddComponent<BoxCollider2D>();
        body.size = new Vector2(4, 8);
        var controller = player.AddComponent<PlayerController1>();
        game = player.AddComponent<GameManager>();
        game.playerController = controller;
        game.invCollider = body;
        game.timerText = NewText("TimerText");
        game.placeText = NewText("PlaceText");
        new GameObject("UnityADS").AddComponent<UnityADS>();

        camera = Inactive("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 60;
        camera.AddComponent<SmoothCamera2D>().target = player.transform;

        statistics = new GameObject("Statistics").AddComponent<Statistics>();
        statistics.CompleteText = Enumerable.Range(1, 4).Select(i => NewText("Row" + i)).ToArray();
        statistics.underline = Enumerable.Range(1, 4).Select(i => Inactive("Underline" + i)).ToArray();
        statistics.FailedText = statistics.CompleteText;
        statistics.DistanceText = NewText("DistanceText");
        statistics.HighDistanceText = NewText("HighDistanceText");
        statistics.leftText = NewText("LeftText");

        finish = Inactive("Finish");
        finish.transform.position = new Vector3(0, -1100, 0);
        var line = finish.AddComponent<BoxCollider2D>();
        line.size = new Vector2(200, 2);
        line.isTrigger = true;
        finish.AddComponent<Finish>();

        // Fence pieces come from a pool; the prefab lies under an inactive holder, as an asset would.
        var prefabs = Inactive("Prefabs");
        var fence = new GameObject("Fence");
        fence.tag = "Env";
        fence.AddComponent<BoxCollider2D>().size = new Vector2(2, 10);
        fence.transform.parent = prefabs.transform;
        var borders = Inactive("Borders");
        var pool = borders.AddComponent<ObjectsPool>();
        pool.borders = new[] { fence };
        pool.count = 40;
        borders.AddComponent<BorderGenerator>().Pool = pool;

        // Bots on a waypoint path, only in EnemyTrial.
        var path = new GameObject("Path");
        for (int i = 1; i <= 5; i++)
        {
            var point = new GameObject("Point" + i).transform;
            point.position = new Vector3(0, -200 * i, 0);
            point.parent = path.transform;
        }
        bots = Inactive("Bots");
        var speeds = new[] { 58f, 54f, 40f };
        for (int i = 0; i < speeds.Length; i++)
        {
            var bot = new GameObject("Bot" + (i + 1));
            bot.transform.parent = bots.transform;
            bot.transform.position = new Vector3(-20 + 20 * i, 0, 0);
            bot.layer = 8;
            bot.AddComponent<Rigidbody2D>();
            bot.AddComponent<BoxCollider2D>().size = new Vector2(4, 8);
            var model = new GameObject("Model");
            model.transform.parent = bot.transform;
            var enemy = bot.AddComponent<EnemyController>();
            enemy.model = model.transform;
            enemy.moveToPoints = true;
            enemy.path = path.transform;
            enemy.fastMaxSpeed = speeds[i];
            enemy.fastMoveForce = 60;
        }

        var types = Inactive("GameTypeManager").AddComponent<GameTypeManager>();
        types.onEnemyTrial.AddListener(() => bots.SetActive(true));
        types.onEndlessExtreme.AddListener(() => finish.SetActive(false));

        game.onFinish.AddListener(() => result = "onFinish");
        game.onFinishButLost.AddListener(() => result = "onFinishButLost");
        game.onAdsReadyAndFall.AddListener(() => result = "onAdsReadyAndFall");
        game.onGameOver.AddListener(() => result = "onGameOver");
        game.onGameOver.AddListener(statistics.SetFailedText);
        if (Levels.gameType != Enums.GameType.EndlessExtreme) game.onGameOver.AddListener(statistics.SetLeftText);

        foreach (var go in new[] { player, camera, finish, borders, types.gameObject }) go.SetActive(true);
    }

    static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static Text NewText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }
}
