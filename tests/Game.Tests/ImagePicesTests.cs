/*
 * Plays the Image and Pices levels with taps and drags. In Image, the test picks one of two teeth,
 * dresses it with a hair and a suit from the item scroll, takes the hair off again, switches to
 * naked, takes a photo and confirms, expecting Loading aimed at Pices. In Pices, four rounds each
 * knock a piece out of every tooth. Each piece is dragged back onto the tooth it fits, once onto a
 * wrong tooth as well, and the level ends on Loading aimed at Memory.
 */
using System.Linq;
using Example;
using SmoothMoves;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

public class ImagePicesTests
{
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    [Fact]
    public void ImageDressesTheChosenToothTakesAPhotoAndGoesOnToPices()
    {
        Host.Open("Image");
        var touch = Find<TouchableObjectController>();
        var scroll = Find<UIScrollController>();
        // One Step runs first, so the scene's teeth exist before they are looked up.
        EngineHost.Step();
        Teeth_General[] teeth = Object.FindObjectsOfType<Teeth_General>();
        Assert.Equal(2, teeth.Length);
        // The test waits until the touch controller is idle and no tooth is in an action.
        Assert.True(EngineHost.RunUntil(() => !touch.IsWait && teeth.All(t => t.script_Teeth_Action.CurrentAction == Teeth_Action.ACTION_TYPE.none), 20));

        // Tap one of the two teeth: the other leaves, the panels and the scroll of items come.
        Teeth_General tooth = teeth[0];
        BoneAnimation anim = tooth.script_Teeth_Skin.selfAnim;
        Host.Tap(anim.mRenderer.bounds.center);
        float panelX = Find<Image_PanelTop>().transform.position.x;
        // The chosen tooth is ready when the other tooth is destroyed, the chosen one stands
        // exactly at the top panel's x, the scroll is enabled and no Image_Item has an iTween
        // running.
        Assert.True(EngineHost.RunUntil(() => teeth[1] == null && tooth.transform.position.x == panelX && scroll.IsScrollEnable && !touch.IsWait && !Object.FindObjectsOfType<iTween>().Any(t => t.GetComponent<Image_Item>()), 20));
        // Finds the first scroll item with the given skin type and sub group (1 by default). First
        // throws if there is none.
        Image_Item Item(SKIN_TYPE type, int sub = 1) =>
            scroll.GetItemsList().Select(i => (Image_Item)i.ChildComponent).First(i => i.SkinType == type && i.SkinSubGroupID == sub);
        // Taken once, while the tooth is in place; every drag onto the tooth aims here.
        Vector3 onTooth = anim.mRenderer.bounds.center;

        // Drag a hair onto the tooth: it wears it, the item leaves the scroll.
        Image_Item hair = Item(SKIN_TYPE.HAIRSTYLE);
        // At the start, a hairstyle is the first item in the scroll.
        Assert.Equal(SKIN_TYPE.HAIRSTYLE, ((Image_Item)scroll.GetItemsList()[0].ChildComponent).SkinType);
        int count = scroll.GetItemsList().Count;
        Host.Drag(hair.transform.position, onTooth);
        // The expected texture is built from the item's sub group, the tooth's sex and the item's
        // group id taken as a hairstyle type.
        string hairTexture = Teeth_Skin_Hairstyle.GetHairStr(hair.SkinSubGroupID, tooth.script_Teeth_Skin.CurrentSex, (Teeth_Skin_Hairstyle.HAIRSTYLE_TYPE)hair.SkinGroupID);
        Assert.Equal(hairTexture, anim.Look("Skin1").Texture);
        Assert.Equal(count - 1, scroll.GetItemsList().Count);
        // Its result is not asserted; it only lets the scroll settle before the next tap.
        EngineHost.RunUntil(() => scroll.IsScrollEnable, 5);

        // The "clothe" button of the top panel brings the suits to the top of the scroll.
        Image_ButtonTop clothe = Object.FindObjectsOfType<Image_ButtonTop>().First(b => b.ButtonType == Image_ButtonTop.IMAGE_BUTTONS_TOP_TYPE.clothe);
        Host.Tap(clothe.transform.position);
        Assert.True(EngineHost.RunUntil(() => scroll.IsScrollEnable && !touch.IsWait, 5));
        Assert.True(clothe.IsActive);
        Image_Item top = Item(SKIN_TYPE.SUITS);
        // After the clothe button, a suit item sits within the visible height from 0 to
        // CameraSize.
        Assert.InRange(top.transform.position.y, 0, Scenes.CameraSize);
        Host.Drag(top.transform.position, onTooth);
        Assert.Equal(Teeth_Skin_Suits.GetFullSuitsStr((Teeth_Skin_Suits.SUITS_TYPE)top.SkinGroupID, Teeth_Skin_Suits.SUITS_BONE_PART.top), anim.Look("Suits_Top").Texture);
        EngineHost.RunUntil(() => scroll.IsScrollEnable, 5);

        // Take the hair off again: touch it on the tooth and drag it back to the scroll.
        Vector3 worn = anim.GetBoneTransform("Skin1").GetComponent<BoxCollider>().bounds.center;
        Host.Drag(worn, new Vector3(-522, 0, 0));
        // Dropping it off the tooth hides Skin1 and puts the same hair item back into the scroll.
        Assert.True(anim.Look("Skin1").Hidden);
        Assert.Contains(scroll.GetItemsList(), i => i.ChildComponent == hair);

        // Naked, photo (the camera renders, the save does nothing off iOS, the screen flashes), ok.
        Image_ButtonBottom Bottom(Image_ButtonBottom.BUTTON_TYPE type) => Object.FindObjectsOfType<Image_ButtonBottom>().First(b => b.selfButtonType == type);
        Host.Tap(Bottom(Image_ButtonBottom.BUTTON_TYPE.nacked).transform.position);
        Assert.Equal(Teeth_Skin_BeachSkin.NAKED_TYPE.naked, tooth.script_Teeth_Skin.CurrentBeachNaked);
        // The naked body uses the tooth's body texture name with "_naked" added.
        Assert.Equal(Teeth_Skin_Teeth.GetTeethBodyStr(tooth.script_Teeth_Skin.CurrentTeeth) + "_naked", anim.Look("Body").Texture);
        Host.Tap(Bottom(Image_ButtonBottom.BUTTON_TYPE.photo).transform.position);
        // The flash shows as a camera fade alpha above 0 right after the photo tap.
        Assert.True(iTween.CameraFadeAlpha > 0);
        // Once the photo is done, the main camera renders to the screen again, not to a texture.
        Assert.Null(Camera.main.targetTexture);
        Host.Tap(Bottom(Image_ButtonBottom.BUTTON_TYPE.ok).transform.position);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 10));
        Assert.Equal(GAMES_LEVEL.Pices, Loading_General.loadingLevel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PicesPiecesGoBackOnTheirTeethThenMemory()
    {
        Host.Open("Pices");
        var touch = Find<TouchableObjectController>();
        // The wrong drop is tried once over all rounds, at the first piece for which a mended
        // tooth exists.
        bool wrongTried = false;
        for (int round = 0; round < 4; round++)
        {
            Pices_Part[] parts = null;
            Teeth_General[] teeth = null;
            Assert.True(EngineHost.RunUntil(() =>
            {
                teeth = Object.FindObjectsOfType<Teeth_General>();
                // A loose piece has no parent. A placed piece is parented to its tooth's Body
                // bone.
                parts = Object.FindObjectsOfType<Pices_Part>().Where(p => p.transform.parent == null).ToArray();
                // A round is ready when there is one loose piece per tooth, none of them moving,
                // and the touch controller is idle.
                return !touch.IsWait && teeth.Length > 0 && parts.Length == teeth.Length && !parts.Any(p => p.GetComponent<iTween>());
            }, 20));
            // The stones knocked a piece out of each tooth: its body shows the gap.
            Assert.All(teeth, t => Assert.Equal(Teeth_Skin_Teeth.GetTeethBodyStr(t.script_Teeth_Skin.CurrentTeeth) + "_" + t.GetComponent<Pices_TeethSkinMaker>().PicesId,
                                                t.script_Teeth_Skin.selfAnim.Look("Body").Texture));

            foreach (Pices_Part part in parts)
            {
                Pices_TeethSkinMaker Skin(Teeth_General t) => t.GetComponent<Pices_TeethSkinMaker>();
                // A wrong tooth is one already mended that the piece does not fit. In each round
                // there is none until a piece has been placed.
                Teeth_General wrong = teeth.FirstOrDefault(t => Skin(t).IsPicesAdd && !part.ChechTeeth(Skin(t)));
                if (!wrongTried && wrong != null)
                {
                    // A wrong tooth (a happy one, mended already): the piece goes back, the tooth turns sad.
                    wrongTried = true;
                    Host.Drag(part.transform.position, wrong.script_Teeth_Skin.selfAnim.mRenderer.bounds.center);
                    // A wrong drop sends the piece back to ShowPos without a parent and makes that
                    // tooth sad.
                    Assert.Equal(part.ShowPos, part.transform.position);
                    Assert.Null(part.transform.parent);
                    Assert.Equal(Teeth_Skin_Emotion.EMOTION_TYPE.sad, wrong.script_Teeth_Skin.CurrentEmotion);
                }
                // The right tooth fits the piece and is not mended yet; First throws if there is
                // none.
                Teeth_General right = teeth.First(t => part.ChechTeeth(Skin(t)) && !Skin(t).IsPicesAdd);
                Host.Drag(part.transform.position, right.script_Teeth_Skin.selfAnim.mRenderer.bounds.center);
                // After a right drop, the piece is parented to the tooth's Body bone and the tooth
                // turns happy.
                Assert.Equal(right.script_Teeth_Skin.selfAnim.GetBoneTransform("Body"), part.transform.parent);
                Assert.Equal(Teeth_Skin_Emotion.EMOTION_TYPE.happy, right.script_Teeth_Skin.CurrentEmotion);
            }
        }
        Assert.True(wrongTried);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 20));
        Assert.Equal(GAMES_LEVEL.Memory, Loading_General.loadingLevel);
        Assert.Empty(EngineHost.Exceptions);
    }
}
