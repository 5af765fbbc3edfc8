/*
 * Press-and-release button that opens the tutorial. Pressing moves Back_Down to z -1.5 for the
 * pressed look. Releasing moves it to z 20 and brings Back and Teach to z -6, the same depth
 * OpenTeach uses.
 */
using UnityEngine;

public class LoadScene_Teach : MonoBehaviour {
    public GameObject Back_Down;

    public GameObject Back;
    public GameObject Teach;
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnMouseDown()
    {
        Back_Down.transform.localPosition = new Vector3(Back_Down.transform.localPosition.x, Back_Down.transform.localPosition.y, -1.5f);
    }
    private void OnMouseUp()
    {
        Back_Down.transform.localPosition = new Vector3(Back_Down.transform.localPosition.x, Back_Down.transform.localPosition.y, 20.0f);

        Back.transform.localPosition = new Vector3(Back.transform.localPosition.x, Back.transform.localPosition.y, -6.0f);
        Teach.transform.localPosition = new Vector3(Teach.transform.localPosition.x, Teach.transform.localPosition.y, -6.0f);
    }
}
