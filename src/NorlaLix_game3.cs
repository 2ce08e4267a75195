/*
 * Runs the third game's scene from the main camera: menus, settings, score and a round loop.
 * Closing the story or pressing next raises if_camera_move_up, so Update lifts the camera, rolls
 * enemy codes once and schedules BackGround, which lowers it and reveals the launch UI. Colour
 * buttons fill mylunchcode, which each LunchPoint slot also reads, at 10 points a press. Launching
 * sets lunch, and Update then invokes LunchRocket once to spawn a rocket per filled slot. The
 * public cleancount then drives scoring, game over and the next-level menu, while settings and
 * best score go to a JSON save file.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class NorlaLix_game3 : MonoBehaviour
{
    //主菜单ui
    public Button button_start;
    public Button button_start_back;
    public Button button_set;
    //设置菜单ui
    public Slider slider_fx;
    public Slider slider_music;
    public Button button_set_back;
    //游戏菜单ui
    public GameObject Menu_start;
    public GameObject Menu_set;
    public GameObject Menu_game_ground;

    //剧情菜单ui 头
    public Button button_story;
    public GameObject Text_story;
    //剧情菜单ui 尾

    //操作剧情ui 头
    public GameObject Gameoperate;
    public GameObject Lunch_point;
    private bool if_camera_move_up = false;//移动背景
    /// <summary>
    /// RandomEnemy fills this with codes 1 to 5; how many leading entries it rewrites depends on
    /// difficulty.
    /// </summary>
    public int[] enemycode;
    private bool if_block_create = false;//背景
    /// <summary>
    /// Raised by one each time a round's enemies are rolled; it selects both the roll in
    /// RandomEnemy and the clear target in Update.
    /// </summary>
    public int difficulty;
    //操作剧情ui 尾

    //游戏操作ui 头
    public Button button_blue;
    public Button button_green;
    public Button button_red;
    public Button button_yellow;
    public Button button_pink;
    public Button button_lunch;
    public Button button_cancel;//取消上一个
    /// <summary>
    /// Fifteen launch slots filled from index 0: 0 is empty, 1 red, 2 yellow, 3 green, 4 blue, 5
    /// pink, the same mapping LunchRocket and LunchPoint use.
    /// </summary>
    public int[] mylunchcode;
    public bool lunch=false;//发射导弹
    //游戏操作ui 尾

    //音频设计 头
    public GameObject music_background;
    public AudioSource music_lunchbackground;
    public AudioSource music_button;
    public AudioSource music_lunchbutton;
    public AudioSource music_explow;
    public AudioSource music_radar;
    //音效设计 尾

    //发射导弹 头
    public GameObject redrocket;
    public GameObject yellowrocket;
    public GameObject greenrocket;
    public GameObject bluerocket;
    public GameObject pinkrocket;
    public GameObject checkrocket;
    private Vector3 lunchpositon;//发射位置
    /// <summary>
    /// Ensures LunchRocket is invoked once per launch; only Next clears it.
    /// </summary>
    private bool iflunch = false;
    /// <summary>
    /// Public hit counter read each frame by the scoring block; Next resets it, and the value 100
    /// is treated as the loss signal.
    /// </summary>
    public int cleancount = 0;
    public AudioSource music_lunch;
    //发射导弹 尾
    //当前关卡完成 头
    public GameObject Menu_next;
    public Button button_next;
    //当前关卡完成 尾

    //游戏失败 头
    public GameObject Menu_gameover;
    public Button button_again;
    public Text text_final_text;
    //游戏失败 尾


    private int speed_camera=10;
    public int play_explow = 0;
    //分数系统 头
    private int score = 0;
    /// <summary>
    /// Raised whenever score reaches it in Update, but written to disk only by the back,
    /// settings-back, next and again handlers.
    /// </summary>
    private int mybest = 0;
    public Text text_score;
    public Text text_bestscore;
    public Text text_finalscore;
    //分数系统 尾

    //存储 头
    Save savegame3;
    //存储 尾


    //应急按钮 头
    public GameObject Menu_emergency;
    public Button button_emergency;
    public Text text_gameover_tell;
    //应急按钮 尾
    
    void Start()
    {
        //main界面功能
        Menu_start.SetActive(true);
        Menu_set.SetActive(false);
        Menu_game_ground.SetActive(false);
        Text_story.SetActive(true);
        Gameoperate.SetActive(false);
        Lunch_point.SetActive(false);
        Menu_next.SetActive(false);
        Menu_gameover.SetActive(false);
        button_start.onClick.AddListener(Game_Start3);
        button_start_back.onClick.AddListener(Game_back3);
        button_set.onClick.AddListener(Game_set3);
        button_set_back.onClick.AddListener(Game_set_back3);
        //调出存档 对设置进行设定头
        savegame3 = JsonUtility.FromJson<Save>(File.ReadAllText(Application.persistentDataPath + "\\mysave.txt"));
        slider_fx.value = savegame3.if_fx;
        slider_music.value = savegame3.if_music;
        mybest = savegame3.bestscore_game3;
        //调出存档 对设置进行设定尾
        button_story.onClick.AddListener(Close_story);
        enemycode = new int[15];
        mylunchcode = new int[15];
        button_blue.onClick.AddListener(Button_blue);
        button_green.onClick.AddListener(Button_green);
        button_red.onClick.AddListener(Button_red);
        button_yellow.onClick.AddListener(Button_yellow);
        button_pink.onClick.AddListener(Button_pink);
        button_lunch.onClick.AddListener(Button_lunch);
        button_cancel.onClick.AddListener(Button_cancel);
        // Read once; LunchRocket measures every spawn position from here.
        lunchpositon = GameObject.Find("Ground").gameObject.transform.position;
        button_next.onClick.AddListener(Next);
        button_again.onClick.AddListener(Again);
        lunch = false;
        //应急 头
        button_emergency.onClick.AddListener(Again);
        //应急 尾
    }

    private void Update()
    {
       // Checked every frame, so the game-over menu stays up; for example 11 colour presses with
       // no hits give -110.
       if(score<-100)
        {
            Menu_gameover.SetActive(true);
            text_gameover_tell.text = "指挥官：分数过低，你突破封锁中透支了过多的能量，我们失败了。";
        }

        //应急判定机制 头
        if (!Menu_start.activeSelf)
        {
            // The emergency menu appears whenever the start menu is hidden; button_emergency is
            // wired to Again.
            Menu_emergency.SetActive(true);
        }
        else
        {
            Menu_emergency.SetActive(false);
        }
        //应急判定机制 尾

        if (score>=mybest) { mybest = score; }
        text_score.text = "Score:" + score;
        // Negative scores show red; otherwise the colour is hue 50 degrees at half saturation and
        // value.
        if (score<0) { text_score.color = Color.red; } else { text_score.color = Color.HSVToRGB(50/360f, 0.5f, 0.5f); }
        text_bestscore.text = "Best:" + mybest;
        text_finalscore.text = "最终得分：" + score;

        // Music slider 1 silences the background; otherwise it plays unless a launch is running,
        // because Lunch swaps in the launch track.
        if (slider_music.value == 1)
        {
            music_background.SetActive(false);
        }
        else if(!lunch)
        {
            music_background.SetActive(true);
        }

        // While rising, the camera heads for y 25, at half speed once the rockets have fired.
        if (if_camera_move_up)
        {
            if (iflunch) { 
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(0, 25), (speed_camera*0.5f) * Time.deltaTime); }
            else
            { transform.position = Vector2.MoveTowards(transform.position, new Vector2(0, 25), speed_camera * Time.deltaTime); }
            // if_block_create limits the roll to one per round: it is set here and cleared only by
            // Next, so the climb after a launch rolls nothing. BackGround ends the climb after 6
            // seconds.
            if (!if_block_create)
            {
                RandomEnemy();
                if_block_create = true;
                Invoke("BackGround", 6f);
                difficulty += 1;

            }
        }
        else if(!lunch)
        {
            transform.position = Vector2.MoveTowards(transform.position, new Vector2(0, 0), speed_camera* Time.deltaTime);
            // MoveTowards returns the target exactly once it is within one step, so the exact
            // comparison with 0 does become true; the story must also be closed.
            if (transform.position.y==0 && Text_story.activeSelf==false)
            {
                Lunch_point.SetActive(true);
                Menu_game_ground.SetActive(true);
                Gameoperate.SetActive(true);
            }
        }

        if (lunch)
        {
            // Before the rockets fire, the camera shifts left toward x -1.2 at half speed.
            if (!if_camera_move_up)
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(-1.2f, 0), (speed_camera * 0.5f) * Time.deltaTime);
            }
            if (!iflunch)
            {
                iflunch = true;
                // LunchRocket runs 0.5 seconds later and sets if_camera_move_up, which hands the
                // camera to the climb branch above.
                Invoke("LunchRocket",0.5f);
                
            }
        }
        // Runs only after a launch in a round whose enemies were rolled. Clear targets: 5 hits
        // while difficulty is below 8, 10 hits for 8 to 13, 15 hits above 13.
        if (if_camera_move_up && if_block_create&&lunch)
        {
            //摧毁5~10~15个判定逻辑
            if (cleancount == 100) {
                Menu_gameover.SetActive(true);
                text_gameover_tell.text = "指挥官：您辜负了我们的期望，我们被彻底封锁了！";
            }
            // play_explow lags behind cleancount, so each new hit adds 25 and, with effects on,
            // plays an explosion; the game-over signal 100 is no hit.
            if (cleancount > play_explow && cleancount != 100)
            { score += 25 * (cleancount - play_explow);
                play_explow = cleancount;
                if (slider_fx.value==0) { music_explow.Play(); }
            }
            //摧毁5个为一关
            if (difficulty < 8 && cleancount == 5)
            {
                Menu_next.SetActive(true);
            }
            //摧毁10个为一关
            if (difficulty <= 13 && difficulty >= 8 && cleancount == 10)
            {
                Menu_next.SetActive(true);
            }
            if (difficulty > 13 && cleancount == 15)
            {
                Menu_next.SetActive(true);
            }
        }
    }
    private void Game_Start3()
    {
        if (slider_fx.value == 0) { music_button.Play(); }
        Menu_start.SetActive(false);
        Menu_game_ground.SetActive(true);    
    }
    private void Game_back3()
    {
        //退出是调出设置参数
        savegame3.if_fx = (int)slider_fx.value;
        savegame3.if_music = (int)slider_music.value;
        savegame3.bestscore_game3 = mybest;
        File.WriteAllText(Application.persistentDataPath + "\\mysave.txt", JsonUtility.ToJson(savegame3));
        //参数存档
        if (slider_fx.value == 0) { music_button.Play(); }
        SceneManager.LoadScene("Game_start");
    }
    private void Game_set3()
    {
        if (slider_fx.value == 0) { music_button.Play(); }
        Menu_set.SetActive(true);
    }
    private void Game_set_back3()
    {
        //退出是调出设置参数
        savegame3.if_fx = (int)slider_fx.value;
        savegame3.if_music = (int)slider_music.value;
        savegame3.bestscore_game3 = mybest;
        File.WriteAllText(Application.persistentDataPath + "\\mysave.txt", JsonUtility.ToJson(savegame3));
        //参数存档
        if (slider_fx.value == 0) { music_button.Play(); }
        Menu_set.SetActive(false);
    }

    /// <summary>
    /// Starts the first round by raising if_camera_move_up for Update.
    /// </summary>
    private void Close_story()//关闭剧情
    {
       
        if (slider_fx.value == 0) { music_button.Play(); }
        Text_story.SetActive(false);
        if_camera_move_up = true;
    }
    private void Open_operation()//开启导弹发射菜单
    {
        Gameoperate.SetActive(true);
        Lunch_point.SetActive(true);
    }
    /// <summary>
    /// Random.Range with ints excludes its maximum, so (1, 4) gives 1 to 3 and (1, 6) gives 1 to 5.
    /// Difficulty up to 3 rewrites 5 entries from 1 to 3, 4 to 6 rewrites 5 from 1 to 5, 7 to 9
    /// rewrites 10 from 1 to 3, 10 to 12 rewrites 10 from 1 to 5, 13 to 15 rewrites 15 from 1 to 3,
    /// and above 15 rewrites 15 from 1 to 5. Entries past the count are not rewritten.
    /// </summary>
    private void RandomEnemy()//随机生成箱子
    {
        if (difficulty <= 3)
        {
            for (int i=0;i<5;i++)
            {
                enemycode[i]=Random.Range(1, 4);
            }
        }
        else if(difficulty<=6&&difficulty>3)
        {
            for (int i = 0; i < 5; i++)
            {
                enemycode[i] = Random.Range(1, 6);
            }
        }
        else if (difficulty <= 9 && difficulty > 6)
        {
            for (int i = 0; i < 10; i++)
            {
                enemycode[i] = Random.Range(1, 4);
            }
        }
        else if (difficulty <= 12 && difficulty > 9)
        {
            for (int i = 0; i < 10; i++)
            {
                enemycode[i] = Random.Range(1, 6);
            }
        }
        else if (difficulty <= 15 && difficulty > 12)
        {
            for (int i = 0; i < 15; i++)
            {
                enemycode[i] = Random.Range(1, 4);
            }
        }
        else if (difficulty > 15)
        {
            for (int i = 0; i < 15; i++)
            {
                enemycode[i] = Random.Range(1, 6);
            }
        }
    }

    /// <summary>
    /// Invoked 6 seconds after the roll; lowering the flag sends Update's camera back toward the
    /// origin.
    /// </summary>
    private void BackGround()
    {
        if_camera_move_up = false;
    }

    //按键响应 头
    private void Button_blue()
    {
        // Each colour handler writes its code into the first empty slot, so [4, 3, 0, ...] becomes
        // [4, 3, 4, ...]. With all 15 slots full nothing is written, yet the 10 points are still
        // taken.
        int i = 0;
        foreach (int j in mylunchcode)
        {
            if (j == 0)
            {
                mylunchcode[i] = 4;
                break;
            }
            i += 1;
        }
        score -= 10;
        
    }
    private void Button_green()
    {
        int i = 0;
        foreach (int j in mylunchcode)
        {
            if (j == 0)
            {
                mylunchcode[i] = 3;
                break;
            }
            i += 1;
        }
        score -= 10;
    }
    private void Button_red()
    {
        int i = 0;
        foreach (int j in mylunchcode)
        {
            if (j == 0)
            {
                mylunchcode[i] = 1;
                break;
            }
            i += 1;
        }
        score -= 10;
    }
    private void Button_yellow()
    {
        int i = 0;
        foreach (int j in mylunchcode)
        {
            if (j == 0)
            {
                mylunchcode[i] = 2;
                break;
            }
            i += 1;
        }
        score -= 10;
    }
    private void Button_pink()
    {
        int i = 0;
        foreach (int j in mylunchcode)
        {
            if (j == 0)
            {
                mylunchcode[i] = 5;
                break;
            }
            i += 1;
        }
        score -= 10;
    }
    private void Button_lunch()
    {
        Lunch();
    }
    /// <summary>
    /// Removes the last entered code without refunding points. A full array clears slot 14.
    /// Otherwise the first empty index i clears i - 1: codes in slots 0 to 2 put i at 3 and clear
    /// slot 2. An empty array stays unchanged.
    /// </summary>
    private void Button_cancel()
    {
        if (mylunchcode[14] == 0)
        {
            int i = 0;
            foreach (int j in mylunchcode)
            {
                if (j == 0)
                {
                    if (i > 0)
                    {
                        mylunchcode[i - 1] = 0;
                    }
                    break;
                }
                i += 1;
            }
        }
        else
        {
            mylunchcode[14] = 0;
        }
    }
    //按键响应 尾

    private void Lunch()//发射发射导弹
    {
        // Hiding the slots and input buttons freezes mylunchcode for the launch; Update picks up
        // lunch on its next frame.
        if (slider_fx.value==0)
        {
            music_lunchbutton.Play();
        }
        lunch = true;
        music_background.SetActive(false);
        if (slider_music.value==0)
        {
            music_lunchbackground.Play();
        }
        Lunch_point.SetActive(false);
        Gameoperate.SetActive(false);
     }
    private void LunchRocket()
    {
        if(slider_fx.value==0)
        {
            music_lunch.Play();
        }
        if_camera_move_up = true;
        // Each slot i spawns 0.5 units below the previous one, so slot 14 sits 7 below Ground,
        // with z raised by 0.5; empty slots spawn nothing but keep their spacing.
        for (int i = 0; i < 15; i++)
        {
            Vector3 lunchPos = new Vector3(lunchpositon.x, lunchpositon.y - 0.5f * i, lunchpositon.z + 0.5f);
            if (mylunchcode[i] == 1)
            {
                GameObject.Instantiate(redrocket, lunchPos, Quaternion.identity);
            }
            if (mylunchcode[i] == 2)
            {
                GameObject.Instantiate(yellowrocket, lunchPos, Quaternion.identity);
            }
            if (mylunchcode[i] == 3)
            {
                GameObject.Instantiate(greenrocket, lunchPos, Quaternion.identity);
            }
            if (mylunchcode[i] == 4)
            {
                GameObject.Instantiate(bluerocket, lunchPos, Quaternion.identity);
            }
            if (mylunchcode[i] == 5)
            {
                GameObject.Instantiate(pinkrocket, lunchPos, Quaternion.identity);
            }


        }
        // The check rocket goes 8 below, one step past slot 14.
        GameObject.Instantiate(checkrocket, new Vector3(lunchpositon.x, lunchpositon.y - 8f, lunchpositon.z + 0.5f), Quaternion.identity);
    }
    /// <summary>
    /// Saves, then resets the round so Update rolls new enemies and raises difficulty; score
    /// carries over. The launch track is stopped only when music is on.
    /// </summary>
    private void Next()
    {
        savegame3.if_fx = (int)slider_fx.value;
        savegame3.if_music = (int)slider_music.value;
        savegame3.bestscore_game3 = mybest;
        File.WriteAllText(Application.persistentDataPath + "\\mysave.txt", JsonUtility.ToJson(savegame3));

        if (slider_fx.value == 0) { music_button.Play(); }
        if_camera_move_up = true;
        if_block_create = false;//背景
        lunch = false;
        iflunch = false;
        Menu_next.SetActive(false);
        if (slider_music.value == 0)
        {
            music_background.SetActive(true);
            music_lunchbackground.Stop();
        }
        for(int i=0;i<15;i++)
        {
            mylunchcode[i] = 0;
        }
        cleancount = 0;
        play_explow = 0;//保证发射爆炸正常
        
    }
    /// <summary>
    /// Reloading Game_3 rebuilds the scene's state; settings and best score carry over through the
    /// save written first.
    /// </summary>
    private void Again()
    {
        savegame3.if_fx = (int)slider_fx.value;
        savegame3.if_music = (int)slider_music.value;
        savegame3.bestscore_game3 = mybest;
        File.WriteAllText(Application.persistentDataPath + "\\mysave.txt", JsonUtility.ToJson(savegame3));
        if (slider_fx.value == 0.0f) { music_button.Play(); }
        //退出时改变场景信息
        SceneManager.LoadScene("Game_3");
    }
}
