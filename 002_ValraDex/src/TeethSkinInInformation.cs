/*
 * Keeps a persistent list of skin atlases keyed by SKIN_INFORMATION_TYPE, reached through the
 * static Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Teeth_Skin_Struct
{
    public string name;
    public SKIN_INFORMATION_TYPE skinType;

    public SmoothMoves.TextureAtlas skinAtlas;
}

public class TeethSkinInInformation : MonoBehaviour
{
    protected static TeethSkinInInformation instance;
    public static TeethSkinInInformation Instance { get { return instance; } }

    public System.Collections.Generic.List<Teeth_Skin_Struct> list_SkinStruct;

    /// <summary>
    /// Linear search that returns the first entry of the given type, or null when none matches.
    /// </summary>
    public SmoothMoves.TextureAtlas GetSkinAtlas(SKIN_INFORMATION_TYPE skinType)
    {
        for (int i = 0; i < list_SkinStruct.Count; i++)
        {
            if (list_SkinStruct[i].skinType == skinType)
            {
                return list_SkinStruct[i].skinAtlas;
            }
        }

        return null;
    }

    void Awake()
    {
        // Only the first instance becomes the static one and survives scene loads. Later copies
        // go with their scene.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
