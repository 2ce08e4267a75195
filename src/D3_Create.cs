/*
 * Each frame, this piece slot picks up a shared 12-element array from the NorlaLix_Game1 component
 * on "Main Camera", chosen by the object's own name. It uses that array to spawn up to three
 * colored block prefabs as children, once per fill cycle. OnMouseDown lets the player drag the
 * piece, and a left-button release sends it back to its start position. Element 0 decides how it
 * returns: a value of 0 snaps it back and clears fill so new blocks can spawn, and a value above 0
 * slides it back.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using System.Collections;

public class D3_Create : MonoBehaviour
{
    /// <summary>
    /// Holds the same array object as p10, p11 or p12, not a copy. Index 0 controls the return on
    /// release. Indices 1, 3 and 5 flag the three block slots, and indices 2, 4 and 6 give each
    /// slot's color code from 1 to 5.
    /// </summary>
    int[] local;
    /// <summary>
    /// One flag per block slot. It has three entries, one each for the b, m and s prefab sets.
    /// </summary>
    int[] fill;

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

    GameObject new_block1;
    GameObject new_block2;
    GameObject new_block3;

	/// <summary>
	/// The home position, captured in Start before any dragging.
	/// </summary>
	Vector3 initial;
	bool mouse;

    public GameObject pp10;
    public GameObject pp11;
    public GameObject pp12;

void Start()
	{
        // If the object is not named "10", "11" or "12", this all-zero array is never replaced, so
        // nothing spawns and release snaps the piece home.
        local = new int[12];
        fill = new int[3];
		initial = transform.position;
		mouse = false;
    }

    void Update()
    {
        if(this.name == "10"){
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p10;
        }
        if(this.name == "11"){
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p11;
        }
        if(this.name == "12"){
            local = GameObject.Find("Main Camera").GetComponent<NorlaLix_Game1>().p12;
        }
        
        // Blocks only spawn while every fill flag is 0. For example, local {?,1,3,0,0,1,5} spawns
        // "bp" and "sy" and sets fill to {1,0,1`}`. On the next frame If_fill returns true, so
        // nothing more spawns until a snap-back clears fill.
        if(!If_fill(fill)){
            if(local[1] == 1){
                if(local[2] == 1){
                    new_block1 = Instantiate(bb, this.transform.position, Quaternion.identity);
                    new_block1.transform.parent = this.transform;
                    new_block1.name = "bb";
                }
                if(local[2] == 2){
                    new_block1 = Instantiate(bg, this.transform.position, Quaternion.identity);
                    new_block1.transform.parent = this.transform;
                    new_block1.name = "bg";
                }
                if(local[2] == 3){
                    new_block1 = Instantiate(bp, this.transform.position, Quaternion.identity);
                    new_block1.transform.parent = this.transform;
                    new_block1.name = "bp";
                }
                if(local[2] == 4){
                    new_block1 = Instantiate(br, this.transform.position, Quaternion.identity);
                    new_block1.transform.parent = this.transform;
                    new_block1.name = "br";
                }
                if(local[2] == 5){
                    new_block1 = Instantiate(by, this.transform.position, Quaternion.identity);
                    new_block1.transform.parent = this.transform;
                    new_block1.name = "by";
                }
                // The flag is set even when local[2] is outside 1–5 and no prefab was created.
                fill[0] = 1;
            }
            if(local[3] == 1){
                if(local[4] == 1){
                    new_block2 = Instantiate(mb, this.transform.position, Quaternion.identity);
                    new_block2.transform.parent = this.transform;
                    new_block2.name = "mb";
                }
                if(local[4] == 2){
                    new_block2 = Instantiate(mg, this.transform.position, Quaternion.identity);
                    new_block2.transform.parent = this.transform;
                    new_block2.name = "mg";
                }
                if(local[4] == 3){
                    new_block2 = Instantiate(mp, this.transform.position, Quaternion.identity);
                    new_block2.transform.parent = this.transform;
                    new_block2.name = "mp";
                }
                if(local[4] == 4){
                    new_block2 = Instantiate(mr, this.transform.position, Quaternion.identity);
                    new_block2.transform.parent = this.transform;
                    new_block2.name = "mr";
                }
                if(local[4] == 5){
                    new_block2 = Instantiate(my, this.transform.position, Quaternion.identity);
                    new_block2.transform.parent = this.transform;
                    new_block2.name = "my";
                }
                fill[1] = 1;
            }  
            if(local[5] == 1){
                if(local[6] == 1){
                    new_block3 = Instantiate(sb, this.transform.position, Quaternion.identity);
                    new_block3.transform.parent = this.transform;
                    new_block3.name = "sb";
                }
                if(local[6] == 2){
                    new_block3 = Instantiate(sg, this.transform.position, Quaternion.identity);
                    new_block3.transform.parent = this.transform;
                    new_block3.name = "sg";
                }
                if(local[6] == 3){
                    new_block3 = Instantiate(sp, this.transform.position, Quaternion.identity);
                    new_block3.transform.parent = this.transform;
                    new_block3.name = "sp";
                }
                if(local[6] == 4){
                    new_block3 = Instantiate(sr, this.transform.position, Quaternion.identity);
                    new_block3.transform.parent = this.transform;
                    new_block3.name = "sr";
                }
                if(local[6] == 5){
                    new_block3 = Instantiate(sy, this.transform.position, Quaternion.identity);
                    new_block3.transform.parent = this.transform;
                    new_block3.name = "sy";
                }
                fill[2] = 1;              
            }
        }

		// Any left-button release sets the flag, wherever the pointer is and whichever piece was
		// dragged.
		if(Input.GetMouseButtonUp(0))
		{
			mouse = true;
		}
		if(mouse)
		{
			// A local[0] of 0 snaps the piece home at once and clears fill, which lets the next
			// dealt piece spawn its blocks. The mouse flag is cleared, so this runs once a release.
			if(local[0] == 0){
				fill =new int[3];
				this.transform.position = initial;
				mouse = false;
			}else{
				// A negative local[0] matches neither branch, so mouse stays true and the piece
				// stays where it was dropped.
				if(local[0] > 0)
				{
					// The piece moves 3 world units per second. From 1.5 units away it reaches
					// initial in about 0.5 s, and MoveTowards lands exactly on the target, so the
					// equality test ends the return.
					transform.position = Vector3.MoveTowards(transform.position, initial, 3*Time.deltaTime);
					if(this.transform.position == initial){
						mouse = false;
					}
				}
			}
		}
    }

    /// <summary>
    /// Returns true if any element equals 1, and false for an empty array.
    /// </summary>
    bool If_fill(int[] a)
    {
        bool flag = false;
        foreach (int item in a)
        {
            if (item == 1)
                flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Joins the values with a trailing space, so {1,2} becomes "1 2 ".
    /// </summary>
    string numListToString(int[] list)
    {
        string result = string.Empty;
        foreach (int num in list)
            result += num + " ";
        return result;
    }

	/// <summary>
	/// Runs as a coroutine. It keeps the grab offset between pointer and piece at the piece's
	/// screen depth, then follows the pointer once per fixed step until the left button is
	/// released.
	/// </summary>
	IEnumerator OnMouseDown()
	{
		Vector3 ScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
        Vector3 offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z));
        
		while (Input.GetMouseButton(0))
        {
            Vector3 curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, ScreenSpace.z);
            Vector3 CurPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
            transform.position = CurPosition;
            yield return new WaitForFixedUpdate();
        }
    }

}
