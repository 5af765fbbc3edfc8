/*
 * Ok shows an ad of the given type and hides the jump-map dialog. Cancel calls PlayStop's Play,
 * then GameOver on the main camera's GameScene.
 */
using UnityEngine;

public class JumpMapDialog : MonoBehaviour {

    public void Ok()
    {
        ExampleScript.instance.ShowAd(MyAdType.结算双倍奖励);
        BattleMapUI.instance.HideJumpMapDialog();
    }
    public void Cancel()
    {
        PlayStop.instance.Play();
        Camera.main.GetComponent<GameScene>().GameOver();
    }
}
