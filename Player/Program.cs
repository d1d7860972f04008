using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine player's part: runs frames and turns typed commands into the touch input a phone
/// would give, then prints the screen.
/// </summary>
public static class Commands
{
    public static void Main()
    {
        PlayerPrefs.Open(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
        MainScene.Build();
        Engine.Step();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null && Run(line))
            Console.WriteLine(Screen());
    }

    /// <summary>One command: tap NAME, hold N, wait N, back; false for quit.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        int.TryParse(words.ElementAtOrDefault(1), out int frames);
        switch (words[0])
        {
            case "tap": Tap(words.ElementAtOrDefault(1)); break;
            case "hold": Hold(frames); break;
            case "wait": Wait(frames); break;
            case "back": Frame(false, false, true, null); break;
            case "quit": return false;
            default: Console.WriteLine("commands: tap NAME, hold N, wait N, back, quit"); break;
        }
        return true;
    }

    /// <summary>Touches and releases the on-screen object of that name, then lets one frame pass; false when there is none.</summary>
    public static bool Tap(string name)
    {
        var target = OnScreen().FirstOrDefault(go => go.name == name);
        if (target == null)
        {
            Console.WriteLine("nothing named " + name + " on screen");
            return false;
        }
        Frame(true, false, false, target);
        Frame(false, true, false, target);
        Frame(false, false, false, null);
        return true;
    }

    /// <summary>Holds the screen outside the UI.</summary>
    public static void Hold(int frames)
    {
        for (int i = 0; i < frames; i++) Frame(true, false, false, null);
    }

    public static void Wait(int frames)
    {
        for (int i = 0; i < frames; i++) Frame(false, false, false, null);
    }

    static void Frame(bool held, bool released, bool back, GameObject over)
    {
        Input.Set(held, released, back, over);
        Engine.Step();
    }

    /// <summary>The active objects under Canvas that are on screen; panels put away sit far to the right.</summary>
    static GameObject[] OnScreen()
    {
        var canvas = GameObject.Find("Canvas");
        return canvas.GetComponentsInChildren<Transform>().Skip(1)
            .Where(t => Math.Abs(t.position.x - canvas.transform.position.x) < 1000).Select(t => t.gameObject).ToArray();
    }

    public static string Screen()
    {
        var lines = OnScreen().Select(go =>
        {
            string shown = go.name;
            if (go.GetComponent<Text>() != null) shown += " \"" + go.GetComponent<Text>().text + "\"";
            if (go.GetComponent<Image>()?.sprite != null) shown += " <" + go.GetComponent<Image>().sprite.name + ">";
            if (go.GetComponent<Button>() != null) shown += " [button]";
            int depth = 0;
            for (var t = go.transform.parent; t.name != "Canvas"; t = t.parent) depth++;
            return new string(' ', 2 * depth) + shown;
        });
        var wa = GameObject.Find("wa");
        var renderer = wa.GetComponent<Renderer>();
        return string.Join("\n", lines) + $"\nshape: height {wa.transform.position.y:0.00}, scale {wa.transform.localScale}, " +
            $"colour {renderer.material.color}, {(renderer.enabled ? "shown" : "hidden")}\n";
    }
}
