/*
 * Closes the level and star panels. It clears both upgrade flags so the level and star buttons
 * ignore presses, then moves LevelUpBack to z 20.
 */
using UnityEngine;

public class StartScene_LevelUp_Retuen : MonoBehaviour {
    public GameObject Return_Down;
    public GameObject LevelUpBack;
    public GameObject SetActiveGameObject;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        Return_Down.transform.localPosition = new Vector3(Return_Down.transform.localPosition.x,
          Return_Down.transform.localPosition.y, -1.5f);
    }
    void OnMouseUp()
    {
        // Both flags are cleared, since this button serves whichever panel was open.
        if (Global.isLevelUpStar)
        {
            Global.isLevelUpStar = false;
        }
        if (Global.isLevelUp)
        {
            Global.isLevelUp = false;
        }

        Return_Down.transform.localPosition = new Vector3(Return_Down.transform.localPosition.x,
            Return_Down.transform.localPosition.y, -0.5f);

        LevelUpBack.transform.localPosition = new Vector3(LevelUpBack.transform.localPosition.x,
            LevelUpBack.transform.localPosition.y, 20f);
        // SetActiveGameObject is optional; when assigned it is deactivated.
        if (SetActiveGameObject != null)
        {
            SetActiveGameObject.SetActive(false);
        }
    }
}
