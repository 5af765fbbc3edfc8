// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): time, input, scenes,
// resources, logging and WWW, driven by Engine.cs.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        public static event LogCallback logMessageReceived;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.DataPath);
                return Engine.DataPath;
            }
        }

        /// <summary>
        /// This is always LinuxPlayer here, whatever the host; Unity reports the platform actually
        /// running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string identifier { get { return "local.standin.game"; } }
        public static string loadedLevelName { get { return Engine.ActiveScene; } }

        /// <summary>Switches scene at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }

        public static void Quit()
        {
            // This only sets Engine.QuitRequested; Unity's Quit closes the player.
            Engine.QuitRequested = true;
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        internal static void ClearLogHandlers()
        {
            logMessageReceived = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (Engine.PrintLog)
            {
                Console.WriteLine(text);
            }
            // The stack trace is always empty here, and console output depends on Engine.PrintLog;
            // Unity passes a real stack trace to the handlers.
            Application.Log(text, "", LogType.Log);
        }
    }

    public static class Resources
    {
        /// <summary>The asset registered for that path, the same object every time, or null.</summary>
        public static Object Load(string path)
        {
            return Engine.LoadResource(path);
        }
    }

    public class WaitForEndOfFrame
    {
    }

    /// <summary>A real HTTP POST, made when the object is created.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public string error { get; private set; }
        public string text { get; private set; } = "";
        /// <summary>
        /// This is always true because the constructor blocks until the reply or the failure;
        /// Unity's WWW finishes in the background and is polled.
        /// </summary>
        public bool isDone { get { return true; } }

        public WWW(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage response = client.PostAsync(url, new ByteArrayContent(postData)).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.ActiveScene };
        }
    }
}
