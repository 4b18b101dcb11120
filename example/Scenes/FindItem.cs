// Builders of the FindItem scene (feed each tooth the picture it wears) and the ExtraItem scene
// (tap the tooth whose costume is of the other kind).
using UnityEngine;
using UnityEngine.StandIn;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>What both games hold: camera, skin atlases, touch controller, completion effect, tooth.</summary>
        static T TeethGame<T>(GAMES_LEVEL level) where T : Games_General
        {
            MainCamera();
            SkinInformation();
            var game = Obj<T>(typeof(T).Name);
            game.script_TouchableObjectController = Obj<TouchableObjectController>("TouchableObjectController");
            game.script_TouchableObjectController.useTouchBy = touchType.touchTestBy_mesh;
            game.script_CompleteEffect = CompleteEffect();
            game.currentLevel = level;
            game.prefab_Teeth = ToothPrefab();
            return game;
        }

        public static void FindItem()
        {
            var game = TeethGame<FindItem_General>(GAMES_LEVEL.FindItem);
            var item = Obj<FindItem_Item>("Item");
            item.selfSprite = item.gameObject.AddComponent<SmoothMoves.Sprite>();
            game.prefab_Item = EngineHost.Prefab(item);
        }

        public static void ExtraItem() => TeethGame<FindExtra_General>(GAMES_LEVEL.ExtraItem);
    }
}
