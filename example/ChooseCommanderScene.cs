namespace Example
{
    public static class ChooseCommanderScene
    {
        public static void Build()
        {
            new SceneKit();
        }
    }
}
