// Builders of the Image scene (dress the chosen tooth from a scrolling panel, take a photo) and the
// Pices scene (stones knock a piece out of each tooth; the pieces go back on).
using System.Collections.Generic;
using System.Linq;
using SmoothMoves;
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    public static partial class Scenes
    {
        // ---------------- Image ----------------

        public static void Image()
        {
            // No touch test is used; the skins out value is kept because the animal items need the
            // animals atlas from it.
            var game = GameScene<Image_General>(GAMES_LEVEL.Image, touchType.touchTestBy_none, out TeethSkinInInformation skins);
            game.prefab_Teeth = ToothPrefab();
            game.prefab_Item = ImageItemPrefab();
            // The items take the same Animals atlas that the scene's TeethSkinInInformation holds.
            game.list_CompositeItemPrefabs = ImageAnimalItems(skins.GetSkinAtlas(SKIN_INFORMATION_TYPE.animals));
            // Three bottom buttons, in the order nacked, photo, ok, each textured by a plain name.
            game.buttonsBottomArr = new[]
            {
                ImageBottomButton(Image_ButtonBottom.BUTTON_TYPE.nacked, "tooth"),
                ImageBottomButton(Image_ButtonBottom.BUTTON_TYPE.photo, "photo"),
                ImageBottomButton(Image_ButtonBottom.BUTTON_TYPE.ok, "ok"),
            };
            game.script_Image_Panels = ImagePanels();
            game.script_ScrollController = ImageScrollList();
        }

        /// <summary>A scroll item of the panel: its sprite measured by the size getter (the collider comes from the game).</summary>
        static Image_Item ImageItemPrefab()
        {
            var item = Obj<Image_Item>("Image_Item");
            item.selfSprite = item.gameObject.AddComponent<SmoothMoves.Sprite>();
            item.script_objectSizeGetter = item.gameObject.AddComponent<objectSizeGetter>();
            // The size getter measures only the item's own sprite.
            item.script_objectSizeGetter.spritesArray = new[] { item.selfSprite };
            return EngineHost.Prefab(item);
        }

        /// <summary>The animal items (top and bottom region of each animal): a sprite per part and the parts' bones.</summary>
        static List<Image_CompositeItems> ImageAnimalItems(TextureAtlas atlas)
        {
            var type = typeof(Teeth_Skin_Animals);
            var list = new List<Image_CompositeItems>();
            // Values also returns the placeholder members none and COUNT, so they are filtered
            // out; each remaining animal yields two items, one for the top region and one for the
            // bottom.
            foreach (var animal in Values<Teeth_Skin_Animals.ANIMALS_TYPE>().Where(a => a != Teeth_Skin_Animals.ANIMALS_TYPE.none && a != Teeth_Skin_Animals.ANIMALS_TYPE.COUNT))
                foreach (var region in new[] { Teeth_Skin_Animals.ANIMALS_REGION.top, Teeth_Skin_Animals.ANIMALS_REGION.bottom })
                {
                    var composite = Obj<Image_CompositeItems>("Animal_" + animal + "_" + region);
                    composite.skinType = SKIN_TYPE.ANIMALS;
                    // groupId holds the animal's enum number and subGroupId holds the region's, so
                    // an item can be matched back to both.
                    composite.groupId = (int)animal;
                    composite.subGroupId = (int)region;
                    composite.boneStrList = new List<string>();
                    var sprites = new List<SmoothMoves.Sprite>();
                    foreach (var part in Teeth_Skin_Animals.GetAnimalsPartByRegion(region))
                    {
                        // The name functions are called by reflection through Name, which also
                        // reaches non-public statics.
                        string partStr = Name(type, "GetAnimalsPartStr", animal, part);
                        // A part whose name comes back empty gets no sprite and no bone entry, so
                        // spritesArr and boneStrList stay the same length and index-aligned.
                        if (partStr == string.Empty) continue;
                        int i = sprites.Count;
                        // Sprites are laid out in two columns 100 apart, 100 per row: i 0 goes to
                        // (-50, 0), i 1 to (50, 0), i 2 to (-50, -100) and i 3 to (50, -100).
                        var sprite = Obj<SmoothMoves.Sprite>(part.ToString(), composite.gameObject, (i % 2) * 100 - 50, -(i / 2) * 100);
                        sprite.SetAtlas(atlas);
                        // The texture name is the animal string plus the part string, the same
                        // join SkinInformation uses for the Animals atlas, so each sprite finds
                        // its texture there.
                        sprite.SetTextureName(Name(type, "GetAnimalsStr", animal) + partStr);
                        sprites.Add(sprite);
                        // Bone names are added in the same order as the sprites, so index i of
                        // boneStrList belongs to spritesArr[i].
                        composite.boneStrList.Add(Name(type, "GetAnimalsBoneStr", part));
                    }
                    composite.spritesArr = sprites.ToArray();
                    list.Add(EngineHost.Prefab(composite));
                }
            return list;
        }

        /// <summary>A bottom button, waiting below the screen until the game shows it.</summary>
        static Image_ButtonBottom ImageBottomButton(Image_ButtonBottom.BUTTON_TYPE type, string texture)
        {
            // Starts 200 below -CameraSize at z -5; the button is returned as a scene object, not
            // as a prefab.
            var button = Obj<Image_ButtonBottom>("Button_" + type, null, 0, -CameraSize - 200, -5);
            button.selfButtonType = type;
            button.selfSprite = button.gameObject.AddComponent<SmoothMoves.Sprite>();
            button.selfSprite.TextureSize = new Vector2(120, 120);
            // Only a texture name is set, with no atlas.
            button.selfSprite.SetTextureName(texture);
            return button;
        }

        /// <summary>The top panel (group buttons between two borders), the side panel (scroll bar) and the mirror.</summary>
        static Image_Panels ImagePanels()
        {
            var panels = Obj<Image_Panels>("Panels");

            var top = Obj<Image_PanelTop>("PanelTop", panels.gameObject);
            // The two borders stand at x -450 and 450, each 40 x 100.
            top.spriteLeftBorder = SpriteObj("LeftBorder", top.gameObject, -450, 0, 40, 100);
            top.spriteRightBorder = SpriteObj("RightBorder", top.gameObject, 450, 0, 40, 100);
            var button = Obj<Image_ButtonTop>("ButtonTop");
            button.selfSprite = button.gameObject.AddComponent<SmoothMoves.Sprite>();
            button.selfSprite.TextureSize = new Vector2(80, 80);
            // Only the button template is stored; the panel instantiates the group buttons itself.
            top.prefab_Button = EngineHost.Prefab(button);
            panels.script_Image_PanelTop = top;

            // The side panel is placed at x -2 * CameraSize.
            var side = Obj<Image_PanelSide>("PanelSide", panels.gameObject, -CameraSize * 2);
            // The middle border is 340 wide and 2 * CameraSize tall, a full camera height.
            side.spriteMiddleBorder = SpriteObj("MiddleBorder", side.gameObject, 0, 0, 340, 2 * CameraSize);
            side.progressBorderTop = Obj("ProgressTop", side.gameObject, 150, CameraSize - 30);
            side.progressBorderBottom = Obj("ProgressBottom", side.gameObject, 150, -CameraSize + 30);
            // The scrolling sprite is 60 high and centred 60 below the top, so it spans CameraSize
            // - 90 to CameraSize - 30, and its upper edge meets the ProgressTop marker.
            side.spriteScrolling = SpriteObj("Scrolling", side.gameObject, 150, CameraSize - 60, 20, 60);
            panels.script_Image_PanelSide = side;

            // The mirror sprite (200 x 300) is placed at x 3 * CameraSize, y 100.
            panels.spriteMirror = SpriteObj("Mirror", panels.gameObject, CameraSize * 3, 100, 200, 300);
            return panels;
        }

        /// <summary>The vertical scroll list of items: the controller, its view (child) and the item template.</summary>
        static UIScrollController ImageScrollList()
        {
            var scroll = Obj<UIScrollController>("ImageScroll");
            scroll.scrollName = "ImageScroll";
            // Vertical scrolling with no snapping alignment, unlike the centred horizontal list in
            // Menu.
            scroll.scrollDirectionType = UIScrollController.UIScrollDirection.vertical;
            scroll.scrollAlignType = UIScrollController.UIScrollAlign.none;
            scroll.scrollingType = UIScrollController.UIScrollingType.soft;
            scroll.UIScrollView = Obj<UIScrollView>("ScrollView", scroll.gameObject);
            // The item template is stored as a prefab of its GameObject rather than of the
            // component.
            scroll.prefab_ScrollItem = EngineHost.Prefab(Obj<UIScrollItem>("ScrollItem").gameObject);
            return scroll;
        }

        // ---------------- Pices ----------------

        public static void Pices()
        {
            // The tooth's added clips are one-shots with no triggers: ScaleShow and ScaleHide last
            // 15 frames each, and ScaleHideFinalPos lasts 1.
            var game = GameScene<Pices_General>(GAMES_LEVEL.Pices, touchType.touchTestBy_mesh, out _);
            game.prefab_Teeth = ToothPrefab(("ScaleShow", 15, new (int, string)[0]), ("ScaleHide", 15, new (int, string)[0]), ("ScaleHideFinalPos", 1, new (int, string)[0]));
            // For each body and each i from 1 to 4 there are two names, "<body>_<i>" and
            // "<body>_part_<i>" (for example "molar_1" and "molar_part_1"): 3 x 4 x 2 = 24
            // textures.
            game.atlasPicesPart = TextureAtlas.Create("PicesPart",
                (from b in bodies from i in Enumerable.Range(1, 4) from n in new[] { b + "_" + i, b + "_part_" + i } select n).ToArray());

            var part = Obj<Pices_Part>("Pices_Part");
            part.selfSprite = part.gameObject.AddComponent<SmoothMoves.Sprite>();
            // The part template uses the game's own Pices atlas, so any of those 24 names can be
            // set on it later.
            part.selfSprite.SetAtlas(game.atlasPicesPart);
            part.script_FallDownObject = part.gameObject.AddComponent<FallDownObject>();
            game.prefab_Pices_Part = EngineHost.Prefab(part);

            var stone = Obj<Pices_Stone>("Pices_Stone");
            stone.selfSprite = stone.gameObject.AddComponent<SmoothMoves.Sprite>();
            // Stones are 80 x 80 sprites.
            stone.selfSprite.TextureSize = new Vector2(80, 80);
            game.prefab_Pices_Stone = EngineHost.Prefab(stone);

            var explose = Obj("Explose");
            // The explosion effect is a single particle-system child.
            Obj<ParticleSystem>("Particles", explose);
            game.prefab_Explose = EngineHost.Prefab(explose);
        }
    }
}
