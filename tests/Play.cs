using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game afresh and plays it through the console's commands.</summary>
static class Play
{
    /// <summary>From the start to the exit: past the jug, hidden in the bush while the guard looks down.</summary>
    public static readonly string[] SAFE_RUN = { "move 1 0 145", "wait 150", "move 1 0 120" };
    /// <summary>Stops short of the bush and waits for the guard to come down.</summary>
    public static readonly string[] CAUGHT_RUN = { "move 1 0 138", "wait 90" };

    /// <summary>A new save folder, no deaths yet, and the title screen.</summary>
    public static void Title()
    {
        typeof(Tombstones).GetField("gTombstones", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<Vector2>());
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Restart();
    }

    /// <summary>Starts the game again with the same save folder.</summary>
    public static void Restart()
    {
        Host.Reset();
        Scenes.Register();
        Host.Load("TitleScreen");
        Host.Step();
    }

    public static void Level()
    {
        Title();
        Do("press Space", "press Space");
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.True(Program.Run(command), command);
    }

    public static GameObject Find(string name) { return Host.objects.FirstOrDefault(go => go.name == name); }
    public static T Get<T>(string name) where T : class { return Find(name).GetComponent<T>(); }
}
