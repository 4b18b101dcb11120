/*
 * Pairs a banner texture with the string returned by AppLink. The byte-array constructor decodes
 * PNG or JPG data with LoadImage, which resizes the 4×4 starting texture to match the image.
 */
using UnityEngine;

public class AdsStruct 
{
	Texture2D appTexture;
	string appId;
	string appLink;

	public AdsStruct(Texture2D _texture, string _appId)
	{
		appTexture			= _texture;
		appId				= _appId;
	}

	public AdsStruct(byte[] _bytesArray, string _appId)
	{
		appTexture = new Texture2D(4,4,TextureFormat.ARGB32,false);
		appTexture.LoadImage(_bytesArray);
		appTexture.Apply(true);
		appTexture.name = "Ads";
		
		appId = _appId;
		
	}

	public string AppLink {
		get {
			return appId;
		}
	}

	public Texture2D AppTexture {
		get {
			return appTexture;
		}
	}
}
