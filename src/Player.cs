/*
 * Tracks the player's colour and what it touches. During a live round, clicks cycle Playerstate[0]
 * through 1, 2 and 3, and each frame shows the sprite and tip for the current colour. The trigger
 * callbacks keep the last touched object's name, or "null" after leaving it. Update turns that
 * name into Playerstate[2] and [3], which GM's Ifgameover reads to score or end the round.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public string othername;
    public GameObject myPblue;
    public GameObject myPred;
    public GameObject myPyellow;

    public GameObject myTips;
    public GameObject myBtips;
    public GameObject myRtips;
    public GameObject myYtips;
    public GameObject Music_pass;
    public AudioSource Music_change;

    /// <summary>
    /// Index 0 is the colour from 1 to 3, and 2 and 3 describe the touched object. Indexes 1, 4 and
    /// 5 are set only in Start.
    /// </summary>
    public int[] Playerstate=new int[6];
    /// <summary>
    /// The first click of a live round only clears this flag and leaves the colour unchanged.
    /// </summary>
    bool iffirst=true;

    // Start is called before the first frame update
    void Start()
    {
        Playerstate=new int[]{1,1,0,0,0,0};
        myTips.SetActive(false);
    }
    void Update()
    {
        if(!GameObject.Find("GameManager").gameObject.GetComponent<GM>().ifgameover&&GameObject.Find("GameManager").gameObject.GetComponent<GM>().ifgamestart)
        {
            if(Input.GetMouseButtonDown(0))
            {
                    Music_change.Play();
                    if(!iffirst)
                        {
                            // Increment, then wrap: 3 becomes 4, which is reset to 1 at once, so
                            // the colours run 1, 2, 3, 1.
                            if(Playerstate[0]<=3) 
                            {
                                Playerstate[0]++;
                            }
                                if(Playerstate[0]==4)
                                {
                                    Playerstate[0]=1;
                                }
                        }
                    if (iffirst) 
                    {
                        iffirst=false; 
                    }
            }
        }

        // Runs every frame, even after game over, so the visible sprite always follows
        // Playerstate[0].
        if(Playerstate[0]==1)
        {
            myPblue.SetActive(true);
            myPred.SetActive(false);
            myPyellow.SetActive(false);
            myBtips.SetActive(true);
            myRtips.SetActive(false);
            myYtips.SetActive(false);
        }
        else if(Playerstate[0]==2)
        {
            myPblue.SetActive(false);
            myPred.SetActive(true);
            myPyellow.SetActive(false);
            myBtips.SetActive(false);
            myRtips.SetActive(true);
            myYtips.SetActive(false);
        }
        else if(Playerstate[0]==3)
        {
            myPblue.SetActive(false);
            myPred.SetActive(false);
            myPyellow.SetActive(true);
            myBtips.SetActive(false);
            myRtips.SetActive(false);
            myYtips.SetActive(true);
        }

        // Found by the name Main_Camera; once the zoom reaches 5, myTips is shown and this class
        // does not hide it again.
        if(GameObject.Find("Main_Camera").GetComponent<Camera>().orthographicSize>=5)
        {
                myTips.SetActive(true);
        }

                // "null" is the no-contact marker set on trigger exit. Both values drop to 0,
                // which Ifgameover ignores.
                if(othername=="null")
                {
                    Playerstate[2]=0;//方块反应颜色
                    Playerstate[3]=0;//方块反应类型
                }
                else if(othername!="null")
                {
                    // Blocks B1, B2 and B3 give type 1 with colour 1, 2 and 3. A tool named _r_c
                    // gives type r+1 and colour c-1, so "_3_4" yields colour 3 and type 4. A name
                    // matching none of these leaves both values as they were.
                    if(othername=="B1(Clone)")
                    {
                        Playerstate[2]=1;
                        Playerstate[3]=1;
                    }
                      if(othername=="B2(Clone)")
                    {
                        Playerstate[2]=2;
                        Playerstate[3]=1;
                    }
                      if(othername=="B3(Clone)")
                    {
                        Playerstate[2]=3;
                        Playerstate[3]=1;
                    }

                    if(othername=="_1_2")
                    {
                        Playerstate[2]=1;
                        Playerstate[3]=2;
                    }
                      if(othername=="_1_3")
                    {
                        Playerstate[2]=2;
                        Playerstate[3]=2;
                    }
                      if(othername=="_1_4")
                    {
                        Playerstate[2]=3;
                        Playerstate[3]=2;
                    }

                    if(othername=="_2_2")
                    {
                        Playerstate[2]=1;
                        Playerstate[3]=3;
                    }
                      if(othername=="_2_3")
                    {
                        Playerstate[2]=2;
                        Playerstate[3]=3;
                    }
                      if(othername=="_2_4")
                    {
                        Playerstate[2]=3;
                        Playerstate[3]=3;
                    }

                    if(othername=="_3_2")
                    {
                        Playerstate[2]=1;
                        Playerstate[3]=4;
                    }
                      if(othername=="_3_3")
                    {
                        Playerstate[2]=2;
                        Playerstate[3]=4;
                    }
                      if(othername=="_3_4")
                    {
                        Playerstate[2]=3;
                        Playerstate[3]=4;
                    }

                    if(othername=="_4_2")
                    {
                        Playerstate[2]=1;
                        Playerstate[3]=5;
                    }
                      if(othername=="_4_3")
                    {
                        Playerstate[2]=2;
                        Playerstate[3]=5;
                    }
                      if(othername=="_4_4")
                    {
                        Playerstate[2]=3;
                        Playerstate[3]=5;
                    }
                    if(othername=="_5_2")
                    {
                        Playerstate[2]=1;
                        Playerstate[3]=6;
                    }
                      if(othername=="_5_3")
                    {
                        Playerstate[2]=2;
                        Playerstate[3]=6;
                    }
                      if(othername=="_5_4")
                    {
                        Playerstate[2]=3;
                        Playerstate[3]=6;
                    }
                }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the latest entering collider is kept: entering a second overlapping object replaces
        // the name, and leaving either one resets it.
        othername=other.name;
    }

        void OnTriggerExit2D(Collider2D collision)
        {
            othername="null";
             // A pass sound is spawned on each exit while the fx slider is 0.
             if(GameObject.Find("GameManager").gameObject.GetComponent<GM>().slider_fx.value==0)
            {
                Instantiate(Music_pass);
            }
        }

    void Reload_change()
    {
                
    }
}
