using System.Reflection;
using UnityEngine;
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
