/*
 * Each test starts a fresh game with game.start, on a new data folder or on one pre-filled with
 * PlayerPrefs lines, drives it through the open, tap and spell helpers, and reads back tile
 * heights, materials, label texts and the saved prefs file. Tile indices follow the letters of the
 * name, with index 5 as the gap in "bella thorne": 0 to 4 spell bella and 6 to 11 thorne.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The offline jobs, played through the player's scene and loop with no server running.
/// name_order[0] starts with "bella thorne", "ted kennedy"; its last name is "chantelle fraser".
/// </summary>
public class play_tests
{
    [Fact]
    public void the_menu_lists_the_levels_up_to_the_saved_one()
    {
        string data = game.new_folder();
        game.save(data, "high_level=1");
        player p = game.start(data);
        p.run(0.1f);
        Assert.Equal("Select Level", game.text("level_high"));
        Assert.NotNull(player.find("I"));
        Assert.NotNull(player.find("II"));
        Assert.Null(player.find("III"));
    }

    [Fact]
    public void opening_a_level_lays_out_its_first_name_as_tiles()
    {
        player p = game.start();
        p.open("I");
        Assert.Equal("bella thorne", game.letters());
        // Tile 0 starts below 60% of the screen height, out of the answer rows.
        Assert.False(game.up(0));
    }

    [Fact]
    public void tapped_tiles_spell_words_scored_when_in_the_dictionary()
    {
        player p = game.start();
        p.open("I");
        // Bell from tiles 0 to 3 turns black and scores 6; th from tiles 6 and 7 is no word and
        // stays red.
        p.spell(0, 1, 2, 3, -1, 6, 7);
        Assert.True(game.up(0) && game.up(7));
        Assert.Equal("black_material", game.material(0));
        Assert.Equal("red_material", game.material(6));
        Assert.Equal("red_material", game.material(7));
        p.until(() => game.text("score") == "6");
    }

    [Fact]
    public void a_word_turns_black_once_its_letters_make_a_word()
    {
        player p = game.start();
        p.open("I");
        p.spell(6, 7);
        Assert.Equal("red_material", game.material(6));
        // Tile 8 extends th to tho, and the whole word turns black.
        p.spell(8);
        Assert.Equal("black_material", game.material(6));
        Assert.Equal("black_material", game.material(8));
        p.until(() => game.text("score") == "6");
    }

    [Fact]
    public void the_space_bar_splits_the_letters_into_words_checked_one_by_one()
    {
        player p = game.start();
        p.open("I");
        // Without a space, bellto is checked as one word and stays red.
        p.spell(0, 1, 2, 3, 6, 8);
        Assert.Equal("red_material", game.material(0));
        p.tap("bckall");
        p.spell(0, 1, 2, 3, -1, 6, 8);
        Assert.Equal("black_material", game.material(0));
        Assert.Equal("black_material", game.material(8));
        // 8 is bell's 6 plus to's 2.
        p.until(() => game.text("score") == "8");
    }

    [Fact]
    public void back_takes_letters_back_and_back_all_restarts_the_puzzle()
    {
        player p = game.start();
        p.open("I");
        p.spell(0, 1, 2, 3, -1, 6, 8);
        p.tap("bck");
        p.until(() => !game.up(8));
        Assert.True(game.up(6));
        // A one-second press, unlike the 0.1 s tap, takes back more than one letter: here every
        // tile after tile 0.
        Assert.True(p.touch("bck", 1f));
        p.until(() => !game.up(1));
        Assert.True(game.up(0));
        Assert.False(game.up(6) || game.up(3) || game.up(2));
        p.tap("bckall");
        p.run(0.1f);
        Assert.False(game.up(0));
        Assert.Equal("bella thorne", game.letters());
        // taps within one step, before any word check is applied: none may mark the new puzzle
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(TextWriter.Synchronized(output));
        try
        {
            foreach (string name in new[] { "tile~0", "tile~1", "tile~2", "tile~3", "bckall" })
            {
                Assert.True(p.touch(name, 0f));
            }
            p.run(0.5f);
        }
        finally
        {
            Console.SetOut(console);
        }
        // The zero-length touches must complete without any NullReferenceException reaching the
        // captured console.
        Assert.DoesNotContain("NullReferenceException", output.ToString());
        // the points of the words taken back are not banked
        p.spell(0, 1, 2, 3);
        p.until(() => game.text("score") == "6");
        p.tap("bckall");
        p.tap("submit");
        // -16 matches a submit with nothing spelled, as in the restart test below, so bell's 6 was
        // dropped.
        p.until(() => game.text("locked_score") == "-16");
    }

    [Fact]
    public void submit_deducts_letters_left_adds_the_long_word_bonus_and_banks_the_points()
    {
        string data = game.new_folder();
        player p = game.start(data);
        p.open("I");
        p.spell(0, 1, 2, 3, -1, 6, 7, 8, 9, 10);
        p.until(() => game.text("score") == "14");
        p.tap("submit");
        // bell 6 + thorn 8, less a and e, plus 5 for thorn
        p.until(() => game.text("locked_score") == "17");
        // Submitting moves to the level's second name and writes the puzzle number and banked
        // score to the prefs file.
        p.until(() => game.letters() == "ted kennedy");
        Assert.Contains("name_number[0]=1", game.saved(data));
        Assert.Contains("locked_score[0]=17", game.saved(data));
    }

    [Fact]
    public void using_every_tile_adds_a_bonus_of_the_name_length()
    {
        player p = game.start();
        p.open("I");
        p.spell(game.every_tile);
        p.until(() => game.text("score") == "16");
        p.tap("submit");
        // label 7 + throne 9, plus 12 for every tile of the name, plus 6 for throne
        p.until(() => game.text("locked_score") == "34");
    }

    [Fact]
    public void a_restart_resumes_the_level_at_its_next_puzzle_with_its_score()
    {
        string data = game.new_folder();
        player p = game.start(data);
        p.open("I");
        p.tap("submit");
        p.until(() => game.letters() == "ted kennedy");
        // game.start resets main's statics, so only the prefs file in the same folder carries the
        // level's place and score over.
        p = game.start(data);
        p.open("I");
        Assert.Equal("ted kennedy", game.letters());
        Assert.Equal("-16", game.text("locked_score"));
    }

    [Fact]
    public void the_last_puzzle_unlocks_the_next_level_and_a_finished_level_starts_again()
    {
        string data = game.new_folder();
        game.save(data, "name_number[0]=23", "progress_pct[0]=0.9583333", "locked_score[0]=100");
        player p = game.start(data);
        p.open("I");
        Assert.Equal("chantelle fraser", game.letters());
        p.tap("submit");
        p.until(() => player.find("II") != null);
        Assert.Equal("Select Level", game.text("level_high"));
        Assert.NotNull(player.find("77"));
        Assert.Contains("high_level=1", game.saved(data));
        p.open("I");
        Assert.Equal("bella thorne", game.letters());
        // Reopening the finished level starts again at its first name with a score of 0.
        Assert.Equal("0", game.text("locked_score"));
        // finishing it again locks none of the levels after it
        data = game.new_folder();
        game.save(data, "high_level=2", "name_number[0]=23", "progress_pct[0]=0.9583333");
        p = game.start(data);
        p.open("I");
        p.tap("submit");
        p.until(() => player.find("II") != null);
        Assert.NotNull(player.find("III"));
        // high_level stays 2 rather than dropping to 1.
        Assert.Contains("high_level=2", game.saved(data));
    }
}
