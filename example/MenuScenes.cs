namespace Example
{
    /// <summary>The scenes startMap and WaitMap.</summary>
    public static class MenuScenes
    {
        public static void Register()
        {
        }
    }
}
