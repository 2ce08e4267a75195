/*
 * Keeps this spawn slot filled from a shared code array. Each frame it reads its own entry of the
 * enemycode array on the "Main Camera" object's NorlaLix_game3 component. When the slot is empty
 * and lunch is false, it spawns that code's prefab as a child named by the code.
 */
using System;
using UnityEngine;

public class EnemyPoint : MonoBehaviour
{
    public GameObject BB;//4
    public GameObject GB;//3
    public GameObject PB;//5
    public GameObject RB;//红色1
    public GameObject YB;//黄色2
    
    int thispoint;
    int[] enemycode;
    public int thiscode;

    // Start is called before the first frame update
    void Start()
    {
            // Names are 1-based, so an object named "3" reads enemycode[2]; a non-numeric name
            // makes Parse throw.
            thispoint=Int32.Parse(name)-1;
            enemycode=new int[15];
    }

    // Update is called once per frame
    void Update()
    {
        enemycode=GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().enemycode;
        thiscode=enemycode[thispoint];

        // Once the child block is destroyed, the slot refills on the next frame with whatever code
        // is current then.
        if(transform.childCount==0&&!GameObject.Find("Main Camera").gameObject.GetComponent<NorlaLix_game3>().lunch)
        {
            Create_block();
        }
    }

    void Create_block()
    {
                // A code outside 1 to 5 spawns nothing, so the slot stays empty and is retried
                // every frame.
                if(thiscode==1)
                {
                   var block=Instantiate(RB,transform.position,Quaternion.identity);
                   block.transform.SetParent(transform);
                   block.name=thiscode.ToString();
                }
                if(thiscode==2)
                {
                   var block=Instantiate(YB,transform.position,Quaternion.identity);
                   block.transform.SetParent(transform);
                   block.name=thiscode.ToString();
                }
                if(thiscode==3)
                {
                   var block=Instantiate(GB,transform.position,Quaternion.identity);
                   block.transform.SetParent(transform);
                   block.name=thiscode.ToString();
                }
                 if(thiscode==4)
                {
                   var block=Instantiate(BB,transform.position,Quaternion.identity);
                   block.transform.SetParent(transform);
                   block.name=thiscode.ToString();
                }
                 if(thiscode==5)
                {
                   var block=Instantiate(PB,transform.position,Quaternion.identity);
                   block.transform.SetParent(transform);
                   block.name=thiscode.ToString();
                }
    }
}
