/*
 * When target is within 3 units in x/y, moves toward it at 2 units per second and leaves z
 * unchanged. f3 keeps the last step.
 */
using UnityEngine;

public class RunTo : MonoBehaviour
{
    public GameObject target;
    public Vector3 f3;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (target != null)
        {
            if (Vector2.Distance(target.transform.position, this.gameObject.transform.position) < 3)
            {
                Vector2 v = (target.transform.position - this.gameObject.transform.position);
                // Example: with a deltaTime of 0.02 the step is 0.04 along the unit direction.
                Vector2 d = v.normalized * Time.deltaTime * 2f;
                f3 = new Vector3(d.x, d.y, 0);
                this.gameObject.transform.position = this.gameObject.transform.position + f3;
            }
           
        }



    }
}
