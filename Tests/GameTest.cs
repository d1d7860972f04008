using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets an empty stand-in scene, the game's singletons cleared and its own PlayerPrefs
/// file; the log is what the game writes to standard error.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());

    protected GameTest()
    {
        Console.SetError(log);
        Restart();
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>A new start of the game on the same PlayerPrefs file, before the scene is built.</summary>
    protected void Restart()
    {
        Engine.Reset();
        foreach (var type in new[] { typeof(Data), typeof(EventManager), typeof(To) })
            type.GetField("_ins", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        To.viewdic.Clear();
        PlayerPrefs.Open(prefs);
    }

    /// <summary>The Player's scene and its first frame, then the commands.</summary>
    protected void Play(params string[] commands)
    {
        MainScene.Build();
        Engine.Step();
        Do(commands);
    }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands)
            if (command.StartsWith("tap ")) Assert.True(Commands.Tap(command.Substring(4)), command);
            else Commands.Run(command);
    }

    protected static string Screen => Commands.Screen();
    protected int Logged(string text) => log.ToString().Split('\n').Count(l => l.Contains(text));
    protected static Transform Find(string name) => GameObject.Find(name)?.transform;
    internal static Data Game => Data.ins();

    /// <summary>Level 1: all ten items, 3 stars.</summary>
    protected static readonly string[] WinLevel1 = { "tap Start", "hold 135", "wait 40", "hold 45", "wait 60" };
}
