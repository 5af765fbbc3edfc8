/*
 * Builds the hero strip at start: for each object tagged selectHero, whose name must be a hero id,
 * it instantiates the "_C" resource if the player owns that id and the "_BW" one otherwise,
 * parents it under the object tagged SelectHeros at the placeholder's local position, and stores
 * it in dictHeros. SelectHerosRight reads dictHeros every frame to rescale the heroes.
 */
using UnityEngine;
using System.Collections.Generic;


public class StartMap : MonoBehaviour {
    /// <summary>
    /// 选择的英雄列表
    /// </summary>
    private GameObject[] selectHeroList;
    /// <summary>
    /// 选择的英雄
    /// </summary>
    private GameObject selectHeros;
    
    /// <summary>
    /// 英雄信息字典
    /// </summary>
    public Dictionary<int, GameObject> dictHeros = new Dictionary<int, GameObject>();

    // Use this for initialization
    void Start () {
        //获取带有“selectHero”标签的所有物体
        selectHeroList = GameObject.FindGameObjectsWithTag("selectHero");

        //获取带有“SelectHeros”标签的物体,及选择的英雄
        selectHeros = GameObject.FindGameObjectWithTag("SelectHeros");

        // Nothing is built without both tagged objects and at least one owned hero, which leaves
        // dictHeros empty.
        if (selectHeroList != null && selectHeros != null && Global.playerData != null && Global.playerData.herosList.Count > 0) {
            for(int i = 0; i < selectHeroList.Length; i++){
                bool enable = false;
                // A placeholder whose name is not an integer throws FormatException here.
                int heroId = int.Parse(selectHeroList[i].name);
                // These two ids get no instance and no dictHeros entry.
                if (heroId == 110106 || heroId == 110108)
                    continue;
                for (int j = 0; j < Global.playerData.herosList.Count; j++) {
                    if (heroId == Global.playerData.herosList[j].id) {
                        enable = true;
                        break;
                    }
                }
                //如果解锁，加载有色的英雄
                if (enable){
                    GameObject goCell = Instantiate(Resources.Load(heroId.ToString() + "_C")) as GameObject;
                    goCell.transform.parent = selectHeros.transform;
                    goCell.transform.localPosition = selectHeroList[i].transform.localPosition;
                    // Add throws ArgumentException if two placeholders share the same name.
                    dictHeros.Add(heroId, goCell);
                } else{ //如果未解锁，加载灰色的英雄
                    GameObject goCell = Instantiate(Resources.Load(heroId.ToString() + "_BW")) as GameObject;
                    goCell.transform.parent = selectHeros.transform;
                    goCell.transform.localPosition = selectHeroList[i].transform.localPosition;
                    dictHeros.Add(heroId, goCell);
                }
            
            }
           
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    
}
