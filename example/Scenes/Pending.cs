// Scenes whose objects are still to be built (camera only for now).
namespace Example
{
    public static partial class Scenes
    {
        public static void Menu() => MainCamera();
        public static void Loading() => MainCamera();
        public static void FindItem() => MainCamera();
        public static void Clean() => MainCamera();
        public static void Trash() => MainCamera();
        public static void Beach() => MainCamera();
        public static void Suits() => MainCamera();
        public static void ExtraItem() => MainCamera();
        public static void Image() => MainCamera();
        public static void Pices() => MainCamera();
        public static void Gym() => MainCamera();
    }
}
