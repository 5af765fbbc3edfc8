/*
 * Holds one drop entry's roll threshold. isDrop is true for rolls below ratept, and yuanshipt
 * keeps the value set by UpdateData so that a zeroed threshold can be restored.
 */
using UnityEngine;

public class DropWeights {



    public int ratept = 0;
    public int yuanshipt = 0;
    public int dropID = 0;
    public DropItem dropItem = null ;
    public DropWeights(DropItem di)
    {
        dropItem = di;
    }


    public bool isDrop(int rate)
    {
        if(rate < ratept)
        {
            return true;
        }
        return false;
    }


    public void UpdateData(int id,int upweights)
    {
        dropID = id;
        ratept = upweights;
        yuanshipt = upweights;
    }
}
