/*
 * At Start, chooses the material whose name equals Global.nextScene. It moves the matching oldmap
 * entry to z 0.4 and the others to 20, and the paired JieShao entry to -1 and the others to 2.
 * Update then scrolls that material's texture sideways.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollingByOffset : MonoBehaviour
{

    public float _Speed;
    public GameObject[] oldmap;
    public GameObject[] JieShao;
    public List<Material> materialList = new List<Material>();
    private Material _ScrollMaterial;


    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < materialList.Count; i++)
        {
            // With no matching name, the renderer keeps its current material.
            if (materialList[i].name == Global.nextScene)
            {
                this.GetComponent<Renderer>().material = materialList[i];
               break;
            }
        }

        // Renderer.material returns this renderer's own instance, so the offset changes affect
        // only this object.
        _ScrollMaterial = GetComponent<Renderer>().material;
        for (int i = 0; i < oldmap.Length; i++)
        {
            oldmap[i].transform.localPosition = new Vector3(oldmap[i].transform.localPosition.x, oldmap[i].transform.localPosition.y, 20f);
            if (oldmap[i].name == Global.nextScene)
            {
                oldmap[i].transform.localPosition = new Vector3(oldmap[i].transform.localPosition.x, oldmap[i].transform.localPosition.y, 0.4f);
            }
        }

        for (int i = 0; i < JieShao.Length; i++)
        {
            JieShao[i].transform.localPosition = new Vector3(JieShao[i].transform.localPosition.x, JieShao[i].transform.localPosition.y, 2f);
            // JieShao entries are matched by index against oldmap names, so JieShao must not be
            // longer than oldmap.
            if (oldmap[i].name == Global.nextScene)
            {
                JieShao[i].transform.localPosition = new Vector3(JieShao[i].transform.localPosition.x, JieShao[i].transform.localPosition.y, -1f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The offset comes from total scaled time, not a running sum. Example: _Speed 0.1 at 5
        // seconds gives an offset of 0.5.
        _ScrollMaterial.mainTextureOffset = new Vector2(_Speed * Time.time, 0);
    }
}
