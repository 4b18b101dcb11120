/*
 * Static helpers over a SmoothMoves BoneAnimation. They find bones by name with a linear scan of
 * mBoneSource. They find a bone's atlas by matching its material's main texture name against
 * textureAtlases. Texture swaps go to ReplaceBoneTexture or ReplaceAnimationBoneTexture. The
 * helpers also play clips, compute their timing, and edit depth trigger frames. Nothing is stored
 * between calls; every method works only on the BoneAnimation passed in.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using SmoothMoves;

public class SmoothMoviesController : MonoBehaviour
{
    /// <summary>
    /// Upper bound used to clamp the depth in UpdateBoneDepth.
    /// </summary>
    public const int MAX_DEPTH = 32;
    #region Update Bone Depth
    /// <summary>
    /// Sets the depth on this bone's depth trigger frames. A null clip list means frames in every
    /// clip are changed; otherwise only frames of the listed clips change.
    /// </summary>
    public static void UpdateBoneDepth(BoneAnimation boneAnimation, string boneName, int depth, List<string> animationClipsToUpdate = null)
    {
        int nodeIndex = -1;
        bool isClipToUpdate;
        List<int> animationClipIndices = null;

        // Example: 40 becomes 32 and -3 becomes 0.
        depth = Mathf.Clamp(depth, 0, MAX_DEPTH);

        if (animationClipsToUpdate != null)
        {
            animationClipIndices = new List<int>();

            foreach (string clipName in animationClipsToUpdate)
            {
                animationClipIndices.Add(boneAnimation.GetAnimationClipIndex(clipName));
            }
        }

        // Look for the depth of the bone by its bone name
        for (int index = 0; index < boneAnimation.mBoneSource.Length; index++)
        {
            if (boneAnimation.mBoneSource[index].boneName == boneName)
            {
                nodeIndex = index;
                break;
            }
        }

        // An unknown bone name logs an error and changes nothing.
        if (nodeIndex == -1)
        {
            Debug.LogError("Could not find bone [" + boneName + "]");
            return;
        }

        // Look for the trigger frame of the depth
        foreach (TriggerFrame triggerFrame in boneAnimation.triggerFrames)
        {
            isClipToUpdate = true;

            // When a clip list is given, trigger frames whose clip index is not among the resolved
            // indices are left alone.
            if ((animationClipIndices != null) && (animationClipIndices.Contains(triggerFrame.clipIndex) == false))
            {
                isClipToUpdate = false;
            }

            if (isClipToUpdate)
            {
                for (int boneIndex = 0; boneIndex < triggerFrame.triggerFrameBones.Count; boneIndex++)
                {
                    // Only entries for this bone that carry the TF_DEPTH event type are updated;
                    // other trigger entries for the bone keep their values.
                    if ((triggerFrame.triggerFrameBones[boneIndex].boneNodeIndex == nodeIndex) && (triggerFrame.triggerFrameBones[boneIndex].triggerEventTypes.Contains(TriggerFrameBone.TRIGGER_EVENT_TYPE.TF_DEPTH) == true))
                    {
                        triggerFrame.triggerFrameBones[boneIndex].depth = depth;
                    }
                }
            }
        }
    }
    #endregion

    #region ChangeImages
    /// <summary>
    /// guidFrom and guidTo are passed on as GUIDs with no name lookup. The bone's current atlas is
    /// used as both source and target.
    /// </summary>
    public static void ChangeImages(BoneAnimation anim, string bone, string guidFrom, string guidTo, bool useGuid)
    {
        TextureAtlas atlas = GetBoneAtlas(anim, bone);
        if (atlas == null) return;

        ChangeImages(anim, bone, atlas, atlas, guidFrom, guidTo);
    }

    /// <summary>
    /// Converts texture names to GUIDs, each in its own atlas. If either lookup returns an empty
    /// string, nothing is replaced.
    /// </summary>
    public static void ChangeImages(BoneAnimation anim, TextureAtlas atlasFrom, TextureAtlas atlasTo, string bone, string from, string to)
    {
        string guidFrom = atlasFrom.GetTextureGUIDFromName(from);
        string guidTo = atlasTo.GetTextureGUIDFromName(to);

        if (guidFrom == string.Empty || guidTo == string.Empty) return;

        ChangeImages(anim, bone, atlasFrom, atlasTo, guidFrom, guidTo);
    }

    /// <summary>
    /// The source atlas is the bone's current atlas; the target atlas is given.
    /// </summary>
    public static void ChangeImages(BoneAnimation anim, TextureAtlas atlasTo, string bone, string from, string to)
    {
        TextureAtlas atlas = GetBoneAtlas(anim, bone);
        if (atlas == null) return;

        ChangeImages(anim, atlas, atlasTo, bone, from, to);
    }

    /// <summary>
    /// Swaps by texture name within the bone's own atlas.
    /// </summary>
    public static void ChangeImages(BoneAnimation anim, string bone, string from, string to)
    {
        TextureAtlas atlas = GetBoneAtlas(anim, bone);
        if (atlas == null) return;

        ChangeImages(anim, atlas, atlas, bone, from, to);
    }

    /// <summary>
    /// Private GUID overload. Its parameter order (bone before the atlases) is what tells it apart
    /// from the public name-based overload.
    /// </summary>
    private static void ChangeImages(BoneAnimation anim, string bone, TextureAtlas atlasFrom, TextureAtlas atlasTo, string guidFrom, string guidTo)
    {
        anim.ReplaceBoneTexture(bone, atlasFrom, guidFrom, atlasTo, guidTo);
    }
    #endregion

    #region ChangeAnimationImages
    /// <summary>
    /// Same as the GUID form of ChangeImages, but the swap is limited to the named animation clip.
    /// </summary>
    public static void ChangeAnimationImages(BoneAnimation anim, string animationName, string bone, string guidFrom, string guidTo, bool useGuid)
    {
        TextureAtlas atlas = GetBoneAtlas(anim, bone);
        if (atlas == null) return;

        ChangeAnimationImages(anim, animationName, bone, atlas, atlas, guidFrom, guidTo);
    }

    /// <summary>
    /// Name-to-GUID conversion for a single clip; if either lookup returns an empty string, nothing
    /// changes.
    /// </summary>
    public static void ChangeAnimationImages(BoneAnimation anim, string animationName, TextureAtlas atlasFrom, TextureAtlas atlasTo, string bone, string from, string to)
    {
        string guidFrom = atlasFrom.GetTextureGUIDFromName(from);
        string guidTo = atlasTo.GetTextureGUIDFromName(to);

        if (guidFrom == string.Empty || guidTo == string.Empty) return;

        ChangeAnimationImages(anim, animationName, bone, atlasFrom, atlasTo, guidFrom, guidTo);
    }

    /// <summary>
    /// The source atlas comes from the bone's material; the target atlas is given.
    /// </summary>
    public static void ChangeAnimationImages(BoneAnimation anim, string animationName, TextureAtlas atlasTo, string bone, string from, string to)
    {
        TextureAtlas atlas = GetBoneAtlas(anim, bone);
        if (atlas == null) return;

        ChangeAnimationImages(anim, animationName, atlas, atlasTo, bone, from, to);
    }

    /// <summary>
    /// Swaps by name within the bone's own atlas, for one clip only.
    /// </summary>
    public static void ChangeAnimationImages(BoneAnimation anim, string animationName, string bone, string from, string to)
    {
        TextureAtlas atlas = GetBoneAtlas(anim, bone);
        if (atlas == null) return;

        ChangeAnimationImages(anim, animationName, atlas, atlas, bone, from, to);
    }

    private static void ChangeAnimationImages(BoneAnimation anim, string animationName, string bone, TextureAtlas atlasFrom, TextureAtlas atlasTo, string guidFrom, string guidTo)
    {
        anim.ReplaceAnimationBoneTexture(animationName, bone, atlasFrom, guidFrom, atlasTo, guidTo);
    }
    #endregion

    #region Change Animation
    // Returns animation timing
    public static float GetAnimationTime(BoneAnimation anim, string clipName)
    {
        // Uses the clip's current speed from anim[clipName], which PlayAnimation may already have
        // negated.
        return (GetAnimationTime(anim, clipName, anim[clipName].speed));
    }

    // Returns animation timing
    public static float GetAnimationTime(BoneAnimation anim, string clipName, float speed)
    {
        int clipIndex = anim.GetAnimationClipIndex(clipName);
        // -1 is the result for a clip name not found in the clip index.
        if (clipIndex < 0) return -1;

        float fps = anim.mAnimationClips[clipIndex].fps;
        float frame = GetAnimationFrame(anim, clipName);
        // Example: a length value of 30, fps 15 and speed -2 give 30/15/-2 = -1, so the result is
        // 1. Abs keeps reverse playback positive.
        return Math.Abs((float)(frame / fps / speed));
    }

    public static int GetAnimationFrame(BoneAnimation anim, string clipName)
    {
        // Convert.ToInt16 rounds the float to the nearest whole number, with halves going to the
        // even number. It throws for values outside the short range.
        return Convert.ToInt16(anim.mAnimation[clipName].length);
    }

    /// <summary>
    /// Searches animationData.animationClips by animationName and returns the first match. It
    /// returns null if the data or the list is missing, or nothing matches.
    /// </summary>
    public static AnimationClipSM GetAnimationClip(BoneAnimation anim, string name)
    {
        if (anim.animationData == null) return null;
        if (anim.animationData.animationClips == null) return null;

        foreach(AnimationClipSM clip in anim.animationData.animationClips)
        {
            if (clip.animationName == name)
            {
                return clip;
            }
        }

        return null;
    }

    public static bool CheckAnimationClip(BoneAnimation anim, string clipName)  // Проверка наличия анимации
    {
        return (GetAnimationClip(anim, clipName) != null);
    }

    /// <summary>
    /// Note the parameter order: the speed factor comes before the clip name, unlike the other
    /// overloads.
    /// </summary>
    public static float PlayAnimation(BoneAnimation anim, float speedKoef, string clipName)  // Запуск анимации
    {
        return PlayAnimation(anim, clipName, speedKoef, false);
    }

    public static float PlayAnimation(BoneAnimation anim, string clipName, float speed, bool isPlayBack) // Запуск анимации
    {
        // -1 is returned without playing when the clip is absent.
        if (CheckAnimationClip(anim, clipName) == false)
        {
            return -1;
        }

        // Reverse playback starts at the last frame and runs with negated speed. Example: speed
        // 1.5 reversed starts at totalFrames with speed -1.5.
        anim[clipName].frame = (isPlayBack) ? anim[clipName].totalFrames : 0;
        SetAnimationSpeed(anim, clipName, ((isPlayBack) ? -1 : 1) * speed);
        anim.Play(clipName);
        // Returns the clip duration in seconds, computed from the speed just set.
        return GetAnimationTime(anim, clipName);
    }

    public static float PlayAnimation(BoneAnimation anim, string clipName, bool isPlayBack) // Запуск анимации
    {
        return PlayAnimation(anim, clipName, 1, isPlayBack);
    }

    public static float PlayAnimation(BoneAnimation anim, string clipName) // Запуск анимации
    {
        return PlayAnimation(anim, clipName, 1, false);
    }

    public static float GetAnimationSpeed(BoneAnimation anim, string clipName)
    {
        return anim.mAnimation[clipName].speed;
    }

    public static void SetAnimationSpeed(BoneAnimation anim, string clipName, float speed)
    {
        // float.MinValue acts as a "leave speed unchanged" sentinel.
        if (speed != float.MinValue)
        {
            anim[clipName].speed = speed;
        }
    }
    #endregion

    #region Get Bone Information
    /// <summary>
    /// Returns the index of the first bone with this name, or -1.
    /// </summary>
    public static int GetBoneSourceID(BoneAnimation anim, string boneName)
    {
        for (int i = 0; i < anim.mBoneSource.Length; i++)
        {
            if (anim.mBoneSource[i].boneName == boneName)
            {
                return i;
            }
        }
        return -1;
    }

    public static bool SetBoneVisible(BoneAnimation anim, string boneName, bool isVisible)
    {
        AnimationBone bone = GetBone(anim, boneName);
        // Returns false without change when the bone is not found; otherwise it sets the bone's
        // active flag.
        if (bone == null) return false;

        bone.active = isVisible;
        return true;
    }

    public static AnimationBone GetBone(BoneAnimation anim, string boneName)
    {
        int idBone = GetBoneSourceID(anim, boneName);
        if (idBone == -1) return null;
        return anim.mBoneSource[idBone];
    }

    /// <summary>
    /// Finds the texture name on the bone. It reads the textureIndex of the first keyframe of clip
    /// 0 for this bone, then finds the atlas texture name with that index. It returns null when the
    /// atlas, bone or animation data is missing, or no name matches.
    /// </summary>
    public static string GetBoneTexture(BoneAnimation anim, string boneName)  // Определение текстуры на кости
    {
        AnimationBone bone = GetBone(anim, boneName);
        TextureAtlas atlas = GetBoneAtlas(anim, boneName);

        if (atlas == null) return null;
        if (bone == null) return null;
        if (anim.animationData == null) return null;

        int textureIndex = anim.animationData.GetAnimationClipBoneFromBoneDataIndex(0, bone.boneDataIndex).keyframes[0].textureIndex;

        foreach (string textureName in atlas.textureNames)
        {
            if (atlas.GetTextureIndex(atlas.GetTextureGUIDFromName(textureName)) == textureIndex)
            {
                return textureName;
            }
        }

        return null;
    }

    /// <summary>
    /// Resolves the atlas by name: the bone's material main texture name must equal an atlas name.
    /// It returns null when the bone is unknown, materials are missing, materialIndex is negative,
    /// the material is null, or no atlas matches.
    /// </summary>
    public static TextureAtlas GetBoneAtlas(BoneAnimation anim, string boneName)
    {
        int idBone = GetBoneSourceID(anim, boneName);

        if (idBone == -1) return null;

        AnimationBone bone = GetBone(anim, boneName);
        if (bone == null) return null;
        if(anim.mMaterialSource == null) return null;

        int materialIndex = bone.materialIndex;

        if (materialIndex < 0) return null;
        if (anim.mMaterialSource[materialIndex] == null) return null;

        // Materials and atlases are linked only through this name.
        String textureName = anim.mMaterialSource[materialIndex].mainTexture.name;

        for (int j = 0; j < anim.textureAtlases.Length; j++)
        {
            if (anim.textureAtlases[j].name == textureName)
            {
                return anim.textureAtlases[j];
            }
        }

        return null;
    }
    #endregion
}
