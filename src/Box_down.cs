/*
 * Drops this block from the drop point straight down toward the disappear point, and reads speed,
 * difficulty and the game-over flag from the GM component on the GameManager object every frame.
 * When the block passes the trigger height it tells GM once. When it reaches the bottom it raises
 * GM.difficulty by one and destroys itself.
 */
using UnityEngine;

public class Box_down : MonoBehaviour {
    private float speed;
    private Vector3 start;
    private Vector3 end;
    private Vector3 trigger;
    private bool iftellGM;
    public GameObject Music_pass;
    bool ifgameover;
    // Use this for initialization
    void Start() {
        speed = 2f * GameObject.Find("GameManager").GetComponent<GM>().speed_all+1f*GameObject.Find("GameManager").GetComponent<GM>().difficulty;
        start = GameObject.Find("Block_droppoint").gameObject.transform.position;
        transform.position = start;
        end = GameObject.Find("Block_disappearpoint").gameObject.transform.position;
        trigger = GameObject.Find("Block_trigger").gameObject.transform.position;
    }
    // Update is called once per frame
    void Update() {
        // The speed is recomputed every frame, so GM changes take effect at once. With speed_all 3
        // and difficulty 10, the block moves 2*3 + 0.1*10 = 7 units per second.
        speed = 2f * GameObject.Find("GameManager").GetComponent<GM>().speed_all + 0.1f * GameObject.Find("GameManager").GetComponent<GM>().difficulty;
        ifgameover = GameObject.Find("GameManager").GetComponent<GM>().ifgameover;
        // While GM reports game over, the block stops where it is and sends nothing to GM.
        if (!ifgameover)
        {
            if (transform.position.y > end.y)
            {
                transform.position = Vector3.MoveTowards(transform.position, end, speed * Time.deltaTime);
            }
            if (transform.position.y <= end.y)
            {
                GameObject.Find("GameManager").gameObject.GetComponent<GM>().difficulty+=1;

                Destroy(gameObject);

            }
            // iftellGM makes sure GM.iftrigger is set only once per block, even though the block
            // stays below the trigger height on every later frame.
            if (!iftellGM)
            {
                if (transform.position.y <= trigger.y)
                {
                    GameObject.Find("GameManager").GetComponent<GM>().iftrigger = true;
                    iftellGM = true;
                }
            }
        }

    }
}
