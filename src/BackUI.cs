/*
 * Scales a UI root to the screen height each frame, shows a banner ad on start except in LoadMap,
 * and uses a fixed 0.75 scale on tall screens outside three menu scenes.
 */
using UnityEngine;

public class BackUI : MonoBehaviour {

	float heightScale;
	
	/// <summary>
    /// 游戏背景实际高
	/// </summary>
	public float height = 640;

	// Use this for initialization
	void Start () {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LoadMap") {
			return;
			
		}
		ExampleScript.instance.ShowAd(MyAdType.banner广告);

		
	}
	
	// Update is called once per frame
	void Update () {
	
        ChangeBackUI();
	}

    //改变界面大小到全屏大小
	void ChangeBackUI(){
		string levelName = Application.loadedLevelName;
		// E.g. height 480 gives 0.75; height 1280 in startMap gives 2.0.
		if (Screen.height > height) {
						if(levelName != "LoadMap" && levelName != "startMap"  && levelName != "WaitMap"){
							this.gameObject.transform.localScale = new Vector3 (0.75f, 0.75f, 1);			
				} else {
			heightScale = (float)System.Math.Round(Screen.height/height,3);			
						this.gameObject.transform.localScale = new Vector3 (heightScale, heightScale, 1);		
				}
		} else {
			heightScale = (float)System.Math.Round(Screen.height/height,3);			
			this.gameObject.transform.localScale = new Vector3 (heightScale, heightScale, 1);		
		}


	} 

}
