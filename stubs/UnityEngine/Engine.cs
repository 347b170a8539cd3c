// A plain stand-in for Unity's engine loop, input, screen, time and application: not Unity's own code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

/// <summary>
/// The engine's own part, which the scripts rely on without calling it: the loaded scene's objects,
/// the scenes that can be loaded, and the frame. The player and the tests drive it.
/// </summary>
public static class Engine
{
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static readonly List<GameObject> objects = new List<GameObject>();
    public static bool quit;
    internal static string pending;

    /// <summary>Start on behaviours not yet started, Update on all, OnGUI on all, then the level load asked for.</summary>
    public static void Frame()
    {
        Time.time += Time.deltaTime;
        var behaviours = objects.SelectMany(o => o.behaviours).ToList();
        foreach (var b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            b.Call("Start");
        }
        foreach (var b in behaviours) b.Call("Update");
        GUI.drawn.Clear();
        foreach (var b in behaviours) b.Call("OnGUI");
        Input.down = Input.up = false;
        Load();
    }

    /// <summary>Every object goes, and the scene asked for is built.</summary>
    public static void Load()
    {
        if (pending == null) return;
        string name = pending;
        pending = null;
        objects.Clear();
        Debug.Log("load " + name);
        scenes[name]();
    }
}

public static class Input
{
    public static Vector3 mousePosition;
    public static bool multiTouchEnabled;
    static bool held;
    internal static bool down, up;

    /// <summary>Sets the pointer, in pixels from the bottom left, and the button for the next frame.</summary>
    public static void Mouse(float x, float y, bool press)
    {
        mousePosition = new Vector3(x, y, 0);
        down = press && !held;
        up = !press && held;
        held = press;
    }

    public static bool GetMouseButton(int button) => button == 0 && held;
    public static bool GetMouseButtonDown(int button) => button == 0 && down;
    public static bool GetMouseButtonUp(int button) => button == 0 && up;
}

public static class Screen
{
    public static int width, height;
}

public static class Time
{
    public static readonly float deltaTime = 0.02f;
    public static float time;
}

public static class Physics
{
    public static Vector3 gravity = new Vector3(0, -9.81f, 0);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

public static class Application
{
    public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    public static string dataPath = Directory.GetCurrentDirectory();
    public static string persistentDataPath = Directory.GetCurrentDirectory();

    /// <summary>The load happens after the current frame ends.</summary>
    public static void LoadLevel(string name)
    {
        if (Engine.scenes.ContainsKey(name)) Engine.pending = name;
        else Debug.Log("error: no scene named " + name);
    }

    public static void Quit() => Engine.quit = true;
}
