// The host's part that Unity plays in the game: builds a scene, runs the frame loop, takes typed
// commands from standard input and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Kept so every level load rebuilds the scene chosen at launch.
    /// </summary>
    static string scene;

    public static void Main(string[] args)
    {
        Launch(args.Length > 0 ? args[0] : "game");
        Console.WriteLine(Screen());
        string line;
        // The loop ends on a quit request, at the end of input, or on the line "quit".
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            string error = Run(line);
            // A failed command prints its error instead of the screen.
            Console.WriteLine(error ?? Screen());
        }
    }

    /// <summary>
    /// Starts the program afresh, as a new launch does: statics of the game and the engine as at
    /// start, then the scene.
    /// </summary>
    public static void Launch(string sceneName)
    {
        // Static paused state survives reloads in-process, so it is reset here.
        PauseManager.paused = false;
        scene = sceneName;
        Load(0);
    }

    static void Load(int level)
    {
        Engine.Reset();
        // Seeding with the level number makes each load of that level start from the same random
        // sequence.
        UnityEngine.Random.InitState(level);
        Application.loadedLevel = level;
        if (scene == "xffect")
            Engine.Load(XffectScene.Build);
        else
            Engine.Load(GameScene.Build);
        // The first frame runs as the scene opens, so every script has started before any input.
        Engine.Frame();
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n && !Application.QuitRequested; i++)
        {
            Engine.Frame();
            // Touches are cleared after every frame, so a touch lasts exactly one frame.
            Input.ClearTouches();
            // A level request takes effect after the frame that made it, and the frame loop then
            // carries on in the new scene.
            if (Application.LevelRequested.HasValue)
            {
                int level = Application.LevelRequested.Value;
                Load(level);
                Console.WriteLine("level " + level + " loaded");
            }
        }
    }

    /// <summary>
    /// Runs one typed command; returns an error text, or null when it ran.
    /// </summary>
    public static string Run(string line)
    {
        // A blank line yields no words and runs as a no-op.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return null;
        // Joining the remaining words back together lets names with spaces through, such as "click
        // Hall of Fame". Runs of spaces collapse to one.
        string rest = string.Join(" ", words.Skip(1));
        int count;
        switch (words[0])
        {
            case "frames":
                if (words.Length != 2 || !int.TryParse(words[1], out count)) return "usage: frames N";
                Frames(count);
                return null;
            case "hold":
            case "press":
                KeyCode key;
                // press holds the key for one frame. For example, "hold Space 30" holds Space for
                // 30 frames, then releases it.
                count = 1;
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out key)) return "usage: hold KEY N | press KEY";
                if (words[0] == "hold" && (words.Length != 3 || !int.TryParse(words[2], out count))) return "usage: hold KEY N";
                Input.SetKey(key, true);
                Frames(count);
                Input.SetKey(key, false);
                return null;
            case "touch":
                Input.SetTouch(TouchPhase.Ended);
                Frames(1);
                return null;
            case "click":
                // A missing object, one with no Button, or a disabled Button all give the same
                // error.
                GameObject go = GameObject.Find(rest);
                Button button = go ? go.GetComponent<Button>() : null;
                if (!button || !button.enabled) return "no button " + rest;
                // The listeners run directly, then one frame lets their effects take place.
                button.onClick.Invoke();
                Frames(1);
                return null;
            case "gui":
                GUI.Press(rest);
                Frames(1);
                return null;
            case "platform":
                RuntimePlatform platform;
                // Changing the platform runs no frame.
                if (!Enum.TryParse(rest, true, out platform)) return "no platform " + rest;
                Application.platform = platform;
                return null;
            default:
                return "commands: frames N | hold KEY N | press KEY | touch | click NAME | gui LABEL | platform NAME | quit";
        }
    }

    /// <summary>
    /// What the player would see now.
    /// </summary>
    public static string Screen()
    {
        StringBuilder s = new StringBuilder();
        s.Append("frame " + Time.frameCount);
        // The runner and camera details are printed only while a GameManager instance exists.
        if (GameManager.Instance)
        {
            Rigidbody2D torso = GameManager.Instance.GetTorso();
            s.Append(" | runner state " + GameManager.Instance.getRunnerState());
            s.Append(" | torso " + torso.position + " speed " + torso.velocity);
            s.Append(" | camera x " + Camera.main.transform.position.x.ToString("0.00"));
            s.Append(" | face " + (GameManager.Instance.getCurrentTorsoManager().Head.GetComponent<SpriteRenderer>().sprite?.name ?? "-"));
        }
        s.AppendLine();
        // Lists only enabled Text components, with line breaks flattened to spaces.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            s.Append(text.name + ": " + text.text.Replace("\n", " ") + " | ");
        s.AppendLine();
        if (GameManager.Instance)
        {
            s.Append("boost icons:");
            for (int i = 1; i <= 5; i++)
            {
                Image icon = GameScene.Find("BoostIcon" + i).GetComponent<Image>();
                // Prints "-" for an icon inactive in the hierarchy, otherwise "on" or "off" from
                // Image.enabled.
                s.Append(!icon.gameObject.activeInHierarchy ? " -" : icon.enabled ? " on" : " off");
            }
            s.AppendLine();
            s.Append("meter " + GameManager.Instance.powerMeter.getScale().ToString("0.00"));
            s.Append(" | fade " + GameScene.Find("Fade").GetComponent<Image>().color.a.ToString("0.00"));
            // Prints the current sprite names, for example "Audio on" or "Music off".
            s.AppendLine(" | switches: " + string.Join(", ", new[] { "Audio", "Music" }.Select(b => GameScene.Find(b).GetComponent<Image>().sprite.name)));
            List<string> panels = new List<string>();
            if (GameScene.Find("EndScreen").GetComponent<EndScreen>().isEnabled()) panels.Add("end screen");
            if (GameScene.Find("Hall of Fame").GetComponent<EndScreen>().isEnabled()) panels.Add("records");
            if (UnityEngine.Object.FindObjectOfType<SettingsManager>().IsVisible) panels.Add("settings");
            if (GameScene.Find("QR").activeInHierarchy) panels.Add("prompt");
            if (GameScene.Find("Tutorial").activeInHierarchy) panels.Add("tutorial");
            s.AppendLine("panels in: " + (panels.Count > 0 ? string.Join(", ", panels) : "none"));
            AudioSource music = UnityEngine.Object.FindObjectOfType<MusicBox>()._audioSource;
            s.Append("music: " + music.clip.name + (music.isPlaying ? " playing" : " stopped"));
            // Lists every other source currently playing a clip, leaving out the music box's own
            // source.
            IEnumerable<string> sounds = UnityEngine.Object.FindObjectsOfType<AudioSource>()
                .Where(a => a != music && a.isPlaying && a.clip).Select(a => a.clip.name);
            s.AppendLine(" | sounds: " + string.Join(", ", sounds));
        }
        // Listed in either scene, whenever any Xffect component exists.
        IEnumerable<string> effects = UnityEngine.Object.FindObjectsOfType<Xft.XffectComponent>().Select(e => e.name);
        if (effects.Any())
            s.AppendLine("effects: " + string.Join(", ", effects));
        if (GUI.Labels.Count > 0)
            s.AppendLine("gui: " + string.Join(" | ", GUI.Labels).Replace("\n", " "));
        return s.ToString();
    }
}
