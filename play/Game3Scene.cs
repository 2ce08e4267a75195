// The host's builder of Game_3: the launch pad, fifteen launch slots, fifteen enemy slots in a column
// above it on the rockets' path, and the game's menus.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Game3()
    {
        // As in Game_1, the script goes on the camera object.
        NorlaLix_game3 game = Eye("Main Camera").AddComponent<NorlaLix_game3>();
        // A bare marker at y -3, one unit below the launch row at -2.
        Make("Ground", 0, -3);

        // The menus here are not hidden, so all start active.
        game.Menu_start = Make("Menu_start", 0, 0);
        game.button_start = Add<Button>("button_start", 0, 1, game.Menu_start);
        game.button_start_back = Add<Button>("button_start_back", 0, 0, game.Menu_start);
        game.button_set = Add<Button>("button_set", 0, -1, game.Menu_start);
        game.Menu_set = Make("Menu_set", 0, 0);
        game.slider_fx = Add<Slider>("slider_fx", 0, 1, game.Menu_set);
        game.slider_music = Add<Slider>("slider_music", 0, 0, game.Menu_set);
        game.button_set_back = Add<Button>("button_set_back", 0, -1, game.Menu_set);
        game.Menu_game_ground = Make("Menu_game_ground", 0, 4);
        game.text_score = Label("text_score", -5, 4, game.Menu_game_ground);
        game.text_bestscore = Label("text_bestscore", 5, 4, game.Menu_game_ground);
        game.Text_story = Make("Text_story", 0, 0);
        game.button_story = Add<Button>("button_story", 0, -2, game.Text_story);

        game.Gameoperate = Make("Gameoperate", 0, -4);
        // The five colour buttons sit one unit apart from x -6 to -2; launch and cancel are at the
        // other end, x 5 and 6.
        game.button_blue = Add<Button>("button_blue", -6, -4, game.Gameoperate);
        game.button_green = Add<Button>("button_green", -5, -4, game.Gameoperate);
        game.button_red = Add<Button>("button_red", -4, -4, game.Gameoperate);
        game.button_yellow = Add<Button>("button_yellow", -3, -4, game.Gameoperate);
        game.button_pink = Add<Button>("button_pink", -2, -4, game.Gameoperate);
        game.button_lunch = Add<Button>("button_lunch", 5, -4, game.Gameoperate);
        game.button_cancel = Add<Button>("button_cancel", 6, -4, game.Gameoperate);

        game.Lunch_point = Make("Lunch_point", 0, -2);
        // One stopped sound, a child of Lunch_point, shared by all fifteen slots.
        AudioSource music_load = Sound("music_load", false, game.Lunch_point);
        // These five art prefabs are shared by every launch slot.
        GameObject RB = Art("RB"), RG = Art("RG"), RR = Art("RR"), RY = Art("RY"), RP = Art("RP");
        for (int n = 1; n <= 15; n++)
        {
            // x = n - 8 puts slot 1 at -7 and slot 15 at 7, one unit apart; slot 8 sits at x 0,
            // under the enemy column. Slots get no collider.
            LunchPoint slot = Add<LunchPoint>(n.ToString(), n - 8, -2, game.Lunch_point);
            slot.RB = RB; slot.RG = RG; slot.RR = RR; slot.RY = RY; slot.RP = RP;
            slot.music_load = music_load;
        }

        game.Menu_next = Make("Menu_next", 0, 0);
        game.button_next = Add<Button>("button_next", 0, 0, game.Menu_next);
        game.Menu_gameover = Make("Menu_gameover", 0, 0);
        game.text_gameover_tell = Label("text_gameover_tell", 0, 1, game.Menu_gameover);
        game.text_finalscore = Label("text_finalscore", 0, 0, game.Menu_gameover);
        game.button_again = Add<Button>("button_again", 0, -1, game.Menu_gameover);
        // Active from the start, at the top right, like its button.
        game.Menu_emergency = Make("Menu_emergency", 6, 4);
        game.button_emergency = Add<Button>("button_emergency", 6, 4, game.Menu_emergency);
        game.music_background = Sound("music_background", true).gameObject;
        // Only the background music plays at load; the other sounds are made stopped.
        game.music_lunchbackground = Sound("music_lunchbackground", false);
        game.music_button = Sound("music_button", false);
        game.music_lunchbutton = Sound("music_lunchbutton", false);
        game.music_explow = Sound("music_explow", false);
        game.music_lunch = Sound("music_lunch", false);

        // Blocks 1.5 apart, so they don't touch; the highest stays below 30, where the check marker ends.
        GameObject RBlock = Piece<Block>("RB", 1), YB = Piece<Block>("YB", 1), GB = Piece<Block>("GB", 1);
        GameObject BB = Piece<Block>("BB", 1), PB = Piece<Block>("PB", 1);
        for (int n = 1; n <= 15; n++)
        {
            // y = 8 + (n - 1) × 1.5 gives 8 for slot 1 and 8 + 21 = 29 for slot 15; with 1×1
            // boxes, neighbours are 1.5 apart, not under 1, so they don't overlap.
            EnemyPoint slot = Add<EnemyPoint>(n.ToString(), 0, 8 + (n - 1) * 1.5f);
            slot.RB = RBlock; slot.YB = YB; slot.GB = GB; slot.BB = BB; slot.PB = PB;
        }
        // Rockets 0.5 apart in the stack: a side of 0.4 keeps them apart.
        game.redrocket = Piece<Rocket>("RR", 0.4f);
        game.yellowrocket = Piece<Rocket>("YR", 0.4f);
        game.greenrocket = Piece<Rocket>("GR", 0.4f);
        game.bluerocket = Piece<Rocket>("BR", 0.4f);
        game.pinkrocket = Piece<Rocket>("PR", 0.4f);
        // The check marker uses the same Rocket script and box as the coloured rockets, under its
        // own name.
        game.checkrocket = Piece<Rocket>("gameover_check", 0.4f);
    }
}
