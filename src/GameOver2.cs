/*
 * Runs the game-over screen: two buttons that respond to a press and a release, plus a panel that
 * fills in the score readouts. On press, each button moves its Button_Down object to local z -1.5,
 * and on release it moves it back to -0.5, so the pressed state shows. The restart button lowers
 * Global.currentMapLevel by one and reloads WaitMap with Global.nextScene unchanged. The exit
 * button only sets httpManager.httpIsActive. Its Update then drives the request, and on COMPLETE
 * it resets the per-run Global counters and loads startMap. GameOver_Load publishes itself as a
 * static instance and writes four Global counts into Number components.
 */
using UnityEngine;

public class GameOver_Button_Restart : MonoBehaviour
{
    public GameObject Button_Down;

    void OnMouseDown()
    {
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x, Button_Down.transform.localPosition.y, -1.5f);
    }

    void OnMouseUp()
    {
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x, Button_Down.transform.localPosition.y, -0.5f);
        // Only the level counter is rolled back here; nextScene keeps its value, so WaitMap
        // receives the same map name again.
        Global.currentMapLevel--;
        Application.LoadLevel( "WaitMap");
        // The value reported as failed is Global.nextScene, read after the scene load has been
        // requested.
        TalkingDataHelper.FailedMap(Global.nextScene);
    }
}

public class GameOver_ExitMap : MonoBehaviour
{
    private HttpManager httpManager;

    public GameObject Button_Down;
    public bool OpenMarket=false;

    void Start()
    {
        httpManager = new HttpManager();
    }

    /// <summary>
    /// Each frame, NEW_REQUEST starts Send_1004 as a coroutine. COMPLETE ends the exit.
    /// </summary>
    void Update()
    {
        if (httpManager.httpIsActive)
        {
            switch(httpManager.HTTPSTATE)
            {
                case HTTP_STATE.NEW_REQUEST:
                    StartCoroutine(httpManager.Send_1004());
                    break;
                case HTTP_STATE.COMPLETE:
                    // The flag and the state are cleared before the reset and the scene load, so a
                    // later frame cannot run the COMPLETE branch a second time.
                    httpManager.httpIsActive = false;
                    httpManager.HTTPSTATE = HTTP_STATE.NULL;
                    Global.killCount = 0;
                    Global.stoneCount = 0;
                    Global.coinCurrentGame = 0;
                    // -1 matches the value Global.currentMapLevel starts with.
                    Global.currentMapLevel = -1;
                    Global.nextScene = "Map01";
                    // The inspector flag OpenMarket is passed to the start scene through Global.
                    Global.StartScene_IsOpenMarket = OpenMarket;
                    Application.LoadLevel("startMap");
                    
                    break;
            }
        }
    }

    void OnMouseDown()
    {
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x, Button_Down.transform.localPosition.y, -1.5f);
    }

    void OnMouseUp()
    {
        Button_Down.transform.localPosition = new Vector3(Button_Down.transform.localPosition.x, Button_Down.transform.localPosition.y, -0.5f);

        // Only arms the request; Update starts the sending on the next frame.
        httpManager.httpIsActive = true;
    }
}

public class GameOver_Load : MonoBehaviour
{
    public GameObject KillCount;
    public GameObject StoneCount;
    public GameObject MaxKillCount;
    public GameObject MaxStoneCount;

    /// <summary>
    /// Awake points this at the most recently loaded panel, so other code can call Close without
    /// holding a reference.
    /// </summary>
    public static GameOver_Load instance = null;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {

        KillCount.GetComponent<Number>().Set(Global.killCount.ToString());
        StoneCount.GetComponent<Number>().Set(Global.stoneCount.ToString());
        MaxKillCount.GetComponent<Number>().Set(Global.MaxKillcount.ToString());
        MaxStoneCount.GetComponent<Number>().Set(Global.MaxStoneCount.ToString());
    }

    /// <summary>
    /// Destroys the whole panel object, including its Number readouts.
    /// </summary>
    public void Close()
    {
        Destroy(gameObject);
    }
}
