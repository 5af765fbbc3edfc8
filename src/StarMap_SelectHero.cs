/*
 * Tappable hero slot on the star map. On start it checks whether HeroId is in
 * Global.playerData.herosList, moves heroBlack to z -0.6 when it is not, and, if HeroId is the
 * current Global.selectHeroId, marks the slot and refreshes the SelectCount panel. Tapping an
 * unlocked slot makes its id the current selection and runs the same refresh.
 */
using UnityEngine;

public class StarMap_SelectHero : MonoBehaviour {

    public GameObject selectCount;
    public GameObject currentSelectHero;
    public GameObject heroBlack;
    /// <summary>
    /// Full hero id, compared directly with the ids in herosList and Global.selectHeroId.
    /// </summary>
    public int HeroId;//该物体对应的ID，看自己需求定义
    private bool enable;//标记该id英雄是否解锁
    
	// Use this for initialization
	void Start () {
        enable = false;
        for (int i = 0; i < Global.playerData.herosList.Count; i++) {
            if (HeroId == Global.playerData.herosList[i].id) {
                enable = true;
                break;
            }
        }
        if (!enable) {
            heroBlack.transform.localPosition = new Vector3(heroBlack.transform.localPosition.x, heroBlack.transform.localPosition.y, -0.6f);            
        }

        if (Global.selectHeroId == HeroId) {            
            currentSelectHero.transform.localPosition = new Vector3(currentSelectHero.transform.localPosition.x, currentSelectHero.transform.localPosition.y, -4);
            Global.UpdateCurrentHero();
            UpdatePropertyUI();
        }
	}

    void OnMouseDown()
    {
        // Locked heroes ignore taps, so a locked id is never written to Global.selectHeroId.
        if (enable) {
            selectCount.GetComponent<SelectCount>().selectCount = HeroId;
            selectCount.GetComponent<SelectCount>().FlashUI();
            currentSelectHero.transform.localPosition = new Vector3(currentSelectHero.transform.localPosition.x, currentSelectHero.transform.localPosition.y, -4);
            // Global.selectHeroId must be set before the refresh, because
            // FlashUI_StartScene_SelectHero derives its index from it and replaces the full id
            // written to selectCount above.
            Global.selectHeroId = HeroId;
            Global.UpdateCurrentHero();
            UpdatePropertyUI();
        }
    }


    void UpdatePropertyUI()
    {
        selectCount.GetComponent<SelectCount>().FlashUI_StartScene_SelectHero();
    }
}
