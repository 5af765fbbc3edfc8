/*
 * After an object has existed five seconds, fades it out and then destroys it; setting isDead
 * stops all of this.
 */
using UnityEngine;

public class DelItem : MonoBehaviour {

    public float time = 0 ;

    public bool isDead = false;

    public float a = 1;
    // Use this for initialization
    void Start () {

    }
    
    // Update is called once per frame
    void Update () {
        if(isDead)
        {
            return;
        }
        time += Time.deltaTime;
        if (time >= 5f)
        {
            if (a > 0.1f)
            {
                // Subtracting a times deltaTime shrinks alpha by a fraction of itself each frame,
                // so from 1 it reaches 0.1 after roughly 2.3 seconds.
                GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, a -= a*Time.deltaTime);
            }
            else {
                Destroy(gameObject);
            }
        }


    }
}
