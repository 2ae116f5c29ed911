// Stand-in for the game's server, which is not rebuilt here and whose host can't be reached. It
// listens on 127.0.0.1 port 7880 as an HTTP proxy is asked, the whole URL in the request line, so
// the game reaches it with http_proxy=http://127.0.0.1:7880 and its URLs unchanged. It keeps the
// best score of each puzzle and of each level while it runs, and stores the uploaded share images
// in its uploads folder. Replies are "key~value" records, each ending in "<>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class server
{
    Dictionary<(string level, string number), int> puzzle_bests = new Dictionary<(string, string), int>();
    Dictionary<string, int> level_bests = new Dictionary<string, int>();
    string uploads;
    WebApplication app;

    public server(string url, string uploads)
    {
        this.uploads = Directory.CreateDirectory(uploads).FullName;
        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.ClearProviders();
        app = builder.Build();
        app.MapPost("/celeb/svlt/score_add_a", async (HttpRequest r) =>
        {
            IFormCollection form = await r.ReadFormAsync();
            return keep(puzzle_bests, (form["level"], form["number"]), form["score"]);
        });
        app.MapPost("/celeb/svlt/score_pull_a", async (HttpRequest r) =>
        {
            string level = (await r.ReadFormAsync())["level"];
            return records(puzzle_bests.Where(b => b.Key.level == level).Select(b => (b.Key.number, b.Value)));
        });
        app.MapPost("/celeb/svlt/level_add_a", async (HttpRequest r) =>
        {
            IFormCollection form = await r.ReadFormAsync();
            return keep(level_bests, form["level"], form["score"]);
        });
        app.MapPost("/celeb/svlt/level_pull_a", () => records(level_bests.Select(b => (b.Key, b.Value))));
        app.MapPost("/celeb_upload.php", upload);
    }

    /// <summary>
    /// The address it listens on, once started.
    /// </summary>
    public string url
    {
        get { return app.Urls.First(); }
    }

    public Task start()
    {
        return app.StartAsync();
    }

    public Task stop()
    {
        return app.StopAsync();
    }

    /// <summary>
    /// Keeps the score when it beats the kept one, or none is kept; only then does the reply say
    /// "best".
    /// </summary>
    string keep<T>(Dictionary<T, int> bests, T key, string score)
    {
        int points = int.Parse(score);
        lock (this)
        {
            if (bests.TryGetValue(key, out int kept) && points <= kept)
            {
                return "kept~" + kept + "<>";
            }
            bests[key] = points;
            return "best~" + points + "<>";
        }
    }

    string records(IEnumerable<(string key, int score)> bests)
    {
        lock (this)
        {
            return string.Concat(bests.Select(b => b.key + "~" + b.score + "<>"));
        }
    }

    async Task<string> upload(HttpRequest r)
    {
        IFormFile file = (await r.ReadFormAsync()).Files["file"];
        string name = Path.GetFileName(file.FileName);
        using (FileStream saved = File.Create(Path.Combine(uploads, name)))
        {
            await file.CopyToAsync(saved);
        }
        return "file~" + name + "<>";
    }

    public static void Main(string[] args)
    {
        server s = new server("http://127.0.0.1:7880", args.Length > 0 ? args[0] : "uploads");
        s.start().Wait();
        Console.WriteLine("server stand-in on " + s.url + ", uploads in " + s.uploads);
        s.app.WaitForShutdownAsync().Wait();
    }
}
