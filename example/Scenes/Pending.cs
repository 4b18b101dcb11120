// Scenes whose objects are still to be built (camera only for now).
namespace Example
{
    public static partial class Scenes
    {
        public static void HillsKing() => MainCamera();
        public static void Memory() => MainCamera();
    }
}
