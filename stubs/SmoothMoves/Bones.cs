// Stand-in for SmoothMoves (the bone-animation asset): bones are child objects of the BoneAnimation
// (any depth) carrying an AnimationBone; the bone's transform is both its bone and sprite transform.
using UnityEngine;

namespace SmoothMoves
{
    public class Bone : MonoBehaviour
    {
        /// <summary>Recorded, not drawn.</summary>
        public bool visible = true;
    }

    public class AnimationBone : Bone
    {
        public string boneName;
        public int boneDataIndex;
        /// <summary>Index into the BoneAnimation's mMaterialSource; -1: no atlas.</summary>
        public int materialIndex = -1;

        /// <summary>The bone object's active state.</summary>
        public bool active { get => gameObject.activeSelf; set => gameObject.SetActive(value); }
        public Transform boneTransform => transform;
        public Transform spriteTransform => transform;
    }
}
