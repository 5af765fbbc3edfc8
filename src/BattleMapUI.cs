/*
 * Scene-wide singleton that hides the jump-map dialog on start and exposes calls to show or hide
 * it.
 */
using UnityEngine;

public class BattleMapUI : MonoBehaviour {
	
	/// <summary>
    /// 跳转地图对话框
	/// </summary>
	public JumpMapDialog JumpMapDialog;

	public static BattleMapUI instance = null;
	
	/// <summary>
	/// Set in Awake so that other scripts' Start can use instance.
	/// </summary>
	void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		JumpMapDialog.gameObject.SetActive (false);
	}
	
	//跳转地图对话框
	public void ShowJumpMapDialog(){
		JumpMapDialog.gameObject.SetActive (true);
	}
	
	public void HideJumpMapDialog(){
		JumpMapDialog.gameObject.SetActive (false);
	}
}
