namespace Example
{
    static class GameScene
    {
        public static void Build() { }
    }
}
