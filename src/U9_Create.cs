/*
 * Shows the contents of one board cell, named 1 to 9, from an int array kept by NorlaLix_Game1 on
 * the Main Camera, and reports drops onto the cell back to it. Each frame, Update picks the array
 * for this cell's number. For each of three slots whose flag (index 1, 3 or 5) becomes 1, it
 * spawns a child prefab using the code at index 2, 4 or 6. It deletes that child when the flag
 * goes back to 0. Index 0 switches a Hot_point marker on and off. The trigger callbacks record
 * which piece overlaps the cell, and a mouse release sends it.
 */
using UnityEngine;

public class U9_Create : MonoBehaviour {
    /// <summary>
    /// There are five prefabs per slot: bb to by for the first slot, mb to my for the second and sb
    /// to sy for the third. Codes 1 to 5 choose them in the listed order.
    /// </summary>
    public GameObject bb;
    public GameObject bg;
    public GameObject bp;
    public GameObject br;
    public GameObject by;
    public GameObject mb;
    public GameObject mg;
    public GameObject mp;
    public GameObject mr;
    public GameObject my;
    public GameObject sb;
    public GameObject sg;
    public GameObject sp;
    public GameObject sr;
    public GameObject sy;
    /// <summary>
    /// The marker prefab is shown as a child while local[0] is 0.
    /// </summary>
    public GameObject hot_point;
    int[] local;
    /// <summary>
    /// There is one flag per slot. A flag becomes 1 after that slot's spawn step has run and goes
    /// back to 0 each frame the slot's local flag is 0, so a slot spawns at most once while it
    /// stays occupied. The flag is set even when the code is outside 1 to 5; in that case nothing
    /// is created until the slot clears and fills again.
    /// </summary>
    int[] fill;
    /// <summary>
    /// This cell's number, parsed from the object's name. It chooses both the shared array and the
    /// cell value that is reported.
    /// </summary>
    int thisname;
    bool is_trigger;
    /// <summary>
    /// piece (1 to 3) and cell are filled in by OnTriggerEnter2D and copied into do_plus on
    /// release. Both start at 0, but a release cannot send them before the first overlap because
    /// is_trigger starts false.
    /// </summary>
    int piece;
    int cell;
    string othername;
    GameObject new_block1;
    GameObject new_block2;
    GameObject new_block3;
    /// <summary>
    /// This flag stops a second Hot_point from being spawned on each frame that local[0] stays 0.
    /// It is cleared when local[0] turns positive.
    /// </summary>
    bool have_hot_point;
	// Use this for initialization
	void Start () {
        // Placeholder only; Update replaces this with the shared array from NorlaLix_Game1 before
        // any of it is read. The code reads indices 0 to 6 of that array.
        local = new int[12];
        fill = new int[3];
        // int.Parse throws a FormatException if the object's name is not a plain integer, so every
        // cell has to be named by its number. The same name is used in Update to look the cell up
        // with GameObject.Find.
        thisname = int.Parse(this.name);
		
	}
	
