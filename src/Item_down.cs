/*
 * Moves a spawned item from Block_droppoint_item toward Block_disappearpoint and destroys it once
 * it reaches that height, standing still while GM reports game over. The first time it passes the
 * Block_trigger_item height, it sets GM's iftrigger_item.
 */
using UnityEngine;

public class Item_down : MonoBehaviour
{
    private float speed;
    private Vector3 start;
    private Vector3 end;
    private Vector3 trigger;
    private bool iftellGM;
    private bool ifgameover;

    // Start is called before the first frame update
    void Start()
    {
        speed=2f*GameObject.Find("GameManager").GetComponent<GM>().speed_all+GameObject.Find("GameManager").GetComponent<GM>().difficulty;
        start=GameObject.Find("Block_droppoint_item").gameObject.transform.position;
        transform.position=start;
        end=GameObject.Find("Block_disappearpoint").gameObject.transform.position;
        trigger=GameObject.Find("Block_trigger_item").gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame. At speed_all 1 and difficulty 0 this is 2 units per second; each
        // difficulty point adds 0.1.
        speed=2f*GameObject.Find("GameManager").GetComponent<GM>().speed_all+0.1f*GameObject.Find("GameManager").GetComponent<GM>().difficulty;
        ifgameover=GameObject.Find("GameManager").GetComponent<GM>().ifgameover;
        if(!ifgameover)
        {
            if(transform.position.y>end.y)
            {
                transform.position=Vector3.MoveTowards(transform.position,end,speed*Time.deltaTime);
            }
            // Checked after the move, so an item that arrives this frame is destroyed in the same
            // frame.
            if(transform.position.y<=end.y)
            {
                DestroyObject(gameObject);
            }
            if(!iftellGM)
            {
                // iftellGM raises the flag once per item, even though the item stays below the
                // trigger height.
                if(transform.position.y<=trigger.y)
                {
                    GameObject.Find("GameManager").GetComponent<GM>().iftrigger_item=true;
                    iftellGM=true;
                }
            }
        }
        else
        {
            //停下
        }
    }
}
