// The tooth character prefab (menu faces and every game) and the skin atlases that
// TeethSkinInInformation hands to the skin code. Texture names are the ones the game's skin code
// builds (taken from its own name functions), so every swap it asks for finds its textures.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SmoothMoves;
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The three body names are shared by the tooth atlas, the beach and dirty skin atlases,
        /// and the Pices part atlas.
        /// </summary>
        static readonly string[] bodies = { "molar", "incisor", "fang" };

        /// <summary>
        /// Every bone in this list is added to the tooth with the tooth atlas.
        /// </summary>
        static readonly string[] toothBones =
        {
            "Body", "EyeL", "EyeR", "PupilL", "PupilR", "CheekL", "CheekR", "Mouth", "Skin1", "Skin2",
            "Suits_Top", "Suits_Bottom", "Suits_Item1", "Suits_Item2", "Suits_Item3", "Suits_Item4",
            "Accessory_Item1", "Accessory_Item2", "Accessory_Item3", "Accessory_Item4",
            "Animals_HornL", "Animals_HornR", "Animals_EarL", "Animals_EarR", "Animals_EyeL", "Animals_EyeR", "Animals_Nose",
            "Animals_HandL", "Animals_HandR", "Animals_HandItemL", "Animals_HandItemR", "Animals_LegL", "Animals_LegR", "Animals_Tail",
            "BeachPart_Item1", "BeachPart_Item2", "BeachPart_Item3", "BeachPart_Item4",
            "BeachPart_Item5", "BeachPart_Item6", "BeachPart_Item7", "BeachPart_Item8",
            "Beach_HandL", "Beach_HandR", "Dirty_Item1", "Dirty_Item2",
        };

        /// <summary>The tooth's own atlas: the default images and the ones the face code swaps in.</summary>
        static TextureAtlas ToothAtlas()
        {
            // With the 3 bodies, 7 pupils and 3 eyes each in a plain and a "_female" form, the
            // atlas holds 8 + 3 + 7 + 6 = 24 textures.
            var names = new List<string> { "_EmptyTexture", "cheek", "cheek_red", "eye_happy", "sad_2", "sad_3", "eat_2", "eat_3" };
            names.AddRange(bodies);
            names.AddRange(Enumerable.Range(1, 7).Select(i => "pupil_" + i));
            foreach (string eye in new[] { "white_eye_big", "white_eye_small", "eye_close" }) names.AddRange(new[] { eye, eye + "_female" });
            return TextureAtlas.Create("Teeth", names.ToArray());
        }

        /// <summary>A template tooth: Teeth_General with its skin, action, eyes and bone animation.</summary>
        public static Teeth_General ToothPrefab(params (string name, int frames, (int, string)[] triggers)[] extraClips)
        {
            GameObject go = Obj("Teeth");
            var anim = go.AddComponent<BoneAnimation>();
            anim.mRenderer = Obj<SkinnedMeshRenderer>("TeethMesh", go);
            // The bounds are centred at y 800 and 1600 high, so they span y 0 to 1600 and x -700
            // to 700, and the tooth stands on its origin.
            anim.mRenderer.localBounds = new Bounds(new Vector3(0, 800, 0), new Vector3(1400, 1600, 1));
            TextureAtlas atlas = ToothAtlas();
            foreach (string bone in toothBones) anim.AddBone(bone, null, atlas);

            foreach (string clip in new[] { "Normal_1", "Normal_2", "Normal_3", "Happy_1", "Happy_2", "Think_1", "Think_2", "Think_3", "Sad_1", "Sad_2", "Sad_3", "Agly_1" })
                anim.AddClip(clip, 30, 60, true);
            foreach (string clip in new[] { "Sad_4", "Stay_1", "Stay_2", "Stay_3", "Stay_4", "MoveStart_1", "MoveStart_2", "MoveStop_1", "MoveStop_2" })
                anim.AddClip(clip, 30, 15, false);
            // Walking fires OnStep twice per 30-frame loop, at frames 10 and 25.
            anim.AddClip("Move_1", 30, 30, true, (10, "OnStep"), (25, "OnStep"));
            anim.AddClip("Move_2", 30, 30, true, (10, "OnStep"), (25, "OnStep"));
            // The clips from here on go on layers 1 to 4 instead of the base layer: skin update,
            // eyes, mouth and dirt.
            anim.AddClip("UpdateSkin", 30, 1, false).layer = 1;
            anim.AddClip("EyeClip_Big", 30, 6, false).layer = 2;
            anim.AddClip("EyeClip_Small", 30, 6, false).layer = 2;
            anim.AddClip("MouthOpen", 30, 15, false).layer = 3;
            anim.AddClip("Eat", 30, 30, false).layer = 3;
            anim.AddClip("Dirty", 30, 30, false).layer = 4;
            // Each caller's extra clips are one-shots whose frame count and (frame, event)
            // triggers come from the tuple.
            foreach (var (name, frames, triggers) in extraClips) anim.AddClip(name, 30, frames, false, triggers);

            var general = go.AddComponent<Teeth_General>();
            var skin = go.AddComponent<Teeth_Skin>();
            var action = go.AddComponent<Teeth_Action>();
            var eyes = go.AddComponent<Teeth_Eyes>();
            // The general holds all three parts; skin and action point back to the general; eyes
            // point only to the skin. All three share the same bone animation.
            general.script_Teeth_Skin = skin;
            general.script_Teeth_Action = action;
            general.script_Teeth_Eyes = eyes;
            // The loading texture list starts empty, not null.
            general.list_LoadingTexture = new List<string>();
            skin.selfAnim = anim;
            skin.script_TeethGeneral = general;
            action.selfAnim = anim;
            action.script_Teeth_General = general;
            eyes.selfAnim = anim;
            eyes.script_Teeth_Skin = skin;
            return EngineHost.Prefab(general);
        }

        /// <summary>
        /// Finds a static method, public or not, by name and returns its result as a string. The
        /// method must exist and have no overloads: GetMethod returns null when it is missing and
        /// throws AmbiguousMatchException when several match.
        /// </summary>
        static string Name(Type type, string method, params object[] args) =>
            (string)type.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);

        /// <summary>
        /// Returns every declared member of the enum, placeholders included, which is why
        /// ImageAnimalItems drops none and COUNT.
        /// </summary>
        static IEnumerable<T> Values<T>() where T : Enum => Enum.GetValues(typeof(T)).Cast<T>();

        /// <summary>
        /// Null or empty names and duplicates are dropped, so combinations that produce the same
        /// name share one texture.
        /// </summary>
        static TextureAtlas SkinAtlas(string name, IEnumerable<string> names) =>
            TextureAtlas.Create(name, names.Where(n => !string.IsNullOrEmpty(n)).Distinct().ToArray());

        /// <summary>Adds the item pictures ("&lt;name&gt;_pattern") that FindItem's items show.</summary>
        static TextureAtlas WithPictures(TextureAtlas atlas)
        {
            // The names are copied first, so only the original textures get a "<name>_pattern"
            // twin (150 x 150), and the loop never walks the collection it adds to.
            foreach (string name in atlas.textureNames.ToArray()) atlas.AddTexture(name + "_pattern", 150, 150);
            return atlas;
        }

        /// <summary>The scene's TeethSkinInInformation with an atlas for each kind of skin.</summary>
        public static TeethSkinInInformation SkinInformation()
        {
            // Hair and accessory names are built for every sex and for ids 0 to 9.
            var sexes = Values<Teeth_Skin_Sex.SEX_TYPE>().ToList();
            var ids = Enumerable.Range(0, 10).ToList();
            var atlases = new Dictionary<SKIN_INFORMATION_TYPE, TextureAtlas>
            {
                [SKIN_INFORMATION_TYPE.suits] = SkinAtlas("Suits", from s in Values<Teeth_Skin_Suits.SUITS_TYPE>() from p in Values<Teeth_Skin_Suits.SUITS_BONE_PART>()
                                                                    select Teeth_Skin_Suits.GetFullSuitsStr(s, p)),
                [SKIN_INFORMATION_TYPE.hairstyle] = SkinAtlas("Hairstyle", from h in Values<Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE>() from x in sexes from i in ids
                                                                            select Teeth_Skin_Hairstyle.GetHairStr(i, x, h)),
                [SKIN_INFORMATION_TYPE.accessory] = SkinAtlas("Accessory", from a in Values<Teeth_Skin_Accessory.ACCESSORY_TYPE>() from x in sexes from i in ids
                                                                            select Teeth_Skin_Accessory.GetAccessoryStr(a, x, i)),
                [SKIN_INFORMATION_TYPE.animals] = SkinAtlas("Animals", from a in Values<Teeth_Skin_Animals.ANIMALS_TYPE>() from p in Values<Teeth_Skin_Animals.ANIMALS_PART>()
                                                                        select Name(typeof(Teeth_Skin_Animals), "GetAnimalsStr", a) + Name(typeof(Teeth_Skin_Animals), "GetAnimalsPartStr", a, p)),
                [SKIN_INFORMATION_TYPE.flowers] = WithPictures(SkinAtlas("Flowers", Values<Teeth_Skin_Flowers.FLOWERS_TYPE>().Select(Teeth_Skin_Flowers.GetFlowersStr))),
                [SKIN_INFORMATION_TYPE.fruits] = WithPictures(SkinAtlas("Fruits", Values<Teeth_Skin_Fruits.FRUITS_TYPE>().Select(Teeth_Skin_Fruits.GetFruitsStr))),
                [SKIN_INFORMATION_TYPE.vegetables] = WithPictures(SkinAtlas("Vegetables", Values<Teeth_Skin_Vegetables.VEGETABLES_TYPE>().Select(Teeth_Skin_Vegetables.GetVegetableStr))),
                [SKIN_INFORMATION_TYPE.beach_skin] = SkinAtlas("BeachSkin", bodies.SelectMany(b => new[] { b + "_naked", b + "_arm_1", b + "_arm_2" }).Append("cheek_naked")),
                [SKIN_INFORMATION_TYPE.beach_parts] = SkinAtlas("BeachParts", from b in bodies from p in Values<Teeth_Skin_BeachSkin.PART_TYPE>() from i in Enumerable.Range(1, 8)
                                                                              select b + "_" + Teeth_Skin_BeachSkin.GetPartTypeStr(p) + "_" + i),
                [SKIN_INFORMATION_TYPE.dirty] = SkinAtlas("Dirty", from b in bodies from d in Enumerable.Range(0, 6) select b + "_dirty_" + d),
            };
            var info = Obj<TeethSkinInInformation>("TeethSkinInInformation");
            // One struct per atlas, named after that atlas and tagged with its skin kind.
            info.list_SkinStruct = atlases.Select(a => new Teeth_Skin_Struct { name = a.Value.name, skinType = a.Key, skinAtlas = a.Value }).ToList();
            return info;
        }

        /// <summary>
        /// What every game scene holds: camera, skin atlases, touch controller, and the game with its
        /// level, completion effect and in-game menu button.
        /// </summary>
        public static T GameScene<T>(GAMES_LEVEL level, touchType touchBy, out TeethSkinInInformation skins) where T : Games_General
        {
            // The camera and skin information are created before the game object; skins comes back
            // through the out parameter so callers such as Image can reuse the atlases.
            MainCamera();
            skins = SkinInformation();
            // The game object is named after its component type, for example "Pices_General".
            var game = Obj<T>(typeof(T).Name);
            game.script_TouchableObjectController = Obj<TouchableObjectController>("TouchableObjectController");
            game.script_TouchableObjectController.useTouchBy = touchBy;
            game.currentLevel = level;
            game.script_CompleteEffect = CompleteEffect();
            game.prefab_ButtonsMainMenu = MenuButtonPrefab();
            return game;
        }

        /// <summary>The completion effect of the games: particle children that Launch switches on.</summary>
        public static Games_CompleteEffect CompleteEffect()
        {
            var effect = Obj<Games_CompleteEffect>("CompleteEffect");
            // Both confetti particle objects start switched off.
            for (int i = 0; i < 2; i++) Obj<ParticleSystem>("Confetti" + i, effect.gameObject).gameObject.SetActive(false);
            return effect;
        }
    }
}
