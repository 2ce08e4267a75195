/*
 * Plays the third game through Session commands: colour buttons load codes 1 to 5 into launch
 * slots, button_lunch fires them at the blocks standing in enemy slots, and Launch waits for the
 * next-wave menu. Open enters from a Save, starts, sets the difficulty and waits out the story.
 * The scores checked below show that a load costs 10 and a hit pays 25.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game3Tests
{
    /// <summary>
    /// Index 0 is empty so a colour code picks its button directly: 1 red up to 5 pink.
    /// </summary>
    static readonly string[] buttons = { null, "button_red", "button_yellow", "button_green", "button_blue", "button_pink" };

    static NorlaLix_game3 Game => Session.Get<NorlaLix_game3>("Main Camera");

    static Session Enter(int fx = 0, int best = 0)
    {
        // The second argument is the effects setting, the sixth this game's best.
        Session game = new Session(new Save("p", fx, 0, 0, 0, best));
        Assert.Contains("scene Game_3", game.Do("click Button_game3"));
        return game;
    }

    /// <summary>Starts, closes the story, waits for the launch controls; difficulty set first.</summary>
    static Session Open(int difficulty = 0, int fx = 0)
    {
        Session game = Enter(fx);
        game.Do("click button_start");
        // Set between start and closing the story, so it decides the first wave's size, as the
        // difficulty theory shows.
        Game.difficulty = difficulty;
        // Nine seconds: G3b shows the controls still hidden after one second and shown after nine.
        game.Do("click button_story", "wait 9");
        Assert.True(Session.Shown("Gameoperate"));
        return game;
    }

    /// <summary>The colour codes of the blocks standing in the enemy slots, lowest first.</summary>
    static int[] Blocks() => Engine.Roots().Where(o => o.GetComponent<EnemyPoint>() != null && o.transform.childCount > 0)
        .Select(o => int.Parse(o.transform.GetChild(0).name)).ToArray();

    static Transform Slot(string name) => Session.Find("Lunch_point").transform.Cast<Transform>().Single(slot => slot.name == name);

    static int Score => int.Parse(Game.text_score.text.Substring("Score:".Length));

    static void Launch(Session game, params int[] codes)
    {
        foreach (int code in codes) game.Do("click " + buttons[code]);
        game.Do("click button_lunch");
        // Polls at most 24 half-seconds for Menu_next and stops without failing, so callers check
        // that menu themselves.
        for (int i = 0; i < 24 && !Session.Shown("Menu_next"); i++) game.Do("wait 0.5");
    }

    [Fact]
    public void M4_G3a_Button_game3StartsAndItsMenusWriteTheSave()
    {
        Session game = Enter(best: 40);
        game.Do("click button_set", "slide slider_music 1", "click button_set_back");
        Assert.False(Session.Shown("Menu_set"));
        Assert.Equal(1, game.Saved.if_music);
        Assert.Contains("scene Game_start", game.Do("click button_start_back"));
        Assert.Equal((1, 40), (game.Saved.if_music, game.Saved.bestscore_game3));
        game.Do("click Button_game3", "click button_start");
        Assert.False(Session.Shown("Menu_start"));
        Assert.True(Session.Shown("Menu_game_ground"));
    }

    [Fact]
    public void G3b_StoryClosedBringsTheFirstFiveBlocksAndTheControls()
    {
        Session game = Enter();
        game.Do("click button_start", "click button_story", "wait 1");
        Assert.True(Session.Find("Main Camera").transform.position.y > 0);
        Assert.False(Session.Shown("Gameoperate"));
        game.Do("wait 8");
        Assert.Equal(5, Blocks().Length);
        Assert.Equal(0f, Session.Find("Main Camera").transform.position.y);
        Assert.True(Session.Shown("Gameoperate") && Session.Shown("Lunch_point") && Session.Shown("Menu_game_ground"));
    }

    [Fact]
    public void G3c_ColourButtonsLoadSlotsAndCancelEmptiesTheLast()
    {
        Session game = Open();
        for (int code = 1; code <= 5; code++) game.Do("click " + buttons[code]);
        // Five loads fill the first five slots in order; the sixth stays 0.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 0 }, Game.mylunchcode.Take(6));
        // Each load costs 10: 5 × -10 = -50.
        Assert.Equal(-50, Score);
        Assert.Equal(new[] { "5" }, Slot("5").Cast<Transform>().Select(shown => shown.name));
        Assert.True(Session.Get<AudioSource>("music_load").isPlaying);
        game.Do("click button_cancel", "wait 0.1");
        // Cancel empties the last loaded slot, index 4.
        Assert.Equal(new[] { 1, 2, 3, 4, 0 }, Game.mylunchcode.Take(5));
        Assert.Equal(0, Slot("5").childCount);
    }

    [Fact]
    public void G3c_CancelWithEverySlotFullEmptiesTheFifteenth()
    {
        Session game = Open();
        for (int i = 0; i < 15; i++) game.Do("click button_red");
        game.Do("click button_cancel");
        // Compared whole, so the array holds exactly 15 slots, and cancel clears the last.
        Assert.Equal(Enumerable.Repeat(1, 14).Append(0), Game.mylunchcode);
    }

    [Fact]
    public void G3d_RocketsOfTheBlocksColoursClearTheWave()
    {
        Session game = Open();
        Launch(game, Blocks());
        Assert.True(Session.Shown("Menu_next"));
        Assert.Empty(Blocks());
        // Five hits at 25 less five loads at 10: 125 - 50 = 75.
        Assert.Equal(5 * 25 - 5 * 10, Score);
        Assert.True(Session.Get<AudioSource>("music_explow").isPlaying);
    }

    [Theory]
    [InlineData(7, 10)]
    [InlineData(13, 15)]
    public void G3d_WaveSizeGrowsWithDifficultyAndEndsAtItsCount(int difficulty, int size)
    {
        Session game = Open(difficulty);
        int[] blocks = Blocks();
        Assert.Equal(size, blocks.Length);
        Launch(game, blocks);
        Assert.True(Session.Shown("Menu_next"));
        Assert.Equal(size, Game.cleancount);
    }

    [Fact]
    public void G3d_WrongColourIsLostAndTheCheckMarkerEndsTheGame()
    {
        Session game = Open();
        int first = Blocks()[0];
        // first % 5 + 1 is always a different code in 1 to 5: 5 gives 1, 3 gives 4.
        Launch(game, first % 5 + 1);
        Assert.True(Session.Shown("Menu_gameover"));
        Assert.Equal("指挥官：您辜负了我们的期望，我们被彻底封锁了！", Game.text_gameover_tell.text);
        // The missed block stays, so all five remain.
        Assert.Equal(5, Blocks().Length);
        Assert.Contains("scene Game_3", game.Do("click button_again"));
    }

    [Fact]
    public void G3d_HitPaysWithEffectsOff()
    {
        Session game = Open(fx: 1);
        game.Do("click " + buttons[Blocks()[0]], "click button_lunch", "wait 4");
        Assert.Equal(4, Blocks().Length);
        // One hit and one load: 25 - 10 = 15, with the explosion sound silent.
        Assert.Equal(15, Score);
        Assert.False(Session.Get<AudioSource>("music_explow").isPlaying);
    }

    [Fact]
    public void G3e_NextWritesTheSaveAndBringsTheNextWave()
    {
        Session game = Open();
        Launch(game, Blocks());
        // 75 from one cleared wave, shown before button_next writes it.
        Assert.Equal("Best:75", Game.text_bestscore.text);
        game.Do("click button_next");
        Assert.Equal(75, game.Saved.bestscore_game3);
        Assert.False(Session.Shown("Menu_next"));
        game.Do("wait 9");
        Assert.Equal(5, Blocks().Length);
        // Open set the difficulty to 0; after the next wave it reads 2.
        Assert.Equal(2, Game.difficulty);
    }

    [Fact]
    public void G3e_ScoreBelowMinus100EndsTheGameAndEmergencyReloads()
    {
        Session game = Enter();
        game.Do("click button_set", "slide slider_music 1", "click button_start", "click button_story", "wait 9", "click button_red");
        // A single load puts the score at -10 and its text is red.
        Assert.Equal(Color.red, Game.text_score.color);
        Assert.Equal("Best:0", Game.text_bestscore.text);
        // Ten more loads reach -110, below -100, which ends the game.
        for (int i = 0; i < 10; i++) game.Do("click button_red");
        Assert.True(Session.Shown("Menu_gameover"));
        Assert.Equal("指挥官：分数过低，你突破封锁中透支了过多的能量，我们失败了。", Game.text_gameover_tell.text);
        Assert.Contains("scene Game_3", game.Do("click button_emergency"));
        // The music setting chosen before starting survives the emergency reload.
        Assert.Equal(1, game.Saved.if_music);
    }
}
