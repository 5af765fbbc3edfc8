/*
 * Picks drop items at random by weight. Start turns each weight into a running-total threshold
 * kept in a DropWeights entry. GetItem rolls below the total and returns the first entry whose
 * threshold is above the roll.
 */
using UnityEngine;
using System.Collections.Generic;


public class DropManager : MonoBehaviour {

    public List<DropItem> itemlist = new List<DropItem>();
    public List<DropWeights> weights = new List<DropWeights>();
    DropWeights notDrop = null ;
    private int allWeights = 0 ;
	// Use this for initialization
	void Start () {
        InitWeights();
    }


    private void InitWeights()
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            allWeights = allWeights + itemlist[i].dropWeights;
            DropWeights dw = new DropWeights(itemlist[i]);
            // Thresholds are cumulative: weights 5, 3 and 2 give 5, 8 and 10, so a roll of 6
            // selects the second item.
            dw.UpdateData(i + 1, allWeights);
            weights.Add(dw);
        }
    }

    public DropItem GetItem()
    {
        // Next(allWeights) yields 0 to allWeights - 1. With a zero total it returns 0 and no entry
        // matches, so the result is null.
        int itemRate = GameInterface.rand.Next(allWeights);
        for(int i = 0 ;i < weights.Count ; i++)
        {
            if(weights[i].isDrop(itemRate))
            {
                return weights[i].dropItem;
            }
        }


        return null ;
    }

    public DropItem GetItem(float f)
    {

        if(f >= 1)
        {
            return null;
        }



        if (notDrop == null)
        {
            for (int i = 0; i < weights.Count; i++)
            {
                if (weights[i].dropItem.type == ItemType.nothing)
                {
                    notDrop = weights[i];
                }
                
            }
        }

        // The nothing entry's threshold becomes f of the total, e.g. 0.3 of 100 gives 30. A roll
        // under 30 returns it unless an earlier entry already covers that roll.
        notDrop.ratept = (int)(f * allWeights);


        int itemRate = GameInterface.rand.Next(allWeights);
        for (int i = 0; i < weights.Count; i++)
        {
            if (weights[i].isDrop(itemRate))
            {
                return weights[i].dropItem;
            }
        }
        return null;
    }

    public void DelDropItem(int id)
    {
        for (int i = 0; i < weights.Count; i++)
        {
            if (weights[i].dropItem.IsMe(id))
            {
                // A zero threshold never matches, so this item's roll range passes to the next
                // entry in the list.
                weights[i].ratept = 0 ;
                break;
            }
        }
    }

    public void AddDropItem(int id)
    {
        for (int i = 0; i < weights.Count; i++)
        {
            if (weights[i].dropItem.IsMe(id))
            {
                weights[i].ratept = weights[i].yuanshipt;
                break;
            }
        }
    }
}
