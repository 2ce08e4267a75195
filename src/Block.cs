using System;
using UnityEngine;

/// <summary>
/// A coloured block in the clearing mode. Its name holds its colour code, and its parent's name
/// holds its slot number.
/// </summary>
public class Block : MonoBehaviour
{
    private int mycode;
    private int myposition;

    // Start is called before the first frame update
    void Start()
    {
        // Both names must parse as integers, or Int32.Parse throws. Slot names start at 1, so a
        // parent named "1" gives index 0.
        mycode=Int32.Parse(name);
        myposition=Int32.Parse(transform.parent.gameObject.name)-1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // A block is cleared by touching another object with the same code name. The game3 counter
        // goes up by one for each clear.
        if(name==other.name)
        {
            GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().cleancount+=1;
            Destroy(gameObject);
        }
        else if(other.name=="gameover_check(Clone)")
        {
            // Touching the game-over check sets cleancount to 100 as the failure signal.
            GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().cleancount=100;
        }
        //第三关，直接失败
    }
}
