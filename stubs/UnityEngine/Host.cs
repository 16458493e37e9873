// Stand-in for the Unity engine (UnityEngine): the frame loop the host drives, time, input, GUI, application, prefs, log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine;

/// <summary>The host's handle on the engine: build a scene, run frames, unload.</summary>
public static class Engine
{

    /// <summary>Runs build with messages held, then sends Awake/OnEnable to what is active, in creation order.</summary>
    public static void Load(Action build)
    {
        World.holding = true;
        try { build(); }
        finally { World.holding = false; }
        foreach (var go in World.objects.ToArray())
            if (go.activeInHierarchy) foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour b) World.Sync(b);
    }

    public static void Frame()
    {
        World.time += 0.02 * Time.timeScale;
        Time.deltaTime = 0.02f * Time.timeScale;
        // Every frame advances time by a fixed 0.02 seconds times timeScale, and fixedDeltaTime is
        // reset to 0.02 each frame; Unity measures real frame time and keeps a fixedDeltaTime that
        // was set.
        Time.fixedDeltaTime = 0.02f;
        Input.BeginFrame();
        World.StartPass();
        if (Time.timeScale > 0)
        {
            // Exactly one FixedUpdate step runs per frame here, while Unity may run none or
            // several depending on elapsed time.
            World.Each("FixedUpdate");
            Physics2D.Step();
        }
        World.Each("Update");
        if (Time.timeScale > 0) World.RunTimers();
        World.Each("LateUpdate");
        UI.Graphic.FadeAll();
        GUI.BeginPass();
        World.Each("OnGUI");
        GUI.EndPass();
        World.RunDestroys();
        World.frame++;
    }

    /// <summary>Unloads everything as a scene unload does and clears the engine's state.</summary>
    public static void Reset()
    {
        World.Clear();
        Physics2D.Clear();
        UI.Graphic.fading.Clear();
        Time.timeScale = 1;
        Time.deltaTime = 0;
        Input.Clear();
        GUI.Clear();
        Application.QuitRequested = false;
        Application.LevelRequested = null;
        Camera.Forget();
        PlayerPrefs.Forget();
    }
}

public static class Time
{
    public static float time => (float)World.time;
    public static float deltaTime { get; internal set; }
    public static float fixedDeltaTime { get; set; } = 0.02f;
    public static float timeScale { get; set; } = 1f;
    public static int frameCount => World.frame;
}

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow,
    RightShift = 303, LeftShift, RightControl, LeftControl
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

/// <summary>
/// Only a phase is carried, while Unity's Touch also has position, fingerId and delta fields.
/// </summary>
public struct Touch { public TouchPhase phase; }

/// <summary>Keys and one touch, set by the host; edges are taken at the start of each frame.</summary>
public static class Input
{
    static readonly HashSet<KeyCode> held = new(), prev = new(), down = new();
    static Touch? pending, current;

    public static void SetKey(KeyCode key, bool isHeld) { if (isHeld) held.Add(key); else held.Remove(key); }
    /// <summary>One touch in the next frame. A touch that Ended/Canceled is gone the frame after; Began turns Stationary.</summary>
    public static void SetTouch(TouchPhase phase) => pending = new Touch { phase = phase };
    public static void ClearTouches() { pending = null; current = null; }

    internal static void BeginFrame()
    {
        down.Clear();
        foreach (var k in held) if (!prev.Contains(k)) down.Add(k);
        prev.Clear();
        prev.UnionWith(held);
        if (pending.HasValue) { current = pending; pending = null; }
        else if (current is Touch t)
        {
            if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) current = null;
            else if (t.phase == TouchPhase.Began) { t.phase = TouchPhase.Stationary; current = t; }
        }
    }
    internal static void Clear() { held.Clear(); prev.Clear(); down.Clear(); ClearTouches(); }

    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetKeyDown(string name) => down.Contains(Parse(name));
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKey(string name) => held.Contains(Parse(name));
    public static bool anyKey => held.Count > 0;
    public static int touchCount => current.HasValue ? 1 : 0;
    public static Touch GetTouch(int index)
    {
        if (index != 0 || !current.HasValue) throw new ArgumentException("Index out of bounds.");
        return current.Value;
    }

    static KeyCode Parse(string name)
    {
        var n = name.Trim().ToLowerInvariant();
        if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
        switch (n)
        {
            case "up": return KeyCode.UpArrow;
            case "down": return KeyCode.DownArrow;
            case "left": return KeyCode.LeftArrow;
            case "right": return KeyCode.RightArrow;
            case "enter": return KeyCode.Return;
        }
        n = n.Replace(" ", "");
        if (n.Length > 0 && !char.IsDigit(n[0]) && Enum.TryParse(n, true, out KeyCode k)) return k;
        throw new ArgumentException("Input Key named: " + name + " is unknown");
    }
}

