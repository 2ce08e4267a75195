using UnityEngine;

/// <summary>
/// Instantiate names clones "&lt;prefab&gt;(Clone)", so the name decides how long each sound object
/// lives.
/// </summary>
public class music_selfdestory : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if(name=="Music_pass(Clone)")
        {
            Destroy(gameObject,0.8f);
        }
         if(name=="Music_crash(Clone)")
        {
            Destroy(gameObject,2.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
