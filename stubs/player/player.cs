// A short player standing in for the host program that the game runs in, which is not rebuilt
// here. It does that host's part and no more: a phone screen, the data folder, the scene objects
// that main.Start finds by name, main itself, the fixed-step loop in real time, touches, and a
// look at what is on screen. Commands come from standard input, one a line, until its end or quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class player
{
    const string help = "commands: tap NAME, hold NAME SECONDS, wait SECONDS, look, quit";

    public main game;
    /// <summary>
    /// How many times faster than real time the steps go; 1 is 50 steps a second. A test may step
    /// faster, and 0 does not wait at all.
    /// </summary>
    public double speed = 1;
    Stopwatch clock = Stopwatch.StartNew();
    double next_step;

    public player(string data_folder)
    {
        Directory.CreateDirectory(data_folder);
        Application.persistentDataPath = Path.GetFullPath(data_folder);
        Screen.width = 1080;
        Screen.height = 1920;
        GameObject.live.Clear();
        UnityEngine.Object.destroyed.Clear();

        GameObject canvas = make("Canvas", null, 540, 960);
        canvas.AddComponent<Canvas>();
        make("bg", canvas, 540, 960).AddComponent<RawImage>();
        label("locked_score", canvas, 180, 1840, "0");
        label("score", canvas, 540, 1840, "0");
        label("level_score", canvas, 900, 1840, string.Empty);
        label("word_score", canvas, 540, 1760, string.Empty);
        label("tile_score", canvas, 540, 3840, string.Empty);
        label("tile_bonus", canvas, 540, 3840, string.Empty);

        GameObject menu = make("menu", null, 540, 960);
        menu.AddComponent<Canvas>();
        label("level_high", menu, 540, 1840, string.Empty);

        make("share", null, 540, 960);
        make("camera", null, 540, 960).AddComponent<Camera>();
        game = make("main", null, 0, 0).AddComponent<main>();
    }

    static GameObject make(string name, GameObject parent, float x, float y)
    {
        GameObject g = new GameObject();
        g.name = name;
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector3(x, y, 0f);
        return g;
    }

    static void label(string name, GameObject parent, float x, float y, string text)
    {
        make(name, parent, x, y).AddComponent<Text>().text = text;
    }

    /// <summary>
    /// One fixed step of 0.02 s: Start for the scripts that have not started (and those that they
    /// add), FixedUpdate, the coroutines, LateUpdate, then the objects destroyed during the step go.
    /// </summary>
    public void step()
    {
        if (speed > 0)
        {
            next_step = Math.Max(next_step + 1000.0 * Time.deltaTime / speed, clock.Elapsed.TotalMilliseconds - 100.0);
            double early = next_step - clock.Elapsed.TotalMilliseconds;
            if (early > 0)
            {
                Thread.Sleep(TimeSpan.FromMilliseconds(early));
            }
        }
        List<MonoBehaviour> scripts;
        while ((scripts = GameObject.live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()).Any(s => !s.started))
        {
            foreach (MonoBehaviour s in scripts.Where(s => !s.started))
            {
                s.started = true;
                safely(() => s.send("Start"));
            }
        }
        foreach (MonoBehaviour s in scripts)
        {
            safely(() => s.send("FixedUpdate"));
        }
        foreach (MonoBehaviour s in scripts)
        {
            safely(s.step_coroutines);
        }
        foreach (MonoBehaviour s in scripts)
        {
            safely(() => s.send("LateUpdate"));
        }
        foreach (GameObject g in UnityEngine.Object.destroyed)
        {
            g.remove();
        }
        UnityEngine.Object.destroyed.Clear();
    }

    /// <summary>
    /// As Unity, an exception in a script is printed and the game goes on.
    /// </summary>
    static void safely(Action call)
    {
        try
        {
            call();
        }
        catch (Exception e)
        {
            Console.WriteLine((e is TargetInvocationException ? e.InnerException : e).ToString());
        }
    }

    public void run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
        {
            step();
        }
    }

    /// <summary>
    /// The active object of that name, or whose Text shows that text.
    /// </summary>
    public static GameObject find(string name)
    {
        List<GameObject> active = GameObject.live.Where(g => g.activeInHierarchy).ToList();
        return active.Find(g => g.name == name) ?? active.Find(g => g.components.OfType<Text>().Any(t => t.text == name));
    }

    /// <summary>
    /// A finger on the object for that long, as Unity's event system delivers it: pointer down to
    /// the object, or the first one up its parents (or in it) that takes touches, then pointer up,
    /// then the button's click if it is interactable. False when nothing is there to touch.
    /// </summary>
    public bool touch(string name, float seconds)
    {
        GameObject found = find(name);
        GameObject target = null;
        for (Transform t = found?.transform; t != null && target == null; t = t.parent)
        {
            target = takes_touches(t.gameObject) ? t.gameObject : null;
        }
        target = target ?? (found == null ? null : inside(found));
        if (target == null)
        {
            return false;
        }
        PointerEventData data = new PointerEventData { position = target.transform.position };
        foreach (IPointerDownHandler h in target.components.OfType<IPointerDownHandler>())
        {
            safely(() => h.OnPointerDown(data));
        }
        run(seconds);
        foreach (IPointerUpHandler h in target.components.OfType<IPointerUpHandler>())
        {
            safely(() => h.OnPointerUp(data));
        }
        foreach (Button b in target.components.OfType<Button>().Where(b => b.interactable))
        {
            safely(b.onClick.Invoke);
        }
        return true;
    }

    static bool takes_touches(GameObject g)
    {
        return g.components.Any(c => c is IPointerDownHandler || c is IPointerUpHandler || c is Button);
    }

    static GameObject inside(GameObject g)
    {
        foreach (Transform child in g.transform.children.Where(c => c.gameObject.activeSelf))
        {
            GameObject target = takes_touches(child.gameObject) ? child.gameObject : inside(child.gameObject);
            if (target != null)
            {
                return target;
            }
        }
        return null;
    }

    /// <summary>
    /// Every active thing on screen that can be seen, a line each, top to bottom: a Text with its
    /// text, an Image with its sprite and material. An unnamed part goes by its parent's name.
    /// </summary>
    public string look()
    {
        List<(Vector3 at, string line)> seen = new List<(Vector3, string)>();
        foreach (GameObject g in GameObject.live.Where(g => g.activeInHierarchy))
        {
            Vector3 at = g.transform.position;
            if (at.x < 0 || at.x > Screen.width || at.y < 0 || at.y > Screen.height)
            {
                continue;
            }
            Transform named = g.transform;
            while (named.gameObject.name == "New Game Object" && named.parent != null)
            {
                named = named.parent;
            }
            string where = named.gameObject.name + " (" + (int)at.x + ", " + (int)at.y + ") ";
            bool masked = g.components.OfType<Mask>().Any(m => !m.showMaskGraphic);
            foreach (Graphic c in g.components.OfType<Graphic>().Where(c => c.color.a >= 0.05f))
            {
                if (c is Text t && t.text.Length > 0)
                {
                    seen.Add((at, where + "\"" + t.text.Replace("\r\n", " / ") + "\""));
                }
                else if (c is Image i && !masked)
                {
                    seen.Add((at, where + "sprite=" + (i.sprite == null ? "none" : i.sprite.name) + " material=" + i.material.name));
                }
            }
        }
        return string.Concat(seen.OrderByDescending(s => s.at.y).ThenBy(s => s.at.x).Select(s => s.line + "\n"));
    }

    public void command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1));
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "look")
        {
            Console.Write(look());
        }
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds))
        {
            run(seconds);
        }
        else if (words[0] == "tap" && words.Length > 1)
        {
            report(touch(rest, 0.1f), rest);
        }
        else if (words[0] == "hold" && words.Length > 2 && float.TryParse(words[words.Length - 1], out seconds))
        {
            rest = string.Join(" ", words.Skip(1).Take(words.Length - 2));
            report(touch(rest, seconds), rest);
        }
        else
        {
            Console.WriteLine(help);
        }
    }

    static void report(bool touched, string name)
    {
        if (!touched)
        {
            Console.WriteLine("nothing to touch named " + name);
        }
    }

    public static void Main(string[] args)
    {
        player p = new player(args.Length > 0 ? args[0] : "data");
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.Add("quit");
        });
        reader.IsBackground = true;
        reader.Start();
        Console.WriteLine(help);
        while (true)
        {
            if (lines.TryTake(out string line))
            {
                if (line.Trim() == "quit")
                {
                    break;
                }
                p.command(line);
            }
            else
            {
                p.step();
            }
        }
        // The game's network threads may still be waiting for a reply.
        Environment.Exit(0);
    }
}
