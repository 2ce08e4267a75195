/*
 * Plays the second game through Session commands: taps at pixel 0,0 cycle the player's colour, and
 * falling clones named B plus a colour digit must meet a player of their colour. Play looks each
 * quarter second at the lowest block still above y = -6 and taps until the colours match, or
 * differ, and the tests then check score texts, shown sounds and menus, and the Save.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game2Tests
{
    static GM Manager => Session.Get<GM>("GameManager");
    /// <summary>
    /// Playerstate[0] is the colour; G2b shows taps cycle it 1, 2, 3, 1.
    /// </summary>
    static int Colour => Session.Get<Player>("Player").Playerstate[0];

    static Session Enter(int best = 0)
    {
        // The fifth argument is this game's starting best.
        Session game = new Session(new Save("p", 0, 0, 0, best, 0));
        Assert.Contains("scene Game_2", game.Do("click Button_game2"));
        return game;
    }

    static Session Started()
    {
        Session game = Enter();
        game.Do("click button_start", "press 0 0", "release");
        return game;
    }

    static void Tap(Session game) => game.Do("press 0 0", "release");

    /// <summary>
    /// Sorted by height, so index 0 is the lowest block.
    /// </summary>
    static GameObject[] Blocks() =>
        Engine.Roots().Where(o => Regex.IsMatch(o.name, @"^B\d\(Clone\)$")).OrderBy(o => o.transform.position.y).ToArray();

    /// <summary>
    /// Lets the round run for that long, tapping the player to the colour of the next block to reach
    /// it (or, with match false, away from it).
    /// </summary>
    static void Play(Session game, float seconds, bool match = true)
    {
        for (float t = 0; t < seconds && !Manager.ifgameover; t += 0.25f)
        {
            // Blocks at or below y = -6 are skipped as already passed.
            GameObject next = Blocks().FirstOrDefault(block => block.transform.position.y > -6);
            // The digit after B is the colour: "B2(Clone)" gives '2' - '0' = 2; with no block the
            // colour is 0.
            int colour = next == null ? 0 : next.name[1] - '0';
            while (next != null && (Colour == colour) != match) Tap(game);
            game.Do("wait 0.25");
        }
    }

    [Fact]
    public void M4_G2a_Button_game2StartsAZoomedRoundOfFallingBlocks()
    {
        Session game = Enter();
        string text = Session.Get<Text>("text_start").text;
        game.Do("wait 0.7");
        Assert.NotEqual(text, Session.Get<Text>("text_start").text);
        game.Do("click button_start", "press 0 0", "release", "wait 1.5");
        Assert.False(Session.Shown("Menu_start"));
        // An orthographic size of at least 5 is the zoom this test looks for.
        Assert.True(Manager.Main_camera1.orthographicSize >= 5);
        Assert.Single(Blocks());
        float y = Blocks()[0].transform.position.y;
        game.Do("wait 1.6");
        Assert.Equal(2, Blocks().Length);
        // A second block has appeared and the first has fallen below its earlier height.
        Assert.True(Blocks()[0].transform.position.y < y);
        Assert.True(Session.Find("Main_Camera").transform.position.y < 0);
        Play(game, 3.5f);
        Assert.Equal(1, Manager.difficulty);
        Assert.Equal(2, Blocks().Length);
    }

    [Fact]
    public void G2b_TapsTurnThePlayerAfterTheFirst()
    {
        Session game = Enter();
        game.Do("click button_start", "wait 1.5");
        (int, string, string)[] expected = { (1, "myPblue", "myBtips"), (2, "myPred", "myRtips"), (3, "myPyellow", "myYtips"), (1, "myPblue", "myBtips") };
        foreach ((int colour, string body, string tips) in expected)
        {
            Tap(game);
            Assert.Equal(colour, Colour);
            // At each step exactly one of the three bodies and one of the three hints is shown.
            Assert.Equal(new[] { body }, new[] { "myPblue", "myPred", "myPyellow" }.Where(Session.Shown));
            Assert.Equal(new[] { tips }, new[] { "myBtips", "myRtips", "myYtips" }.Where(Session.Shown));
        }
    }

    [Fact]
    public void G2c_BlockOfThePlayersColourScoresAndPasses()
    {
        Session game = Started();
        Play(game, 5.75f);
        Assert.True(Session.Shown("Music_pass(Clone)"));
        int score = int.Parse(Session.Get<Text>("myscore").text.Substring("Score:".Length));
        Assert.True(score > 0);
        // Starting from a best of 0, the best text follows the score.
        Assert.Equal("Best:" + score, Session.Get<Text>("mybest").text);
        game.Do("wait 0.8");
        Assert.False(Session.Shown("Music_pass(Clone)"));
    }

    [Fact]
    public void G2c_BlockOfAnotherColourEndsTheRoundWithOneCrash()
    {
        Session game = Enter(best: 3);
        game.Do("click button_start", "press 0 0", "release");
        Play(game, 6, match: false);
        game.Do("wait 1");
        Assert.True(Session.Shown("menu_gameover"));
        Assert.False(Session.Shown("menu_score"));
        Assert.Equal("0", Session.Get<Text>("myscore_gameover").text);
        Assert.Equal("最终得分", Session.Get<Text>("mytital_gameover").text);
        Assert.Single(Engine.Roots(), o => o.name == "Music_crash(Clone)");
    }

    [Fact]
    public void G2d_SettingsAgainAndBackWriteTheSave()
    {
        Session game = Started();
        game.Do("click button_set", "slide slider_fx 1", "click button_set_back");
        Assert.False(Session.Shown("menu_set"));
        // The effects setting is in the Save once the settings menu is closed.
        Assert.Equal(1, game.Saved.if_fx);
        Play(game, 4.5f);
        Play(game, 4, match: false);
        int score = int.Parse(Session.Get<Text>("myscore_gameover").text);
        Assert.True(score > 0);
        Assert.Contains("scene Game_2", game.Do("click button_again"));
        // button_again stores the round's score as the best, the starting best being 0.
        Assert.Equal(score, game.Saved.bestscore_game2);
        // A new session from a fresh Save; the best shown after play is what button_backmain
        // writes.
        game = Started();
        Play(game, 5.75f);
        string best = Session.Get<Text>("mybest").text;
        Assert.Contains("scene Game_start", game.Do("click button_backmain"));
        Assert.Equal(best, "Best:" + game.Saved.bestscore_game2);
        Assert.NotEqual("Best:0", best);
    }

    [Fact]
    public void G2e_CreateToolsDropsAnItemThatTriggersOnce()
    {
        Session game = Enter();
        Manager.CreateTools();
        game.Do("wait 0.1");
        GameObject item = Engine.Roots().Single(o => Regex.IsMatch(o.name, "^_[1-5]_[2-4]$"));
        Assert.InRange(item.transform.position.y, 2.5f, 3f);
        // Not triggered after 0.1 seconds, but triggered once two more seconds have run.
        Assert.False(Manager.iftrigger_item);
        game.Do("wait 2");
        Assert.True(Manager.iftrigger_item);
    }
}
