/*
 * Drives the first game through Session commands: each test enters Game_1 from a Save with a
 * chosen best score, often writes the board's cell and piece arrays directly, then drags a tray
 * piece onto a cell by pointer and checks children, shown objects, score texts or the Save. Cells
 * are named 1 to 9 and trays 10 to 12, matching the board's p1 to p12 arrays.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Game1Tests
{
    /// <summary>
    /// A property, so each use looks the component up again, which G1f needs after it leaves the
    /// scene and enters it anew.
    /// </summary>
    static NorlaLix_Game1 Board => Session.Get<NorlaLix_Game1>("Main Camera");

    static Session Enter(int best = 0)
    {
        // The fourth argument is this game's starting best score.
        Session game = new Session(new Save("p", 0, 0, best, 0, 0));
        Assert.Contains("scene Game_1", game.Do("click Button_game1", "wait 0.2"));
        return game;
    }

    /// <summary>A cell or piece array with the given colours of its big, medium and small parts (0: none).</summary>
    static int[] Parts(int big, int medium, int small)
    {
        // Indexed by which sizes are present, big 4, medium 2, small 1: Parts(2, 2, 0) gives index
        // 6 and a[0] = 4, and Parts(0, 0, 3) gives index 1 and a[0] = 3. Entries 7 to 11 stay 0.
        int[] codes = { 0, 3, 2, 6, 1, 5, 4, 7 };
        int[] a = new int[12];
        a[1] = big > 0 ? 1 : 0; a[2] = big;
        a[3] = medium > 0 ? 1 : 0; a[4] = medium;
        a[5] = small > 0 ? 1 : 0; a[6] = small;
        a[0] = codes[a[1] * 4 + a[3] * 2 + a[5]];
        return a;
    }

    static string At(string name)
    {
        Vector3 p = Session.Find(name).transform.position;
        // Invariant culture keeps a decimal point in the command text whatever the machine's
        // locale.
        return p.x.ToString(CultureInfo.InvariantCulture) + " " + p.y.ToString(CultureInfo.InvariantCulture);
    }

    static void Drag(Session game, string piece, string cell)
    {
        // Presses on the piece's world position, releases over the cell's, then lets frames run
        // before the test looks.
        game.Do("press " + At(piece), "move " + At(cell), "release", "wait 0.1");
    }

    static int Score => int.Parse(Session.Get<Text>("score").text.Substring("Score:".Length));

    [Fact]
    public void M4_G1a_Button_game1DealsPiecesAndShowsHotPointsAndScores()
    {
        Enter(best: 7);
        foreach (string piece in new[] { "10", "11", "12" }) Assert.NotEmpty(Session.Children(piece));
        for (int cell = 1; cell <= 9; cell++) Assert.Equal(new[] { "Hot_point" }, Session.Children(cell.ToString()));
        Transform hot = Session.Find("5").transform.GetChild(0);
        Assert.NotEqual(0f, hot.eulerAngles.z);
        Assert.Equal("Score:0", Session.Get<Text>("score").text);
        Assert.Equal("Best:7", Session.Get<Text>("bestscore").text);
    }

    [Fact]
    public void G1b_DroppedPieceJoinsTheCellAndGoesHomeEmpty()
    {
        Session game = Enter();
        string[] parts = Session.Children("10");
        Vector3 home = Session.Find("10").transform.position;
        Drag(game, "10", "5");
        Assert.Equal(parts, Session.Children("5"));
        Assert.Empty(Session.Children("10"));
        Assert.Equal(home, Session.Find("10").transform.position);
        Assert.Equal(0, Board.p10[0]);
    }

    [Fact]
    public void G1b_PieceWithATakenSizeGoesBackAndSoundsWrong()
    {
        Session game = Enter();
        Board.p5 = Parts(0, 2, 0);
        Board.p11 = Parts(1, 1, 0);
        Vector3 home = Session.Find("11").transform.position;
        Drag(game, "11", "5");
        // Cell 5 already holds a medium part and the piece brings another, so it is refused and
        // the cell's first seven entries stay as they were.
        Assert.Equal(Parts(0, 2, 0).Take(7), Board.p5.Take(7));
        Assert.True(Session.Shown("music_wrong"));
        game.Do("wait 2");
        Assert.Equal(home, Session.Find("11").transform.position);
        Assert.False(Session.Shown("music_wrong"));
    }

    [Fact]
    public void G1b_EmptyTrayPieceIsNeverPlaced()
    {
        Session game = Enter();
        Board.p10 = new int[12];
        Drag(game, "10", "5");
        Assert.Equal(new int[12], Board.p5);
        // With a[0] zero the tray shows nothing, although a big part is set in the other entries.
        Board.p10 = Parts(2, 0, 0);
        Board.p10[0] = 0;
        game.Do("wait 0.1");
        Assert.Empty(Session.Children("10"));
    }

    [Fact]
    public void G1c_PlacingAllThreeDealsANewBatchAndRaisesTheScore()
    {
        Session game = Enter();
        Board.p10 = Parts(1, 0, 0);
        Board.p11 = Parts(0, 2, 0);
        Board.p12 = Parts(0, 0, 3);
        // Sizes and colours all differ and cells 1, 6 and 8 share no line, so no clearing can add
        // to the score checked after the third drop.
        Drag(game, "10", "1");
        Drag(game, "11", "6");
        Drag(game, "12", "8");
        Assert.Equal(1, Score);
        foreach (string piece in new[] { "10", "11", "12" }) Assert.NotEmpty(Session.Children(piece));
    }

    [Fact]
    public void G1d_CellOfOneColourInAllSizesEmptiesForThree()
    {
        Session game = Enter();
        Board.p5 = Parts(2, 2, 0);
        Board.p10 = Parts(0, 0, 2);
        Drag(game, "10", "5");
        Assert.Equal(new int[12], Board.p5);
        Assert.Equal(3, Score);
        Assert.True(Session.Shown("BlockFx"));
    }

    [Theory]
    [InlineData(1, 2, 3)] // a column
    [InlineData(1, 4, 7)] // a row
    [InlineData(3, 5, 7)] // a diagonal
    public void G1d_LineSharingAColourLosesItForTwo(int first, int second, int third)
    {
        Session game = Enter();
        // Slot 0 is null so a cell number indexes its own array; these are the board's own arrays,
        // so the checks after the drag hold only if the game clears them in place.
        int[][] cells = { null, Board.p1, Board.p2, Board.p3, Board.p4, Board.p5, Board.p6, Board.p7, Board.p8, Board.p9 };
        cells[first][1] = 1; cells[first][2] = 4; cells[first][0] = 1;
        // Colour 4 is the first cell's big part and the second cell's medium; the piece adds a
        // small 4 to the third cell, completing the line.
        cells[second][3] = 1; cells[second][4] = 4; cells[second][5] = 1; cells[second][6] = 5; cells[second][0] = 6;
        Board.p10 = Parts(0, 0, 4);
        Drag(game, "10", third.ToString());
        Assert.Equal(2, Score);
        Assert.Equal(new int[12], cells[first]);
        Assert.Equal(Parts(0, 0, 5).Take(7), cells[second].Take(7));
        Assert.Equal(new int[12], cells[third]);
    }

    /// <summary>A drawn noughts-and-crosses board of full cells: no line shares a colour, nothing fits.</summary>
    static void FillWithoutLines()
    {
        // Every size is filled, X with colours 1 and 2, O with 3 and 4, and in p1 to p9 order no
        // column, row or diagonal is all X or all O.
        int[] X() => Parts(1, 1, 2);
        int[] O() => Parts(3, 3, 4);
        (Board.p1, Board.p2, Board.p3, Board.p4, Board.p5, Board.p6, Board.p7, Board.p8, Board.p9) = (X(), X(), O(), O(), O(), X(), X(), O(), X());
    }

    [Fact]
    public void G1e_NoPieceFittingAnyCellEndsTheGame()
    {
        Session game = Enter(best: 5);
        FillWithoutLines();
        game.Do("wait 0.1");
        Assert.True(Session.Shown("gameoverpanel"));
        Assert.Equal("得分：0", Session.Get<Text>("text_finalscore").text);
        Assert.Equal("记录：5", Session.Get<Text>("text_finalbestscore").text);
        Assert.Equal("游戏结束", Session.Get<Text>("text_final").text);
    }

    [Fact]
    public void G1f_SettingsBackAndAgainWriteBestAndSound()
    {
        Session game = Enter(best: 2);
        game.Do("click button_setting");
        Assert.True(Session.Shown("Panel_game_setting"));
        game.Do("slide slider_fx 1", "click button_backgame");
        Assert.False(Session.Shown("Panel_game_setting"));
        // Set directly; leaving through button_back then stores 9 as the best, above the starting
        // 2.
        Board.comb_score = 9;
        Assert.Contains("scene Game_start", game.Do("wait 0.1", "click button_back"));
        Assert.Equal((1, 9), (game.Saved.if_fx, game.Saved.bestscore_game1));
        game.Do("click Button_game1", "click button_setting", "slide slider_music 1");
        FillWithoutLines();
        Assert.Contains("scene Game_1", game.Do("wait 0.1", "click button_again"));
        Assert.Equal((1, 1, 9), (game.Saved.if_fx, game.Saved.if_music, game.Saved.bestscore_game1));
    }
}
