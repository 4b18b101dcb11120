// Builders of the Beach game (the tooth's beach parts fall off; drag each back onto its place) and
// the Suits game (each tooth misses one part of its suit; drag each part to the tooth that misses it).
using System.Linq;
using SmoothMoves;
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    public static partial class Scenes
    {
        public static void Beach()
        {
            var game = GameScene<Beach_General>(GAMES_LEVEL.Beach, touchType.touchTestBy_mesh, out TeethSkinInInformation info);

            // The shy clip: its user triggers start and end the parts' return. It plays on its own layer,
            // so the shy face (Sad_4) that the game sets right after it does not stop it.
            Teeth_General tooth = ToothPrefab(("BeachShy", 60, new[] { (10, "OnShyStart"), (60, "OnShyComplete") }));
            tooth.GetComponent<BoneAnimation>().mAnimationClips.First(c => c.animationName == "BeachShy").layer = 5;

            // A beach part: outline sprite (the touched mesh) with the part's picture inside.
            TextureAtlas parts = info.GetSkinAtlas(SKIN_INFORMATION_TYPE.beach_parts);
            var part = Obj<Beach_Parts>("BeachPart");
            part.selfSprite = part.gameObject.AddComponent<SmoothMoves.Sprite>();
            part.selfSprite.SetAtlas(parts);
            part.spriteInner = Obj<SmoothMoves.Sprite>("Inner", part.gameObject, 0, 0, -0.1f);
            part.spriteInner.SetAtlas(parts);
            part.outlineColor = Color.white;

            game.prefab_Teeth = tooth;
            game.prefab_Item = EngineHost.Prefab(part);
        }

        public static void Suits()
        {
            var game = GameScene<Suits_General>(GAMES_LEVEL.Suits, touchType.touchTestBy_mesh, out TeethSkinInInformation info);

            // A suit part to drag for each suit and each part that a round can leave out: its picture
            // and the bones that it takes off and puts back on the tooth (the game's own bone lists).
            TextureAtlas suits = info.GetSkinAtlas(SKIN_INFORMATION_TYPE.suits);
            var items = new System.Collections.Generic.List<Suits_Item>();
            foreach (Teeth_Skin_Suits.SUITS_TYPE suit in Values<Teeth_Skin_Suits.SUITS_TYPE>().Where(s => s != Teeth_Skin_Suits.SUITS_TYPE.none && s != Teeth_Skin_Suits.SUITS_TYPE.COUNT))
                foreach (Teeth_Skin_Suits.SUITS_PART part in new[] { Teeth_Skin_Suits.SUITS_PART.top, Teeth_Skin_Suits.SUITS_PART.bottom, Teeth_Skin_Suits.SUITS_PART.accesory })
                {
                    var item = Obj<Suits_Item>("Suits_" + suit + "_" + part);
                    item.currentType = suit;
                    item.currentPart = part;
                    item.boneStringArr = Teeth_Skin_Suits.GetSuitPartBoneStr(suit, part, out var boneParts);
                    item.selfSprite = item.gameObject.AddComponent<SmoothMoves.Sprite>();
                    item.selfSprite.SetAtlas(suits);
                    item.selfSprite.SetTextureName(Teeth_Skin_Suits.GetFullSuitsStr(suit, boneParts[0]));
                    item.script_objectSizeGetter = item.gameObject.AddComponent<objectSizeGetter>();
                    item.script_objectSizeGetter.spritesArray = new[] { item.selfSprite };
                    items.Add(EngineHost.Prefab(item));
                }

            game.prefab_Teeth = ToothPrefab();
            game.prefab_ItemsArr = items.ToArray();
            game.prefab_Item = items[0];
        }
    }
}
