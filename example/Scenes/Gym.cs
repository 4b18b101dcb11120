// Builder of the Gym scene (its own scene, not in the menu): a tooth below the middle with tartar
// stones on it, the hammer, the bottle the microbes go into, the leaf that rubs the cream on, and
// the gym pictures that fade in as the stages end.
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static SmoothMoves.Sprite GymSprite(string name, GameObject parent, float x, float y, float size, float alpha = 1)
        {
            var sprite = SpriteObj(name, parent, x, y, size, size);
            sprite.color = new Color(1, 1, 1, alpha);
            return sprite;
        }

        static Gym_Color GymColor(string name, GameObject parent, float alpha, float x = 0, float y = 0, float size = 100)
        {
            var sprite = GymSprite(name, parent, x, y, size, alpha);
            var color = sprite.gameObject.AddComponent<Gym_Color>();
            color.selfSprite = sprite;
            return color;
        }

        static T GymItem<T>(string name, Gym_Item.ITEMS_TYPE type, float x, float y, float size) where T : Gym_Item
        {
            var sprite = GymSprite(name, null, x, y, size);
            var item = sprite.gameObject.AddComponent<T>();
            item.selfItemType = type;
            item.selfSprite = sprite;
            return item;
        }

        public static void Gym()
        {
            // The Gym has no level of its own: currentLevel keeps its first value.
            var gym = GameScene<Gym_General>(GAMES_LEVEL.FindItem, touchType.touchTestBy_none, out _);

            // The tooth stands below the middle; its stones sit on its front (local units of the tooth).
            Teeth_General tooth = Object.Instantiate(ToothPrefab());
            tooth.transform.position = new Vector3(0, -350, -1);
            tooth.transform.localScale = Vector3.one * 0.3f;
            gym.script_Teeth_General = tooth;

            var stones = Obj<Gym_TeethStoneController>("TeethStoneController");
            stones.list_Stones = new List<Gym_TeethStone>();
            foreach (float x in new[] { -400f, 0f, 400f })
            {
                var sprite = GymSprite("Stone", tooth.gameObject, x, 1000, 200);
                var stone = sprite.gameObject.AddComponent<Gym_TeethStone>();
                stone.selfSprite = sprite;
                stone.script_FallDownObject = sprite.gameObject.AddComponent<FallDownObject>();
                stones.list_Stones.Add(stone);
            }
            gym.script_TeethStoneController = stones;

            // Microbes wait at the left, the bottle at the right.
            var microbes = Obj<Gym_MicrobeController>("MicrobeController");
            microbes.list_Microbes = new List<Gym_Microbe>();
            for (int i = 0; i < 3; i++)
            {
                var anim = Obj<BoneAnimation>("Microbe", null, -450 + 150 * i, -250, -2);
                anim.mRenderer = Obj<SkinnedMeshRenderer>("MicrobeMesh", anim.gameObject);
                anim.mRenderer.localBounds = new Bounds(Vector3.zero, new Vector3(100, 100, 1));
                anim.AddClip("Idle_1", 30, 30, false);
                anim.AddClip("Idle_2", 30, 30, false);
                var microbe = anim.gameObject.AddComponent<Gym_Microbe>();
                microbe.selfItemType = Gym_Item.ITEMS_TYPE.microbe;
                microbe.selfAnim = anim;
                microbe.list_IdleAnim = new List<string> { "Idle_1", "Idle_2" };
                microbes.list_Microbes.Add(microbe);
            }
            gym.script_MicrobeController = microbes;

            var hammer = GymItem<Gym_ItemHammer>("Hammer", Gym_Item.ITEMS_TYPE.hammer, 0, 0, 150);
            var bottle = GymItem<Gym_ItemBottle>("Bottle", Gym_Item.ITEMS_TYPE.bottle, 450, -200, 200);
            bottle.pointGO = Obj("Point", bottle.gameObject, 0, 100);
            bottle.colorCup = GymColor("Cup", bottle.gameObject, 0, 0, 0);
            bottle.list_Points = new List<GameObject>();
            for (int i = 0; i < microbes.list_Microbes.Count; i++) bottle.list_Points.Add(Obj("MicrobePoint", bottle.gameObject, -40 + 40 * i, -30));
            var leaf = GymItem<Gym_Leaf>("Leaf", Gym_Item.ITEMS_TYPE.leaf, 0, 0, 150);
            var items = Obj<Gym_ItemController>("ItemController");
            items.list_Items = new List<Gym_Item> { hammer, bottle, leaf };
            gym.script_ItemController = items;

            // The pictures: gyms 2 and 3 fade in, the two corners fade out.
            var pictures = Obj<Gym_GymController>("GymController");
            pictures.spriteGym2 = GymColor("Gym2", pictures.gameObject, 0);
            pictures.spriteGym3 = GymColor("Gym3", pictures.gameObject, 0);
            pictures.spritePimple1 = GymColor("Pimple1", pictures.gameObject, 1);
            pictures.spritePimple2 = GymColor("Pimple2", pictures.gameObject, 1);
            gym.script_GymController = pictures;

            // The cream spot on the tooth grows from nothing as the leaf rubs it.
            var cream = Obj<Gym_LeafController>("LeafController", null, 0, -150, -2);
            cream.transform.localScale = Vector3.zero;
            cream.colorCrema = GymColor("Cream", cream.gameObject, 0);
            cream.list_Leaf = new List<Gym_Color> { GymColor("Leaf1", cream.gameObject, 1, -50), GymColor("Leaf2", cream.gameObject, 1, 50) };
            gym.script_LeafController = cream;
        }
    }
}
