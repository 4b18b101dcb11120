// Stand-in for SmoothMoves (the bone-animation asset): the clip and trigger data a BoneAnimation
// carries. Plain serializable data, so Instantiate gives each clone its own copy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SmoothMoves
{
    [Serializable]
    public class AnimationData
    {
        public List<AnimationClipSM> animationClips = new List<AnimationClipSM>();

        /// <summary>The clip's keyframes of one bone; without data, one keyframe with no texture (index -1).</summary>
        public AnimationClipBone GetAnimationClipBoneFromBoneDataIndex(int clipIndex, int boneDataIndex)
        {
            AnimationClipBone found = clipIndex >= 0 && clipIndex < animationClips.Count
                ? animationClips[clipIndex].bones.FirstOrDefault(b => b.boneDataIndex == boneDataIndex) : null;
            return found ?? new AnimationClipBone { boneDataIndex = boneDataIndex, keyframes = { new KeyframeSM { textureIndex = -1 } } };
        }
    }

    [Serializable]
    public class AnimationClipSM
    {
        public string animationName;
        public float fps = 24;
        /// <summary>Host: length in frames; playback runs from frame 0 to this frame.</summary>
        public int frames;
        /// <summary>Host: loops, or plays once and stops at its end.</summary>
        public bool loop;
        /// <summary>Host: Play stops the other clips of the same layer only (e.g. eye blinks on layer 1).</summary>
        public int layer;
        /// <summary>Host: user triggers (frame and tag), sorted by frame.</summary>
        public List<UserTriggerEvent> userTriggers = new List<UserTriggerEvent>();
        /// <summary>Host: keyframe data per bone (optional; read by GetAnimationClipBoneFromBoneDataIndex).</summary>
        public List<AnimationClipBone> bones = new List<AnimationClipBone>();
    }

    /// <summary>A user trigger: as data on a clip, and as the event given to the registered delegates.</summary>
    [Serializable]
    public class UserTriggerEvent
    {
        public string tag;
        /// <summary>Host: the frame the trigger sits on.</summary>
        public int frame;
    }

    public delegate void UserTriggerDelegate(UserTriggerEvent triggerEvent);

    [Serializable]
    public class AnimationClipBone
    {
        public int boneDataIndex;
        public List<KeyframeSM> keyframes = new List<KeyframeSM>();
    }

    [Serializable]
    public class KeyframeSM
    {
        public int textureIndex;
    }

    [Serializable]
    public class TriggerFrame
    {
        public int clipIndex;
        public List<TriggerFrameBone> triggerFrameBones = new List<TriggerFrameBone>();
    }

    [Serializable]
    public class TriggerFrameBone
    {
        public enum TRIGGER_EVENT_TYPE { TF_DEPTH }

        public int boneNodeIndex;
        public List<TRIGGER_EVENT_TYPE> triggerEventTypes = new List<TRIGGER_EVENT_TYPE>();
        public int depth;
    }
}
