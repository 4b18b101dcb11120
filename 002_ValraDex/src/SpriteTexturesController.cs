using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the textures that sprites, bone animations and picture planes show from Resources on
/// demand, keeps one copy of each, and releases them between games.
/// </summary>
public static class SpriteTexturesController
{
	/// <summary>
	/// Resources folder of the atlas textures that sprites and bone animations use.
	/// </summary>
	const string TEXTURES_PATH = "Textures/";

	static Dictionary<string, Texture2D> loadedTextures = new Dictionary<string, Texture2D>();

	/// <summary>
	/// Gives the texture at a Resources path, loading it once; null when there is no such image.
	/// </summary>
	public static Texture2D LoadTexture(string path)
	{
		Texture2D texture;
		if (loadedTextures.TryGetValue(path, out texture) && texture != null)
			return texture;

		texture = Resources.Load(path, typeof(Texture2D)) as Texture2D;
		if (texture == null)
			return null;

		loadedTextures[path] = texture;
		return texture;
	}

	public static void removeTexture(Texture2D texture)
	{
		foreach (KeyValuePair<string, Texture2D> pair in new List<KeyValuePair<string, Texture2D>>(loadedTextures))
		{
			if (pair.Value == texture)
				loadedTextures.Remove(pair.Key);
		}
		Resources.UnloadAsset(texture);
	}

	public static void removeAllTextures()
	{
		foreach (Texture2D texture in loadedTextures.Values)
			Resources.UnloadAsset(texture);
		loadedTextures.Clear();
	}

	public static int GetLoadTextureCount()
	{
		return loadedTextures.Count;
	}

	/// <summary>
	/// Puts the loaded copy of the material's texture on it; with a name list, only textures named
	/// there are loaded. A texture that Resources doesn't hold stays as it is.
	/// </summary>
	static void ChangeMaterial(Material material, List<string> textureNames)
	{
		if (material == null || material.mainTexture == null)
			return;

		string name = material.mainTexture.name;
		if (textureNames != null && !textureNames.Contains(name))
			return;

		Texture2D texture = LoadTexture(TEXTURES_PATH + name);
		if (texture != null)
			material.mainTexture = texture;
	}

	public static void ChangeMaterials(GameObject obj)
	{
		ChangeMaterials(obj, null);
	}

	/// <summary>
	/// The atlases of every bone animation in the object.
	/// </summary>
	public static void ChangeMaterials(GameObject obj, List<string> textureNames)
	{
		foreach (SmoothMoves.BoneAnimation anim in obj.GetComponentsInChildren<SmoothMoves.BoneAnimation>(true))
		{
			if (anim.mMaterialSource == null)
				continue;
			foreach (Material material in anim.mMaterialSource)
				ChangeMaterial(material, textureNames);
		}
	}

	/// <summary>
	/// The atlas of the object's own sprite.
	/// </summary>
	public static void ChangeTextures(GameObject obj)
	{
		SmoothMoves.Sprite sprite = obj.GetComponent<SmoothMoves.Sprite>();
		if (sprite != null && sprite._meshRenderer != null)
			ChangeMaterial(sprite._meshRenderer.sharedMaterial, null);
	}

	public static void ChangeTexturesAllChild(GameObject obj)
	{
		foreach (SmoothMoves.Sprite sprite in obj.GetComponentsInChildren<SmoothMoves.Sprite>(true))
			ChangeTextures(sprite.gameObject);
	}

	public static void ChangeAllTexturesInScene()
	{
		foreach (SmoothMoves.Sprite sprite in Object.FindObjectsOfType<SmoothMoves.Sprite>())
			ChangeTextures(sprite.gameObject);
		foreach (SmoothMoves.BoneAnimation anim in Object.FindObjectsOfType<SmoothMoves.BoneAnimation>())
			ChangeMaterials(anim.gameObject);
	}
}
