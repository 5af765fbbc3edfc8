/*
 * Builds the LoadMap scene: the camera, several standalone helper objects each carrying one
 * script, then the tutorial pages and the buttons that open, page through and close them. The
 * scene's scripts reach each other only through the references filled in here.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The scene LoadMap: the login and its tutorial, the start button, and the objects kept
    /// across scenes (the ad helper with its test panel, analytics, FPS keys, the log).
    /// </summary>
    public static class LoadMapScene
    {
        public static void Build()
        {
            Camera();

            // SceneId and Log are children of the ads object; their InputField and Text are
            // created inside the fill and handed straight to ExampleScript.
            GameObject ads = Make("ExampleScript");
            GameObject sceneId = Make("SceneId", ads);
            GameObject log = Make("Log", ads);
            Add<ExampleScript>(ads, e =>
            {
                e.sceneId = sceneId.AddComponent<InputField>();
                e.logField = log.AddComponent<Text>();
            });
            GameObject debug = Make("DebugUI", ads);
            GameObject debugText = Make("DebugText", debug);
            Add<DebugUI>(debug, d => d.text = debugText.AddComponent<Text>());
            Add<TalkingDataHelper>(Make("TalkingDataHelper"));
            Add<FPS>(Make("FPS"));
            Add<HeroInfoManager>(Make("HeroInfoManager"));

            GameObject back = Sprite("Back", null, 0, 0, -1, 2);
            GameObject teach = Make("Teach", null, 0, 0, 20);
            GameObject[] pages = new GameObject[5];
            for (int i = 0; i < pages.Length; i++)
            {
                // Pages are TeachPage1 to TeachPage5 under Teach, which itself starts at z 20;
                // only page 1 is at local z -1, the rest at 20.
                pages[i] = Sprite("TeachPage" + (i + 1), teach, 0, 0, i == 0 ? -1 : 20, 4);
            }
            GameObject loadScene = Make("LoadScene");
            // LoadScene_UpdataUI gets the pages in order, index 0 being TeachPage1.
            Add<LoadScene_UpdataUI>(loadScene, u => u.teachPicture = pages);
            Add<LoadScene_LoadScene>(loadScene, l =>
            {
                l.Back = back;
                l.Teach = teach;
            });
            // Left, Right and Close all reference the same loadScene object; only Right and Close
            // also get Back and Teach.
            Add<LoadScene_Left>(Sprite("LoadScene_Left", teach, -2.5f, 0, -2), b => b.loadScene = loadScene);
            Add<LoadScene_Right>(Sprite("LoadScene_Right", teach, 2.5f, 0, -2), b =>
            {
                b.loadScene = loadScene;
                b.Back = back;
                b.Teach = teach;
            });
            Add<LoadScene_CloseTeach>(Sprite("LoadScene_CloseTeach", teach, 2.5f, 2, -2), b =>
            {
                b.loadScene = loadScene;
                b.Back = back;
                b.Teach = teach;
            });
            GameObject teachButton = Sprite("LoadScene_Teach", null, -2, -2, -2);
            Add<LoadScene_Teach>(teachButton, b =>
            {
                // Pressed images sit at local z 20 under their buttons, here and for the start
                // button.
                b.Back_Down = Sprite("Back_Down", teachButton, 0, 0, 20);
                b.Back = back;
                b.Teach = teach;
            });
            GameObject start = Sprite("LoadScene_EnterStartMap", null, 0, -2, -2);
            Add<LoadScene_EnterStartMap>(start, b => b.Back_Start_Down = Sprite("Back_Start_Down", start, 0, 0, 20));
        }
    }
}
