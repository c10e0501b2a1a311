namespace Example
{
    public static class GameScene
    {
        public static void Build()
        {
            new SceneKit();
        }
    }
}
