/*
 * On entering a battle map it closes the banner, flags it for showing, and in Map12 or Map21
 * pauses play for an interstitial, resuming if none shows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BattleMap : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ExampleScript.instance.MyCloseBanner ();
		ExampleScript.instance.isShowBanner = true;
		Scene scene =  SceneManager.GetActiveScene();
		if (scene.name == "Map12" ||scene.name== "Map21") {
			PlayStop.instance.Stop();
			if(!ExampleScript.instance.ShowAd(MyAdType.界面切换弹窗)){
				PlayStop.instance.Play();	
			}
		}
	}
	
}
