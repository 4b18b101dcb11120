// Builders of the start-up scenes: AlvitroInit (intro video, the SDK's objects kept across scenes)
// and FirstLoad (the mouth that opens onto the Menu).
using System.Collections.Generic;
using SmoothMoves;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using ValraDex;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Builds the start-up scene: camera, a tagged root holding AlvitroGlobal with an intro
        /// VideoPlayer, the SDK UI buttons and a helper receiver, plus a separate debug tools
        /// panel.
        /// </summary>
        public static void AlvitroInit()
        {
            MainCamera();
            GameObject root = Obj("AlvitroGlobal");
            // The root carries the "alvitro" tag.
            root.tag = "alvitro";
            var global = root.AddComponent<AlvitroGlobal>();
            global._mIntroPlayer = root.AddComponent<VideoPlayer>();
            // Two intro clips, a landscape one and a portrait one.
            global.videoClips = new List<VideoClip> { new VideoClip("intro_landscape", 3), new VideoClip("intro_portrait", 3) };
            // The list of main scene names holds only "Menu".
            global.mainSceneNames = new[] { "Menu" };

            var uiRoot = Obj<ValraDexUIRoot>("ValraDexUI", root);
            var buttons = Obj<ValraDexButtons>("ValraDexButtons", uiRoot.gameObject);
            buttons.parentButton = Obj<Button>("ParentButton", buttons.gameObject);
            buttons.appstoreButton = Obj<Button>("StoreButton", buttons.gameObject);
            uiRoot.valraDexUI = buttons;
            // The button holder sits under the UI root, and the UI root under the global root;
            // each parent keeps a reference to its child component.
            global.valraDexUI = uiRoot;

            Obj<AlvitroHelper>("AlvitroHelper_Receiver", root);

            // The debug tools are built as a separate root object, not under AlvitroGlobal.
            DebugToolsPanel();
        }

        public static DebugTools DebugToolsPanel()
        {
            // Each auth button gets a Text child for its label; the panel starts hidden, and only
            // DebugToolsButton stays outside it.
            var debug = Obj<DebugTools>("DebugTools");
            debug.DebugToolsButton = Obj<Button>("DebugToolsButton", debug.gameObject);
            debug.DebugToolsPanel = Obj("DebugToolsPanel", debug.gameObject);
            debug.CurrentState = Obj<Text>("CurrentState", debug.DebugToolsPanel);
            debug.AuthReturnButton = Obj<Button>("AuthReturnButton", debug.DebugToolsPanel);
            Obj<Text>("Text", debug.AuthReturnButton.gameObject);
            debug.AuthChangeButton = Obj<Button>("AuthChangeButton", debug.DebugToolsPanel);
            Obj<Text>("Text", debug.AuthChangeButton.gameObject);
            debug.DebugToolsPanel.SetActive(false);
            return debug;
        }
    
        public static void FirstLoad()
        {
            // Unlike the other scenes, this one passes an explicit value to MainCamera.
            MainCamera(386);
            var mouth = Obj<BoneAnimation>("Mouth");
            mouth.mRenderer = Obj<SkinnedMeshRenderer>("MouthMesh", mouth.gameObject);
            // The touch and render bounds are 700 x 500, centred on the mouth's origin.
            mouth.mRenderer.localBounds = new Bounds(Vector3.zero, new Vector3(700, 500, 1));
            // The clip is 30 frames long, and OnOpenComplete fires on frame 30, its last.
            mouth.AddClip("Open", 30, 30, false, (30, "OnOpenComplete"));
            Obj<FirstLoad_General>("FirstLoad_General").mouthAnim = mouth;
        }
    }
}