/// <summary>Immediate-mode GUI: the host presses a button by label; labels of the last pass are kept.</summary>
public static class GUI
{
    static List<string> pending = new(), active = new();
    public static readonly List<string> Labels = new();

    public static void Press(string label) => pending.Add(label);
    /// <summary>
    /// The position is ignored and nothing is drawn; the button reports true once for each Press of
    /// its exact label made before this frame.
    /// </summary>
    public static bool Button(Rect position, string text) => active.Remove(text);
    public static void Label(Rect position, string text) => Labels.Add(text);

    internal static void BeginPass() { active = pending; pending = new(); Labels.Clear(); }
    internal static void EndPass() => active.Clear();
    internal static void Clear() { pending.Clear(); active.Clear(); Labels.Clear(); }
}

public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer }

public static class Application
{
    public static bool QuitRequested { get; set; }
    public static int? LevelRequested { get; set; }
    public static int loadedLevel { get; set; }
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    public static void Quit() => QuitRequested = true;
    /// <summary>
    /// Only the index is recorded, and no scene is loaded here, unlike Unity.
    /// </summary>
    public static void LoadLevel(int index) => LevelRequested = index;
}

public static class Screen
{
    public static int width { get; set; } = 1280;
    public static int height { get; set; } = 720;
    public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
    public const int SystemSetting = -2;
}

public static class Resources
{
    /// <summary>
    /// Does nothing here and returns nothing, whereas Unity starts unloading unused assets and
    /// returns an AsyncOperation.
    /// </summary>
    public static void UnloadUnusedAssets() { }
}

public static class Debug
{
    static void Write(object message) => Console.Out.WriteLine(message == null ? "Null" : message.ToString());
    public static void Log(object message, Object context = null) => Write(message);
    public static void LogWarning(object message, Object context = null) => Write(message);
    public static void LogError(object message, Object context = null) => Write(message);
}

public static class Random
{
    static System.Random rng = new System.Random();
    public static void InitState(int seed) => rng = new System.Random(seed);
    /// <summary>min included, max excluded.</summary>
    public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
    /// <summary>Both ends included.</summary>
    public static float Range(float min, float max) => min + (float)(rng.Next(0, 16777217) / 16777216.0) * (max - min);
    public static float value => Range(0f, 1f);
}

/// <summary>Kept in a text file (PLAYERPREFS_FILE, else ./playerprefs.txt): one key TAB type TAB value line each
/// (backslash escapes for tab, newline, backslash); loaded on first use, written on every Set.</summary>
public static class PlayerPrefs
{
    static Dictionary<string, (char t, string v)> data;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is { Length: > 0 } p ? p : "playerprefs.txt";
    static Dictionary<string, (char t, string v)> Data
    {
        get
        {
            if (data != null) return data;
            data = new();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath))
                    if (line.Split('\t') is { Length: 3 } f && f[1].Length == 1) data[Unesc(f[0])] = (f[1][0], Unesc(f[2]));
            return data;
        }
    }
    internal static void Forget() => data = null;

    public static int GetInt(string key, int defaultValue = 0) =>
        Data.TryGetValue(key, out var e) && e.t == 'i' && int.TryParse(e.v, NumberStyles.Integer, Inv, out var r) ? r : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) =>
        Data.TryGetValue(key, out var e) && e.t == 'f' && float.TryParse(e.v, NumberStyles.Float, Inv, out var r) ? r : defaultValue;
    public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var e) && e.t == 's' ? e.v : defaultValue;
    public static bool HasKey(string key) => Data.ContainsKey(key);
    public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(Inv));
    public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", Inv));
    public static void SetString(string key, string value) => Set(key, 's', value ?? "");
    public static void DeleteAll() { Data.Clear(); Save(); }
    /// <summary>
    /// Each Set rewrites the whole file at once, whereas Unity keeps changes in memory until Save
    /// or application quit.
    /// </summary>
    static void Set(string key, char type, string value) { Data[key] = (type, value); Save(); }
    public static void Save()
    {
        var sb = new StringBuilder();
        foreach (var kv in Data) sb.Append(Esc(kv.Key) + "\t" + kv.Value.t + "\t" + Esc(kv.Value.v) + "\n");
        File.WriteAllText(FilePath, sb.ToString());
    }
    static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
    static string Unesc(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
}
