/*
 * Pressing moves Back_Start_Down to z -1.5. Releasing moves it back to z 20, reports login
 * success, and only then loads the "startMap" scene.
 */
using UnityEngine;

public class LoadScene_EnterStartMap : MonoBehaviour {

    public GameObject Back_Start_Down;

	void Start () {
	
	}

    void OnMouseDown()
    {
        Back_Start_Down.transform.localPosition = new Vector3(Back_Start_Down.transform.localPosition.x, Back_Start_Down.transform.localPosition.y, -1.5f);
    }

    void OnMouseUp()
    {
        Back_Start_Down.transform.localPosition = new Vector3(Back_Start_Down.transform.localPosition.x, Back_Start_Down.transform.localPosition.y, 20f);

        TalkingDataHelper.LoginSuccess();
        Application.LoadLevel("startMap");
    }
}
