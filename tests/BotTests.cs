/*
 * Drives EnemyController bots through scenes built on the stub engine and checks waypoint
 * following, AI steering around an obstacle, hiding on contact, respawning through a teleport and
 * model turning. Every bot comes from Bot, which builds the object inactive so all fields are set
 * before SetActive(true) wakes its scripts.
 */
using UnityEngine;
using Xunit;

public class BotTests : SceneTest
{
    static EnemyController Bot(Vector3 at, Transform path = null)
    {
        var go = Inactive("Bot");
        go.transform.position = at;
        // Layer 8 keeps the bot's own box out of the AI test's rays, whose mask 1 << 9 only
        // matches the rock's layer.
        go.layer = 8;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(4, 8);
        var model = new GameObject("Model");
        model.transform.parent = go.transform;
        var bot = go.AddComponent<EnemyController>();
        bot.model = model.transform;
        bot.path = path;
        bot.moveToPoints = path != null;
        bot.fastMoveForce = 60;
        bot.fastMaxSpeed = 20;
        go.SetActive(true);
        return bot;
    }

    [Fact]
    public void BotSteersToItsWaypointsAndStopsDrivingAfterTheLast()
    {
        var path = new GameObject("Path").transform;
        // Both points sit at x 10, at y -20 and y -40, so heading for the first means x rising and
        // y falling, which the first assertion checks.
        foreach (var y in new[] { -20, -40 })
        {
            var point = new GameObject("Point").transform;
            point.position = new Vector3(10, y, 0);
            point.parent = path;
        }
        var bot = Bot(Vector3.zero, path);
        Run(0.5f);
        Assert.True(bot.transform.position.x > 0.5f && bot.transform.position.y < -1);
        Run(5);
        // The stub physics adds no gravity, so an unchanged velocity over the next half second
        // shows nothing drives the bot after its last waypoint.
        Assert.False(bot.enabled);
        var velocity = bot.GetComponent<Rigidbody2D>().velocity;
        Run(0.5f);
        Assert.Equal(velocity, bot.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void AiZoneWithAnObstacleOnTheLeftSteersRightAndChecksEveryFewCallbacks()
    {
        var bot = Bot(Vector3.zero);
        bot.AI = true;
        bot.fastMoveForce = 0;
        bot.rayLayerMask = 1 << 9;
        var zone = Wall(Vector3.zero).GetComponent<BoxCollider2D>();
        zone.isTrigger = true;
        zone.size = new Vector2(40, 40);
        var obstacle = new GameObject("Rock");
        obstacle.layer = 9;
        obstacle.transform.position = new Vector3(-3, -6, 0);
        obstacle.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        EngineLoop.Frame(0);
        Set(bot, "rateCount", bot.aiUpdateRate);

        EngineLoop.Frame(0.06f);
        Assert.Equal(1f, Get<float>(bot, "targetAngle"));
        // With the rock gone the angle stays 1 through the next 0.1 seconds and only returns to 0
        // after 0.02 more, so the obstacle check runs every few callbacks rather than on each one.
        obstacle.SetActive(false);
        Run(0.1f);
        Assert.Equal(1f, Get<float>(bot, "targetAngle"));
        Run(0.02f);
        Assert.Equal(0f, Get<float>(bot, "targetAngle"));
    }

    [Fact]
    public void BotHidesOnEnvAndTeleportRespawnsItToDriveAgain()
    {
        var bot = Bot(Vector3.zero);
        // The wall's centre is 3 below the bot, inside the half height 4 of its 8-high box, so the
        // two overlap on the first physics step.
        var wall = Wall(new Vector3(0, -3, 0));
        Run(0.04f);
        Assert.False(bot.enabled);
        Assert.True(bot.GetComponent<Collider2D>().isTrigger);
        Object.DestroyImmediate(wall);

        var go = Inactive("Teleport");
        go.transform.position = new Vector3(0, 100, 0);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        var teleport = go.AddComponent<Teleport>();
        teleport.spawnPoint0 = new GameObject("Spawn0").transform;
        teleport.spawnPoint0.position = new Vector3(-10, -50, 0);
        teleport.spawnPoint1 = new GameObject("Spawn1").transform;
        teleport.spawnPoint1.position = new Vector3(10, -50, 0);
        go.SetActive(true);
        // Placing the bot on the teleport's box at y 100 makes the two overlap on the next step,
        // since the bot has a Rigidbody2D.
        bot.transform.position = new Vector3(0, 100, 0);
        Run(0.04f);
        var at = bot.transform.position;
        // Both spawn points are at y -50, at x -10 and 10, so a respawned bot lies between them,
        // enabled again and with a solid collider.
        Assert.True(at.x >= -10 && at.x <= 10 && at.y < -49 && bot.enabled && !bot.GetComponent<Collider2D>().isTrigger);
        Run(0.2f);
        // With no gravity in the stub, this further drop in y can only come from the bot driving
        // again.
        Assert.True(bot.transform.position.y < at.y - 0.1f);
    }

    [Fact]
    public void ModelAngleFollowsQuarterTurnsWithinOne()
    {
        var bot = Bot(Vector3.zero);
        bot.SetModelAngle(1);
        var angles = bot.model.localRotation.eulerAngles;
        // Rounding absorbs float noise from the Euler conversion; the following call with 2 must
        // leave the rotation exactly as it was.
        Assert.Equal((0, 90, -45), ((int)Mathf.Round(angles.x), (int)Mathf.Round(angles.y), (int)Mathf.Round(angles.z)));
        bot.SetModelAngle(2);
        Assert.Equal(angles, bot.model.localRotation.eulerAngles);
    }
}
