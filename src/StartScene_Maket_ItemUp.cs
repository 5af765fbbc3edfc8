/*
 * Upgrades one shop item, chosen by ItemId, through HttpManager's Send_1006. OnMouseDown arms the
 * request only while the shop is open and the item is below level 5. Update sends it, then redraws
 * this item's stars and the hero panel once it completes.
 */
using UnityEngine;

public class StartScene_Maket_ItemUp : MonoBehaviour {
    
    public GameObject Button_Down;
    public int ItemId;
    public GameObject[] star;
    private HttpManager httpManager;
    public GameObject sc;
	// Use this for initialization
	void Start () {
        httpManager = new HttpManager();
        httpManager.httpIsActive = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (httpManager.httpIsActive)
        {
            if (httpManager.HTTPSTATE == HTTP_STATE.NULL)
            {
                // Started on every frame the state stays NULL, so HttpManager must leave NULL for
                // only one request to go out.
                StartCoroutine(httpManager.Send_1006(ItemId));
            }
            else if (httpManager.HTTPSTATE == HTTP_STATE.COMPLETE)
            {
                httpManager.httpIsActive = false;
                httpManager.HTTPSTATE = HTTP_STATE.NULL;
                // Every star first moves to z 1, then the first tempLevel stars move to z -1.
                // Example: level 3 sets star[0] to star[2] to -1 and leaves the rest at 1.
                for (int i = 0; i < star.Length; i++)
                {
                    star[i].transform.localPosition = new Vector3(star[i].transform.localPosition.x,
                        star[i].transform.localPosition.y, 1);
                }

                int tempLevel = Global.GetItemIdToLevel(ItemId);
                // Levels outside 1 to 5 leave all stars at z 1, and level 5 needs at least five
                // entries in star.
                if (tempLevel >= 1 && tempLevel <= 5)
                {
                    for (int i = 0; i < tempLevel; i++)
                    {
                        star[i].transform.localPosition = new Vector3(star[i].transform.localPosition.x,
                            star[i].transform.localPosition.y, -1f);
                    }
                }
                sc.GetComponent<SelectCount>().FlashUI_StartScene_SelectHero();
            }
        }
	}
    void OnMouseDown()
    {
        if (!Global.isOpenShop)
        {
            return;
        }
        // Item level caps at 5. A press while a request is in flight is ignored.
        if (Global.GetItemIdToLevel(ItemId) < 5 && !httpManager.httpIsActive)
        {
          
            Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x,
         Button_Down.transform.localPosition.y, -1.5f);
            httpManager.httpIsActive = true;
        }
        else if (!httpManager.httpIsActive)
        {
            GameInterface.ShowDialog("已经达到目前最高等级", null, null, true, -90);
        }
        
        
      
    }
    void OnMouseUp()
    {
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x,
            Button_Down.transform.localPosition.y, -0.5f);
    }
}
