/*
 * Puts an image on the GameObject's renderer and sizes the object to match it. UpdateImage loads
 * "Images/<pngName>" through SpriteTexturesController, with an optional language suffix and an
 * "en" fallback. It then scales the object's x and z from the texture's pixel size and sets the
 * texture with a fixed shader. Loading happens from Start, or on first read of UsesTexture when no
 * texture is set. A replaced texture is removed from SpriteTexturesController and destroyed; on
 * destroy the current one is only removed. SetImagesByBytes decodes raw bytes and does not record
 * the result in usesTexture.
 */
using System;
using UnityEngine;

public class PlaneTextureController : MonoBehaviour
{
    protected string strShader = "Legacy Shaders/Particles/Alpha Blended";

    public Vector2 localScale = Vector2.one;
    public string pngName;
    public Texture2D usesTexture;
    public bool IsUseLangPrefix = true;

    public Texture2D UsesTexture
    {
        get
        {
            if (usesTexture == null)
            {
                UpdateImage();
            }
            return usesTexture;
        }
    }

    public virtual void UpdateImage()
    {
        string imagePath = "Images/" + pngName;
        string path = string.Empty;
        if (IsUseLangPrefix)
        {
            // Example: pngName "menu" with current language "ru" gives "Images/menu-ru".
            path = string.Format("{0}-{1}", imagePath, ConfigMain.CurrentLanguage);
        }
        else
        {
            path = imagePath;
        }
        
        var texture = SpriteTexturesController.LoadTexture(path);

        // If the localized image is missing, it retries with the "en" suffix. Without a prefix
        // there is no retry.
        if (texture == null && IsUseLangPrefix)
        {
            path = string.Format("{0}-{1}", imagePath, "en");
            texture = SpriteTexturesController.LoadTexture(path);
        }

        if (texture == null) return;
        // Returning early when the loaded texture is already in use stops the code below from
        // removing and destroying the texture it is about to keep.
        if (texture == this.usesTexture) return;

        // Scale is 0.1 per pixel times localScale, with x negated. Example: a 256x128 texture with
        // localScale (1,1) gives (-25.6, 1, 12.8).
        gameObject.transform.localScale = new Vector3(-0.1f * texture.width * localScale.x, 1, 0.1f * texture.height * localScale.y);
        
        gameObject.GetComponent<Renderer>().material.shader = Shader.Find(strShader);
        gameObject.GetComponent<Renderer>().material.mainTexture = texture;
        if (this.usesTexture != null)
        {
            SpriteTexturesController.removeTexture(this.usesTexture);
            Destroy(this.usesTexture);
        }
        this.usesTexture = texture;
        
    }

    private void OnDestroy()
    {
        if (this.usesTexture != null)
        {
            SpriteTexturesController.removeTexture(usesTexture);
        }
    }

    protected void Start()
    {
        if (this.usesTexture == null)
        {
            this.UpdateImage();
        }
        else if (this.usesTexture.name.Equals("bg_loading"))
        {
            this.UpdateImage();
        }
    }

    public void SetImagesByBytes(byte[] bytes)
    {
        // The 4x4 size is only a starting size; LoadImage resizes the texture to the decoded
        // image.
        Texture2D texture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
        texture.LoadImage(bytes);
        texture.Apply();

        gameObject.transform.localScale = new Vector3(-0.1f * texture.width * localScale.x, 1, 0.1f * texture.height * localScale.y);
        gameObject.GetComponent<Renderer>().material.shader = Shader.Find(strShader);
        gameObject.GetComponent<Renderer>().material.mainTexture = texture;
    }
}
