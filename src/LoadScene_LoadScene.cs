/*
 * Runs the load screen. Start creates an HttpManager and marks it active, and each Update checks
 * its HTTPSTATE. When the state reaches COMPLETE, the manager is deactivated and set to NULL so
 * that branch runs only once, and on the first visit the tutorial is brought forward.
 */
using UnityEngine;
using LitJson;      // 处理Json引用的类

/// <summary>
/// 载入界面的逻辑脚本
/// </summary>
public class LoadScene_LoadScene : MonoBehaviour {
    private HttpManager httpManager;
    public GameObject Back;
    public GameObject Teach;

	void Start () {
        httpManager = new HttpManager();
        httpManager.httpIsActive = true;
    }
	
	void Update () {
        if (this.httpManager.httpIsActive == true)
        {
            // A new Send_1001 coroutine is started on every frame in which the state is still
            // _1001.
            if (this.httpManager.HTTPSTATE == HTTP_STATE._1001)
            {
                StartCoroutine(this.httpManager.Send_1001());
            }
            else if (this.httpManager.HTTPSTATE == HTTP_STATE.COMPLETE)
            {
                httpManager.httpIsActive = false;
                httpManager.HTTPSTATE = HTTP_STATE.NULL;                
                if (Global.IsFirst == true)       // 判断是否是游戏开始的第一界面，如果是那么打开游戏玩法的教程。
                {
                    this.OpenTeach();
                    Global.IsFirst = false;
                }
            }
        }
    }

 
    
    /// <summary>
    /// 打开教程界面
    /// </summary>
    private void OpenTeach()
    {
        // Only z changes here and x and y are kept. LoadScene_Right later moves these same objects
        // to z -1 and 20 to close the tutorial.
        Back.transform.localPosition = new Vector3(Back.transform.localPosition.x, Back.transform.localPosition.y, -6.0f);
        Teach.transform.localPosition = new Vector3(Teach.transform.localPosition.x, Teach.transform.localPosition.y, -6.0f);
    }

}
