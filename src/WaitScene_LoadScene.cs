using UnityEngine;

/// <summary>
/// 等待界面的逻辑脚本: raises the map level, keeps the best map through Send_1007, then loads
/// Global.nextScene once the request is done and the map's intro has shown for 3 seconds.
/// </summary>
public class WaitScene_LoadScene : MonoBehaviour
{
    private HttpManager httpManager;
    private float time = 0;
    private bool isComplete = false;

    void Start()
    {
        Global.currentMapLevel++;
        httpManager = new HttpManager();
        httpManager.httpIsActive = true;
    }

    void Update()
    {
        time += Time.deltaTime;
        if (httpManager.httpIsActive)
        {
            if (httpManager.HTTPSTATE == HTTP_STATE.NULL)
            {
                StartCoroutine(httpManager.Send_1007());
            }
            else if (httpManager.HTTPSTATE == HTTP_STATE.COMPLETE)
            {
                httpManager.httpIsActive = false;
                httpManager.HTTPSTATE = HTTP_STATE.NULL;
                isComplete = true;
            }
        }
        if (isComplete && time >= 3f)
        {
            isComplete = false;
            TalkingDataHelper.BeginMap(Global.nextScene);
            Application.LoadLevel(Global.nextScene);
        }
    }
}
