// Stand-in for SmoothMoves (the bone-animation asset): a sprite shows one atlas texture on a mesh.
// Its size is the texture's size times its scale; the MeshRenderer's local bounds follow the size and
// pivot (pivot: offset from the centre in sizes), so the world bounds that touch tests hit are right.
using UnityEngine;

namespace SmoothMoves
{
    [RequireComponent(typeof(MeshRenderer))]
    public class Sprite : MonoBehaviour
    {
        [SerializeField] TextureAtlas atlas;
        [SerializeField] string textureName = "";
        [SerializeField] Vector2 textureSize = new Vector2(100, 100);
        [SerializeField] Vector2 spriteScale = Vector2.one;
        public Color color = Color.white;
        public bool useDefaultPivot = true;
        public Vector2 pivotOffsetOverride;

        public MeshRenderer _meshRenderer { get { Refresh(); return GetComponent<MeshRenderer>(); } }
        public Vector2 size => new Vector2(textureSize.x * spriteScale.x, textureSize.y * spriteScale.y);
        public Vector2 scale { get => spriteScale; set { spriteScale = value; Refresh(); } }

        public void SetColor(Color c) => color = c;
        public void SetScale(Vector2 s) => scale = s;
        public void SetScale(float x, float y) => scale = new Vector2(x, y);
        public void SetAtlas(TextureAtlas a) { atlas = a; Refresh(); }
        /// <summary>A name the atlas lacks is recorded; the size stays.</summary>
        public void SetTextureName(string n) { textureName = n; Refresh(); }
        public void UpdateArrays() => Refresh();

        /// <summary>Host/tests: the atlas and texture name the sprite shows.</summary>
        public TextureAtlas Atlas => atlas;
        public string TextureName => textureName;
        /// <summary>Host: the unscaled size of a sprite without atlas (an atlas texture's size wins).</summary>
        public Vector2 TextureSize { get => textureSize; set { textureSize = value; Refresh(); } }

        void Awake() => Refresh();

        void Refresh()
        {
            int i = atlas != null ? atlas.GetTextureIndex(atlas.GetTextureGUIDFromName(textureName)) : -1;
            if (i >= 0) textureSize = atlas.GetTextureSize(i);
            Vector2 pivot = !useDefaultPivot ? pivotOffsetOverride : i >= 0 ? atlas.defaultPivotOffsets[i] : Vector2.zero;
            var r = GetComponent<MeshRenderer>();
            if (r == null) return;
            Vector2 s = size;
            r.localBounds = new Bounds(new Vector3(-s.x * pivot.x, -s.y * pivot.y, 0), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0));
        }
    }
}
