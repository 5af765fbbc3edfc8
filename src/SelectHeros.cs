using UnityEngine;

/// <summary>
/// Holds the current carousel index, reset to 0 when the scene starts.
/// </summary>
public class SelectHeros : MonoBehaviour {

    public int nowIndex;

	// Use this for initialization
	void Start () {
        nowIndex = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
