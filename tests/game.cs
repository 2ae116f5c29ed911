using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and main keep their state in statics, as one game a process does.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts main in the player's own scene and loop, ten times faster than real time, with the
/// game's server calls sent through a proxy on this machine: the server stand-in's port, or a port
/// that nothing listens on.
/// </summary>
static class game
{
    /// <summary>
    /// "label throne": every tile of level I's first name, "bella thorne", in valid words.
    /// </summary>
    public static int[] every_tile = { 2, 4, 0, 1, 3, -1, 6, 7, 9, 8, 10, 11 };

    public static player start(string data = null, int proxy_port = 0)
    {
        // what a new process starts with
        main.level_scores = new int[24];
        main.level_record = new int[30];
        main.do_set_record = main.do_set_high_score = main.do_show_level_best = false;
        main.do_show_new_best = main.do_set_new_best = main.do_show_new_best_loop = false;
        WebProxy proxy = new WebProxy("http://127.0.0.1:" + (proxy_port == 0 ? closed_port() : proxy_port));
        HttpClient.DefaultProxy = proxy;
        WebRequest.DefaultWebProxy = proxy;
        player p = new player(data ?? new_folder());
        p.speed = 10;
        p.step();
        return p;
    }

    public static string new_folder()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "word-game-" + Guid.NewGuid())).FullName;
    }

    public static void save(string data, params string[] prefs)
    {
        File.WriteAllLines(Path.Combine(data, "PlayerPrefs.txt"), prefs);
    }

    public static string saved(string data)
    {
        return File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));
    }

    static int closed_port()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Steps until the game shows what is asked, waiting for its own threads; at most 60 game
    /// seconds.
    /// </summary>
    public static void until(this player p, Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
        {
            p.step();
        }
        Assert.True(done());
    }

    public static void tap(this player p, string name)
    {
        Assert.True(p.touch(name, 0.1f), name);
    }

    public static void open(this player p, string level)
    {
        p.tap(level);
        p.until(() => GameObject.Find("menu") == null);
    }

    /// <summary>
    /// Taps tiles by index, -1 for the space bar, each time until the word check is done.
    /// </summary>
    public static void spell(this player p, params int[] keys)
    {
        foreach (int key in keys)
        {
            p.tap(key == -1 ? "spc" : "tile~" + key);
            p.until(() => player.find("submit").GetComponentInChildren<Button>().interactable);
        }
    }

    public static string text(string name)
    {
        return player.find(name).GetComponentInChildren<Text>().text;
    }

    public static string material(int tile)
    {
        return player.find("tile~" + tile).GetComponentInChildren<Image>().material.name;
    }

    /// <summary>
    /// Whether the tile stands in the answer rows, which start at 85% of the screen's height.
    /// </summary>
    public static bool up(int tile)
    {
        return player.find("tile~" + tile).transform.position.y > Screen.height * 0.6f;
    }

    /// <summary>
    /// The letters laid out as tiles, a space where a name has one.
    /// </summary>
    public static string letters()
    {
        return string.Concat(Enumerable.Range(0, 30).Select(i => player.find("tile~" + i)?.GetComponentInChildren<Image>().sprite.name.Substring(4) ?? " ")).TrimEnd();
    }
}
