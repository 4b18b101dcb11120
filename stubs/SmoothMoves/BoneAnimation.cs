// Stand-in for SmoothMoves (the bone-animation asset): BoneAnimation plays the clips the host
// describes (AddClip), advancing each playing clip in Update by Time.deltaTime * fps * speed frames
// and firing its user triggers to the registered delegates as the frames pass. Bones are child
// objects with AnimationBone (AddBone). Texture, colour and hide calls are recorded per bone (Look),
// not drawn. Clip time is counted in frames: a state's length is its frame count, as the game reads it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

namespace SmoothMoves
{
    /// <summary>The play state of one clip (anim[name] and anim.mAnimation[name] give the same object).</summary>
    public class AnimationStateSM
    {
        internal readonly AnimationClipSM clip;
        internal float position;   // in frames
        internal bool playing;
        internal int version;      // bumped by Play/Stop/rewind, so a trigger handler's change ends the step
        internal AnimationStateSM(AnimationClipSM clip) { this.clip = clip; }

        public float speed = 1;
        public int totalFrames => clip.frames;
        /// <summary>In frames (SmoothMoviesController.GetAnimationFrame reads it as the frame count).</summary>
        public float length => clip.frames;
        public int frame { get => (int)position; set { position = value; version++; } }
        public float normalizedTime { get => clip.frames > 0 ? position / clip.frames : 0; set { position = value * clip.frames; version++; } }
    }

    /// <summary>Stand-in record of what the game asked one bone to show (nothing is drawn).</summary>
    public class BoneLook
    {
        /// <summary>ReplaceBoneTexture: replaced texture name to new texture name (all clips).</summary>
        public readonly Dictionary<string, string> Textures = new Dictionary<string, string>();
        /// <summary>ReplaceAnimationBoneTexture: clip name to (replaced texture name to new texture name).</summary>
        public readonly Dictionary<string, Dictionary<string, string>> ClipTextures = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>The latest new texture of ReplaceBoneTexture and its atlas; null after RestoreBoneTexture.</summary>
        public string Texture;
        public TextureAtlas Atlas;
        /// <summary>HideBone.</summary>
        public bool Hidden;
        /// <summary>SetBoneColor.</summary>
        public Color Color = Color.white;
        public float ColorBlend;
    }

    public class BoneAnimation : MonoBehaviour
    {
        public AnimationData animationData = new AnimationData();
        public AnimationBone[] mBoneSource = new AnimationBone[0];
        public SkinnedMeshRenderer mRenderer;
        public Material[] mMaterialSource = new Material[0];
        public TextureAtlas[] textureAtlases = new TextureAtlas[0];
        public List<TriggerFrame> triggerFrames = new List<TriggerFrame>();

        readonly Dictionary<string, AnimationStateSM> states = new Dictionary<string, AnimationStateSM>();
        readonly List<UserTriggerDelegate> userTriggerDelegates = new List<UserTriggerDelegate>();
        readonly Dictionary<string, BoneLook> looks = new Dictionary<string, BoneLook>();

        // ---- host: building ----

        /// <summary>Host: adds a clip of `frames` frames at `fps`, looping or once, with user triggers (frame, tag).</summary>
        public AnimationClipSM AddClip(string name, float fps, int frames, bool loop, params (int frame, string tag)[] triggers)
        {
            var clip = new AnimationClipSM { animationName = name, fps = fps, frames = frames, loop = loop };
            clip.userTriggers.AddRange(triggers.OrderBy(t => t.frame).Select(t => new UserTriggerEvent { frame = t.frame, tag = t.tag }));
            animationData.animationClips.Add(clip);
            return clip;
        }

