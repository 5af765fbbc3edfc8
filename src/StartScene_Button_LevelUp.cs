/*
 * Requests a hero level-up over HttpManager when pressed. OnMouseDown only arms the request, while
 * Update sends it and waits for it to complete before redrawing the hero panel.
 */
using UnityEngine;

public class StartScene_Button_LevelUp : MonoBehaviour {
    public GameObject LevelUp_Down;
    private HttpManager httpManager;
    public GameObject sc;
    // Use this for initialization
    void Start()
    {
        httpManager = new HttpManager();
        httpManager.httpIsActive = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (httpManager.httpIsActive)
        {
            // A new Send_1003 coroutine starts on every frame the state is still NULL, so
            // HttpManager must move the state off NULL for only one request to go out.
            if (httpManager.HTTPSTATE == HTTP_STATE.NULL)
            {
                StartCoroutine(httpManager.Send_1003());
            }
            else if (httpManager.HTTPSTATE == HTTP_STATE.COMPLETE)
            {
                httpManager.httpIsActive = false;
                // Resetting both fields lets the next press start a fresh request.
                httpManager.HTTPSTATE = HTTP_STATE.NULL;
                
                sc.GetComponent<SelectCount>().FlashUI_StartScene_SelectHero();
            }
        }
    }
    void OnMouseDown()
    {
        // Ignored unless the level panel has set isLevelUp; at level 99 or above only a dialog is
        // shown.
        if (!Global.isLevelUp)
        {
            return;
        }

        if (Global.currentHero.level >= 99)
        {
            GameInterface.ShowDialog("已经达到目前最高等级", null, null, true, -90);
            return;
        }
        if (!httpManager.httpIsActive)
        {
            // The pressed look moves the button image to z -1.5, and OnMouseUp returns it to -0.5.
            LevelUp_Down.transform.localPosition = new Vector3(LevelUp_Down.transform.localPosition.x,
              LevelUp_Down.transform.localPosition.y, -1.5f);
            httpManager.httpIsActive = true;
        }
      

    }
    void OnMouseUp()
    {
        LevelUp_Down.transform.localPosition = new Vector3(LevelUp_Down.transform.localPosition.x,
            LevelUp_Down.transform.localPosition.y, -0.5f);
    }
}
