using UnityEngine;

public class Hot_point : MonoBehaviour {
	public float texture;
	public int speed=5;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Turns speed degrees per frame; at 60 fps, 5 gives 300°/s.
		transform.Rotate (Vector3.forward * speed);
	}
}
