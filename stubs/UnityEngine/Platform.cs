// Stand-in of the Unity engine (not Unity's code): logging, platform, input, PlayerPrefs and the
// Android bridge, which only compiles: the stand-in is never Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void Quit() => Environment.Exit(0);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>Set by the Player and the tests for each frame.</summary>
    public static class Input
    {
        static bool held, released, back;
        internal static GameObject pointerOver;

        /// <summary>This frame's input: the screen held, released, the Back key, and the UI object under the pointer.</summary>
        public static void Set(bool held, bool released = false, bool back = false, GameObject over = null)
        {
            Input.held = held;
            Input.released = released;
            Input.back = back;
            pointerOver = over;
        }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && back;
        public static int touchCount => held ? 1 : 0;
        public static Vector3 mousePosition => pointerOver ? pointerOver.transform.position : Vector3.zero;
    }

    /// <summary>Kept in a plain key=value file once Open names it.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        /// <summary>Keeps the prefs in this file from now on, starting from what it holds.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args) => throw new NotSupportedException("no Android host");
        public T Call<T>(string methodName, params object[] args) => throw new NotSupportedException("no Android host");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) => throw new NotSupportedException("no Android host");
    }
}
