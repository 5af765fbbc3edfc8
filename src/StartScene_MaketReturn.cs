/*
 * Closes the shop by clearing isOpenShop, so item buttons ignore presses. It also moves Maket back
 * to z 20 and Book to z -1, undoing StartScene_OpenMaket.
 */
using UnityEngine;

public class StartScene_MaketReturn : MonoBehaviour {
    public GameObject Button_Down;
    public GameObject Maket;
    public GameObject Book;
    


	// Use this for initialization
	void Start () {
	
	}

    void OnMouseDown()
    {
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x,
          Button_Down.transform.localPosition.y, -1.5f);
    }
    void OnMouseUp()
    {
        if (Global.isOpenShop)
        {
            Global.isOpenShop = false;
        }
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x,
            Button_Down.transform.localPosition.y, -0.5f);
        Maket.transform.localPosition = new Vector3(Maket.transform.localPosition.x,
           Maket.transform.localPosition.y, 20f);
        Book.transform.localPosition = new Vector3(Book.transform.localPosition.x,
       Book.transform.localPosition.y, -1f);

    }
}