	// Update is called once per frame
	void Update () {
        // A release over this cell while a piece overlaps it hands the piece index and the
        // cell number to the game script. Both keep their last values, so a release with
        // nothing overlapping but is_trigger still true resends the previous pair.
        if (is_trigger && Input.GetMouseButtonUp(0))
        {
            // This script only ever writes these two entries of do_plus. It never resets them.
            GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().do_plus[0] = piece;
            GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().do_plus[1] = cell;
        }
        if (thisname == 1)
        {
            // This holds a reference, not a copy, so changes made by NorlaLix_Game1 show up here on
            // the next frame. A name outside 1 to 9 leaves local as the 12-zero placeholder.
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p1;
        }
        if (thisname == 2)
        {
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p2;
        }
        if (thisname == 3)
        {
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p3;
        }
        if (thisname == 4)
        {
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p4;
        }
        if (thisname == 5)
        {
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p5;
        }
        if (thisname == 6)
        {
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p6;
        }
        if (thisname == 7)
        {
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p7;
        }
        if (thisname == 8)
        {
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p8;
        }
        if (thisname == 9)
        {
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p9;
        }

        // The first slot spawns when local[1] is 1 and fill[0] is still 0. local[2] chooses the
        // prefab: for example, local[1] = 1 and local[2] = 3 creates bp at this cell's position.
        if (fill[0] == 0&&local[1]==1)
        {
            if (local[2] == 1)
            {
                new_block1 = Instantiate(bb, transform.position, Quaternion.identity);
                // The new object is parented to the cell and given the prefab's short name. Both
                // steps are needed because the removal loops below search this cell's children by
                // exactly that name.
                new_block1.transform.parent = transform;
                new_block1.name = "bb";
            }
            if (local[2] == 2)
            {
                new_block1 = Instantiate(bg, transform.position, Quaternion.identity);
                new_block1.transform.parent = transform;
                new_block1.name = "bg";
            }
            if (local[2] == 3)
            {
                new_block1 = Instantiate(bp, transform.position, Quaternion.identity);
                new_block1.transform.parent = transform;
                new_block1.name = "bp";
            }
            if (local[2] == 4)
            {
                new_block1 = Instantiate(br, transform.position, Quaternion.identity);
                new_block1.transform.parent = transform;
                new_block1.name = "br";
            }
            if (local[2] == 5)
            {
                new_block1 = Instantiate(by, transform.position, Quaternion.identity);
                new_block1.transform.parent = transform;
                new_block1.name = "by";
            }
            // fill[0] is set after the code checks, so on later frames the still-set local[1] does
            // not spawn a duplicate.
            fill[0] = 1;
        }

        // The second slot follows the same pattern: local[3] is its presence flag and local[4] is
        // its code.
        if (fill[1] == 0 && local[3] == 1)
        {
            if (local[4] == 1)
            {
                new_block2 = Instantiate(mb, transform.position, Quaternion.identity);
                new_block2.transform.parent = transform;
                new_block2.name = "mb";
            }
            if (local[4] == 2)
            {
                new_block2 = Instantiate(mg, transform.position, Quaternion.identity);
                new_block2.transform.parent = transform;
                new_block2.name = "mg";
            }
            if (local[4] == 3)
            {
                new_block2 = Instantiate(mp, transform.position, Quaternion.identity);
                new_block2.transform.parent = transform;
                new_block2.name = "mp";
            }
            if (local[4] == 4)
            {
                new_block2 = Instantiate(mr, transform.position, Quaternion.identity);
                new_block2.transform.parent = transform;
                new_block2.name = "mr";
            }
            if (local[4] == 5)
            {
                new_block2 = Instantiate(my, transform.position, Quaternion.identity);
                new_block2.transform.parent = transform;
                new_block2.name = "my";
            }
            fill[1] = 1;
        }

        // The third slot uses local[5] as its flag and local[6] as its code.
        if (fill[2] == 0 && local[5] == 1)
        {
            if (local[6] == 1)
            {
                new_block3 = Instantiate(sb, transform.position, Quaternion.identity);
                new_block3.transform.parent = transform;
                new_block3.name = "sb";
            }
            if (local[6] == 2)
            {
                new_block3 = Instantiate(sg, transform.position, Quaternion.identity);
                new_block3.transform.parent = transform;
                new_block3.name = "sg";
            }
            if (local[6] == 3)
            {
                new_block3 = Instantiate(sp, transform.position, Quaternion.identity);
                new_block3.transform.parent = transform;
                new_block3.name = "sp";
            }
            if (local[6] == 4)
            {
                new_block3 = Instantiate(sr, transform.position, Quaternion.identity);
                new_block3.transform.parent = transform;
                new_block3.name = "sr";
            }
            if (local[6] == 5)
            {
                new_block3 = Instantiate(sy, transform.position, Quaternion.identity);
                new_block3.transform.parent = transform;
                new_block3.name = "sy";
            }
            fill[2] = 1;
        }

        // While local[1] is 0, fill[0] is reset every frame so the slot can spawn again later. The
        // children of the object named by this cell's number are then searched for the first one
        // named bb to by. This runs every frame, and when no such child exists it finds nothing
        // and does nothing.
        if (local[1] == 0)
        {
            fill[0] = 0;
            int num = GameObject.Find(thisname.ToString()).transform.childCount;
            // num is read before the loop. Destroy does not remove the child until the end of the
            // frame, so the index range stays valid while the loop runs.
            for (int i = 0; i < num; i++)
            {
                if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "bb")
                {
                    // break stops after one match, so at most one first-slot child is removed per
                    // frame. Any further match would be removed on the next frame, while local[1]
                    // is still 0.
                    Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                    break;
                }
                else
                {
                    if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "bg")
                    {
                        Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                        break;
                    }
                    else
                    {
                        if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "bp")
                        {
                            Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                            break;
                        }
                        else
                        {
                            if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "br")
                            {
                                Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                                break;
                            }
                            else
                            {
                                if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "by")
                                {
                                    Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        // The second slot is emptied when local[3] is 0, by removing one child named mb to my.
        if (local[3] == 0)
        {
            fill[1] = 0;
            int num = GameObject.Find(thisname.ToString()).transform.childCount;
            for (int i = 0; i < num; i++)
            {
                if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "mb")
                {
                    Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                    break;
                }
                else
                {
                    if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "mg")
                    {
                        Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                        break;
                    }
                    else
                    {
                        if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "mp")
                        {
                            Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                            break;
                        }
                        else
                        {
                            if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "mr")
                            {
                                Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                                break;
                            }
                            else
                            {
                                if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "my")
                                {
                                    Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        // The third slot is emptied when local[5] is 0, by removing one child named sb to sy.
        if (local[5] == 0)
        {
            fill[2] = 0;
            int num = GameObject.Find(thisname.ToString()).transform.childCount;
            for (int i = 0; i < num; i++)
            {
                if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "sb")
                {
                    Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                    break;
                }
                else
                {
                    if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "sg")
                    {
                        Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                        break;
                    }
                    else
                    {
                        if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "sp")
                        {
                            Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                            break;
                        }
                        else
                        {
                            if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "sr")
                            {
                                Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                                break;
                            }
                            else
                            {
                                if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "sy")
                                {
                                    Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }


        // A local[0] of 0 shows the Hot_point marker. It is parented and named like the pieces, so
        // the loop below can find it.
        if (local[0] == 0 && !have_hot_point)
        {
            GameObject new_hot_point = Instantiate(hot_point, transform.position, Quaternion.identity);
            new_hot_point.transform.parent = transform;
            new_hot_point.name = "Hot_point";
            have_hot_point = true;
        }
        // Any positive local[0] removes the marker. Unlike the slot loops, this loop does not
        // break, so every child named Hot_point is destroyed. Clearing have_hot_point lets the
        // marker come back as soon as local[0] returns to 0.
        if (local[0] > 0)
        {
            int num = GameObject.Find(thisname.ToString()).transform.childCount;
            for (int i = 0; i < num; i++)
            {
                if ((GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject).name == "Hot_point")
                {
                    Destroy(GameObject.Find(thisname.ToString()).transform.GetChild(i).gameObject);
                }
            }
            have_hot_point = false;
        }

    }

    /// <summary>
    /// Any collider leaving clears the flag, even if another collider still overlaps the cell. A
    /// release after that sends nothing.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        is_trigger = false;
    }

    /// <summary>
    /// The overlapping collider's name sets piece: "10", "11" and "12" map to 1, 2 and 3. Any other
    /// name leaves piece at its previous value, while cell is still set to this cell's number.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // is_trigger is set before the name checks, so a release counts as a drop even when the
        // overlapping object's name maps to no piece.
        is_trigger = true;
        if (thisname == 1) {
            othername = other.GetComponent<Collider2D>().gameObject.name;
            if (othername == "10")
            {
                piece = 1;
            }
            if (othername == "11")
            {
                piece = 2;
            }
            if (othername == "12")
            {
                piece = 3;
            }
          
            // cell is always the same as thisname, so the cell number reaches do_plus[1].
            cell = 1;
        }
        // The branches for cells 2 to 9 repeat the same name-to-piece mapping as cell 1. They
        // differ only in the cell number they store.
        if (thisname == 2)
        {
            string othername = other.GetComponent<Collider2D>().gameObject.name;
            if (othername == "10")
            {
                piece = 1;
            }
            if (othername == "11")
            {
                piece = 2;
            }
            if (othername == "12")
            {
                piece = 3;
            }
          
            cell = 2;
        }
        if (thisname == 3)
        {
            string othername = other.GetComponent<Collider2D>().gameObject.name;
            if (othername == "10")
            {
                piece = 1;
            }
            if (othername == "11")
            {
                piece = 2;
            }
            if (othername == "12")
            {
                piece = 3;
            }
          
            cell = 3;
        }
        if (thisname == 4)
        {
            string othername = other.GetComponent<Collider2D>().gameObject.name;
            if (othername == "10")
            {
                piece = 1;
            }
            if (othername == "11")
            {
                piece = 2;
            }
            if (othername == "12")
            {
                piece = 3;
            }
          
            cell = 4;
        }
        if (thisname == 5)
        {
            string othername = other.GetComponent<Collider2D>().gameObject.name;
            if (othername == "10")
            {
                piece = 1;
            }
            if (othername == "11")
            {
                piece = 2;
            }
            if (othername == "12")
            {
                piece = 3;
            }
            cell = 5;
        }
        if (thisname == 6)
        {
            string othername = other.GetComponent<Collider2D>().gameObject.name;
            if (othername == "10")
            {
                piece = 1;
            }
            if (othername == "11")
            {
                piece = 2;
            }
            if (othername == "12")
            {
                piece = 3;
            }
          
            cell = 6;
        }
        if (thisname == 7)
        {
            string othername = other.GetComponent<Collider2D>().gameObject.name;
            if (othername == "10")
            {
                piece = 1;
            }
            if (othername == "11")
            {
                piece = 2;
            }
            if (othername == "12")
            {
                piece = 3;
            }
         
            cell = 7;
        }

        if (thisname == 8)
        {
            string othername = other.GetComponent<Collider2D>().gameObject.name;
            if (othername == "10")
            {
                piece = 1;
            }
            if (othername == "11")
            {
                piece = 2;
            }
            if (othername == "12")
            {
                piece = 3;
            }
          
            cell = 8;
        }

        if (thisname == 9)
        {
            string othername = other.GetComponent<Collider2D>().gameObject.name;
            if (othername == "10")
            {
                piece = 1;
            }
            if (othername == "11")
            {
                piece = 2;
            }
            if (othername == "12")
            {
                piece = 3;
            }
      
            cell = 9;
        }
        
    }
}
