using UnityEngine;

/// <summary>
/// Stretches the background to the screen each frame.
/// </summary>
public class Back : MonoBehaviour {
	
	/// <summary>
    /// 游戏背景实际宽
	/// </summary>
	public float width;

    /// <summary>
    /// 游戏背景实际高
	/// </summary>
	public float height;

	float widthScale;
	float heightScale;

    /// <summary>
    /// 改变相机大小
	/// </summary>
	public bool ChangeCameraSize = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		ChangeBackGround ();
	}

    //改变背景到全屏大小
	void ChangeBackGround(){
		// Example: a 1280 pixel wide screen over a 640 wide background gives a scale of 2.0,
		// rounded to 3 decimals.
		widthScale = (float)System.Math.Round(Screen.width/width,3);
		heightScale = (float)System.Math.Round(Screen.height/height,3);
		this.gameObject.transform.localScale = new Vector3 (widthScale,heightScale,1);
        if (ChangeCameraSize)
        {
            // Orthographic size is half the view height, so this maps 100 screen pixels to one
            // world unit.
            Camera.main.orthographicSize = (float)( Screen.height / 200.0);
        }
	}
}
