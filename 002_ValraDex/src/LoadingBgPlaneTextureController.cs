/*
 * Sizes the plane from the texture's pixel dimensions with a negative x scale, then applies
 * strShader and usesTexture to its material.
 */
using UnityEngine;

public class LoadingBgPlaneTextureController : PlaneTextureController
{
    public string[] pngNameArr;

    public override void UpdateImage()
    {
        base.gameObject.transform.localScale = new Vector3(-0.1f * usesTexture.width * localScale.x, 1.0f, 0.1f * usesTexture.height * localScale.y);
        base.gameObject.GetComponent<Renderer>().material.shader = Shader.Find(strShader);

        base.gameObject.GetComponent<Renderer>().material.mainTexture = usesTexture;
    }
}
