/*
 * Shows, on one launch-slot square, the missile chosen for that slot. Each frame it reads the code
 * array of the NorlaLix_game3 component on "Main Camera". When its own entry is 0 it clears its
 * children. When it has no child it spawns the prefab for codes 1 to 5 as a child, names it by the
 * code and plays the load sound if effects are on.
 */
using UnityEngine;

public class LunchPoint : MonoBehaviour
{
    //发射导弹界面 头
    public GameObject RB;
    public GameObject RG;
    public GameObject RR;
    public GameObject RY;
    public GameObject RP;//发射导弹预设
    /// <summary>
    /// Update replaces this with the controller's array itself, so this slot sees the controller's
    /// current entries each frame.
    /// </summary>
    private int[] lunchcode= new int[15];//mypositon要等于lunchcode[mypositon]
    /// <summary>
    /// The object's name must parse as an integer from 1 to 15, so name "3" gives index 2; any
    /// other name makes int.Parse throw or the lookup fall outside the array.
    /// </summary>
    private int mypositon;//方格序数-1，为查询指针
    public AudioSource music_load;
    //发射导弹界面 尾
    void Start()
    {
        lunchcode = new int[15];
        mypositon = int.Parse(this.name) - 1;
    }
    
    void Update()
    {
        lunchcode = GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().mylunchcode;
        if (lunchcode[mypositon] == 0)
        {
            // Destroy takes effect at frame end, so the childCount check below still counts these
            // children this frame; code 0 matches no spawn branch anyway.
            foreach (Transform child in this.transform) { Destroy(child.gameObject); }
        }

        // Spawning only into an empty slot keeps one missile per slot instead of one each frame.
        if (this.transform.childCount == 0)
        {
            if (lunchcode[mypositon] == 1)
            {
                GameObject rocket=GameObject.Instantiate(RR, this.transform.position, Quaternion.identity);
                rocket.transform.SetParent(this.transform);
                rocket.name = lunchcode[mypositon].ToString();
                // As in the controller, sound effects play only while slider_fx is 0.
                if (GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().slider_fx.value==0)
                {
                    music_load.Play();
                }
            }
            if (lunchcode[mypositon] == 2)
            {
                GameObject rocket=GameObject.Instantiate(RY, this.transform.position, Quaternion.identity);
                rocket.transform.SetParent(this.transform);
                rocket.name = lunchcode[mypositon].ToString();
                if (GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().slider_fx.value == 0)
                {
                    music_load.Play();
                }
            }
            if (lunchcode[mypositon] == 3)
            {
                GameObject rocket=GameObject.Instantiate(RG, this.transform.position, Quaternion.identity);
                rocket.transform.SetParent(this.transform);
                rocket.name = lunchcode[mypositon].ToString();
                if (GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().slider_fx.value == 0)
                {
                    music_load.Play();
                }
            }
            if (lunchcode[mypositon] == 4)
            {
                GameObject rocket=GameObject.Instantiate(RB, this.transform.position, Quaternion.identity);
                rocket.transform.SetParent(this.transform);
                rocket.name = lunchcode[mypositon].ToString();
                if (GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().slider_fx.value == 0)
                {
                    music_load.Play();
                }
            }
            if (lunchcode[mypositon] == 5)
            {
                GameObject rocket=GameObject.Instantiate(RP, this.transform.position, Quaternion.identity);
                rocket.transform.SetParent(this.transform);
                rocket.name = lunchcode[mypositon].ToString();
                if (GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().slider_fx.value == 0)
                {
                    music_load.Play();
                }
            }
        }
    }
}
