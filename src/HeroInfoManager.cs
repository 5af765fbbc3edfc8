using UnityEngine;

public class HeroInfoManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
        // Keeps this object alive when scenes change.
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
