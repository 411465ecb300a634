// The player loop: builds the scene, runs frames, and reads one command a line from standard input,
// playing the phone's part (the touch screen, the background, the Java side, a look at the screen).
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line))
        {
        }
    }

    /// <summary>Builds the scene and runs its first frame.</summary>
    public static void Start()
    {
        Scene.Build();
        Engine.Start();
        Engine.Frame();
    }

    /// <summary>Runs one command; false when it asks to quit.</summary>
    public static bool Run(string line)
    {
        var args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (args.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                float end = Time.time + Number(args[1]);
                while (Time.time < end - 1e-4f)
                    Engine.Frame();
                break;
            case "click":
                Click(args[1]);
                break;
            case "drag":
                Drag(Number(args[1]));
                break;
            case "key":
                if (Enum.TryParse(args[1], out KeyCode key))
                {
                    Engine.Key(key);
                    Engine.Frame();
                }
                else
                    Console.WriteLine($"{args[1]} is not a key");
                break;
            case "send":
                var target = GameObject.Find(args[1]);
                if (target == null)
                    Console.WriteLine($"{args[1]} is not there");
                else
                    target.SendMessage(args[2], args.Length > 3 ? string.Join(" ", args.Skip(3)) : null);
                break;
            case "pause":
                Engine.ApplicationFocus(false);
                Engine.ApplicationPause(true);
                Thread.Sleep(TimeSpan.FromSeconds(Number(args[1])));
                Engine.ApplicationPause(false);
                Engine.ApplicationFocus(true);
                Engine.Frame();
                break;
            case "screen":
                Screen();
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        return true;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static Vector3 Middle => new Vector3(540, 960, 0);

    static void Click(string name)
    {
        var button = GameObject.Find("Canvas")?.GetComponentsInChildren<Button>().FirstOrDefault(b => b.name == name);
        if (button == null)
        {
            Console.WriteLine($"{name} is not on the screen");
            return;
        }
        Engine.Pointer(Middle, true, true, false, true);
        Engine.Frame();
        Engine.Pointer(Middle, false, false, true, true);
        button.onClick.Invoke();
        Engine.Frame();
        Engine.Pointer(Middle, false, false, false, false);
    }

    /// <summary>A finger down mid-screen, moved sideways over five frames, then lifted.</summary>
    static void Drag(float dx)
    {
        Engine.Pointer(Middle, true, true, false, false);
        Engine.Frame();
        for (int i = 1; i <= 5; i++)
        {
            Engine.Pointer(Middle + Vector3.right * dx * i / 5, false, true, false, false);
            Engine.Frame();
        }
        Engine.Pointer(Middle + Vector3.right * dx, false, false, true, false);
        Engine.Frame();
    }

    static void Screen()
    {
        foreach (Transform panel in Enumerable.Range(0, UIManager.Instance.transform.childCount).Select(UIManager.Instance.transform.GetChild))
        {
            if (!panel.gameObject.activeSelf)
                continue;
            Console.WriteLine($"panel {panel.name}");
            foreach (var text in panel.GetComponentsInChildren<Text>())
                Console.WriteLine($"  text {text.transform.parent.name}/{text.name}: {text.text}");
            foreach (var button in panel.GetComponentsInChildren<Button>().Where(b => b.GetComponentInParent<CanvasGroup>()?.alpha != 0))
                Console.WriteLine($"  button {button.name}" + (button.GetComponent<Image>().sprite is Sprite icon ? $" [{icon.name}]" : "")
                    + (button.transform.localPosition.y != 0 ? $" at y {button.transform.localPosition.y}" : ""));
        }
        var player = Manager_Game.Instance.Player;
        if (player != null && player.gameObject.activeInHierarchy)
            Console.WriteLine($"snake: length {player.GetLength()} at {player.transform.position}, colour {player.transform.GetChild(1).GetComponent<MeshRenderer>().material.color}, invincible {Player.wudi}");
        var track = Manager_Game.Instance.manager_Scene;
        Console.WriteLine($"track: rows {string.Join(" ", track.parts.Keys.OrderBy(k => k))}; floor {track.FloorRoot.GetChild(0).GetComponent<MeshRenderer>().material.mainTexture?.name}");
        Console.WriteLine($"fog: {RenderSettings.fogColor}");
        Console.WriteLine("mixer: " + string.Join(", ", new[] { "MasterVolume", "MusicVolume", "SFXVolume", "OrdnaryVolume", "SpecialVolume" }
            .Select(p => Scene.Mixer.GetFloat(p, out float v) ? $"{p} {v}" : p)));
        Console.WriteLine($"music: ordinary {(Scene.OrdnaryMusic.isPlaying ? "playing" : "stopped")}, special {(Scene.SpecialMusic.isPlaying ? "playing" : "stopped")}");
    }
}
