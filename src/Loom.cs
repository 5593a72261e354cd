using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs actions queued from any thread on the main thread, in its Update. The first call, on the
/// main thread, creates its GameObject, which is kept across scene loads.
/// </summary>
public class Loom : MonoBehaviour
{
    private static Loom current;
    private static readonly List<Action> actions = new List<Action>();

    public static void QueueOnMainThread(Action action)
    {
        if (!current)
        {
            GameObject go = new GameObject("Loom");
            DontDestroyOnLoad(go);
            current = go.AddComponent<Loom>();
        }
        lock (actions)
        {
            actions.Add(action);
        }
    }

    private void Update()
    {
        Action[] queued;
        lock (actions)
        {
            queued = actions.ToArray();
            actions.Clear();
        }
        foreach (Action action in queued)
        {
            action();
        }
    }
}
