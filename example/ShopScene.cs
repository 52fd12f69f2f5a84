namespace Example
{
    static class ShopScene
    {
        public static void Build() { }
    }
}
