// Builders of the Clean game (a mouth of six teeth, food in the gums, microbes, then paste and brush)
// and the Trash game (foods fall past one tooth and a bin).
using SmoothMoves;
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Fills the Clean game's fields with objects built here; Obj without a parent places an
        /// object at world coordinates, while a child's coordinates are local to its parent, so the
        /// parent's scale and turn carry over to it.
        /// </summary>
        public static void Clean()
        {
            var general = GameScene<Clean_General>(GAMES_LEVEL.Clean, touchType.touchTestBy_mesh, out _);
            // The teeth get the tooth prefab itself here, where Trash below gets a live instance
            // of it.
            general.prefab_Teeth = ToothPrefab();

            // Two gums: the lower teeth stand on theirs, the upper ones hang from theirs (turned over);
            // food sits in each gum, pointing away from it (scale y's sign).
            general.list_PointTeethPos = new System.Collections.Generic.List<GameObject>();
            general.list_PointFoodPos = new System.Collections.Generic.List<GameObject>();
            // Side -1 builds the bottom gum at y -330 and side 1 the top gum at y 330, so both
            // lists hold the bottom gum's points first: teeth 0 to 2 and food 0 to 1 are below,
            // the rest above.
            foreach (int side in new[] { -1, 1 })
            {
                GameObject gum = Obj(side < 0 ? "GumBottom" : "GumTop", null, 0, 330 * side);
                for (int i = -1; i <= 1; i++)
                {
                    GameObject point = Obj("TeethPoint", gum, 250 * i);
                    point.transform.localScale = new Vector3(0.15f, 0.15f, 1);
                    // Top teeth turn 180 degrees, so they hang from their gum toward the middle.
                    point.transform.localEulerAngles = new Vector3(0, 0, side > 0 ? 180 : 0);
                    general.list_PointTeethPos.Add(point);
                }
                for (int i = -1; i <= 1; i += 2)
                {
                    // Food sits 80 units from the gum toward the middle: for the bottom gum y is
                    // -80 × -1 = 80, for the top gum it is -80.
                    GameObject point = Obj("FoodPoint", gum, 125 * i, -80 * side);
                    // Scale y is 0.5 in the bottom gum and -0.5 in the top one, which flips the
                    // upper food over.
                    point.transform.localScale = new Vector3(0.5f, -0.5f * side, 1);
                    general.list_PointFoodPos.Add(point);
                }
            }

            var item = Obj<Clean_Food>("Food");
            item.selfSprite = item.gameObject.AddComponent<SmoothMoves.Sprite>();
            item.selfSprite.TextureSize = new Vector2(100, 160);
            item.script_FallDownObject = item.gameObject.AddComponent<FallDownObject>();
            general.prefab_Item = EngineHost.Prefab(item);

            var microbes = Obj<Clean_MicrobeController>("MicrobeController");
            general.script_Clean_MicrobeController = microbes;
            microbes.list_MicrobePosition = new System.Collections.Generic.List<Clean_MicrobePosition>();
            // One path per side, left side first: each runs from y -450 up to y 0 at x -500 or
            // 500.
            foreach (int side in new[] { -1, 1 })
                microbes.list_MicrobePosition.Add(new Clean_MicrobePosition
                {
                    postionStart = Obj("MicrobeStart", null, 500 * side, -450),
                    postionEnd = Obj("MicrobeEnd", null, 500 * side, 0),
                });
            var microbe = Obj<Clean_Microbe>("Microbe");
            microbe.selffAnim = microbe.gameObject.AddComponent<BoneAnimation>();
            microbe.selffAnim.mRenderer = Obj<SkinnedMeshRenderer>("MicrobeMesh", microbe.gameObject);
            // Touch tests on a bone animation read the bounds of its renderer
            // (WatchTouchableObjects takes mRenderer when the root has no renderer of its own), so
            // these bounds give the microbe a 120 by 120 area.
            microbe.selffAnim.mRenderer.localBounds = new Bounds(Vector3.zero, new Vector3(120, 120, 1));
            microbe.selffAnim.AddClip("Jump", 30, 30, false, (10, "OnJumpUp"), (10, "OnJumpDown"));
            microbe.selffAnim.AddClip("Move", 30, 30, true);
            microbe.explosionContainer = Obj("Explosions", microbe.gameObject);
            // The explosion starts inactive inside its container.
            Obj<ParticleSystem>("Explosion", microbe.explosionContainer).gameObject.SetActive(false);
            microbes.list_MicrobePrefabs = new System.Collections.Generic.List<Clean_Microbe> { EngineHost.Prefab(microbe) };

            // The tools wait off screen; their own touch controller (the game's gets the same callbacks).
            var tools = Obj<Clean_ToolsController>("ToolsController");
            general.script_Clean_ToolsController = tools;
            tools.script_Clean_General = general;
            tools.script_TouchableObjectController = Obj<TouchableObjectController>("ToolsTouchableObjectController");
            tools.script_TouchableObjectController.useTouchBy = touchType.touchTestBy_mesh;
            // The cover spans 1366 by 768 around the origin and starts fully transparent.
            tools.spriteCover = SpriteObj("Cover", null, 0, 0, 1366, 768);
            tools.spriteCover.SetColor(new Color(1, 1, 1, 0));

            // At x -1000 the brush lies left of a 1366-wide view, which reaches only to x -683.
            var brush = Obj<Clean_ToothBrush>("ToothBrush", null, -1000, -200, -8);
            // At scale 0.4 the 600 by 100 sprite covers 240 by 40 world units, and every child
            // shrinks with it.
            brush.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            brush.selfSprite = brush.gameObject.AddComponent<SmoothMoves.Sprite>();
            brush.selfSprite.TextureSize = new Vector2(600, 100);
            brush.spriteAditional = SpriteObj("BrushPaste", brush.gameObject, 180, 40, 200, 40);
            brush.spriteAditional.SetColor(new Color(1, 1, 1, 0));
            // Shifted up by the curve's own y of 40, its two points run from x 80 to 280 in brush
            // units, the same span as the paste sprite, which is 200 wide around x 180.
            brush.pastaTraectory = Obj<BezierCurve>("PasteCurve", brush.gameObject, 0, 40);
            brush.pastaTraectory.AddPoint(new Vector3(80, 0));
            brush.pastaTraectory.AddPoint(new Vector3(280, 0));
            // The bubbles and their single point share (180, 60), just above the middle of the
            // paste.
            brush.particleSystem = Obj<ParticleSystem>("Bubbles", brush.gameObject, 180, 60);
            brush.bubblePointContainer = Obj("BubblePoints", brush.gameObject);
            Obj("BubblePoint", brush.bubblePointContainer, 180, 60);
            brush.script_FallDownObject = brush.gameObject.AddComponent<FallDownObject>();
            tools.script_Clean_ToothBrush = brush;

            // The tube stands upright, its cap and tip at the top.
            var paste = Obj<Clean_ToothPaste>("ToothPaste", null, 1000, 50, -8);
            paste.transform.localScale = new Vector3(0.4f, 0.4f, 1);
            paste.selfSprite = paste.gameObject.AddComponent<SmoothMoves.Sprite>();
            paste.selfSprite.TextureSize = new Vector2(200, 600);
            // The 600-high tube's top edge lies at y 300; the cap, 60 high around y 330, covers
            // 300 to 360 on top of it, and the tip is placed on that edge.
            paste.spriteAditional = SpriteObj("Cap", paste.gameObject, 0, 330, 100, 60);
            // The cap gets a FallDownObject of its own, apart from the tube's.
            paste.spriteAditional.gameObject.AddComponent<FallDownObject>();
            paste.pointGO = Obj("Tip", paste.gameObject, 0, 300);
            paste.script_FallDownObject = paste.gameObject.AddComponent<FallDownObject>();
            tools.script_Clean_ToothPaste = paste;
        }

        public static void Trash()
        {
            var general = GameScene<Trash_General>(GAMES_LEVEL.Trash, touchType.touchTestBy_mesh, out _);
            general.script_Teeth_General = Object.Instantiate(ToothPrefab());
            general.script_Teeth_General.transform.position = new Vector3(0, -300, -1);

            // The bin's z of -2 is nearer than the tooth's -1, and its 300 by 400 collider,
            // centred on the bin, reaches local y 200, where the cover is placed.
            var bin = Obj<Trash_Trash>("Trash", null, 0, -200, -2);
            bin.boxCollider = bin.gameObject.AddComponent<BoxCollider2D>();
            bin.boxCollider.size = new Vector2(300, 400);
            bin.coverAnim = Obj<BoneAnimation>("Cover", bin.gameObject, 0, 200);
            bin.coverAnim.mRenderer = Obj<SkinnedMeshRenderer>("CoverMesh", bin.coverAnim.gameObject);
            bin.coverAnim.AddClip("Open", 30, 15, false);
            bin.coverAnim.AddClip("Close", 30, 15, false);
            bin.objectThrowOutProduct = Obj("ThrowOutPoint", bin.gameObject, 0, 50);
            general.script_Trash_Trash = bin;

            var product = Obj<Trash_Product>("Product");
            product.selfSprite = product.gameObject.AddComponent<SmoothMoves.Sprite>();
            product.selfSprite.TextureSize = new Vector2(300, 300);
            product.script_FallDownObject = product.gameObject.AddComponent<FallDownObject>();
            // Products come from a pool whose prefab is the product built above.
            general.script_ObjectPoolController = Obj<ObjectPoolController>("ProductPool");
            general.script_ObjectPoolController.prefabObject = EngineHost.Prefab(product);
            general.system_Clean = Obj<ParticleSystem>("CleanParticles");
        }
    }
}
