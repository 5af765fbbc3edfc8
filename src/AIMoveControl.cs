/*
 * Steers the object automatically: every frame it works out which two perpendicular turns are open
 * from the current heading, and after a random delay it picks one and turns through
 * MoveForDirection. The shared list forwards is rebuilt before each timer check. The fields time
 * and randMoveTimeInterval form a countdown that RandMove restarts after every turn. Passing
 * GameScene's map.border snaps the object back onto the edge and forces an immediate turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIMoveControl : MonoBehaviour {
	MoveForDirection mforDirection;
    GameScene gameScene;
	float time = 0;  //保存时间
	float updateTime;
	/// <summary>
	/// Starts at 0.2 s, so the first turn comes soon after start; each turn then replaces it with a
	/// random delay.
	/// </summary>
	float randMoveTimeInterval = 0.2f;//随机移动间隔时间

	/// <summary>
	/// Holds only turns at right angles to the heading, never straight on or reverse; it is left
	/// empty when the heading is none of the four axes.
	/// </summary>
	List<Vector3> forwards = new List<Vector3>();


	// Use this for initialization
	void Start () {
		mforDirection = this.gameObject.GetComponent <MoveForDirection>();
        // Requires the main camera to carry a GameScene whose map.border bounds the play area.
        gameScene = Camera.main.GetComponent<GameScene>();
	}
	
	// Update is called once per frame
	void Update () {
		// The list is refreshed before the timer check so that RandMove always picks from the
		// current heading.
		UpdateMoveForwards ();
		if (IsUpdate ()) {
			RandMove ();
		}
	}

    //AI在随机数时间触发移动
	bool IsUpdate(){
		time+=Time.deltaTime;
		if (time >= randMoveTimeInterval) {
			time=0;
			return true;
		}
		return false;
	}

    //获取AI可移动的方向
	void UpdateMoveForwards (){
		forwards.Clear ();
		// Unity's Vector3 equality tolerates tiny float error. Moving up past the border snaps y
		// onto it, with z pinned at -0.6, and turns at once without waiting for the timer.
		if (this.gameObject.transform.forward == new Vector3 (0f, 1f, 0f)) {
						if (this.gameObject.transform.position.y > gameScene.map.border) {
							this.gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, gameScene.map.border, -0.6f);
								forwards.Add (new Vector3 (1f, 0f, 0f));
								forwards.Add (new Vector3 (-1f, 0f, 0f));
								RandMove ();
						} else {
								forwards.Add (new Vector3 (1f, 0f, 0f));
								forwards.Add (new Vector3 (-1f, 0f, 0f));
						}
				}
				
				if (this.gameObject.transform.forward == new Vector3 (0f, -1f, 0f)) {
						// Uses the absolute y, so any y beyond the border in either sign snaps to
						// -border while heading down.
						if (Mathf.Abs (this.gameObject.transform.position.y) > gameScene.map.border) {
							this.gameObject.transform.position = new Vector3 (this.gameObject.transform.position.x, -gameScene.map.border, -0.6f);
								forwards.Add (new Vector3 (-1f, 0f, 0f));
								forwards.Add (new Vector3 (1f, 0f, 0f));
								RandMove ();
						} else {
								forwards.Add (new Vector3 (1f, 0f, 0f));
								forwards.Add (new Vector3 (-1f, 0f, 0f));
						}
				}
				
				if (this.gameObject.transform.forward == new Vector3 (-1f, 0f, 0f)) {
						if (Mathf.Abs (this.gameObject.transform.position.x) > gameScene.map.border) {
							this.gameObject.transform.position = new Vector3 (-gameScene.map.border, this.gameObject.transform.position.y, -0.6f);
								forwards.Add (new Vector3 (0f, 1f, 0f));
								forwards.Add (new Vector3 (0f, -1f,0f));
								RandMove ();
						} else {
								forwards.Add (new Vector3 (0f, 1f, 0f));
								forwards.Add (new Vector3 (0f, -1f, 0f));
						}
				}
				
				if (this.gameObject.transform.forward == new Vector3 (1f, 0f, 0f)) {
						if (this.gameObject.transform.position.x > gameScene.map.border) {
							this.gameObject.transform.position = new Vector3 (gameScene.map.border, this.gameObject.transform.position.y, -0.6f);
								forwards.Add (new Vector3 (0f, -1f, 0f));
								forwards.Add (new Vector3 (0f, 1f, 0f));
								RandMove ();
						} else {
								forwards.Add (new Vector3 (0f, 1f, 0f));
								forwards.Add (new Vector3 (0f, -1f, 0f));
						}
				}
		}
	
	//随机移动
	void RandMove(){
		if (forwards.Count == 0) {
			return;				
		}
		int rand = 0;
		// Next(1, Count+1) yields 1 to Count, and minus one gives an index; with 2 entries, index
		// 0 or 1. A single entry keeps index 0.
		if (forwards.Count > 1) {
						rand = GameInterface.rand.Next (1, forwards.Count + 1);
						rand--;
				}
			Move (forwards [rand]);
		// Every turn, forced border turns included, restarts the countdown with a fresh delay.
		UpdateMoveTimeInterval ();
	}

	//更新下次移动的时间
	void UpdateMoveTimeInterval (){
		time = 0;
		randMoveTimeInterval = GetRandTime();
	}
	
	float GetRandTime(){
				// Maps a random draw to a fixed delay in seconds; for example a draw of 8 waits
				// 3.2 s before the next turn.
				switch (GameInterface.rand.Next (1, 10)) {
				case 1:
						return 1.0f;
				case 2:
						return 0.5f;
				case 3:
						return 0.1f;
				case 4:
						return 0.2f;
				case 5:
						return 1.5f;
				case 6:
						return 0.8f;
				case 7:
						return 0.3f;
				case 8:
						return 3.2f;
				case 9:
						return 2.5f;
				case 10:
						return 5.8f;
				default:
						return 0;
				}
		}
		
		void Move(Vector3 forward){
				// Exact comparisons work here because forwards only ever holds exact 0 and ±1
				// components.
				if (forward.x == 0 && forward.y == 1) {
						mforDirection.Up ();
				} else if (forward.x == 1 && forward.y == 0) {
						mforDirection.Right ();
				} else if (forward.x == 0 && forward.y == -1) {
						mforDirection.Down ();
				} else if (forward.x == -1 && forward.y == 0) {
						mforDirection.Left ();
				}
		}
}
