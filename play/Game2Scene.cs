// The host's builder of Game_2: the player under a column of falling blocks, and the round's menus.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Game2()
    {
        // Unlike the other games, the script has its own object; the camera is made separately and
        // handed to it.
        GM gm = Make("GameManager", 0, 0).AddComponent<GM>();
        gm.Main_camera1 = Eye("Main_Camera").GetComponent<Camera>();

        // None of these menus is hidden here, so they all start active.
        GameObject menu_start = Make("Menu_start", 0, 0);
        gm.text_start = Label("text_start", 0, 1, menu_start, "Tap to Start");
        gm.button_start = Add<Button>("button_start", 0, 0, menu_start);
        gm.menu_score = Make("menu_score", 0, 4);
        gm.myscore = Label("myscore", -2, 4, gm.menu_score);
        gm.mybest = Label("mybest", 2, 4, gm.menu_score);
        gm.menu_gameover = Make("menu_gameover", 0, 0);
        gm.myscore_gameover = Label("myscore_gameover", 0, 0, gm.menu_gameover);
        gm.mytital_gameover = Label("mytital_gameover", 0, 1, gm.menu_gameover);
        gm.button_again = Add<Button>("button_again", 0, -1, gm.menu_gameover);
        gm.menu_set = Make("menu_set", 0, 0);
        gm.slider_fx = Add<Slider>("slider_fx", 0, 1, gm.menu_set);
        gm.slider_music = Add<Slider>("slider_music", 0, 0, gm.menu_set);
        gm.button_set_back = Add<Button>("button_set_back", 0, -1, gm.menu_set);
        gm.button_set = Add<Button>("button_set", 3, 4);
        gm.button_backmain = Add<Button>("button_backmain", -3, 4);
        // A bare object with nothing attached: only its name and position exist.
        Make("Sstart", 0, 0);

        GameObject body = Make("Player", 0, -5);
        body.AddComponent<Collider2D>();
        Player player = body.AddComponent<Player>();
        // The three colour bodies sit at the player's own position and move with it as children.
        player.myPblue = Make("myPblue", 0, -5, body);
        player.myPred = Make("myPred", 0, -5, body);
        player.myPyellow = Make("myPyellow", 0, -5, body);
        player.myTips = Make("myTips", 0, -6, body);
        // The three tips hang under myTips, so hiding myTips hides all of them at once.
        player.myBtips = Make("myBtips", 0, -6, player.myTips);
        player.myRtips = Make("myRtips", 0, -6, player.myTips);
        player.myYtips = Make("myYtips", 0, -6, player.myTips);
        // Made stopped, at the player's position (0, -5), as its child.
        player.Music_change = Sound("Music_change", false, body);

        // Blocks drop above the player, call the next past the trigger and leave below the player.
        Make("Block_droppoint", 0, 3);
        // These markers have no collider, so they give positions only and never cause triggers; -1
        // lies between the drop point at 3 and the player at -5.
        Make("Block_trigger", 0, -1);
        Make("Block_disappearpoint", 0, -8);
        Make("Block_droppoint_item", 0, 3);
        Make("Block_trigger_item", 0, -1);
        gm.Music_background = Sound("Music_background", true).gameObject;
        gm.Music_button = Hidden(Sound("Music_button", true).gameObject);

        // Each block is a prefab with a 1×1 box, so it can trigger only once a copy is in the
        // scene.
        gm.B1 = Piece<Box_down>("B1", 1);
        gm.B2 = Piece<Box_down>("B2", 1);
        gm.B3 = Piece<Box_down>("B3", 1);
        // Fifteen item prefabs, named _1_2 to _5_4, all with the same Item_down script and 1×1
        // box.
        gm._1_2 = Piece<Item_down>("_1_2", 1); gm._1_3 = Piece<Item_down>("_1_3", 1); gm._1_4 = Piece<Item_down>("_1_4", 1);
        gm._2_2 = Piece<Item_down>("_2_2", 1); gm._2_3 = Piece<Item_down>("_2_3", 1); gm._2_4 = Piece<Item_down>("_2_4", 1);
        gm._3_2 = Piece<Item_down>("_3_2", 1); gm._3_3 = Piece<Item_down>("_3_3", 1); gm._3_4 = Piece<Item_down>("_3_4", 1);
        gm._4_2 = Piece<Item_down>("_4_2", 1); gm._4_3 = Piece<Item_down>("_4_3", 1); gm._4_4 = Piece<Item_down>("_4_4", 1);
        gm._5_2 = Piece<Item_down>("_5_2", 1); gm._5_3 = Piece<Item_down>("_5_3", 1); gm._5_4 = Piece<Item_down>("_5_4", 1);
        // Music_pass belongs to the player and Music_crash to the manager, but both are made the
        // same way.
        player.Music_pass = SoundPrefab("Music_pass");
        gm.Music_crash = SoundPrefab("Music_crash");
    }

    /// <summary>
    /// The sound is set playing before it becomes a prefab, and copying carries field values over,
    /// so each copy starts already playing, alongside its music_selfdestory.
    /// </summary>
    static GameObject SoundPrefab(string name)
    {
        GameObject sound = Sound(name, true).gameObject;
        sound.AddComponent<music_selfdestory>();
        return Engine.Prefab(sound);
    }
}
