/*
 * Describes one drop entry; IsMe compares an id with the item's name, which must parse as an
 * integer.
 */
using UnityEngine;


public class DropItem : MonoBehaviour {
    public ItemType type = ItemType.gold;   // 类型
    public GameObject item ;            //掉落物品
    public int dropWeights = 0 ;    //这个物品的掉落权重

    public bool IsMe(int id)
    {
        if(item != null && int.Parse(item.name) == id)
            return true;
        return false;
    }


}
