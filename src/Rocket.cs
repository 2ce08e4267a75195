/*
 * Moves spawned rockets toward (0, 50) and destroys them there or on trigger contact;
 * gameover_check clones ignore triggers and go above y = 30 or once the camera's menu shows.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    private int rocketcode;
    private int speed=5;
   
    // Start is called before the first frame update
    private void Start()
    {
        // The new digit name replaces the clone name, which the later name checks then see.
        if (name == "RR(Clone)") { name = "1"; rocketcode = 1; }
        if (name == "YR(Clone)") { name = "2"; rocketcode = 2; }
        if (name == "GR(Clone)") { name = "3"; rocketcode = 3; }
        if (name == "BR(Clone)") { name = "4"; rocketcode = 4; }
        if (name == "PR(Clone)") { name = "5"; rocketcode = 5; }
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame moves at most speed * deltaTime, e.g. 5 * 0.02 = 0.1 units at 50 fps.
        transform.position = Vector3.MoveTowards(transform.position, new Vector3(0, 50, transform.position.z), speed * Time.deltaTime);

        if (transform.position.y >30 && name == "gameover_check(Clone)")
        { Destroy(gameObject); }

        if (name == "gameover_check(Clone)" && GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().Menu_next.activeSelf == true) 
        { Destroy(gameObject); }
        
        if (transform.position.y >=50 ) { Destroy(gameObject); }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (name != "gameover_check(Clone)") 
        {
            Destroy(gameObject); 
        }
    }
}
