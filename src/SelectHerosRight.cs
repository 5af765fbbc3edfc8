/*
 * Right arrow for the hero strip: taps slide it 1.7 units right and step selectCount down,
 * wrapping from x 0 to x -11.9 and id 110108. Every frame it also rescales the strip's heroes,
 * drawing the selected id at scale 8 when dictHeros has it and the rest at 4.
 */
using UnityEngine;

public class SelectHerosRight : MonoBehaviour {

    public GameObject selectheros;
    public GameObject selectCount;
    public GameObject startMap;

	// Use this for initialization
	void Start () {
	
	}
    

    void OnMouseDown()
    {
        // Only the start position x 0 passes this test; -11.9 is where seven 1.7-unit steps from 0
        // end.
        if (selectheros.transform.localPosition.x > -1.7) {
            selectheros.transform.localPosition = new Vector3(-11.9f, 0, -1);
            selectCount.GetComponent<SelectCount>().selectCount = 110108;
        } else {
            selectheros.transform.localPosition = new Vector3(selectheros.transform.localPosition.x + 1.7f, 0, -1);
            selectCount.GetComponent<SelectCount>().selectCount--;
        }
        
    
        
    }

    void Update()
    {
        ShowHero();
    }
    private void ShowHero(){
        SelectCount selection = selectCount.GetComponent<SelectCount>();
        StartMap startMapScript = startMap.GetComponent<StartMap>();//获取StartMap组件

        if (startMapScript.dictHeros.ContainsKey(selection.selectCount))
        { 
            GameObject selectedHero = startMapScript.dictHeros[selection.selectCount];
            selectedHero.transform.localScale = new Vector3(8.0f, 8.0f, 1.0f);
        }
        
        for(int i = 110101; i < 110109; i++){
            // 110106 and 110108 are skipped because StartMap never adds them to dictHeros; every
            // other id from 110101 to 110108 must be present or the lookup throws.
            if (i == selection.selectCount || i == 110106 || i == 110108) {
                continue;
            }
            startMapScript.dictHeros[i].transform.localScale = new Vector3(4.0f, 4.0f, 1.0f);
        }
    }
}
