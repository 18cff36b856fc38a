// The host: does the engine's part for the game's scripts and no more. It registers the four
// scenes (Scenes.cs), loads scene 0 and runs typed commands, one a line, a frame after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EVP;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Reads commands until input ends or a line reading quit (surrounding spaces ignored) arrives,
    /// after printing the command list and loading scene 0.
    /// </summary>
    static void Main()
    {
        Console.WriteLine("Commands: <Component>.<Method> [argument], key <KeyCode>, wait <seconds>, enter|stay|exit|hit <tag>, load <index>, slide <object> <value>, show, quit");
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // Typed input already shows on screen, so the echo only appears when commands come
            // from a file or pipe, putting each command above its output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Run(line);
        }
    }

    /// <summary>Registers the scenes by build index and loads scene 0.</summary>
    public static void Start()
    {
        // Clearing first lets Start run again without adding the scenes twice; the order added
        // matches the build indices 0 to 3 that LoadScene and the load command use.
        Engine.scenes.Clear();
        Engine.scenes.AddRange(new Action[] { Scenes.Menu, Scenes.Garage, Scenes.LevelSelection, Scenes.Level });
        SceneManager.LoadScene(0);
        // The load is followed by one frame, as Run does after each command.
        Engine.Frame();
    }

    /// <summary>One command; every command but wait and show is followed by a frame.</summary>
    public static void Run(string line)
    {
        // The line splits into the command word and the rest, so "slide TiltSensitivity 1.5" gives
        // "slide" and "TiltSensitivity 1.5"; arg is null when there is no rest.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1].Trim() : null;
        // Any exception, including one from a parse of a missing argument, a Find that returns
        // null or the game code a command calls, prints "cannot read" and skips the frame.
        try
        {
            switch (words[0])
            {
                // Wait runs its own frames, so no extra frame follows it or show.
                case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return;
                case "show": Show(); return;
                case "key": Engine.PressKey(Enum.Parse<KeyCode>(arg)); break;
                case "load": SceneManager.LoadScene(int.Parse(arg)); break;
                // The object name ends at the first space, so it cannot contain spaces; the value
                // after it is read with a dot as decimal point.
                case "slide": GameObject.Find(arg.Split(' ')[0]).GetComponent<Slider>().value = float.Parse(arg.Split(' ')[1], CultureInfo.InvariantCulture); break;
                case "enter": Touch("OnTriggerEnter", arg); break;
                case "stay": Touch("OnTriggerStay", arg); break;
                case "exit": Touch("OnTriggerExit", arg); break;
                case "hit": Touch("OnCollisionEnter", arg); break;
                // Any other first word is read as Component.Method.
                default: Press(words[0], arg); break;
            }
        }
        catch (Exception)
        {
            Console.WriteLine("cannot read: " + line);
            return;
        }
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        // Frames run at 30 per second: wait 2 gives 60 frames, and anything under 1/60 of a second
        // rounds to none.
        for (int i = 0; i < Math.Round(seconds * 30); i++) Engine.Frame();
    }

    /// <summary>Presses the control wired to a public method of the active component of that type.</summary>
    static void Press(string target, string arg)
    {
        var names = target.Split('.');
        // Only enabled components on objects active in the hierarchy count; if several match the
        // type name, the last in Engine.objects is used.
        var component = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
            .LastOrDefault(c => c.enabled && c.GetType().Name == names[0]);
        // Target names must be exactly Component.Method. Overloads with most parameters are tried
        // first: a one-parameter overload needs an argument unless it takes a GameObject, and
        // methods with two or more parameters are never picked.
        var method = component?.GetType().GetMethods().Where(m => names.Length == 2 && m.Name == names[1])
            .OrderByDescending(m => m.GetParameters().Length)
            .FirstOrDefault(m => m.GetParameters().Length == 0 || (m.GetParameters().Length == 1 && (arg != null || m.GetParameters()[0].ParameterType == typeof(GameObject))));
        if (method == null)
        {
            Console.WriteLine("nothing active to press for " + target);
            return;
        }
        // A GameObject parameter without an argument gets the object named Button, created if none
        // exists; with an argument, the object found by that name. Other parameter types get the
        // argument converted, e.g. "1.5" to a float.
        var args = method.GetParameters().Select(p => p.ParameterType == typeof(GameObject)
            ? (arg == null ? GameObject.Find("Button") ?? new GameObject("Button") : GameObject.Find(arg))
            : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        Engine.Call(component, method.Name, args);
    }

    /// <summary>A trigger or collision message between the player's bus and the first active object with the tag, to both sides.</summary>
    static void Touch(string message, string tag)
    {
        var bus = GameObject.FindGameObjectWithTag("Player");
        var other = GameObject.FindGameObjectWithTag(tag);
        if (bus == null || other == null)
        {
            Console.WriteLine("no active Player and " + tag);
            return;
        }
        // Each side receives the other: collisions get a Collision naming the other object,
        // triggers get the other object's Collider.
        object From(GameObject o) => message == "OnCollisionEnter" ? new Collision { gameObject = o } : o.GetComponent<Collider>();
        bus.SendMessage(message, From(other));
        other.SendMessage(message, From(bus));
    }

    /// <summary>The active objects with their texts, fills, slider values, inputs, playing sounds, places, camera target,
    /// animator bools, traffic state and switched-off components, then the PlayerPrefs.</summary>
    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, time scale {Time.timeScale}");
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var values = new List<string>();
            string at = "at " + o.transform.position;
            foreach (var c in o.GetComponents<Component>())
                switch (c)
                {
                    // The first matching case wins, so a disabled Text, Slider or other behaviour
                    // is shown only as "off" with its type, not its value.
                    case Behaviour b when !b.enabled: values.Add("off " + b.GetType().Name); break;
                    // Several cases add the same position; Distinct on the printed list keeps it
                    // once.
                    case Rigidbody r: values.Add(at); if (r.isKinematic) values.Add("kinematic"); break;
                    case NavMeshAgent n: values.AddRange(new[] { at, $"speed {n.speed:0.##}" }); break;
                    case characterMovement: values.Add(at); break;
                    case SmoothFollow1 f: values.Add(at); if (f.target != null) values.Add("following " + PathOf(f.target)); break;
                    // Only bools that are true are listed; an animator with none true prints
                    // nothing.
                    case Animator a when a.bools.ContainsValue(true): values.Add("animator " + string.Join(" ", a.bools.Where(p => p.Value).Select(p => p.Key))); break;
                    case rotateTyres r when !r.isRotate: values.Add("not turning"); break;
                    case Text t: values.Add($"\"{t.text}\""); break;
                    case Image i: values.Add($"fill {i.fillAmount:0.##}"); break;
                    case Slider s: values.Add($"value {s.value:0.##} of {s.maxValue:0.##}"); break;
                    case AudioSource a when a.isPlaying: values.Add("playing " + (a.clip?.name ?? o.name) + (a.mute ? " (muted)" : "")); break;
                    case VehicleStandardInput v: values.Add($"steer {v.steerInput:0.##}, forward {v.forwardInput}, reverse {v.reverseInput}, handbrake {v.handbrakeInput}"); break;
                }
            Console.WriteLine(PathOf(o.transform) + (values.Count > 0 ? ": " + string.Join(", ", values.Distinct()) : ""));
        }
        // Prefs are sorted by key so the output stays stable between runs.
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.prefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
    }

    /// <summary>
    /// Builds the full path from the root, such as Canvas/Settings/SoundOn.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
}
