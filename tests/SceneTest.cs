using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and empty PlayerPrefs; objects are made in code as a scene would hold them.
public abstract class SceneTest
{
    protected SceneTest()
    {
        foreach (var t in Object.FindObjectsOfType<Transform>()) Object.DestroyImmediate(t.gameObject);
        EngineLoop.Reset();
        PlayerPrefs.DeleteAll();
        AudioListener.volume = 1;
        Input.SetAxis("Horizontal", 0);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.isShowingSplashScreen = false;
    }

    // The race scene that the start builds, with what the menu hands over in Levels.
    protected static RaceScene Race(Enums.GameType type, int level = 0, float maxSpeed = 50)
    {
        Levels.gameType = type;
        Levels.currentLevel = level;
        Levels.playerMoveForce = 60;
        Levels.playerMaxSpeed = maxSpeed;
        return new RaceScene();
    }

    protected static void RunToResult(RaceScene race)
    {
        for (int i = 0; i < 6000 && race.result == null; i++) EngineLoop.Frame(0.02f);
    }

    // An "Env" box, such as a fence, at the given place.
    protected static GameObject Wall(Vector3 position)
    {
        var wall = new GameObject("Wall");
        wall.tag = "Env";
        wall.transform.position = position;
        wall.AddComponent<BoxCollider2D>();
        return wall;
    }

    protected static string Output(Action action)
    {
        var old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(old); }
        return writer.ToString();
    }

    // An inactive object: components added to it are wired before their Awake, which comes with Activate.
    protected static GameObject Inactive(string name = "go")
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    protected static T Add<T>(string name = "go") where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    protected static void Run(float seconds, float frame = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += frame) EngineLoop.Frame(frame);
    }

    protected static T Get<T>(object o, string field)
    {
        return (T)Find(o, field).GetValue(o);
    }

    protected static void Set(object o, string field, object value)
    {
        Find(o, field).SetValue(o, value);
    }

    static FieldInfo Find(object o, string field)
    {
        for (var t = o.GetType(); ; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return f;
        }
    }
}
