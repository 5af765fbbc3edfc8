using UnityEngine;

/// <summary>
/// Calls Run each time <c>time</c> seconds have passed, until isShop stops the timer.
/// </summary>
public class TimerDo : MonoBehaviour
{
    //间隔时间
    public float time = 1f;
    //距上次运行的时间
    public float tempTime = 0;
    //停止计时
    public bool isShop = false;

    void Update()
    {
        if (isShop)
        {
            return;
        }
        tempTime += Time.deltaTime;
        if (tempTime >= time)
        {
            Run();
        }
    }

    public virtual void Run()
    {
        tempTime = 0;
    }
}
