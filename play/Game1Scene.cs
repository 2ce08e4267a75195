// The host's builder of Game_1: the 3×3 board, the tray of three pieces and the game's panels.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Game1()
    {
        // The game's script goes on the camera object that Eye makes at z -10, so it starts
        // together with the camera in the first frame.
        NorlaLix_Game1 game = Eye("Main Camera").AddComponent<NorlaLix_Game1>();

        GameObject[] parts = new GameObject[15];
        // Each name's index here is the index used in the field assignments below (bb is parts[0],
        // sy is parts[14]), so the two must change together.
        string[] names = { "bb", "bg", "bp", "br", "by", "mb", "mg", "mp", "mr", "my", "sb", "sg", "sp", "sr", "sy" };
        // Art takes each piece out of the scene at once, so the fifteen pieces never start,
        // collide or print; they serve only as things to copy.
        for (int i = 0; i < 15; i++) parts[i] = Art(names[i]);
        GameObject hot_point = Make("hot_point", 0, 0);
        hot_point.AddComponent<Hot_point>();
        // hot_point becomes a prefab only after its script is added, so every copy carries a
        // Hot_point; all nine cells share this one object.
        Engine.Prefab(hot_point);

        // Columns 1-2-3, 4-5-6, 7-8-9 from the left, each from the top down; 2 apart, so no cells touch.
        for (int n = 1; n <= 9; n++)
        {
            // For n = 1, x = (0 / 3 - 1) * 2 = -2 and y = 3 - 0 = 3; n = 5 gives (0, 1); n = 9
            // gives (2, -1). Integer division picks the column and the remainder picks the row.
            GameObject cell = Make(n.ToString(), ((n - 1) / 3 - 1) * 2f, 3 - (n - 1) % 3 * 2f);
            // The default 1×1 box is what a press must land in, since a pointer hit is tested with
            // the collider's own box.
            cell.AddComponent<Collider2D>();
            U9_Create board = cell.AddComponent<U9_Create>();
            board.bb = parts[0]; board.bg = parts[1]; board.bp = parts[2]; board.br = parts[3]; board.by = parts[4];
            board.mb = parts[5]; board.mg = parts[6]; board.mp = parts[7]; board.mr = parts[8]; board.my = parts[9];
            board.sb = parts[10]; board.sg = parts[11]; board.sp = parts[12]; board.sr = parts[13]; board.sy = parts[14];
            board.hot_point = hot_point;
        }
        // The tray below the board.
        for (int n = 10; n <= 12; n++)
        {
            // n = 10, 11, 12 gives x = -2, 0, 2, so each tray slot lies under one board column,
            // 1.5 below the lowest row at -1.
            GameObject slot = Make(n.ToString(), (n - 11) * 2f, -3.5f);
            slot.AddComponent<Collider2D>();
            D3_Create piece = slot.AddComponent<D3_Create>();
            piece.bb = parts[0]; piece.bg = parts[1]; piece.bp = parts[2]; piece.br = parts[3]; piece.by = parts[4];
            piece.mb = parts[5]; piece.mg = parts[6]; piece.mp = parts[7]; piece.mr = parts[8]; piece.my = parts[9];
            piece.sb = parts[10]; piece.sg = parts[11]; piece.sp = parts[12]; piece.sr = parts[13]; piece.sy = parts[14];
        }

        game.score = Label("score", -6, 4, null);
        game.bestscore = Label("bestscore", -6, 3, null);
        game.button_setting = Add<Button>("button_setting", 6, 4);
        game.button_back = Add<Button>("button_back", 6, 3);
        // The panel is hidden before its children are added, so they are inactive with it; the
        // host's click then reports them as hidden.
        game.Panel_game_setting = Hidden(Make("Panel_game_setting", 0, 0));
        game.slider_music = Add<Slider>("slider_music", 0, 1, game.Panel_game_setting);
        game.slider_fx = Add<Slider>("slider_fx", 0, 0, game.Panel_game_setting);
        game.button_backgame = Add<Button>("button_backgame", 0, -1, game.Panel_game_setting);
        game.gameoverpanel = Hidden(Make("gameoverpanel", 0, 0));
        game.text_finalscore = Label("text_finalscore", 0, 1, game.gameoverpanel);
        game.text_finalbestscore = Label("text_finalbestscore", 0, 0, game.gameoverpanel);
        game.text_final = Label("text_final", 0, 2, game.gameoverpanel);
        game.button_again = Add<Button>("button_again", 0, -1, game.gameoverpanel);
        // Every sound here is set playing, but only the background music stays active; the hidden
        // ones are not printed by the host's show.
        game.BackGroundMusic = Sound("BackGroundMusic", true).gameObject;
        game.ButtonMusic = Hidden(Sound("ButtonMusic", true).gameObject);
        game.BlockFx = Hidden(Sound("BlockFx", true).gameObject);
        game.music_wrong = Hidden(Sound("music_wrong", true).gameObject);
    }
}
