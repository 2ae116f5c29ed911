using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The jobs that talk to the game's server, with the stand-in started here on a free port of this
/// machine and the game's requests sent to it as to a proxy. With no server at all, a puzzle still
/// plays and submits: play_tests run that way.
/// </summary>
public class server_tests : IAsyncLifetime
{
    /// <summary>
    /// A new temp folder per test, so the upload checks see only this test's files.
    /// </summary>
    string uploads = game.new_folder();
    server stand_in;
    StringWriter output = new StringWriter();
    TextWriter console = Console.Out;

    public Task InitializeAsync()
    {
        Console.SetOut(TextWriter.Synchronized(output));
        // Port 0 lets the system pick a free port; stand_in.url is only read after start.
        stand_in = new server("http://127.0.0.1:0", uploads);
        return stand_in.start();
    }

    public Task DisposeAsync()
    {
        Console.SetOut(console);
        return stand_in.stop();
    }

    player start(string data = null)
    {
        return game.start(data, new Uri(stand_in.url).Port);
    }

    string post(string path, string form)
    {
        using (HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }))
        {
            return client.PostAsync(stand_in.url + path, new StringContent(form, Encoding.ASCII, "application/x-www-form-urlencoded")).Result.Content.ReadAsStringAsync().Result;
        }
    }

    [Fact]
    public void a_level_best_the_server_keeps_shows_on_the_menu()
    {
        post("/celeb/svlt/level_add_a", "level=0&score=50");
        player p = start();
        p.until(() => player.find("50") != null);
        Assert.NotNull(player.find("best"));
    }

    [Fact]
    public void a_puzzle_shows_its_best_and_a_higher_score_is_a_new_record()
    {
        // Seeds a best of 10 for level 0, puzzle 0, which the puzzle shows before play; bell plus
        // thorn then banks 17, beating it.
        post("/celeb/svlt/score_add_a", "level=0&number=0&score=10");
        player p = start();
        p.open("I");
        p.until(() => game.text("word_score") == "BEST: 10");
        p.spell(0, 1, 2, 3, -1, 6, 7, 8, 9, 10);
        p.tap("submit");
        p.until(() => game.text("tile_bonus") == "New Record\r\n17");
        Assert.Equal("0~17<>", post("/celeb/svlt/score_pull_a", "level=0"));
    }

    [Fact]
    public void a_lower_score_is_no_record()
    {
        post("/celeb/svlt/score_add_a", "level=0&number=0&score=100");
        player p = start();
        p.open("I");
        p.spell(0, 1, 2, 3, -1, 6, 7, 8, 9, 10);
        p.tap("submit");
        bool record = false;
        // record is or-ed on every check, so a New Record label that shows for even one step is
        // still caught before the score settles at 17.
        p.until(() => (record |= game.text("tile_bonus").StartsWith("New Record")) || game.text("locked_score") == "17");
        Assert.False(record);
        Assert.Equal("0~100<>", post("/celeb/svlt/score_pull_a", "level=0"));
    }

    [Fact]
    public void a_finished_level_that_beats_the_kept_best_shows_a_new_record_on_the_menu()
    {
        // Seeds 70, below the 77 the finished level ends with.
        post("/celeb/svlt/level_add_a", "level=0&score=70");
        string data = game.new_folder();
        game.save(data, "name_number[0]=23", "progress_pct[0]=0.9583333", "locked_score[0]=100");
        player p = start(data);
        p.open("I");
        p.tap("submit");
        p.until(() => player.find("New Record") != null);
        p.until(() => player.find("II") != null);
        // the level's entry shows its score and its record
        UnityEngine.Transform entry = player.find("I").transform.parent;
        // Two texts in the level's menu entry read 77: its score and the new record.
        Assert.Equal(2, entry.children.Count(c => c.gameObject.components.OfType<UnityEngine.UI.Text>().Any(t => t.text == "77")));
        Assert.Equal("0~77<>", post("/celeb/svlt/level_pull_a", string.Empty));
    }

    [Fact]
    public void the_share_prompt_once_dismissed_stays_away_after_a_restart()
    {
        // Both starts share one data folder, so the dismissal is saved and read back.
        string data = game.new_folder();
        player p = start(data);
        p.open("I");
        p.spell(game.every_tile);
        p.until(() => player.find("post_msg_t") != null);
        Assert.StartsWith("share your phrase", game.text("post_msg_t"));
        p.tap("post_msg_bg");
        p.run(0.1f);
        Assert.Null(player.find("post_msg_bg"));
        p = start(data);
        p.open("I");
        p.spell(game.every_tile);
        p.until(() => player.find("post") != null);
        Assert.Null(player.find("post_msg_bg"));
    }

    [Fact]
    public void taking_a_letter_back_hides_the_post_button_until_every_tile_is_up_again()
    {
        player p = start();
        p.open("I");
        // "enthrall obe"
        p.spell(1, 10, 6, 7, 9, 4, 2, 3, -1, 8, 0, 11);
        p.until(() => player.find("post") != null);
        p.tap("bck");
        p.until(() => !game.up(11));
        // Waits for the word check to finish, so the post button is checked after it has been
        // updated.
        p.until(() => player.find("submit").GetComponentInChildren<UnityEngine.UI.Button>().interactable);
        Assert.Null(player.find("post"));
        p.spell(11);
        p.until(() => player.find("post") != null);
    }

    /// <summary>
    /// Spells "label throne" with every tile of level I's first name, then shares it; once the
    /// upload ends, the share camera and panel go and the first tile is back where it stood.
    /// </summary>
    void share(player p)
    {
        p.open("I");
        p.spell(game.every_tile);
        p.until(() => player.find("post") != null);
        UnityEngine.Vector3 at = player.find("tile~0").transform.position;
        p.tap("post");
        p.until(() => player.find("share") == null && player.find("camera") == null);
        Assert.Equal(at, player.find("tile~0").transform.position);
    }

    [Fact]
    public void post_uploads_the_image_then_opens_the_share_dialog_naming_it()
    {
        share(start());
        // The OpenURL line's source parameter carries the uploaded file's path with its slashes
        // percent-encoded as %2F; the group takes the last file name.
        string image = Regex.Match(output.ToString(), @"OpenURL .*source=[^&]*%2F(sc_\d+_img\.png)&").Groups[1].Value;
        byte[] png = File.ReadAllBytes(Path.Combine(uploads, image));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
    }

    [Fact]
    public void a_failed_upload_opens_no_share_dialog_and_puts_the_tiles_back()
    {
        // game.start without a port sends the game to a closed port, so the upload fails; share
        // still checks that the panels close and tile 0 returns.
        share(game.start());
        Assert.Empty(Directory.GetFiles(uploads));
        Assert.DoesNotContain("OpenURL", output.ToString());
    }
}
