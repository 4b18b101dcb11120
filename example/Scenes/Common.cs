// Pieces that several scene builders share: plain objects, sprites, the camera.
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>Camera size of the game's scenes: one world unit is one pixel of a 768-pixel-high screen.</summary>
        public const float CameraSize = 384;

        public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static T Obj<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component =>
            Obj(name, parent, x, y, z).AddComponent<T>();

        /// <summary>A SmoothMoves sprite of the given size (no atlas).</summary>
        public static SmoothMoves.Sprite SpriteObj(string name, GameObject parent, float x, float y, float w, float h)
        {
            var sprite = Obj<SmoothMoves.Sprite>(name, parent, x, y);
            sprite.TextureSize = new Vector2(w, h);
            return sprite;
        }

        public static Camera MainCamera(float size = CameraSize, float x = 0, float y = 0)
        {
            var cam = Obj<Camera>("Main Camera", null, x, y, -100);
            cam.tag = "MainCamera";
            cam.orthographic = true;
            cam.orthographicSize = size;
            return cam;
        }
    }
}
