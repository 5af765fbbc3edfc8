/*
 * Holds the start map's money and skill dialogs through a static instance and hides both in Start.
 * ExampleScript hides the money dialog after paying its reward.
 */
using UnityEngine;

public class StartMapDialog : MonoBehaviour
{
    public static StartMapDialog instance = null;

    public GameObject moneyDialog;
    public GameObject skillDialog;

    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        moneyDialog.SetActive(false);
        skillDialog.SetActive(false);
    }

    public void ShowMoneyDialog()
    {
        moneyDialog.SetActive(true);
    }
    public void HideMoneyDialog()
    {
        moneyDialog.SetActive(false);
    }

    public void ShowSkillDialog(StartScene_Button_StarUp startScene_Button_StarUp)
    {
        skillDialog.SetActive(true);
        // Hands the pressed star-up button to SkillDialog so the dialog can act on that button.
        skillDialog.GetComponent<SkillDialog>().startScene_Button_StarUp = startScene_Button_StarUp;
    }
    public void HideSkillDialog()
    {
        skillDialog.SetActive(false);
    }
    public bool IsShowSkillDialog()
    {
        return skillDialog.gameObject.activeInHierarchy;
    }
}
