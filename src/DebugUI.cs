/*
 * Publishes a static instance that can show text in a UI Text field, and appends each Unity log
 * message's text, without stack trace or line break, to gamelog.txt in the persistent data folder.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugUI : MonoBehaviour {

    public static DebugUI debugUI = null ;
    public Text text ;
	// Use this for initialization
	void Start () {
        debugUI = this;
        Application.logMessageReceived += MyLog;


      
    }

    public void TextShow(string t)
    {
        text.text = t;
    }

    public void MyLog(string condition, string stackTrace, LogType type)
    {
        System.IO.File.AppendAllText(Application.persistentDataPath + "/gamelog.txt", condition);
    }
    
}
