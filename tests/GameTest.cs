using System;
using UnityEngine;

// The engine's state is static: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the Unity player: a fresh engine, scenes built from the project's classes.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        // Web requests go to this machine: a test that needs answers starts the server stand-in.
        Environment.SetEnvironmentVariable("GAME_WEB_BASE", "http://127.0.0.1:9");
        EngineHost.Reset();
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    protected static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) { go.transform.SetParent(parent, false); }
        go.SetActive(active);
        return go;
    }

    protected static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    // Registers a scene built by the code and loads it at once.
    protected static void Scene(string name, Action build)
    {
        EngineHost.RegisterScene(name, build);
        EngineHost.LoadScene(name);
    }

    protected static bool Logged(string text)
    {
        return Array.Exists(EngineHost.LogLines, l => l.Contains(text));
    }
}
