using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in keeps its state in statics, as Unity does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene with the example's own builder and reads what the game logs.</summary>
public abstract class GameTest
{
    readonly StringWriter log = new();
    GameObject[] prefabs;

    protected GameTest(string scene)
    {
        Console.SetOut(log);
        GameScenes.Register();
        Engine.Load(scene);
        Engine.Recorded.Clear();
    }

    protected static T Find<T>() where T : Object => Object.FindFirstObjectByType<T>();
    protected static PlayerBubble Bubble => Find<PlayerBubble>();
    protected int Logged(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;
    protected static bool Recorded(Component source, string what) => Engine.Recorded.Contains((source, what));

    /// <summary>Takes the spawners out, so that only the enemies a test places are in play.</summary>
    protected void StopSpawners()
    {
        prefabs = Find<EnemyNewSpawner>().spawnPrefabs;
        Object.Destroy(Find<EnemyNewSpawner>().gameObject);
        foreach (EnemySpawner spawner in Engine.Live<EnemySpawner>()) Object.Destroy(spawner.gameObject);
        Engine.Frame();
    }

    protected GameObject Place(string kind, float x, float y) =>
        Object.Instantiate((prefabs ??= Find<EnemyNewSpawner>().spawnPrefabs).First(p => p.name == kind), new Vector3(x, y), Quaternion.identity);

    /// <summary>An enemy set down on the bubble, as one that reaches it.</summary>
    protected void Die()
    {
        Place("Star", Bubble.transform.position.x, Bubble.transform.position.y);
        Engine.Run(0.1f);
    }

    protected static object Field(object target, string name) =>
        target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
}
