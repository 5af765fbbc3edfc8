/*
 * Enters the wait scene with the selected hero as the only party member. The hero starts at level
 * 1 and rank 1, then takes the saved level and rank of the first saved hero with the same ID.
 * Entry is refused with a dialog if no saved hero matches or that hero is locked.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartScene_EnterWaitScene : MonoBehaviour
{

    public GameObject Back_Start_Down;

    void Start()
    {

    }

    void OnMouseDown()
    {
        Back_Start_Down.transform.localPosition = new Vector3(Back_Start_Down.transform.localPosition.x,
         Back_Start_Down.transform.localPosition.y, -1.5f);

    }
    void OnMouseUp()
    {
        Back_Start_Down.transform.localPosition = new Vector3(Back_Start_Down.transform.localPosition.x,
            Back_Start_Down.transform.localPosition.y, -0.5f);
        // The party list is replaced before the unlock check, so a refused attempt leaves it
        // empty.
        Global.currentHerosList = new List<Hero>();
        Hero hero = new Hero();
        hero.id = Global.selectHeroId;
        hero.level = 1;
        hero.starLevel = 1;
        bool isCanUse = false;
        for (int i = 0; i < Global.playerData.herosList.Count; i++)
        {
            if (Global.playerData.herosList[i].id == hero.id)
            {
                hero.level = Global.playerData.herosList[i].level;
                hero.starLevel = Global.playerData.herosList[i].starLevel;
                // Only the first saved entry with this ID is checked.
                if (Global.playerData.herosList[i].isLocked == false)
                {
                    isCanUse = true;
                }
                break;
            }
        }
        if (!isCanUse)
        {
            GameInterface.ShowDialog("此英雄未解锁", null, null, true, -90);
            return;
        }
        Global.currentHerosList.Add(hero);
        // The ID list holds the same single hero as the party list, and both must be set before
        // WaitMap loads.
        Global.currentHerosIdList = new List<int>();
        Global.currentHerosIdList.Add(Global.selectHeroId);

        Application.LoadLevel("WaitMap");
    }
}
