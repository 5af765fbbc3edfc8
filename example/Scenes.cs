using UnityEngine;

namespace Example
{
    /// <summary>
    /// Registers every scene and prefab the game loads, as Unity's editor would hold them.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            Prefabs.Register();
            Engine.RegisterScene("LoadMap", LoadMapScene.Build);
            MenuScenes.Register();
            MapScenes.Register();
        }
    }
}
