/*
 * On press, stores this button's hero ID as the current selection and redraws the hero panel.
 */
using UnityEngine;

public class StartScene_Button_SelectHero : MonoBehaviour
{
    public int selectHeroId;
    public GameObject sc;

    void OnMouseDown()
    {
        Global.selectHeroId = selectHeroId;
        sc.GetComponent<SelectCount>().FlashUI_StartScene_SelectHero();
    }
}
