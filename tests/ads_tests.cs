/*
 * Counts the "interstitial ad shown" lines the game writes to the console: one after a puzzle
 * finished past two minutes of play, no second on the next puzzle, and a second after further
 * play.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine.UI;
using Xunit;

public class ads_tests
{
    /// <summary>
    /// Submits the puzzle as it stands; the buttons come back with the next one.
    /// </summary>
    static void finish_puzzle(player p)
    {
        p.tap("submit");
        p.until(() => player.find("submit").GetComponentInChildren<Button>().interactable);
    }

    [Fact]
    public void an_interstitial_shows_after_two_minutes_then_once_each_interval()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Synchronized serializes writes from the game's threads; each count covers all output so
        // far, so Single means no new ad appeared.
        Console.SetOut(TextWriter.Synchronized(output));
        try
        {
            player p = game.start();
            p.open("I");
            p.speed = 0;
            p.run(121f);
            finish_puzzle(p);
            Assert.Single(Regex.Matches(output.ToString(), "interstitial ad shown"));
            finish_puzzle(p);
            Assert.Single(Regex.Matches(output.ToString(), "interstitial ad shown"));
            p.run(91f);
            finish_puzzle(p);
            Assert.Equal(2, Regex.Matches(output.ToString(), "interstitial ad shown").Count);
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
