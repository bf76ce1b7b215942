using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example at Entrance with its own saved data, given as key and value pairs.
/// </summary>
public class Play : IDisposable
{
    public readonly string prefs = Path.GetTempFileName();

    public Play(params string[] saved)
    {
        File.WriteAllLines(prefs, Enumerable.Range(0, saved.Length / 2).Select(i => saved[2 * i] + "\t" + saved[2 * i + 1]));
        Host.Boot(prefs);
    }

    public string Do(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands) screen = Host.Do(command);
        return screen;
    }

    public static T Get<T>(string name = null) where T : Component =>
        Engine.Components<T>().First(c => name == null || c.name == name);

    public static string Text(string name) => Get<Text>(name).text;

    public static GameObject Player => GameObject.Find("Player");

    /// <summary>Into a run from the shop, with the tutorial already played.</summary>
    public static Play Run(string scene = "Endless", params string[] saved)
    {
        var play = new Play(saved.Concat(new[] { "tutorial", "1" }).ToArray());
        play.Do("click Play");
        DataStore.instance.selectedScene = scene;
        play.Do("click Start");
        return play;
    }

    /// <summary>Only flat ground from here on, and no enemies about.</summary>
    public Play Calm()
    {
        var builder = Get<EnvironmentBuilder>();
        builder.blocks.Skip(1).ToList().ForEach(b => b.spawnAmount = 0);
        builder.spawningPool.Clear();
        foreach (EnemyAI enemy in Engine.Components<EnemyAI>().ToList()) UnityEngine.Object.Destroy(enemy.gameObject);
        return this;
    }

    public void Dispose() => File.Delete(prefs);
}

public static class Spawn
{
    /// <summary>Places a copy of one of the run's tile prefabs (0 flat, 1 platform, 2 enemy, 3 pickups) at x.</summary>
    public static GameObject Tile(int block, float x, float y = 0) =>
        UnityEngine.Object.Instantiate(Play.Get<EnvironmentBuilder>().blocks[block].spawnedGround, new Vector3(x, y), Quaternion.identity);

    /// <summary>An enemy standing at x, on a tile of its own.</summary>
    public static BasicUnit Enemy(float x) => Tile(2, x - 8).GetComponentsInChildren<BasicUnit>()[0];

    /// <summary>A copy of the pickup that enemies drop (0 credits, 1 health, 2 energy) at the point.</summary>
    public static GameObject Pickup(int kind, Vector3 at) =>
        UnityEngine.Object.Instantiate(Play.Get<EnvironmentBuilder>().blocks[2].spawnedGround.GetComponentsInChildren<DropItemOnDeath>()[0].droppableItems[kind].droppedItem, at, Quaternion.identity);

    public static string Touch(this Play play, Component at) => play.Do($"touch {at.transform.position.x} {at.transform.position.y + 0.5f}");
}
