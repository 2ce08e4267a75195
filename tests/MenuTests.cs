/*
 * Drives the menu through Session text commands and checks the results by which named objects are
 * present and what the save file holds. It covers a first start writing a zeroed save, a seeded
 * save feeding the settings sliders, settings and help panels swapping with the start panel, and
 * quit stopping the command loop.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void M1_FirstStartWritesDefaultsAndLaterStartReadsThem()
    {
        Session first = new Session();
        Save saved = first.Saved;
        Assert.Equal((0, 0, 0, 0, 0), (saved.if_fx, saved.if_music, saved.bestscore_game1, saved.bestscore_game2, saved.bestscore_game3));

        // The save is written before Host.Start runs. Settings must be opened, because
        // GameObject.Find only returns active objects and the sliders are read through it.
        Session later = new Session(new Save("p", 1, 1, 3, 4, 5));
        later.Do("click Button_set");
        Assert.Equal(1f, Session.Get<Slider>("Slider_fx").value);
        Assert.Equal(1f, Session.Get<Slider>("Slider_music").value);
    }

    [Fact]
    public void M2_SettingsTurnSoundOffAndAreSavedOnReturn()
    {
        Session game = new Session();
        game.Do("click Button_set");
        Assert.True(Session.Shown("Panel_set"));
        Assert.False(Session.Shown("Panel_start"));
        game.Do("slide Slider_music 1", "slide Slider_fx 1", "click Button_set_back");
        Assert.False(Session.Shown("Music_start"));
        Assert.True(Session.Shown("Panel_start"));
        Assert.Equal((1, 1), (game.Saved.if_fx, game.Saved.if_music));
        // With both sliders at 1, neither Music_start nor the Music_button object raised by a
        // later click is present.
        game.Do("wait 1", "click Button_help");
        Assert.False(Session.Shown("Music_button"));
    }

    [Fact]
    public void M3_HelpShowsAndReturns()
    {
        Session game = new Session();
        game.Do("click Button_help");
        Assert.True(Session.Shown("Panel_help"));
        Assert.False(Session.Shown("Panel_start"));
        game.Do("click Button_help_back");
        Assert.True(Session.Shown("Panel_start"));
        Assert.False(Session.Shown("Panel_help"));
    }

    [Fact]
    public void M5_QuitEndsTheProgram()
    {
        Session game = new Session();
        // Carriage returns are stripped so the comparison holds whichever line ending the writer
        // emits.
        Assert.Equal("quit\n", game.Do("click Button_quit").Replace("\r", ""));
        Assert.False(game.running);
    }
}
