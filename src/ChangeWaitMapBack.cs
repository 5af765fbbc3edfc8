/*
 * Once at Start, sets the renderer's material to the first entry in materialList whose name equals
 * Global.nextScene; with no match the material is left as it was.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangeWaitMapBack : MonoBehaviour {

    public List<Material> materialList = new List<Material>();
    // Use this for initialization
    void Start () {
        for (int i = 0; i < materialList.Count; i++)
        {
            if (materialList[i].name == Global.nextScene)
            {

                GetComponent<Renderer>().material = materialList[i];
                break;
            }
        }

    }
    

}
