// Stand-in for SmoothMoves (the bone-animation asset): a texture atlas is an asset (not a component)
// listing texture names with their sizes and default pivots; each GUID is derived from the name.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace SmoothMoves
{
    public class TextureAtlas : UnityEngine.Object
    {
        public List<string> textureNames = new List<string>();
        public List<Vector2> defaultPivotOffsets = new List<Vector2>();
        [SerializeField] List<Vector2> textureSizes = new List<Vector2>();

        /// <summary>Host: an atlas with these textures, each 100 x 100.</summary>
        public static TextureAtlas Create(string name, params string[] textureNames)
        {
            var atlas = new TextureAtlas { name = name };
            foreach (string n in textureNames) atlas.AddTexture(n);
            return atlas;
        }

        /// <summary>Host: adds a texture of this size, pivot at its centre.</summary>
        public TextureAtlas AddTexture(string textureName, float width = 100, float height = 100)
        {
            textureNames.Add(textureName);
            textureSizes.Add(new Vector2(width, height));
            defaultPivotOffsets.Add(Vector2.zero);
            return this;
        }

        /// <summary>string.Empty when the atlas has no texture of that name.</summary>
        public string GetTextureGUIDFromName(string textureName) =>
            textureNames.Contains(textureName) ? Guid(textureName) : string.Empty;

        /// <summary>-1 when absent.</summary>
        public int GetTextureIndex(string guid) => string.IsNullOrEmpty(guid) ? -1 : textureNames.FindIndex(n => Guid(n) == guid);

        public Vector2 GetTextureSize(int index) => index >= 0 && index < textureSizes.Count ? textureSizes[index] : Vector2.zero;

        internal string NameOf(string guid)
        {
            int i = GetTextureIndex(guid);
            return i >= 0 ? textureNames[i] : guid;
        }

        static readonly Dictionary<string, string> guids = new Dictionary<string, string>();
        static string Guid(string textureName)
        {
            if (!guids.TryGetValue(textureName, out string g))
                guids[textureName] = g = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(textureName))).ToLowerInvariant();
            return g;
        }
    }
}
