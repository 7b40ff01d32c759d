// The start program: the host's part of the engine. It builds the start scene, runs the player loop
// for the seconds given on the command line, then reads the host's input from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BitBenderGames;
using HedgehogTeam.EasyTouch;
using Qarth;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every run and every single step advances the game by this many seconds per frame.
    /// </summary>
    private const float FrameStep = 0.05f;

    public static void Main(string[] args)
    {
        // Both folders come from assembly metadata and are made absolute. The save folder is
        // created up front so that writes into it find it; CreateDirectory does nothing if the
        // folder already exists.
        Application.streamingAssetsPath = Setting("DataFolder");
        Application.persistentDataPath = Setting("SaveFolder");
        Directory.CreateDirectory(Application.persistentDataPath);

        BuildStartScene();
        // The first argument is parsed with the invariant culture, so "2.5" means two and a half
        // seconds in any locale. Without an argument, the game runs for 30 s.
        EngineHost.Run(args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f, FrameStep);

        string line;
        // Reading stops at the end of standard input. Blank lines are skipped, and each command is
        // echoed with "> " so the output shows which command produced it.
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
            {
                Console.WriteLine("> " + line.Trim());
                Command(words);
            }
        }
    }

    public static string Setting(string key)
    {
        // First throws if no metadata entry has this key. A relative value is resolved against the
        // current directory.
        return Path.GetFullPath(typeof(Program).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == key).Value);
    }

    public static void BuildStartScene()
    {
        var camera = new GameObject("Main Camera");
        // Camera.main finds a camera by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<MobileTouchCamera>();

        var gameplay = new GameObject("GameplayMgr");
        var entityRoot = new GameObject("EntityRoot");
        entityRoot.transform.SetParent(gameplay.transform);
        gameplay.AddComponent<GameplayMgr>().EntityRoot = entityRoot.transform;

        new GameObject("AppLoader").AddComponent<AppLoader>();
    }

    private static void Command(string[] words)
    {
        // "wait" and "show" return without a step, and so does an unknown word. Every other
        // command is followed by one frame step, so its effects run before the next line is read.
        switch (words[0])
        {
            case "wait":
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture), FrameStep);
                return;
            case "show":
                Show();
                return;
            case "click":
                Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                break;
            case "touch":
                EasyTouch.RaiseTouchStart(new Gesture());
                break;
            case "pause":
            case "resume":
                EngineHost.SendPause(words[0] == "pause");
                break;
            case "focus":
            case "unfocus":
                EngineHost.SendFocus(words[0] == "focus");
                break;
            case "quit":
                EngineHost.SendQuit();
                break;
            default:
                // A single digit maps to the number-row key, so "3" becomes Alpha3. Case is
                // ignored, so "space" matches Space.
                string name = words[0].Length == 1 && char.IsDigit(words[0][0]) ? "Alpha" + words[0] : words[0];
                if (!Enum.TryParse(name, true, out KeyCode key))
                {
                    Console.WriteLine("unknown command: " + words[0]);
                    return;
                }
                EngineHost.PressKey(key);
                break;
        }
        EngineHost.Step(FrameStep);
    }

    // Clicks the active, enabled and interactable button on the object so named (the index-th where several share the name).
    private static void Click(string name, int index)
    {
        // The index counts across every matching button, in AllObjects order, including several
        // Buttons on one object. ElementAtOrDefault gives null when the index is past the end.
        Button button = EngineHost.AllObjects
            .Where(go => go.name == name && go.activeInHierarchy)
            .SelectMany(go => go.GetComponents<Button>())
            .Where(b => b.enabled && b.interactable)
            .ElementAtOrDefault(index);
        if (button == null)
        {
            Console.WriteLine("no active button " + name);
            return;
        }
        // Invoke calls the listeners directly, without any pointer event.
        button.onClick.Invoke();
    }

    // The stand-in for the screen: each open panel with the texts it shows and its buttons.
    private static void Show()
    {
        // A panel is any active object that carries an AbstractPanel component.
        foreach (GameObject panel in EngineHost.AllObjects.Where(go => go.activeInHierarchy && go.GetComponents<AbstractPanel>().Length > 0))
        {
            Console.WriteLine("[" + panel.name + "]");
            // Each object is listed under its nearest panel, so a panel nested in another lists
            // its own contents under its own heading.
            foreach (GameObject go in EngineHost.AllObjects.Where(go => go.activeInHierarchy && PanelOf(go) == panel))
            {
                // Only enabled Text components with non-empty text are printed.
                foreach (Text text in go.GetComponents<Text>().Where(t => t.enabled && t.text != ""))
                {
                    Console.WriteLine("  " + go.name + ": " + text.text);
                }
                if (go.GetComponents<Button>().Length > 0)
                {
                    Console.WriteLine("  (button " + go.name + ")");
                }
            }
        }
    }

    private static GameObject PanelOf(GameObject go)
    {
        // The walk starts at the object itself, so a panel object counts as belonging to its own
        // panel.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.gameObject.GetComponents<AbstractPanel>().Length > 0)
            {
                return t.gameObject;
            }
        }
        return null;
    }
}
