/*
 * Survives scene loads and handles pause keys. P and Escape freeze Time.timeScale; O and the
 * dialog's cancel restore the saved scale. Escape also opens a confirm dialog whose OK saves game
 * data and quits.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
    void Start()
    {

        DontDestroyOnLoad(this);

    }
    float timeScale = 0f;


    public void GameRun()
    {
        if(Time.timeScale == 0)
         Time.timeScale = timeScale;
    }
	void Update () {
	
        if(Application.platform == RuntimePlatform.Android)
         {
                if (Input.GetKeyDown(KeyCode.Escape) )
                {
                        // The scale is saved only when the game is not already paused, so a second
                        // pause does not overwrite it with 0.
                        if(Time.timeScale != 0)
                    timeScale = Time.timeScale;
                    Time.timeScale = 0 ;
                    GameInterface.ShowDialog("是否退出游戏？", Quit, GameRun, false, Camera.main.transform.position.z + 2);
                }
          
         }

        if (Input.GetKeyDown(KeyCode.P))
        {
             if (Time.timeScale != 0)
             timeScale = Time.timeScale;
            Time.timeScale = 0;
        }

        if(Input.GetKeyDown(KeyCode.O))
        {
            if (Time.timeScale == 0)
            Time.timeScale = timeScale;

        }

        // windweos退出按键
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Time.timeScale != 0)
                timeScale = Time.timeScale;
            Time.timeScale = 0;
            // On Android this second ShowDialog in the same frame returns early, because the first
            // dialog is already parented under the camera.
            GameInterface.ShowDialog("是否退出游戏？", Quit, GameRun, false, Camera.main.transform.position.z + 2);
        }
    }

    private void Quit()
    {
      
        Global.Save_GameData();
        Application.Quit();
    }
}
