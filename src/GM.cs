/*
 * Runs the round from a blinking start prompt to game over. Once the start button sets
 * ifgamestart, each frame zooms the camera out, sinks the Sstart spawn point and, once Sstart is
 * low enough, makes the camera follow the Player. Blocks from B1 to B3 spawn at Sstart once on the
 * first descent and again each time the public iftrigger flag is raised. Each frame the Player's
 * Playerstate array goes to Ifgameover, which adds score on a colour match or ends the round on a
 * mismatch. The best score and both sound sliders are loaded from mysave.txt in Start and written
 * back by the menu buttons.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.IO;//請引用
public class GM : MonoBehaviour
{
    /// <summary>
    /// Set only by the start button; until then Update keeps Menu_start shown and blinks its
    /// prompt.
    /// </summary>
    public bool ifgamestart;
    public Button button_start;
    /// <summary>
    /// Starts at 0, so the prompt toggles on the very first frame and every 0.7 seconds after that.
    /// </summary>
    float timer;
    public Text text_start;

    bool ifmenustart=true;

    public float speed_cameramove=2f;
    public float speed_camerazoom=2f;
    public float speed_ui=2f;
    /// <summary>
    /// speed_all and speed_time together set how fast Sstart sinks; Item_down also scales its fall
    /// speed by speed_all.
    /// </summary>
    public float speed_all=1f;
    public float speed_time=1f;

    bool ifdropblock;
    bool iffirst;
    bool iffirst_item;


    /// <summary>
    /// A request for one more block, consumed by Update in the frame it is seen.
    /// </summary>
    public bool iftrigger;
    /// <summary>
    /// Raised by Item_down when an item passes the Block_trigger_item height.
    /// </summary>
    public bool iftrigger_item;
    /// <summary>
    /// Nothing in this class clears this once it is set. After it turns true, background music is
    /// forced off, the score panel stops refreshing, and Player and Item_down stop reacting to
    /// clicks or moving.
    /// </summary>
    public bool ifgameover;

    //界面显示
    public GameObject menu_score;
    public Text myscore;
    public Text mybest;
    /// <summary>
    /// score only rises in Ifgameover. bestscore starts from the save and is pulled up to score
    /// during play, so the buttons save the live record.
    /// </summary>
    int score;
    int bestscore;

    public GameObject menu_gameover;
    public Text myscore_gameover;
    public Text mytital_gameover;
    public Button button_again;

    public Camera Main_camera1;

    /// <summary>
    /// Item_down reads this to speed up falling items; nothing in this class changes it.
    /// </summary>
    public int difficulty;

    public int[] Playerstate;

     public GameObject B1;
     public GameObject B2;
    public GameObject B3;

    /// <summary>
    /// Tool prefabs are indexed by row, then column. Spawned copies are renamed to the bare prefab
    /// name because Player compares names without the "(Clone)" suffix.
    /// </summary>
    public GameObject _1_1;
    public GameObject _1_2;
    public GameObject _1_3;
    public GameObject _1_4;

    public GameObject _2_1;
    public GameObject _2_2;
    public GameObject _2_3;
    public GameObject _2_4;

    public GameObject _3_1;
    public GameObject _3_2;
    public GameObject _3_3;
    public GameObject _3_4;

    public GameObject _4_1;
    public GameObject _4_2;
    public GameObject _4_3;
    public GameObject _4_4;

    public GameObject _5_1;
    public GameObject _5_2;
    public GameObject _5_3;
    public GameObject _5_4;

    public Button button_set;
    public Button button_set_back;
    public GameObject menu_set;

    public GameObject Music_crash;
    public GameObject Music_background;
    public GameObject Music_button;

    bool ifplayend;

    public Slider slider_fx;
    public Slider slider_music;
    /// <summary>
    /// Loaded once in Start; BackGame, Reload and BackMain all write this same object back to the
    /// file.
    /// </summary>
    Save mysave;

    public Button button_backmain;

    void Start()
    {
        menu_score.SetActive(false);
        menu_gameover.SetActive(false);
        menu_set.SetActive(false);
        score=0;
        // Starts zoomed in; after the start, Update widens the view toward 5, and the score panel
        // appears from size 4.
        Main_camera1.orthographicSize=2.5f;

        button_again.onClick.AddListener(Reload);

        button_set.onClick.AddListener(OpenSet);
        button_set_back.onClick.AddListener(BackGame);

        // If mysave.txt is missing or unreadable, ReadAllText throws, and the rest of Start,
        // including the start-button listener, does not run.
        mysave=JsonUtility.FromJson<Save>(File.ReadAllText(Application.persistentDataPath+"\\"+"mysave.txt"));
        bestscore=mysave.bestscore_game2;
        // The sliders act as on/off flags: throughout this class a value of 0 means that sound is
        // enabled.
        slider_fx.value=mysave.if_fx;
        slider_music.value=mysave.if_music;

        button_start.onClick.AddListener(GameStart);
        button_backmain.onClick.AddListener(BackMain);
    }

    // Update is called once per frame
    void Update()
    {
        // Background music follows the music slider only while the round is live; after game over
        // it is switched off.
        if(!ifgameover)
        {
                if(slider_music.value==0)
                {
                    Music_background.SetActive(true);
                }
                else if(slider_music.value!=0)
                {
                    Music_background.SetActive(false);
                }
        }
        else
        {
                Music_background.SetActive(false);
        }

         if(!ifgamestart)
         {
            GameObject.Find("Menu_start").gameObject.SetActive(true);
            ifmenustart=true;
            ifdropblock=false;
            timer-=Time.deltaTime;
            if(timer<=0)
            {
                timer=0.7f;
                if(text_start.text=="Tap to Start")
                {
                    text_start.text=String.Empty;
                }
                else if(text_start.text==String.Empty)
                {
                    text_start.text="Tap to Start";
                }
            }
         }

         
         if(ifgamestart)
         {
             if(ifmenustart)
             {
                   GameObject.Find("Menu_start").gameObject.SetActive(false);
                   ifmenustart=false;
             }
             // The zoom grows by speed_camerazoom per second, so going from 2.5 to 5 at the
             // default 2 takes about 1.25 s. It can pass 5 by one frame's step.
             if(Main_camera1.orthographicSize<5)
             {
                Main_camera1.orthographicSize+=speed_camerazoom*Time.deltaTime;
             }
             // Sstart sinks at speed_all plus speed_time units per second, 2 at the defaults,
             // until it is at or below y -10.
             if(GameObject.Find("Sstart").gameObject.transform.position.y>-10f)
             {
                 GameObject.Find("Sstart").gameObject.transform.position+=new Vector3(0,-speed_all*Time.deltaTime-speed_time*Time.deltaTime,0);
             }
             // Tracking starts only after Sstart passes y -3. The camera eases toward a point 3
             // units above the Player at z -10, at half of speed_cameramove.
             if(GameObject.Find("Sstart").gameObject.transform.position.y<-3)
             {
                 Main_camera1.transform.position=Vector3.MoveTowards(Main_camera1.transform.position,GameObject.Find("Player").gameObject.transform.position+new Vector3(0,3,-10),speed_cameramove/2*Time.deltaTime);
             }
             // Sstart crosses y -2 before y -3, so the first block spawns here, once, guarded by
             // iffirst, before the camera starts following.
             if(GameObject.Find("Sstart").gameObject.transform.position.y<-2)
             {
                 ifdropblock=true;
                 if(!iffirst)
                 {
                     CreateBlocks();
                     iffirst=true;
                 }
                 if(difficulty>=10&&!iffirst_item)
                 {
                     iffirst_item=true;
                 }
             }

             // At most one block spawns per frame, however many times the flag was raised before
             // this check.
             if(iftrigger)
             {
                 CreateBlocks();
                 iftrigger=false;
             }

             if(iftrigger_item)
             {
                 if(UnityEngine.Random.Range(1,6)>10)
                 {
                     CreateTools();
                      iftrigger_item=false;
                 }
             }

             //判定失败
             Ifgameover(GameObject.Find("Player").gameObject.GetComponent<Player>().Playerstate);

             //在开场后几次刷新分数分数
             if(Main_camera1.orthographicSize>=4&&!ifgameover)
             {
                 menu_score.SetActive(true);
                 myscore.text="Score:"+score;
                 // Ties also raise bestscore, so the Best label shows a new record live as the
                 // score reaches it.
                 if(score>=bestscore)
                 {
                     mybest.text="Best:"+score;
                     bestscore=score;
                 }
                 else if(score<bestscore)
                 {
                      mybest.text="Best:"+bestscore;
                 }
             }
             // The game-over labels are refreshed on every started frame, so they are current when
             // Ifgameover shows the panel.
             myscore_gameover.text=String.Empty+score;
             // bestscore is pulled up to score during play, so any record, or a tie, lands in the
             // second branch. For example, with a saved best of 0 and a final score of 0, the
             // title reads as a new record and the score turns red.
             if(score<bestscore)
             {
                 mytital_gameover.text="最终得分";
             }
             else if(score>=bestscore)
             {
                 mytital_gameover.text="新的记录";
                  myscore_gameover.color=Color.red;
             }
         }
    }

    public void CreateBlocks()
    {
                    // The integer Random.Range excludes its upper bound, so block is 1, 2 or 3
                    // with equal odds, and exactly one prefab spawns at Sstart's current position.
                    int block=UnityEngine.Random.Range(1,4);
                    if(block==1)
                    {
                        Instantiate(B1,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                    }
                    else if(block==2)
                    {
                        Instantiate(B2,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                    }
                    else if(block==3)
                    {
                        Instantiate(B3,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                    }
    }

    /// <summary>
    /// Picks a row from 1 to 5 and a column from 2 to 4. Column 1 prefabs are never spawned
    /// here.
    /// </summary>
    public void CreateTools()
    {
                    int row=UnityEngine.Random.Range(1,6);
                    int column=UnityEngine.Random.Range(2,5);
                    if(row==1)
                    {
                        if(column==2)
                        {
                            var item=Instantiate(_1_2,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_1_2";
                        }
                        else if(column==3)
                        {
                            var item=Instantiate(_1_3,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_1_3";
                        }
                        else if(column==4)
                        {
                            var item=Instantiate(_1_4,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_1_4";
                        }
                    }

                    if(row==2)
                    {
                        if(column==2)
                        {
                            var item=Instantiate(_2_2,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_2_2";
                        }
                        else if(column==3)
                        {
                            var item=Instantiate(_2_3,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_2_3";
                        }
                        else if(column==4)
                        {
                            var item=Instantiate(_2_4,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_2_4";
                        }
                    }

                    if(row==3)
                    {
                        if(column==2)
                        {
                            var item=Instantiate(_3_2,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_3_2";
                        }
                        else if(column==3)
                        {
                            var item=Instantiate(_3_3,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_3_3";
                        }
                        else if(column==4)
                        {
                            var item=Instantiate(_3_4,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_3_4";
                        }
                    }

                    if(row==4)
                    {
                        if(column==2)
                        {
                            var item=Instantiate(_4_2,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_4_2";
                        }
                        else if(column==3)
                        {
                            var item=Instantiate(_4_3,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_4_3";
                        }
                        else if(column==4)
                        {
                            var item=Instantiate(_4_4,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_4_4";
                        }
                    }

                    if(row==5)
                    {
                        if(column==2)
                        {
                            var item=Instantiate(_5_2,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_5_2";
                        }
                        else if(column==3)
                        {
                            var item=Instantiate(_5_3,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_5_3";
                        }
                        else if(column==4)
                        {
                            var item=Instantiate(_5_4,GameObject.Find("Sstart").gameObject.transform.position,Quaternion.identity);
                            item.name="_5_4";
                        }
                    }
    }

    //判定失败
    void Ifgameover(int[] state)
    {
        // state[3] equal to 1 means the Player touches a plain B1 to B3 block, and state[2] is
        // that block's colour. When nothing is touched both are 0, so nothing is checked.
        if(state[3]==1&&state[2]>0)
        {
            // The Player's colour in state[0] is compared with the block's colour in state[2]. For
            // example, {2,1,3,1} ends the round, while {3,1,3,1} adds to the score.
            if(state[0]!=state[2])
            {
                ifgameover=true;
                menu_score.SetActive(false);
                menu_gameover.SetActive(true);
                // ifplayend keeps the crash sound to one instance even though the mismatch is seen
                // again on later frames.
                if(!ifplayend)
                {
                      if(slider_fx.value==0)
                    {
                        Instantiate(Music_crash);
                    }
                    ifplayend=true;
                 }
            }
            else if(state[0]==state[2])
            {
                score++;
            }
        }
    }
    
    void Ifactiveitem(int[] state)
    {
        if(state[3]>1&&state[0]==state[2])
        {
            
        }
    }

   void Reload()
    {
           // Stores the possibly raised bestscore into the save before the scene reloads.
           mysave.bestscore_game2=bestscore;
           print("存档啊麻痹"+bestscore);
           File.WriteAllText(Application.persistentDataPath+"\\"+"mysave.txt",JsonUtility.ToJson(mysave));
        SceneManager.LoadScene("Game_2");
          if(slider_fx.value==0)
        {
            Music_button.SetActive(true);
            Invoke("Reload_button",0.5f);
        }
    }

    void GameStart()
    {
        ifgamestart=true;
    }

    void OpenSet()
    {
        menu_set.SetActive(true);
         // The button click sound is played by showing Music_button, then hiding it 0.5 s later
         // via Reload_button, which Invoke calls by name.
         if(slider_fx.value==0)
        {
            Music_button.SetActive(true);
            Invoke("Reload_button",0.5f);
        }
    }

    void BackGame()
    {
        // Only the two sound settings are updated here; bestscore_game2 is written with whatever
        // value mysave already holds.
        mysave.if_fx=(int)slider_fx.value;
        mysave.if_music=(int)slider_music.value;

        File.WriteAllText(Application.persistentDataPath+"\\"+"mysave.txt",JsonUtility.ToJson(mysave));

        menu_set.SetActive(false);

         if(slider_fx.value==0)
        {
            Music_button.SetActive(true);
            Invoke("Reload_button",0.5f);
        }
    }

     void BackMain()
    {
        mysave.bestscore_game2=bestscore;
        File.WriteAllText(Application.persistentDataPath+"\\"+"mysave.txt",JsonUtility.ToJson(mysave));
         if(slider_fx.value==0)
        {
            Music_button.SetActive(true);
            Invoke("Reload_button",0.5f);
        }
        SceneManager.LoadScene("Game_start");
    }

    void Reload_button()
    {
        Music_button.SetActive(false);
    }
}
