/*
 * Left arrow for the hero strip: each tap slides the strip 1.7 units left and steps selectCount
 * up, and once x reaches -11 or less the next tap snaps it back to x 0 and id 110101.
 */
using UnityEngine;

public class SelectHerosLeft : MonoBehaviour {

    public GameObject selectheros;
    public GameObject selectCount;


	// Use this for initialization
	void Start () {
	
	}

    void OnMouseDown()
    {
        if (selectheros.transform.localPosition.x <= -11) {
            selectheros.transform.localPosition = new Vector3(0, 0, -1);
            selectCount.GetComponent<SelectCount>().selectCount = 110101;

        } else {
            selectheros.transform.localPosition = new Vector3(selectheros.transform.localPosition.x - 1.7f, 0, -1);
            selectCount.GetComponent<SelectCount>().selectCount++;
        }

    }
}
