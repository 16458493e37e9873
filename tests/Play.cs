// Drives the example's scene as a player would: a fresh launch with its own PlayerPrefs file, typed
// commands, and the screen the program prints.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// A launch with its own PlayerPrefs file; unless firstTime, the tutorial was already seen.
    /// </summary>
    public static void Launch(bool firstTime = false, string scene = "game", string prefsFile = null)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile ?? Path.GetTempFileName());
        Engine.Reset();
        if (!firstTime)
            PlayerPrefs.SetInt("FirstTime", 1);
        Program.Launch(scene);
    }

    /// <summary>
    /// A later launch on the same device: the same PlayerPrefs file.
    /// </summary>
    public static void Relaunch()
    {
        Launch(true, "game", Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));
    }

    public static string Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Null(Program.Run(command));
        return Program.Screen();
    }

    /// <summary>
    /// Runs to the board and jumps: the foot is over the given tier after the frames held.
    /// </summary>
    public static string Jump(int runFrames = 100)
    {
        return Do("hold d " + runFrames, "press space");
    }

    /// <summary>
    /// Runs the command (one frame by default) until the condition holds; the screen then, or null
    /// if it never did.
    /// </summary>
    public static string Until(Func<bool> done, int maxFrames = 600, string command = "frames 1")
    {
        for (int i = 0; i < maxFrames; i++)
        {
            string screen = Do(command);
            if (done())
                return screen;
        }
        return null;
    }

    public static GameObject Find(string name)
    {
        return GameScene.Find(name);
    }

    public static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
}
