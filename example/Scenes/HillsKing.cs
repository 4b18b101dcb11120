// HillsKing (cowboy tooth shooting germs) and Memory (pairs of houses) scenes: the objects their
// generals find in the scene, with the prefabs they instantiate.
using System.Collections.Generic;
using System.Linq;
using SmoothMoves;
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    public static partial class Scenes
    {
        public static void HillsKing()
        {
            // Touch is tested against skinned meshes, which the germs and the tooth both carry as
            // a SkinnedMeshRenderer with set localBounds; the skin information from GameScene is
            // not needed here, so it is discarded.
            var general = GameScene<HillsKing_General>(GAMES_LEVEL.HillsKing, touchType.touchTestBy_skinnedmesh, out _);
            // Builds a fresh tooth template through ToothPrefab with no extra clips.
            general.prefab_Teeth = ToothPrefab();
            general.prefab_Hands = HandsPrefab();

            // The controller and the general each get a reference to the other in the next two
            // lines, so either side can reach the other once the scene starts.
            var controller = Obj<HillsKing_MicrobeController>("MicrobeController");
            controller.script_HillsKing_General = general;
            general.script_HillsKing_MicrobeController = controller;

            // One dirt template is made here and handed to both germs, so every thrown dirt comes
            // from the same prefab.
            HillsKing_Dirty dirty = DirtyPrefab();
            // Index 0 is the jumper and index 1 the thrower; the bool picks which one-shot clip
            // GermPrefab adds, Disappearance for false and Throw for true.
            var germs = new[] { GermPrefab("Microbe_Jump", false, dirty), GermPrefab("Microbe_Throw", true, dirty) };
            controller.script_MicrobeObjectPoolControllerList = Obj<ObjectPoolControllerList>("MicrobePool");
            // Cast converts each germ when ToList runs, so HillsKing_Microbe has to be an
            // ObjectPoolItemList or this line throws an InvalidCastException.
            controller.script_MicrobeObjectPoolControllerList.prefabObjectList = germs.Cast<ObjectPoolItemList>().ToList();
            controller.script_ExplosionObjectPoolControllerList = Obj<ObjectPoolControllerList>("ExplosionPool");
            // The explosion pool starts with an empty prefab list.
            controller.script_ExplosionObjectPoolControllerList.prefabObjectList = new List<ObjectPoolItemList>();
            // One entry per germ, matched by the germ's name, each with its own explosion template
            // named after it; for example "Microbe_Throw" gets "Microbe_Throw_Explosion".
            controller.list_ExplosionStruct = germs.Select(g => new ExplosionToMcrobeStruct
            {
                name = g.name,
                prefabMicrobe = g.gameObject,
                list_Explosion = new List<LANVODOR_ExplosionController> { EngineHost.Prefab(Obj<LANVODOR_ExplosionController>(g.name + "_Explosion")) },
            }).ToList();
            // Two paths below the tooth, across the screen; the deeper one (z -4) is slower and bigger.
            controller.list_BezierCurvePath = new List<BezierCurve> { Path("Path1", -170, -3, 60), Path("Path2", -300, -4, -40) };
        }

        /// <summary>
        /// Makes a two-point curve from x -760 to x 760 around (0, y, z), optionally under a
        /// parent; the handles reach 300 inward, and bend sets their vertical offset.
        /// </summary>
        static BezierCurve Path(string name, float y, float z, float bend, GameObject parent = null)
        {
            var path = Obj<BezierCurve>(name, parent, 0, y, z);
            // Both handles use the same bend sign, so Path1 (60) and Path2 (-40) curve in opposite
            // vertical directions, and a bend of 0 gives a straight line.
            path.AddPoint(new Vector3(-760, 0, 0), default, new Vector3(300, bend, 0));
            path.AddPoint(new Vector3(760, 0, 0), new Vector3(-300, bend, 0));
            return path;
        }

        /// <summary>A hand holding its gun (hidden until drawn) and the puff of its shot.</summary>
        static HillsKing_Hands HandsPrefab()
        {
            var hands = Obj<HillsKing_Hands>("Hand");
            hands.spriteGun = Obj<SmoothMoves.Sprite>("Gun", hands.gameObject, 120, 40);
            hands.spriteGun.gameObject.SetActive(false);
            hands.script_Puf = Obj<HillsKing_Puf>("Puf", hands.gameObject, 200, 40);
            hands.script_Puf.spritePuf = Obj<SmoothMoves.Sprite>("PufSprite", hands.script_Puf.gameObject);
            // Alpha 0 hides the puff while its object stays active; the colour's alpha has to be
            // raised before it shows.
            hands.script_Puf.spritePuf.color = new Color(1, 1, 1, 0);
            return EngineHost.Prefab(hands);
        }

        static HillsKing_Dirty DirtyPrefab()
        {
            var dirty = Obj<HillsKing_Dirty>("Dirty");
            // The dirt's sprite sits on its root object instead of a child.
            dirty.selfSprite = dirty.gameObject.AddComponent<SmoothMoves.Sprite>();
            dirty.smoke = Obj("Smoke", dirty.gameObject);
            // The smoke child starts switched off.
            dirty.smoke.SetActive(false);
            return EngineHost.Prefab(dirty);
        }

        /// <summary>A germ that walks, then either jumps (and at last disappears) or throws dirt.</summary>
        static HillsKing_Microbe GermPrefab(string name, bool thrower, HillsKing_Dirty dirty)
        {
            GameObject go = Obj(name);
            var anim = go.AddComponent<BoneAnimation>();
            anim.mRenderer = Obj<SkinnedMeshRenderer>("MicrobeMesh", go);
            // The touch box is centred at y 120 with height 240, so it spans y 0 to 240 and the
            // germ stands on its own origin.
            anim.mRenderer.localBounds = new Bounds(new Vector3(0, 120, 0), new Vector3(240, 240, 1));
            // The Body bone sits at the centre of that box.
            anim.AddBone("Body").transform.localPosition = new Vector3(0, 120, 0);
            anim.AddBone("Dirty").transform.localPosition = new Vector3(60, 160, 0);
            anim.AddClip("Move", 30, 30, true);
            anim.AddClip("Normal", 30, 30, true);
            // Each trigger is a (frame, event name) pair; OnJumpDownComplete fires on frame 30,
            // the clip's last frame, so it marks the end of the jump.
            anim.AddClip("Jump", 30, 30, false, (5, "OnJumpUp"), (15, "OnJumpDown"), (30, "OnJumpDownComplete"));
            if (thrower) anim.AddClip("Throw", 30, 30, false, (15, "Throw"), (30, "ThrowComplete"));
            else anim.AddClip("Disappearance", 30, 15, false, (15, "OnDisappearanceComplete"));
            var germ = go.AddComponent<HillsKing_Microbe>();
            germ.selfAnim = anim;
            germ.prefab_Dirty = dirty;
            return EngineHost.Prefab(germ);
        }

        /// <summary>
        /// Builds the Memory scene: the general gets the house template and a road object, and the
        /// road holds a controller with two lanes and a one-car template.
        /// </summary>
        public static void Memory()
        {
            // Touch is tested by mesh; the skin information is not used.
            var general = GameScene<Memory_General>(GAMES_LEVEL.Memory, touchType.touchTestBy_mesh, out _);
            general.prefab_House = HousePrefab();
            general.roadGO = Obj("Road");

            // The road (moved by the general) with its two lanes and the car that drives them.
            var road = Obj<Memory_RoadController>("RoadController", general.roadGO);
            // Both lanes are children of roadGO, so moving the road moves them; with bend 0 they
            // are straight lines at y 25 and y -25, 50 apart.
            road.roadTraectoryUp = Path("RoadUp", 25, 0, 0, general.roadGO);
            road.roadTraectoryDown = Path("RoadDown", -25, 0, 0, general.roadGO);
            var car = Obj<Memory_Car>("Car");
            Obj<SmoothMoves.Sprite>("CarSprite", car.gameObject);
            // The car template array has exactly one entry.
            road.prefab_CarsArr = new[] { EngineHost.Prefab(car) };
        }

        /// <summary>A house (front and back images) with its tooth inside.</summary>
        static Memory_House HousePrefab()
        {
            var house = Obj<Memory_House>("House");
            // z -1 puts the house sprite in front of the house root.
            house.spriteHouse = Obj<SmoothMoves.Sprite>("HouseSprite", house.gameObject, 0, 0, -1);
            var atlas = TextureAtlas.Create("Memory");
            // Both sides are 300 x 300 in the house's own atlas.
            atlas.AddTexture("home_front", 300, 300).AddTexture("home_back", 300, 300);
            house.spriteHouse.SetAtlas(atlas);
            // The house starts on its front image.
            house.spriteHouse.SetTextureName("home_front");
            // Each call builds its own tooth template; Memory calls HousePrefab once, so there is
            // a single one.
            house.prefab_Teeth = ToothPrefab();
            return EngineHost.Prefab(house);
        }
    }
}
