/*
 * Runs a block-matching game on a 3x3 board in a Unity scene. Nine board cells (p1 to p9) each
 * hold up to three slots, one of each kind, and each filled slot carries a number. Three pending
 * pieces (p10 to p12) are dealt and merged into cells when a placement request arrives in do_plus.
 * Each frame Update runs these steps in order: it checks for game over, clears lines, deals a new
 * set once all pieces are used, applies any placement, removes the visuals of used pieces, clears
 * full same-number cells, clears lines again and refreshes the score. All game state lives in
 * twelve shared int[12] arrays, and Fix_block_code must run after any change to slot flags or
 * numbers so that the code and the per-number counts stay consistent. Best score and sound
 * settings are read from a JSON save file in Start and written back by Button_back and
 * Button_again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using System;

/// <summary>
/// One MonoBehaviour holds the whole game's state and rules; Unity calls Start once and then Update
/// every frame.
/// </summary>
public class NorlaLix_Game1 : MonoBehaviour {

    /// <summary>
    /// Placement request: do_plus[0] picks the pending piece (1 for p10, 2 for p11, 3 for p12) and
    /// do_plus[1] picks the board cell (1 to 9 for p1 to p9). A 0 in do_plus[0] means there is no
    /// request.
    /// </summary>
    public int[] do_plus;
    public Text score;
    public Text bestscore;
    /// <summary>
    /// Board cells and pending pieces share one layout. Index 0 is a code for which slots are
    /// filled. Indices 1, 3 and 5 are fill flags (0 or 1) for three slot kinds. Indices 2, 4 and 6
    /// hold the number of the slot whose flag sits just before them. Indices 7 to 11 count how many
    /// slots hold the numbers 1 to 5. Start_map replaces these arrays, so any values set in the
    /// Inspector do not survive Start.
    /// </summary>
    public int[] p1 = new int[12];
    public int[] p2 = new int[12];
    public int[] p3 = new int[12];
    public int[] p4 = new int[12];
    public int[] p5 = new int[12];
    public int[] p6 = new int[12];
    public int[] p7 = new int[12];
    public int[] p8 = new int[12];
    public int[] p9 = new int[12];
    /// <summary>
    /// p10, p11 and p12 are the pending pieces. Each is replaced with an empty array once placed,
    /// and a new set is dealt only when all three have code 0. Their visuals are children of the
    /// scene objects named "10", "11" and "12".
    /// </summary>
    public int[] p10 = new int[12];
    public int[] p11 = new int[12];
    public int[] p12 = new int[12];
    /// <summary>
    /// Raised by 1 on each deal and by 3 on each cleared cell. It selects the generation rules in
    /// New_3block_number and is also part of the score, difficulty + comb_score - 1.
    /// </summary>
    public int difficulty;
    /// <summary>
    /// Takes +2 for each line cleared by If_destroy_lines.
    /// </summary>
    public int comb_score;
    /// <summary>
    /// Once set, this makes Update show the game-over panel on every later frame; nothing in this
    /// class sets it back to false after Start.
    /// </summary>
    public bool if_game_over;
    public GameObject gameoverpanel;
    bool havegameoverpanel;
    public Button button_back;
    public Button button_setting;
    public Button button_backgame;
    public GameObject Panel_game_setting;
    public Button button_again;
    public Text text_finalscore;
    public Text text_finalbestscore;
    public Text text_final;
    /// <summary>
    /// Each flag is true while at least one board cell still has the matching slot kind free (index
    /// 1, 3 and 5 in turn). Update recomputes them every frame, and New_3block_number uses them to
    /// shape p10 late in the game.
    /// </summary>
    bool big_block = true;
    bool med_block = true;
    bool sma_block = true;
    /// <summary>
    /// Effect objects are switched on with SetActive(true) when effects are enabled and switched
    /// off after a fixed delay by the Fx_reset methods through Invoke. BackGroundMusic is instead
    /// kept in step with slider_music every frame.
    /// </summary>
    public GameObject BackGroundMusic;
    public GameObject ButtonMusic;
    public GameObject BlockFx;
    public GameObject music_wrong;
    /// <summary>
    /// A slider value of 0 means enabled: Start maps a saved flag of 0 to 0, and Update plays
    /// background music only when slider_music is 0.
    /// </summary>
    public Slider slider_music;
    public Slider slider_fx;
    /// <summary>
    /// mybestscore starts at the saved best and is raised live by Show_panel. savedbestscore keeps
    /// the value read in Start, so the game-over check compares the score against the record as it
    /// stood before this game.
    /// </summary>
    int mybestscore;
    int savedbestscore;
    // Use this for initialization

    void Start () {
        // Start_map runs first so every cell and piece is a fresh zeroed int[12] before Update
        // reads them.
        Start_map();
        // do_plus must have two entries before the first Update, which reads do_plus[0] every
        // frame.
        do_plus = new int[2];
        if_game_over = false;
        havegameoverpanel = false;


        // Button handlers are attached in code, so each button only needs its field assigned in
        // the scene.
        button_back.onClick.AddListener(Button_back);
        button_setting.onClick.AddListener(Button_setting);
        button_backgame.onClick.AddListener(Button_backgame);
        button_again.onClick.AddListener(Button_again);

        // The save file must already exist and hold JSON for the Save type; File.ReadAllText
        // throws if the file is missing. Button_back and Button_again read and rewrite the same
        // path.
        Save save = JsonUtility.FromJson<Save>(File.ReadAllText(Application.persistentDataPath + "\\mysave.txt"));
        mybestscore = save.bestscore_game1;
        savedbestscore = save.bestscore_game1;

        // A stored 0 sets the slider to 0, which this class treats as sound on; any other stored
        // value sets it to 1.
        if (save.if_music == 0)
         {
            slider_music.value = 0;
        }
         else
         {
           slider_music.value = 1;
         }
        if (save.if_fx == 0)
        {
           slider_fx.value = 0;
       }
        else
       {
          slider_fx.value = 1;
        }


    }
	
	// Update is called once per frame
	void Update () {

        // The flags are reset every frame and cleared only when all nine board cells have that
        // slot kind filled. For example, if p1 to p9 all have index 1 set to 1, big_block is false
        // for this frame.
        big_block = true;
        med_block = true;
        sma_block = true;

        if (p1[1]==1 && p2[1]==1 && p3[1]==1 && p4[1] == 1 && p5[1] == 1 && p6[1] == 1 && p7[1] == 1 && p8[1] == 1 && p9[1] == 1)
        {
            big_block = false;
        }

        if (p1[3] == 1 && p2[3] == 1 && p3[3] == 1 && p4[3] == 1 && p5[3] == 1 && p6[3] == 1 && p7[3] == 1 && p8[3] == 1 && p9[3] == 1)
        {
            med_block = false;
        }
        if (p1[5] == 1 && p2[5] == 1 && p3[5] == 1 && p4[5] == 1 && p5[5] == 1 && p6[5] == 1 && p7[5] == 1 && p8[5] == 1 && p9[5] == 1)
        {
            sma_block = false;
        }

        // The game-over test runs only while at least one pending piece is not empty. In the frame
        // where all three are used up, the test is skipped and the new deal below runs first.
        if (p11[0]>0 || p10[0] > 0 || p12[0]>0)
        {
            // Game over means none of the 27 pairs of pending piece and board cell passes
            // Can_place. Can_place already fails for an empty piece, so a used piece never keeps
            // the game alive. The test sees the board as the previous frame left it, before this
            // frame's placement.
            if (Can_place(p1, p10) == false && Can_place(p2, p10) == false && Can_place(p3, p10) == false && Can_place(p4, p10) == false && Can_place(p5, p10) == false && Can_place(p6, p10) == false && Can_place(p7, p10) == false && Can_place(p8, p10) == false && Can_place(p9, p10) == false && Can_place(p1, p11) == false && Can_place(p2, p11) == false && Can_place(p3, p11) == false && Can_place(p4, p11) == false && Can_place(p5, p11) == false && Can_place(p6, p11) == false && Can_place(p7, p11) == false && Can_place(p8, p11) == false && Can_place(p9, p11) == false && Can_place(p1, p12) == false && Can_place(p2, p12) == false && Can_place(p3, p12) == false && Can_place(p4, p12) == false && Can_place(p5, p12) == false && Can_place(p6, p12) == false && Can_place(p7, p12) == false && Can_place(p8, p12) == false && Can_place(p9, p12) == false)
            {
                if_game_over = true;
            }
        }


        // This block runs on every frame after game over and rewrites the panel texts each time.
        if (if_game_over==true)
        {
            gameoverpanel.SetActive(true);
            // Uses the same formula as Show_panel. For example, with difficulty at 1 after the
            // first deal and one cleared line (comb_score 2), the score shown is 1 + 2 - 1 = 2.
            text_finalscore.text = "得分：" + (difficulty + comb_score - 1);
            text_finalbestscore.text = "记录：" + mybestscore;
            // Only a score above the best read at start is a new record; a tie is not.
            if (difficulty + comb_score - 1 > savedbestscore)
            {
                text_final.text = "新的记录";
            }
            else
            {
                text_final.text = "游戏结束";
            }
        }

        // First line-clear pass, before this frame's deal and placement. The second pass further
        // down catches lines that this frame's placement or cell clears create.
        If_destroy_lines();

        // A new set is dealt only when every piece from the last set has been placed, which leaves
        // all three codes at 0.
        if (p10[0]==0 && p11[0] == 0 && p12[0] == 0)
        {
            New_3block_number();
        }

        


        // Placement: the piece chosen by do_plus[0] is merged into the cell chosen by do_plus[1]
        // if Can_place allows it. The piece is then replaced by an empty array. Later in this
        // frame that removes its visuals, and once all three pieces are empty it triggers the next
        // deal.
        if (do_plus[0] > 0)
        {
            if (do_plus[0] == 1)
            {
                // The same pattern repeats for cells 2 to 9 and for p11 and p12 below. A value of
                // do_plus[1] outside 1 to 9 matches no branch, so the request is dropped.
                if (do_plus[1] == 1)
                {
                    // Can_place is true when p10 is not empty and none of its filled slot kinds is
                    // already filled in p1. Plus_block then merges into p1 in place and returns
                    // that same array.
                    if (Can_place(p1, p10)==true)
                    {
                        p1 = Plus_block(p1, p10);
                        // A fresh zeroed array gives p10 code 0, so the piece now counts as used.
                        p10 = new int[12];
                    }
                    else
                    {
                        // On a rejected placement the error sound plays only when effects are on
                        // (slider value 0) and the left mouse button is not held.
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            // Invoke calls Fx_reset_block by name after 0.5 seconds to switch the
                            // error sound off; each rejected attempt schedules its own call.
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 2)
                {
                    if (Can_place(p2, p10)==true)
                    {
                        p2 = Plus_block(p2, p10);
                        p10 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 3)
                {
                    if (Can_place(p3, p10))
                    {
                        p3 = Plus_block(p3, p10);
                        p10 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 4)
                {
                    if (Can_place(p4, p10) == true)
                    {
                        p4 = Plus_block(p4, p10);
                        p10 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 5)
                {
                    if (Can_place(p5, p10) == true)
                    {
                        p5 = Plus_block(p5, p10);
                        p10 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 6)
                {
                    if (Can_place(p6, p10) == true)
                    {
                        p6 = Plus_block(p6, p10);
                        p10 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 7)
                {
                    if (Can_place(p7, p10) == true)
                    {
                        p7 = Plus_block(p7, p10);
                        p10 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);

                            Invoke("Fx_reset_block", 0.5f);
                        }

                    }
                }
                if (do_plus[1] == 8)
                {
                    if (Can_place(p8, p10) == true)
                    {
                        p8 = Plus_block(p8, p10);
                        p10 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 9)
                {
                    if (Can_place(p9, p10) == true)
                    {
                        p9 = Plus_block(p9, p10);
                        p10 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
            }
            // Same cell-by-cell handling for the second pending piece, p11.
            if (do_plus[0]==2)
            {
                if (do_plus[1] == 1)
                {
                    if (Can_place(p1, p11) == true)
                    {
                        p1 = Plus_block(p1, p11);
                        p11 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 2)
                {
                    if (Can_place(p2, p11) == true)
                    {
                        p2 = Plus_block(p2, p11);
                        p11 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 3)
                {
                    if (Can_place(p3, p11) == true)
                    {
                        p3 = Plus_block(p3, p11);
                        p11 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 4)
                {
                    if (Can_place(p4, p11) == true)
                    {
                        p4 = Plus_block(p4, p11);
                        p11 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 5)
                {
                    if (Can_place(p5, p11) == true)
                    {
                        p5 = Plus_block(p5, p11);
                        p11 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 6)
                {
                    if (Can_place(p6, p11) == true)
                    {
                        p6 = Plus_block(p6, p11);
                        p11 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 7)
                {
                    if (Can_place(p7, p11) == true)
                    {
                        p7 = Plus_block(p7, p11);
                        p11 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }

                    }
                }
                if (do_plus[1] == 8)
                {
                    if (Can_place(p8, p11) == true)
                    {
                        p8 = Plus_block(p8, p11);
                        p11 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 9)
                {
                    if (Can_place(p9, p11) == true)
                    {
                        p9 = Plus_block(p9, p11);
                        p11 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
            }
            // Same cell-by-cell handling for the third pending piece, p12.
            if (do_plus[0] == 3)
            {
                if (do_plus[1] == 1)
                {
                    if (Can_place(p1, p12) == true)
                    {
                        p1 = Plus_block(p1, p12);
                        p12 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 2)
                {
                    if (Can_place(p2, p12) == true)
                    {
                        p2 = Plus_block(p2, p12);
                        p12 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 3)
                {
                    if (Can_place(p3, p12) == true)
                    {
                        p3 = Plus_block(p3, p12);
                        p12 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 4)
                {
                    if (Can_place(p4, p12) == true)
                    {
                        p4 = Plus_block(p4, p12);
                        p12 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 5)
                {
                    if (Can_place(p5, p12) == true)
                    {
                        p5 = Plus_block(p5, p12);
                        p12 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 6)
                {
                    if (Can_place(p6, p12) == true)
                    {
                        p6 = Plus_block(p6, p12);
                        p12 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 7)
                {
                    if (Can_place(p7, p12) == true)
                    {
                        p7 = Plus_block(p7, p12);
                        p12 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 8)
                {
                    if (Can_place(p8, p12) == true)
                    {
                        p8 = Plus_block(p8, p12);
                        p12 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
                if (do_plus[1] == 9)
                {
                    if (Can_place(p9, p12) == true)
                    {
                        p9 = Plus_block(p9, p12);
                        p12 = new int[12];
                    }
                    else
                    {
                        if (slider_fx.value == 0 && !Input.GetMouseButton(0))
                        {
                            music_wrong.SetActive(true);
                            Invoke("Fx_reset_block", 0.5f);
                        }
                    }
                }
            }
            // Replacing the array consumes the request, so a rejected placement is not tried again
            // on the next frame.
            do_plus = new int[2];       
        }


        // For each used piece, every child of the scene object named after it is destroyed.
        // Unity's Destroy takes effect only after the current frame's updates, so GetChild(i)
        // still sees the full child list while the loop runs. GameObject.Find returns null when no
        // active object has that name, so objects named "10", "11" and "12" must exist or the
        // .transform access throws.
        if (p10[0] == 0)
        {
            int childs = GameObject.Find("10").transform.childCount;
            for (int i = 0; i < childs; i++)
                Destroy(GameObject.Find("10").transform.GetChild(i).gameObject);
        }
        if (p11[0] == 0)
        {
            int childs = GameObject.Find("11").transform.childCount;

            for (int i = 0; i < childs; i++)
                Destroy(GameObject.Find("11").transform.GetChild(i).gameObject);
        }
        if (p12[0] == 0)
        {
            int childs = GameObject.Find("12").transform.childCount;

            for (int i = 0; i < childs; i++)
                Destroy(GameObject.Find("12").transform.GetChild(i).gameObject);
        }

        // A board cell with all three slots filled with one number is emptied here, which adds 3
        // to difficulty and so 3 to the score. The returned array is stored back into the field
        // because If_destroy_cell may return a new array.
        p1 = If_destroy_cell(p1);
        p2 = If_destroy_cell(p2);
        p3 = If_destroy_cell(p3);
        p4 = If_destroy_cell(p4);
        p5 = If_destroy_cell(p5);
        p6 = If_destroy_cell(p6);
        p7 = If_destroy_cell(p7);
        p8 = If_destroy_cell(p8);
        p9 = If_destroy_cell(p9);
        // Second line-clear pass, so lines formed by this frame's placement are removed in the
        // same frame.
        If_destroy_lines();


        // Refreshes the live score and best-score texts.
        Show_panel();
        // Background music follows the music slider every frame: a value of 0 keeps the music
        // object active, and any other value deactivates it.
        if (slider_music.value == 0)
        {
            BackGroundMusic.SetActive(true);
        }
        else
        {
            BackGroundMusic.SetActive(false);
        }
    }

    /// <summary>
    /// Deals the next set into p10, p11 and p12 and raises difficulty by 1. Up to difficulty 3,
    /// each piece is one slot of a random kind with a number from 1 to 3. From 4 to 6, the numbers
    /// range from 1 to 5. Above 6, p10 and p11 become two-slot pieces more often as difficulty
    /// rises, and p12 is two-slot half the time. It writes only some indices into the existing
    /// arrays, which Update guarantees are empty by calling it only when all three codes are 0.
    /// </summary>
    void New_3block_number()
    {
        difficulty = difficulty + 1;
        if (difficulty<= 3)
        {
            // UnityEngine.Random.Range with ints excludes the maximum, so block_choice is 1, 2 or
            // 3 (slot kind at index 1, 3 or 5) and block_number is 1, 2 or 3.
            int block_choice = UnityEngine.Random.Range(1, 4);
            int block_number = UnityEngine.Random.Range(1, 4);
            if (block_choice == 1)
            {
                p10[1] = 1;
                p10[2] = block_number;
            }
            if (block_choice == 2)
            {
                p10[3] = 1;
                p10[4] = block_number;
            }
            if (block_choice == 3)
            {
                p10[5] = 1;
                p10[6] = block_number;
            }
            block_choice = UnityEngine.Random.Range(1, 4);
            block_number = UnityEngine.Random.Range(1, 4);
            if (block_choice == 1)
            {
                p11[1] = 1;
                p11[2] = block_number;
            }
            if (block_choice == 2)
            {
                p11[3] = 1;
                p11[4] = block_number;
            }
            if (block_choice == 3)
            {
                p11[5] = 1;
                p11[6] = block_number;
            }
            block_choice = UnityEngine.Random.Range(1, 4);
            block_number = UnityEngine.Random.Range(1, 4);
            if (block_choice == 1)
            {
                p12[1] = 1;
                p12[2] = block_number;
            }
            if (block_choice == 2)
            {
                p12[3] = 1;
                p12[4] = block_number;
            }
            if (block_choice == 3)
            {
                p12[5] = 1;
                p12[6] = block_number;
            }
            p10[0] = 1;
            p11[0] = 1;
            p12[0] = 1;
        }

        if (difficulty<=6 && difficulty>3)
        {
            int block_choice = UnityEngine.Random.Range(1, 4);
            // From difficulty 4, the upper bound of 6 gives numbers from 1 to 5, the full range
            // counted at indices 7 to 11.
            int block_number = UnityEngine.Random.Range(1, 6);
            if (block_choice == 1)
            {
                p10[1] = 1;
                p10[2] = block_number;
            }
            if (block_choice == 2)
            {
                p10[3] = 1;
                p10[4] = block_number;
            }
            if (block_choice == 3)
            {
                p10[5] = 1;
                p10[6] = block_number;
            }
            block_choice = UnityEngine.Random.Range(1, 4);
            block_number = UnityEngine.Random.Range(1, 6);
            if (block_choice == 1)
            {
                p11[1] = 1;
                p11[2] = block_number;
            }
            if (block_choice == 2)
            {
                p11[3] = 1;
                p11[4] = block_number;
            }
            if (block_choice == 3)
            {
                p11[5] = 1;
                p11[6] = block_number;
            }
            block_choice = UnityEngine.Random.Range(1, 4);
            block_number = UnityEngine.Random.Range(1, 6);
            if (block_choice == 1)
            {
                p12[1] = 1;
                p12[2] = block_number;
            }
            if (block_choice == 2)
            {
                p12[3] = 1;
                p12[4] = block_number;
            }
            if (block_choice == 3)
            {
                p12[5] = 1;
                p12[6] = block_number;
            }
            p10[0] = 1;
            p11[0] = 1;
            p12[0] = 1;
        }

        if (difficulty>6)
        {
            // range_final is drawn from 1 to difficulty - 1, and only values above 8 give a
            // two-slot piece. At difficulty 7 to 9 every draw is at most 8, so p10 stays
            // single-slot. At difficulty 12 the draw is 1 to 11, and 3 of the 11 values (9, 10,
            // 11) give two slots.
            int range_final = UnityEngine.Random.Range(1,difficulty);
            if (range_final<=8)
            {
                // A single-slot p10 avoids any slot kind that is already filled in all nine cells,
                // using the flags computed at the top of Update. When all three kinds are still
                // free somewhere, any kind may be chosen.
                if (big_block && med_block && sma_block)
                {
                    int block_choice = UnityEngine.Random.Range(1, 4);
                    int block_number = UnityEngine.Random.Range(1, 6);
                    if (block_choice == 1)
                    {
                        p10[1] = 1;
                        p10[2] = block_number;
                    }
                    if (block_choice == 2)
                    {
                        p10[3] = 1;
                        p10[4] = block_number;
                    }
                    if (block_choice == 3)
                    {
                        p10[5] = 1;
                        p10[6] = block_number;

                    }
                }
                // With exactly one kind full everywhere, the choice is between the other two
                // kinds. If two or three kinds are full everywhere, none of these four branches
                // matches and p10 gets no slot, so Fix_block_code later leaves its code at 0.
                if (!big_block && med_block && sma_block)
                {
                    int block_choice = UnityEngine.Random.Range(1, 3);
                    int block_number = UnityEngine.Random.Range(1, 6);
                    if (block_choice == 1)
                    {
                        p10[3] = 1;
                        p10[4] = block_number;
                    }
                    if (block_choice == 2)
                    {
                        p10[5] = 1;
                        p10[6] = block_number;
                    }
                }
                if (big_block && !med_block && sma_block)
                {
                    int block_choice = UnityEngine.Random.Range(1, 3);
                    int block_number = UnityEngine.Random.Range(1, 6);
                    if (block_choice == 1)
                    {
                        p10[1] = 1;
                        p10[2] = block_number;
                    }
                    if (block_choice == 2)
                    {
                        p10[5] = 1;
                        p10[6] = block_number;
                    }
                }
                if (big_block && med_block && !sma_block)
                {
                    int block_choice = UnityEngine.Random.Range(1, 3);
                    int block_number = UnityEngine.Random.Range(1, 6);
                    if (block_choice == 1)
                    {
                        p10[1] = 1;
                        p10[2] = block_number;
                    }
                    if (block_choice == 2)
                    {
                        p10[3] = 1;
                        p10[4] = block_number;
                    }
                }
            }
            if (range_final > 8)
            {
                // Two-slot piece: one of the three pairs of slot kinds (1 and 3, 1 and 5, or 3 and
                // 5). Each slot draws its own number from 1 to 5, so both slots may share a
                // number.
                int two_block_choice = UnityEngine.Random.Range(1,4);

                if (two_block_choice==1)
                {
                    int block_number = UnityEngine.Random.Range(1, 6);
                    p10[1] = 1;
                    p10[2] = block_number;
                    block_number = UnityEngine.Random.Range(1, 6);
                    p10[3] = 1;
                    p10[4] = block_number;
                }
                if (two_block_choice == 2)
                {
                    int block_number = UnityEngine.Random.Range(1, 6);
                    p10[1] = 1;
                    p10[2] = block_number;
                    block_number = UnityEngine.Random.Range(1, 6);
                    p10[5] = 1;
                    p10[6] = block_number;
                }
                if (two_block_choice == 3)
                {
                    int block_number = UnityEngine.Random.Range(1, 6);
                    p10[3] = 1;
                    p10[4] = block_number;
                    block_number = UnityEngine.Random.Range(1, 6);
                    p10[5] = 1;
                    p10[6] = block_number;
                }
            }

            // p11 follows the same odds as p10 but skips the check against slot kinds that are
            // full on the board.
            range_final = UnityEngine.Random.Range(1, difficulty);
            if (range_final <= 8)
            {
                int block_choice = UnityEngine.Random.Range(1, 4);
                int block_number = UnityEngine.Random.Range(1, 6);
                if (block_choice == 1)
                {
                    p11[1] = 1;
                    p11[2] = block_number;
                }
                if (block_choice == 2)
                {
                    p11[3] = 1;
                    p11[4] = block_number;
                }
                if (block_choice == 3)
                {
                    p11[5] = 1;
                    p11[6] = block_number;
                }
            }
            if (range_final > 8)
            {
                int two_block_choice = UnityEngine.Random.Range(1, 4);

                if (two_block_choice == 1)
                {
                    int block_number = UnityEngine.Random.Range(1, 6);
                    p11[1] = 1;
                    p11[2] = block_number;
                    block_number = UnityEngine.Random.Range(1, 6);
                    p11[3] = 1;
                    p11[4] = block_number;
                }
                if (two_block_choice == 2)
                {
                    int block_number = UnityEngine.Random.Range(1, 6);
                    p11[1] = 1;
                    p11[2] = block_number;
                    block_number = UnityEngine.Random.Range(1, 6);
                    p11[5] = 1;
                    p11[6] = block_number;
                }
                if (two_block_choice == 3)
                {
                    int block_number = UnityEngine.Random.Range(1, 6);
                    p11[3] = 1;
                    p11[4] = block_number;
                    block_number = UnityEngine.Random.Range(1, 6);
                    p11[5] = 1;
                    p11[6] = block_number;
                }
            }

            // p12 ignores difficulty: Range(1, 3) gives 1 or 2, so it is a single-slot or a
            // two-slot piece with even odds.
            range_final = UnityEngine.Random.Range(1, 3);
            if (range_final == 1)
            {
                int block_choice = UnityEngine.Random.Range(1, 4);
                int block_number = UnityEngine.Random.Range(1, 6);
                if (block_choice == 1)
                {
                    p12[1] = 1;
                    p12[2] = block_number;
                }
                if (block_choice == 2)
                {
                    p12[3] = 1;
                    p12[4] = block_number;
                }
                if (block_choice == 3)
                {
                    p12[5] = 1;
                    p12[6] = block_number;
                }
            }
            if (range_final == 2)
            {
                int two_block_choice = UnityEngine.Random.Range(1, 4);

                if (two_block_choice == 1)
                {
                    int block_number = UnityEngine.Random.Range(1, 6);
                    p12[1] = 1;
                    p12[2] = block_number;
                    block_number = UnityEngine.Random.Range(1, 6);
                    p12[3] = 1;
                    p12[4] = block_number;
                }
                if (two_block_choice == 2)
                {
                    int block_number = UnityEngine.Random.Range(1, 6);
                    p12[1] = 1;
                    p12[2] = block_number;
                    block_number = UnityEngine.Random.Range(1, 6);
                    p12[5] = 1;
                    p12[6] = block_number;
                }
                if (two_block_choice == 3)
                {
                    int block_number = UnityEngine.Random.Range(1, 6);
                    p12[3] = 1;
                    p12[4] = block_number;
                    block_number = UnityEngine.Random.Range(1, 6);
                    p12[5] = 1;
                    p12[6] = block_number;
                }
            }
            // Fix_block_code below recomputes index 0 from the fill flags, so the final code
            // depends on the flags and not on this 1.
            p10[0] = 1;
            p11[0] = 1;
            p12[0] = 1;
        }
        // Sets each dealt piece's code and number counts from the flags and numbers written above.
        Fix_block_code(p10);
        Fix_block_code(p11);
        Fix_block_code(p12);

    }


    /// <summary>
    /// Rebuilds the derived fields of one cell or piece in place and returns the same array. Index
    /// 0 becomes 0 for no slots; 1, 2 or 3 for only the slot at index 1, 3 or 5; 4 for 1 and 3; 5
    /// for 1 and 5; 6 for 3 and 5; and 7 for all three. Example: flags 1,1,0 with numbers 2,2,0
    /// give code 4, a[8] = 2 and every other count 0.
    /// </summary>
    int[] Fix_block_code(int[] a)
    {
        // Starting from 0 means any flag value other than 0 or 1 also leaves code 0, since no
        // pattern below matches it.
        a[0] = 0;
        if (a[1]==1 && a[3]==0 && a[5] == 0)
        {
            a[0] = 1;
        }
        if (a[1] == 0 && a[3] == 1 && a[5] == 0)
        {
            a[0] = 2;
        }
        if (a[1] == 0 && a[3] == 0 && a[5] == 1)
        {
            a[0] = 3;
        }
        if (a[1] == 1 && a[3] == 1 && a[5] == 0)
        {
            a[0] = 4;
        }
        if (a[1] == 1 && a[3] == 0 && a[5] == 1)
        {
            a[0] = 5;
        }
        if (a[1] == 0 && a[3] == 1 && a[5] == 1)
        {
            a[0] = 6;
        }
        if (a[1] == 1 && a[3] == 1 && a[5] == 1)
        {
            a[0] = 7;
        }

        // The counts are rebuilt from zero on every call, so repeated calls never inflate them.
        // Numbers outside 1 to 5, including the 0 of an empty slot, are not counted.
        a[7] = 0;
        a[8] = 0;
        a[9] = 0;
        a[10] = 0;
        a[11] = 0;

        // Each slot's number adds one to its count: number 1 goes to index 7, and so on up to
        // number 5 at index 11.
        if (a[2]==1)
        {
            a[7] = a[7]+1 ;
        }
        if (a[2] == 2)
        {
            a[8] = a[8]+1;
        }
        if (a[2] == 3)
        {
            a[9] = a[9]+1;
        }
        if (a[2] == 4)
        {
            a[10] = a[10]+1;
        }
        if (a[2] == 5)
        {
            a[11] = a[11]+1;
        }
        if (a[4] == 1)
        {
            a[7] = a[7] + 1;
        }
        if (a[4] == 2)
        {
            a[8] = a[8] + 1;
        }
        if (a[4] == 3)
        {
            a[9] = a[9] + 1;
        }
        if (a[4] == 4)
        {
            a[10] = a[10] + 1;
        }
        if (a[4] == 5)
        {
            a[11] = a[11] + 1;
        }
        if (a[6] == 1)
        {
            a[7] = a[7] + 1;
        }
        if (a[6] == 2)
        {
            a[8] = a[8] + 1;
        }
        if (a[6] == 3)
        {
            a[9] = a[9] + 1;
        }
        if (a[6] == 4)
        {
            a[10] = a[10] + 1;
        }
        if (a[6] == 5)
        {
            a[11] = a[11] + 1;
        }

        return a;
    }

    /// <summary>
    /// True when piece b is not empty and shares no filled slot kind with cell a. The flags at 1, 3
    /// and 5 are added pairwise, and a sum above 1 means both already use that kind. Example: a
    /// with flags 1,0,0 and b with 0,1,1 give sums 1,1,1, so placement is allowed; with b at 1,0,0
    /// the first sum is 2 and it fails.
    /// </summary>
    bool Can_place(int[] a, int[] b)
    {
        bool can_place = true;
        int[] array = new int[3];
        array[0] = a[1] + b[1];
        array[1] = a[3] + b[3];
        array[2] = a[5] + b[5];
        foreach (int i in array)
        {
            if (i > 1)
            {
                can_place = false;
            }
        }
        // The empty check reads the code at index 0, so it is only correct after Fix_block_code
        // has run on b.
        if (b[0] == 0)
        {
            can_place = false;
        }
        return can_place;
    }

    /// <summary>
    /// Same overlap test as Can_place without the empty-piece check, so it returns true for an
    /// empty b whenever a's flags are 0 or 1.
    /// </summary>
    bool Can_place2(int[] a, int[] b)
    {
        bool can_place = true;
        int[] array = new int[3];
        array[0] = a[1] + b[1];
        array[1] = a[3] + b[3];
        array[2] = a[5] + b[5];
        foreach (int i in array)
        {
            if (i > 1)
            {
                can_place = false;
            }
        }
        return can_place;
    }


    /// <summary>
    /// Merges piece b into cell a in place. Indices 0 to 6 are added element by element, the counts
    /// at 7 to 11 are zeroed, and Fix_block_code rebuilds the code and counts. This relies on
    /// Can_place having ruled out overlap, so each flag stays 0 or 1 and each slot number is added
    /// to 0. Example: a has code 1 with number 3 in slot 1, and b has code 2 with number 2 in slot
    /// 3. After adding, the flags are 1,1,0 and the numbers 3,2,0; index 0 briefly holds 3 and is
    /// then rewritten to 4, with a[8] = 1 and a[9] = 1.
    /// </summary>
    int[] Plus_block(int[] a, int[] b)
    {
        for (int i = 0; i <= 6; i++)
        {
            a[i] = b[i] + a[i];
        }
        for (int i = 7; i <= 11; i++)
        {
            a[i] = 0;
        }
        a = Fix_block_code(a);
        return a;
    }

    /// <summary>
    /// Empties a cell whose three slots are all filled with one number. It returns a new zeroed
    /// array, which the caller must store back into its field, and adds 3 to difficulty. For
    /// example, numbers 4,4,4 with code 7 clear the cell, but 4,4,2 do not. Any other cell is
    /// returned unchanged.
    /// </summary>
    int[] If_destroy_cell(int[] a)
    {
        if (a[0] == 7 && a[2] == a[4] && a[4] == a[6])
        {
            a = new int[12];
            difficulty = difficulty + 3;
            // The clear effect plays only when effects are on (slider value 0), and
            // Fx_reset_remove switches it off after 0.75 seconds.
            if (slider_fx.value == 0)
            {
                BlockFx.SetActive(true);

                Invoke("Fx_reset_remove",0.75f);
            }
        }
        return a;
    }

    /// <summary>
    /// Finds lines of three board cells that share a number and clears that number from them. The
    /// groups are p1-p2-p3, p4-p5-p6 and p7-p8-p9 (vertical); p1-p4-p7, p2-p5-p8 and p3-p6-p9
    /// (horizontal); and p1-p5-p9 and p3-p5-p7 (diagonal). All lines are detected before any is
    /// cleared, so two lines crossing in one cell both score even after the first clear removes the
    /// shared slot.
    /// </summary>
    void If_destroy_lines()
    {


        // Index 0 of these arrays is unused; entries 1 to 3 hold the matched number of each line,
        // or 0 for no match.
        int[] vertical = new int[4];

        // A line matches when the first cell has the slot filled and its number appears in any
        // slot of the other two cells. Only the first cell's flag is checked, but an empty slot
        // holds 0 and cannot equal a dealt number, which is at least 1. If several slots of the
        // first cell match, the last test wins, so at most one number is cleared per line.
        if (p1[1] == 1 && (p1[2] == p2[2] || p1[2] == p2[4] || p1[2] == p2[6]) && (p1[2] == p3[2] || p1[2] == p3[4] || p1[2] == p3[6]))
        {
            vertical[1] = p1[2];
        }
        if (p1[3] == 1 && (p1[4] == p2[2] || p1[4] == p2[4] || p1[4] == p2[6]) && (p1[4] == p3[2] || p1[4] == p3[4] || p1[4] == p3[6]))
        {
            vertical[1] = p1[4];
        }
        if (p1[5] == 1 && (p1[6] == p2[2] || p1[6] == p2[4] || p1[6] == p2[6]) && (p1[6] == p3[2] || p1[6] == p3[4] || p1[6] == p3[6]))
        {
            vertical[1] = p1[6];
        }
        if (p4[1] == 1 && (p4[2] == p5[2] || p4[2] == p5[4] || p4[2] == p5[6]) && (p4[2] == p6[2] || p4[2] == p6[4] || p4[2] == p6[6]))
        {
            vertical[2] = p4[2];
        }
        if (p4[3] == 1 && (p4[4] == p5[2] || p4[4] == p5[4] || p4[4] == p5[6]) && (p4[4] == p6[2] || p4[4] == p6[4] || p4[4] == p6[6]))
        {
            vertical[2] = p4[4];
        }
        if (p4[5] == 1 && (p4[6] == p5[2] || p4[6] == p5[4] || p4[6] == p5[6]) && (p4[6] == p6[2] || p4[6] == p6[4] || p4[6] == p6[6]))
        {
            vertical[2] = p4[6];
        }
        if (p7[1] == 1 && (p7[2] == p8[2] || p7[2] == p8[4] || p7[2] == p8[6]) && (p7[2] == p9[2] || p7[2] == p9[4] || p7[2] == p9[6]))
        {
            vertical[3] = p7[2];
        }
        if (p7[3] == 1 && (p7[4] == p8[2] || p7[4] == p8[4] || p7[4] == p8[6]) && (p7[4] == p9[2] || p7[4] == p9[4] || p7[4] == p9[6]))
        {
            vertical[3] = p7[4];
        }
        if (p7[5] == 1 && (p7[6] == p8[2] || p7[6] == p8[4] || p7[6] == p8[6]) && (p7[6] == p9[2] || p7[6] == p9[4] || p7[6] == p9[6]))
        {
            vertical[3] = p7[6];
        }


        int[] horizontal = new int[4];

        if (p1[1] == 1 && (p1[2] == p4[2] || p1[2] == p4[4] || p1[2] == p4[6]) && (p1[2] == p7[2] || p1[2] == p7[4] || p1[2] == p7[6]))
        {
            horizontal[1] = p1[2];
        }
        if (p1[3] == 1 && (p1[4] == p4[2] || p1[4] == p4[4] || p1[4] == p4[6]) && (p1[4] == p7[2] || p1[4] == p7[4] || p1[4] == p7[6]))
        {
            horizontal[1] = p1[4];
        }
        if (p1[5] == 1 && (p1[6] == p4[2] || p1[6] == p4[4] || p1[6] == p4[6]) && (p1[6] == p7[2] || p1[6] == p7[4] || p1[6] == p7[6]))
        {
            horizontal[1] = p1[6];
        }
        if (p2[1] == 1 && (p2[2] == p5[2] || p2[2] == p5[4] || p2[2] == p5[6]) && (p2[2] == p8[2] || p2[2] == p8[4] || p2[2] == p8[6]))
        {
            horizontal[2] = p2[2];
        }
        if (p2[3] == 1 && (p2[4] == p5[2] || p2[4] == p5[4] || p2[4] == p5[6]) && (p2[4] == p8[2] || p2[4] == p8[4] || p2[4] == p8[6]))
        {
            horizontal[2] = p2[4];
        }
        if (p2[5] == 1 && (p2[6] == p5[2] || p2[6] == p5[4] || p2[6] == p5[6]) && (p2[6] == p8[2] || p2[6] == p8[4] || p2[6] == p8[6]))
        {
            horizontal[2] = p2[6];
        }
        if (p3[1] == 1 && (p3[2] == p6[2] || p3[2] == p6[4] || p3[2] == p6[6]) && (p3[2] == p9[2] || p3[2] == p9[4] || p3[2] == p9[6]))
        {
            horizontal[3] = p3[2];
        }
        if (p3[3] == 1 && (p3[4] == p6[2] || p3[4] == p6[4] || p3[4] == p6[6]) && (p3[4] == p9[2] || p3[4] == p9[4] || p3[4] == p9[6]))
        {
            horizontal[3] = p3[4];
        }
        if (p3[5] == 1 && (p3[6] == p6[2] || p3[6] == p6[4] || p3[6] == p6[6]) && (p3[6] == p9[2] || p3[6] == p9[4] || p3[6] == p9[6]))
        {
            horizontal[3] = p3[6];
        }


        // Only two diagonals exist, so diagonal[3] stays 0.
        int[] diagonal = new int[4];

        if (p1[1] == 1 && (p1[2] == p5[2] || p1[2] == p5[4] || p1[2] == p5[6]) && (p1[2] == p9[2] || p1[2] == p9[4] || p1[2] == p9[6]))
        {
            diagonal[1] = p1[2];
        }
        if (p1[3] == 1 && (p1[4] == p5[2] || p1[4] == p5[4] || p1[4] == p5[6]) && (p1[4] == p9[2] || p1[4] == p9[4] || p1[4] == p9[6]))
        {
            diagonal[1] = p1[4];
        }
        if (p1[5] == 1 && (p1[6] == p5[2] || p1[6] == p5[4] || p1[6] == p5[6]) && (p1[6] == p9[2] || p1[6] == p9[4] || p1[6] == p9[6]))
        {
            diagonal[1] = p1[6];
        }
        if (p3[1] == 1 && (p3[2] == p5[2] || p3[2] == p5[4] || p3[2] == p5[6]) && (p3[2] == p7[2] || p3[2] == p7[4] || p3[2] == p7[6]))
        {
            diagonal[2] = p3[2];
        }
        if (p3[3] == 1 && (p3[4] == p5[2] || p3[4] == p5[4] || p3[4] == p5[6]) && (p3[4] == p7[2] || p3[4] == p7[4] || p3[4] == p7[6]))
        {
            diagonal[2] = p3[4];
        }
        if (p3[5] == 1 && (p3[6] == p5[2] || p3[6] == p5[4] || p3[6] == p5[6]) && (p3[6] == p7[2] || p3[6] == p7[4] || p3[6] == p7[6]))
        {
            diagonal[2] = p3[6];
        }

        // One effect plays for the whole pass however many lines clear, and only when effects are
        // on.
        if (vertical[1]>0 || vertical[2]>0 || vertical[3]>0 || horizontal[1] > 0 || horizontal[3] > 0 || horizontal[2] > 0 || diagonal[1] > 0 || diagonal[2] > 0 || diagonal[3] > 0)
        {
            if (slider_fx.value==0)
            {
                BlockFx.SetActive(true);
                Invoke("Fx_reset_remove", 0.75f);
            }
        }

        // Each cleared line adds 2 to comb_score. The loop walks the number slots 2, 4 and 6 and
        // zeroes each matching number together with its flag at j - 1. Example: vertical[1] = 3
        // and p2 has numbers 3,1,3; the slots at indices 1 and 5 lose their flag and number, and
        // the slot at index 3 stays. A cell holding the number twice loses both slots.
        if (vertical[1]>=1)
        {
            int j = 2;
            comb_score = comb_score + 2;
            while (j <= 6)
            {
                if (p1[j] == vertical[1])
                {
                    p1[j] = 0;
                    p1[(j-1)] = 0;
                }
                if (p2[j] == vertical[1])
                {
                    p2[j] = 0;
                    p2[(j - 1)] = 0;
                }
                if (p3[j] == vertical[1])
                {
                    p3[j] = 0;
                    p3[(j - 1)] = 0;
                }
                j = j + 2;
            }
        }

        if (vertical[2] >= 1)
        {
            comb_score = comb_score + 2;

            int j = 2;

            while (j <= 6)
            {
                if (p4[j] == vertical[2])
                {
                    p4[j] = 0;
                    p4[(j - 1)] = 0;
                }
                if (p5[j] == vertical[2])
                {
                    p5[j] = 0;
                    p5[(j - 1)] = 0;
                }
                if (p6[j] == vertical[2])
                {
                    p6[j] = 0;
                    p6[(j - 1)] = 0;
                }
                j = j + 2;
            }
        }
        if (vertical[3] >= 1)
        {
            int j = 2;

            comb_score = comb_score + 2;

            while (j <= 6)
            {
                if (p7[j] == vertical[3])
                {
                    p7[j] = 0;
                    p7[(j - 1)] = 0;
                }
                if (p8[j] == vertical[3])
                {
                    p8[j] = 0;
                    p8[(j - 1)] = 0;
                }
                if (p9[j] == vertical[3])
                {
                    p9[j] = 0;
                    p9[(j - 1)] = 0;
                }
                j = j + 2;
            }
        }
        // Horizontal clears run after the vertical ones, on cells that may already be partly
        // emptied. They still add 2 each because the match was found before any clearing.
        if (horizontal[1]>=1)
        {
            int j = 2;
            comb_score = comb_score + 2;
            while (j <= 6)
            {
                if (p1[j] == horizontal[1])
                {
                    p1[j] = 0;
                    p1[(j - 1)] = 0;
                }
                if (p4[j] == horizontal[1])
                {
                    p4[j] = 0;
                    p4[(j - 1)] = 0;
                }
                if (p7[j] == horizontal[1])
                {
                    p7[j] = 0;
                    p7[(j - 1)] = 0;
                }
                j = j + 2;
            }
        }
        if (horizontal[2] >= 1)
        {
            int j = 2;
            comb_score = comb_score + 2;

            while (j <= 6)
            {
                if (p2[j] == horizontal[2])
                {
                    p2[j] = 0;
                    p2[(j - 1)] = 0;
                }
                if (p5[j] == horizontal[2])
                {
                    p5[j] = 0;
                    p5[(j - 1)] = 0;
                }
                if (p8[j] == horizontal[2])
                {
                    p8[j] = 0;
                    p8[(j - 1)] = 0;
                }
                j = j + 2;
            }
        }
        if (horizontal[3] >= 1)
        {
            int j = 2;
            comb_score = comb_score + 2;

            while (j <= 6)
            {
                if (p3[j] == horizontal[3])
                {
                    p3[j] = 0;
                    p3[(j - 1)] = 0;
                }
                if (p6[j] == horizontal[3])
                {
                    p6[j] = 0;
                    p6[(j - 1)] = 0;
                }
                if (p9[j] == horizontal[3])
                {
                    p9[j] = 0;
                    p9[(j - 1)] = 0;
                }
                j = j + 2;
            }
        }
        if (diagonal[1] >= 1)
        {
            int j = 2;
            comb_score = comb_score + 2;

            while (j <= 6)
            {
                if (p1[j] == diagonal[1])
                {
                    p1[j] = 0;
                    p1[(j - 1)] = 0;
                }
                if (p5[j] == diagonal[1])
                {
                    p5[j] = 0;
                    p5[(j - 1)] = 0;
                }
                if (p9[j] == diagonal[1])
                {
                    p9[j] = 0;
                    p9[(j - 1)] = 0;
                }
                j = j + 2;
            }
        }
        if (diagonal[2] >= 1)
        {
            int j = 2;
            comb_score = comb_score + 2;

            while (j <= 6)
            {
                if (p3[j] == diagonal[2])
                {
                    p3[j] = 0;
                    p3[(j - 1)] = 0;
                }
                if (p5[j] == diagonal[2])
                {
                    p5[j] = 0;
                    p5[(j - 1)] = 0;
                }
                if (p7[j] == diagonal[2])
                {
                    p7[j] = 0;
                    p7[(j - 1)] = 0;
                }
                j = j + 2;
            }
        }

        // Codes and counts are stale after the clears above, so every board cell is rebuilt.
        // Fix_block_code edits the array in place, so ignoring its return value loses nothing.
        Fix_block_code(p1);
        Fix_block_code(p2);
        Fix_block_code(p3);
        Fix_block_code(p4);
        Fix_block_code(p5);
        Fix_block_code(p6);
        Fix_block_code(p7);
        Fix_block_code(p8);
        Fix_block_code(p9);

    }


    /// <summary>
    /// Joins the numbers with a space after each one, including a trailing space; for example, {1,
    /// 0, 3} gives "1 0 3 ".
    /// </summary>
    string numListToString(int[] list)
    {
        string result = string.Empty;
        foreach (int num in list)
        {
            result = result + num + " ";
        }
        return result;
    }

    /// <summary>
    /// Gives every board cell and pending piece a new zeroed array, which means code 0 and no
    /// slots.
    /// </summary>
    void Start_map()
    {
        p1 = new int[12];
        p2 = new int[12];
        p3 = new int[12];
        p4 = new int[12];
        p5 = new int[12];
        p6 = new int[12];
        p7 = new int[12];
        p8 = new int[12];
        p9 = new int[12];
        p10 = new int[12];
        p11 = new int[12];
        p12 = new int[12];
    }

    /// <summary>
    /// Shows the current score and raises mybestscore as soon as the score passes it, so the best
    /// text moves with the score during play. Example: difficulty 5 and comb_score 4 give a score
    /// of 8; with mybestscore at 6, both texts then show 8.
    /// </summary>
    void Show_panel()
    {
        score.text = "Score:" + (difficulty + comb_score - 1);
               if (difficulty + comb_score - 1 > mybestscore)
         {
             mybestscore = (difficulty + comb_score - 1);
          }
          bestscore.text = "Best:" + mybestscore;
    }

    /// <summary>
    /// Leaves for the Game_start scene and saves the settings and best score.
    /// SceneManager.LoadScene switches scenes on the next frame, so the save code after it still
    /// runs. The file is read again instead of reusing the copy from Start, and bestscore_game1 is
    /// only ever raised, never lowered.
    /// </summary>
    void Button_back()
    {
        SceneManager.LoadScene("Game_start");
        if (slider_fx.value == 0)
        {
            ButtonMusic.SetActive(true);
            Invoke("Fx_reset_button", 0.5f);
        }
        string jsonString = File.ReadAllText(Application.persistentDataPath + "\\mysave.txt");
        Save save3 = JsonUtility.FromJson<Save>(jsonString);
        // The casts truncate slider values, so only a value of 1 or more stores 1; Start turns any
        // nonzero stored value back into slider value 1.
        save3.if_fx = (int)slider_fx.value;
        save3.if_music = (int)slider_music.value;
        if (save3.bestscore_game1 < mybestscore)
        {
            save3.bestscore_game1 = mybestscore;
        }
        string json3 = JsonUtility.ToJson(save3);
        File.WriteAllText(Application.persistentDataPath + "\\mysave.txt", json3);
    }
    /// <summary>
    /// Shows the settings panel, playing the button sound first only when effects are on.
    /// </summary>
    void Button_setting()
    {
        if (slider_fx.value == 0)
        {
            ButtonMusic.SetActive(true);
            Invoke("Fx_reset_button", 0.5f);
        }
        
        Panel_game_setting.SetActive(true);
    }
    /// <summary>
    /// Hides the settings panel; the settings are written to the file only by Button_back and
    /// Button_again.
    /// </summary>
    void Button_backgame()
    {
        if (slider_fx.value == 0)
        {
            ButtonMusic.SetActive(true);
            Invoke("Fx_reset_button", 0.5f);
        }
        Panel_game_setting.SetActive(false);
    }
    /// <summary>
    /// Saves in the same way as Button_back, but writes the file before calling LoadScene for the
    /// Game_1 scene.
    /// </summary>
    void Button_again()
    {
        if (slider_fx.value == 0)
        {
            ButtonMusic.SetActive(true);
            Invoke("Fx_reset_button", 0.5f);
        }
        string jsonString = File.ReadAllText(Application.persistentDataPath + "\\mysave.txt");
        Save save3 = JsonUtility.FromJson<Save>(jsonString);
        save3.if_fx = (int)slider_fx.value;
        save3.if_music = (int)slider_music.value;
        if (save3.bestscore_game1 < mybestscore)
        {
            save3.bestscore_game1 = mybestscore;
        }
        string json3 = JsonUtility.ToJson(save3);
        File.WriteAllText(Application.persistentDataPath + "\\mysave.txt", json3);
        SceneManager.LoadScene("Game_1");
    }
    /// <summary>
    /// Fx_reset_button, Fx_reset_block and Fx_reset_remove are called only by name through Invoke.
    /// Renaming any of them without updating those strings stops its effect object from being
    /// switched off.
    /// </summary>
    void Fx_reset_button()
    {
        ButtonMusic.SetActive(false);

    }
    /// <summary>
    /// Deactivates the error sound object 0.5 seconds after a rejected placement.
    /// </summary>
    void Fx_reset_block()
    {
        music_wrong.SetActive(false);

    }
    /// <summary>
    /// Deactivates the clear effect 0.75 seconds after a cell or line is cleared.
    /// </summary>
    void Fx_reset_remove()
    {
        BlockFx.SetActive(false);
    }

}
