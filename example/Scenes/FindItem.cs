// Builders of the FindItem scene (feed each tooth the picture it wears) and the ExtraItem scene
// (tap the tooth whose costume is of the other kind).
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    public static partial class Scenes
    {
        static T FindItemGame<T>(GAMES_LEVEL level) where T : Games_General
        {
            var game = GameScene<T>(level, touchType.touchTestBy_mesh, out _);
            game.prefab_Teeth = ToothPrefab();
            return game;
        }

        public static void FindItem()
        {
            var game = FindItemGame<FindItem_General>(GAMES_LEVEL.FindItem);
            var item = Obj<FindItem_Item>("Item");
            item.selfSprite = item.gameObject.AddComponent<SmoothMoves.Sprite>();
            game.prefab_Item = EngineHost.Prefab(item);
        }

        public static void ExtraItem() => FindItemGame<FindExtra_General>(GAMES_LEVEL.ExtraItem);
    }
}