        /// <summary>Host: adds a bone object named `name` under `parent` (default: this object), using `atlas` (added if new).</summary>
        public AnimationBone AddBone(string name, Transform parent = null, TextureAtlas atlas = null)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent ?? transform, false);
            AnimationBone bone = go.AddComponent<AnimationBone>();
            bone.boneName = name;
            bone.boneDataIndex = mBoneSource.Length;
            bone.materialIndex = atlas == null ? -1 : AddAtlas(atlas);
            mBoneSource = mBoneSource.Append(bone).ToArray();
            return bone;
        }

        /// <summary>Host: adds an atlas and its material (main texture named as the atlas); returns the material index.</summary>
        public int AddAtlas(TextureAtlas atlas)
        {
            int i = Array.IndexOf(textureAtlases, atlas);
            if (i >= 0) return i;
            textureAtlases = textureAtlases.Append(atlas).ToArray();
            var material = new Material(Shader.Find("SmoothMoves/Atlas")) { name = atlas.name, mainTexture = new Texture2D(1, 1) { name = atlas.name } };
            mMaterialSource = mMaterialSource.Append(material).ToArray();
            return mMaterialSource.Length - 1;
        }

        // ---- host: records ----

        /// <summary>Tests: what the texture, colour and hide calls asked of a bone.</summary>
        public BoneLook Look(string boneName)
        {
            if (!looks.TryGetValue(boneName, out BoneLook look)) looks[boneName] = look = new BoneLook();
            return look;
        }
        /// <summary>Tests: the colour of SetMeshColor.</summary>
        public Color MeshColor { get; private set; } = Color.white;

        // ---- clips ----

        public List<AnimationClipSM> mAnimationClips => animationData.animationClips;
        /// <summary>The states live on the BoneAnimation: mAnimation[name] is anim[name].</summary>
        public BoneAnimation mAnimation => this;

        /// <summary>An unknown clip gives a detached, empty state (reads work, writes go nowhere).</summary>
        public AnimationStateSM this[string clipName] => State(clipName) ?? new AnimationStateSM(new AnimationClipSM { animationName = clipName });

        public int GetAnimationClipIndex(string clipName) => animationData.animationClips.FindIndex(c => c.animationName == clipName);

        AnimationStateSM State(string clipName)
        {
            if (clipName != null && states.TryGetValue(clipName, out AnimationStateSM s)) return s;
            int i = GetAnimationClipIndex(clipName);
            return i < 0 ? null : states[clipName] = new AnimationStateSM(animationData.animationClips[i]);
        }

        /// <summary>Plays from the state's frame (a stopped or finished clip is at 0); stops the other clips of its layer.</summary>
        public void Play(string clipName)
        {
            AnimationStateSM s = State(clipName);
            if (s == null)
            {
                Debug.LogWarning("The animation state " + clipName + " could not be played because it couldn't be found!");
                return;
            }
            foreach (AnimationStateSM o in states.Values)
                if (o != s && o.playing && o.clip.layer == s.clip.layer) Halt(o);
            if (!s.playing) { s.playing = true; s.version++; }
        }
        /// <summary>No blending here: the same as Play.</summary>
        public void CrossFade(string clipName) => Play(clipName);
        public void Stop() { foreach (AnimationStateSM s in states.Values) Halt(s); }
        public void Stop(string clipName) { AnimationStateSM s = State(clipName); if (s != null) Halt(s); }
        public bool IsPlaying(string clipName) => State(clipName)?.playing ?? false;
        /// <summary>Nothing is drawn: the pose needs no update.</summary>
        public void LateFrameUpdate() { }

        static void Halt(AnimationStateSM s)
        {
            s.playing = false;
            s.position = 0;
            s.version++;
        }

        /// <summary>The same delegate registered twice is kept once.</summary>
        public void RegisterUserTriggerDelegate(UserTriggerDelegate d)
        {
            if (d != null && !userTriggerDelegates.Contains(d)) userTriggerDelegates.Add(d);
        }

        void Awake()
        {
            if (mRenderer == null) mRenderer = GetComponentInChildren<SkinnedMeshRenderer>(true);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            if (dt <= 0) return;
            foreach (AnimationStateSM s in states.Values.Where(s => s.playing).ToList())
                if (s.playing) Advance(s, dt);
        }

        // Forward a step covers [from, to), backward (to, from]; a clip's end frame is included when reached.
        void Advance(AnimationStateSM s, float dt)
        {
            AnimationClipSM clip = s.clip;
            float total = clip.frames, step = dt * clip.fps * s.speed;
            if (step == 0) return;
            bool forward = step > 0;
            int version = s.version;
            float from = s.position, to = from + step;
            for (int lap = 0; lap < 100; lap++)
            {
                bool end = forward ? to >= total : to <= 0;
                float stop = end ? (forward ? total : 0) : to;
                IEnumerable<UserTriggerEvent> triggers = forward ? clip.userTriggers : Enumerable.Reverse(clip.userTriggers);
                foreach (UserTriggerEvent t in triggers.ToList())
                {
                    bool hit = forward ? t.frame >= from && (t.frame < stop || (end && t.frame <= stop))
                                       : t.frame <= from && (t.frame > stop || (end && t.frame >= stop));
                    if (!hit) continue;
                    Fire(t);
                    if (s.version != version || !s.playing) return;
                }
                if (!end) { s.position = to; return; }
                if (!clip.loop || total <= 0) { Halt(s); return; }
                from = forward ? 0 : total;
                to += forward ? -total : total;
            }
            s.position = forward ? 0 : total;
        }

        void Fire(UserTriggerEvent trigger)
        {
            var e = new UserTriggerEvent { tag = trigger.tag, frame = trigger.frame };
            foreach (UserTriggerDelegate d in userTriggerDelegates.ToList()) EngineHost.Guard(() => d(e));
        }

        // ---- bones ----

        AnimationBone FindBone(string boneName) => mBoneSource.FirstOrDefault(b => b != null && b.boneName == boneName);

        public Transform GetBoneTransform(string boneName) => FindBone(boneName)?.transform;

        public void ReplaceBoneTexture(string boneName, TextureAtlas atlasFrom, string guidFrom, TextureAtlas atlasTo, string guidTo)
        {
            BoneLook look = Look(boneName);
            look.Textures[Name(atlasFrom, guidFrom)] = look.Texture = Name(atlasTo, guidTo);
            look.Atlas = atlasTo;
        }

        public void ReplaceAnimationBoneTexture(string animationName, string boneName, TextureAtlas atlasFrom, string guidFrom, TextureAtlas atlasTo, string guidTo)
        {
            BoneLook look = Look(boneName);
            if (!look.ClipTextures.TryGetValue(animationName, out var swaps)) look.ClipTextures[animationName] = swaps = new Dictionary<string, string>();
            swaps[Name(atlasFrom, guidFrom)] = Name(atlasTo, guidTo);
        }

        /// <summary>Undoes every texture swap of the bone, those of single clips too.</summary>
        public void RestoreBoneTexture(string boneName)
        {
            BoneLook look = Look(boneName);
            look.Textures.Clear();
            look.ClipTextures.Clear();
            look.Texture = null;
            look.Atlas = null;
        }

        public void RestoreAnimationBoneTexture(string animationName, string boneName) => Look(boneName).ClipTextures.Remove(animationName);

        public void SetBoneColor(string boneName, Color color, float blendingWeight)
        {
            BoneLook look = Look(boneName);
            look.Color = color;
            look.ColorBlend = blendingWeight;
        }

        public void SetMeshColor(Color color) => MeshColor = color;

        public void HideBone(string boneName, bool hide) => Look(boneName).Hidden = hide;

        static string Name(TextureAtlas atlas, string guid) => atlas != null ? atlas.NameOf(guid) : guid;
    }
}
