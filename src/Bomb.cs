using UnityEngine;

/// <summary>
/// Spawns an explosion prefab at the target and removes it after delTime seconds.
/// </summary>
public class Bomb : AttackEffect {

    /// <summary>
    /// 特效预设
	/// </summary>
	public GameObject obj;

    /// <summary>
    /// 持续时间
	/// </summary>
	int delTime = 3;

	GameObject effect;
	float saveTime;

	public override void StartDo (GameObject go){
		// Each effect is removed delTime seconds after it spawns; the field keeps only the latest.
		effect = GameObject.Instantiate(obj);
		effect.transform.position = go.transform.position;
		effect.AddComponent<TimerClear>().time = delTime;
		saveTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (effect != null) {
			saveTime+=Time.deltaTime;
			// Time is counted only while the effect exists, starting from the first frame after it
			// spawns.
			if(saveTime >= delTime){
				saveTime= 0;
				Object.Destroy (effect);
			}
		}
	}
}
