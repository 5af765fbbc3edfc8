namespace Example
{
    /// <summary>The battle maps Map01 to Map21 and their prefabs.</summary>
    public static class MapScenes
    {
        public static void Register()
        {
        }
    }
}
