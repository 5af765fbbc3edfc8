/*
 * Pauses and resumes the game through Time.timeScale and swaps which of the stop and play buttons
 * is active. Awake publishes the component in the static instance.
 */
using UnityEngine;

public class PlayStop:MonoBehaviour {

    public static PlayStop instance = null;

    public GameObject stop;
    public GameObject play;
    void Awake()
    {
        stop.SetActive(true);
        play.SetActive(false);
        instance = this;
    }


    float timeScale;
    public void Stop()
    {
        // Saves only a nonzero scale, so calling Stop twice keeps the value to restore. Play
        // restores it only when the game is actually paused.
        if (Time.timeScale != 0)
        {
            timeScale = Time.timeScale;
        }
        Time.timeScale = 0;
        stop.SetActive(false);
        play.SetActive(true);
    }

    public void Play()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = timeScale;
        }
        
        
        play.SetActive(false);
        stop.SetActive(true);
    }
}
