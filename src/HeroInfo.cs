/*
 * Inspector data for one hero: an id and two int arrays, levelID and levelUpMoney.
 */
using UnityEngine;

public class HeroInfo : MonoBehaviour {
    public int id;
    public int[] levelID;
    public int[] levelUpMoney;  
}
