/*
 * Opens the shop. It sets isOpenShop so item buttons accept presses and refreshes the market UI
 * through SelectCount. It also brings Maket forward to z -6 while moving Book and both upgrade
 * panels to z 20.
 */
using UnityEngine;

public class StartScene_OpenMaket : MonoBehaviour {
    public GameObject Button_Down;
    public GameObject Maket;
    public GameObject Book;
    public GameObject sl;
    public GameObject StarLevelUp;
    public GameObject LevelUp;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x,
         Button_Down.transform.localPosition.y, -1.5f);
    }
    void OnMouseUp()
    {
        Global.isOpenShop = true;
        // Refreshed before the panel moves forward, so it opens with current data.
        sl.GetComponent<SelectCount>().UpdateMarketUI();
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x,
            Button_Down.transform.localPosition.y, -0.5f);
        Maket.transform.localPosition = new Vector3(Maket.transform.localPosition.x,
           Maket.transform.localPosition.y, -6);
        Book.transform.localPosition = new Vector3(Book.transform.localPosition.x,
       Book.transform.localPosition.y, 20);
        StarLevelUp.transform.localPosition = new Vector3(StarLevelUp.transform.localPosition.x,
         StarLevelUp.transform.localPosition.y, 20f);
        LevelUp.transform.localPosition = new Vector3(LevelUp.transform.localPosition.x,
     LevelUp.transform.localPosition.y, 20);

    }
}
