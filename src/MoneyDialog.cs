/*
 * Ok shows an ad through ExampleScript.instance, and Cancel closes the dialog through
 * StartMapDialog.instance.
 */
using UnityEngine;

public class MoneyDialog : MonoBehaviour {
 
	public void Ok()
    {
        ExampleScript.instance.ShowAd(MyAdType.奖励小额金币);
    }

    public void Cancel()
    {
        StartMapDialog.instance.HideMoneyDialog();
    }
}
