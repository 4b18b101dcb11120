/*
 * Plain holder grouping a texture, a material and a name.
 */
using UnityEngine;

public class TexturesContainer
{
    public Texture2D texture;
    public Material material;
    public string name;
}
